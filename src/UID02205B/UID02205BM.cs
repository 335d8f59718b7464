/*
 * Maintains detail lines of a receivable voucher in table ARVDTLM for the UID02205B screen. Stored
 * lines are looked up by AR_DT and grouped by AR_NO. Initialize must run first, because it hands
 * the base transaction and session to the default, conversion, permission and setting helpers that
 * the other methods use. AddNew and Update call Verify before saving; Verify checks required
 * fields, resolves currency and account codes against CCYRTBM and ACCDTBM, and checks the ARVHDTM
 * header status for the activity in ATVT_CODE. After loading or saving a line, the methods re-read
 * currency and account details and recompute the debit, credit and difference totals over all
 * lines with the same AR_NO.
 */
using System;
using System.Collections.Generic;
using Ixlelin.Framework.Business;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Every public method takes and returns the same UID02205BE entity and reports most problems
    /// through its Exceptions list. Two cases throw LogisticException instead: a nonpositive amount
    /// in Verify, and a header status that refuses the activity.
    /// </summary>
    public class UID02205BM : BLogic
    {
        /// <summary>
        /// Tag passed to every ZZTrace.Debug call so that trace lines from this class can be told
        /// apart.
        /// </summary>
        private const string ZFILE_NAME = "UID02205BM";
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// The criteria, result list and condition fields are scratch state shared by each
        /// currency, account and detail lookup. Each step overwrites them before use, so a value
        /// left by an earlier step must not be relied on.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        ZZDefault objDefault = new ZZDefault();
        List<EntityObject> objEntityContainer;
        Condition objCondition;
        /// <summary>
        /// Shared permission helper whose TABLE_NAME the lookup steps switch between ARVDTLM,
        /// CCYRTBM and ACCDTBM. The table in effect for AccessCondition, UpdateCondition or
        /// DeleteCondition is whichever one was set last.
        /// </summary>
        ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Checks screen-level rights for UID02205B at the start of Search, Retrieves, AddNew,
        /// Update and Delete.
        /// </summary>
        ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Supplies the ZZOrderByAsc setting that fixes the sort direction for record navigation in
        /// Retrieves.
        /// </summary>
        ZZSetting _Setting = new ZZSetting();
        /// <summary>
        /// Formats the audit dates copied into UZADD_DATE and UZCHG_DATE.
        /// </summary>
        XConvert _Convert = new XConvert();

        public UID02205BM()
        {
            // The getDefault calls in Default are made with this screen code set on the default
            // helper.
            this.objDefault.UID_CODE = "UID02205B";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// A'B becomes A''B. Null yields an empty string, so a null AR_NO ends up querying
        /// AR_NO=''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Accepts only letters, digits, underscores and dots. T1.AR_NO passes, and AR_NO OR 1
        /// fails at the first space. Null is rejected, while an empty string is accepted because it
        /// has no characters to reject. char.IsLetterOrDigit also accepts non-ASCII letters.
        /// </summary>
        private static bool IsColumnIdentifier(string value)
        {
            if (value == null)
            {
                return false;
            }
            foreach (char c in value)
            {
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '.'))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Must be called before any other method. It copies the live block, transaction and logon
        /// from the base object into each helper, and the helpers need these for defaults,
        /// conversions and permission checks.
        /// </summary>
        public void Initialize()
        {
            this.objDefault.ZZLiveBlock = base.ZZLiveBlock;
            this.objDefault.Trans = base.Trans;
            this.objDefault.ZZLOGON_ID = base.ZZLOGON_ID;

            this._Convert.ZZLiveBlock = base.ZZLiveBlock;
            this._Convert.Trans = base.Trans;

            this._DataPermission.ZZLiveBlock = base.ZZLiveBlock;
            this._DataPermission.Trans = base.Trans;
            this._DataPermission.TABLE_NAME = "ARVDTLM";
            this._DataPermission.ZZLOGON_ID = base.ZZLOGON_ID;
            // Loads the user's access authorization for ARVDTLM. AddNew resets TABLE_NAME and
            // calls this again to read the security codes it stamps on a new row.
            this._DataPermission.DataAccessRight();

            this._DocsPermission.ZZLiveBlock = base.ZZLiveBlock;
            this._DocsPermission.Trans = base.Trans;

            this._Setting.ZZLOGON_ID = base.ZZLOGON_ID;
            this._Setting.Trans = base.Trans;
        }

        /// <summary>
        /// Checks a line before it is saved. A nonpositive amount throws at once, while
        /// required-field and master-data problems collect in Exceptions, and a header status that
        /// refuses the activity also throws. When a currency or account code is found and Verified,
        /// the stored code replaces the input.
        /// </summary>
        public UID02205BE Verify(UID02205BE _Entity)
        {
            // SIGN_CODE must be non-null here. Uppercasing it first lets a lowercase d or c pass
            // the sign check below.
            _Entity.SIGN_CODE = _Entity.SIGN_CODE.ToUpper();
            //START
            if (_Entity.AR_CCY_AMT <= 0)
            {
                // A zero or negative amount, such as 0 or -5, throws immediately instead of
                // joining the Exceptions list. No other field is checked, and AddNew or Update is
                // left by the exception.
                throw new LogisticException("AR_CCY_AMT", "DataMiss", "Validate");
            }
            // AR_DT must be non-null. It is trimmed here because Update and Delete look stored
            // rows up by this key.
            _Entity.AR_DT = _Entity.AR_DT.Trim();
            // The required-field checks below only add to Exceptions, so one call reports every
            // missing field at once.
            if (Util.IsNullOrEmpty(_Entity.AR_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("AR_NO", "DataMiss", "" ));
            }

            if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataMiss", "" ));
            }

            if (Util.IsNullOrEmpty(_Entity.XCHG_RATE))
            {
                _Entity.Exceptions.Add(new LogisticException("XCHG_RATE", "DataMiss", "" ));
            }

            if (Util.IsNullOrEmpty(_Entity.ACC_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ACC_CODE", "DataMiss", "" ));
            }

            String tsSignCodes = "{D,C}";
            // This is a substring test on the literal. After uppercasing, D and C pass and a
            // letter such as X fails. An empty code also passes this test and is caught by the
            // DataMiss check that follows.
            if (tsSignCodes.IndexOf(_Entity.SIGN_CODE) < 0)
            {
                _Entity.Exceptions.Add(new LogisticException("SIGN_CODE", "InvalidData", _Entity.SIGN_CODE ));
            }

            if (Util.IsNullOrEmpty(_Entity.SIGN_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("SIGN_CODE", "DataMiss", "" ));
            }

            if (Util.IsNullOrEmpty(_Entity.AR_CCY_AMT))
            {
                _Entity.Exceptions.Add(new LogisticException("AR_CCY_AMT", "DataMiss", "" ));
            }

            //FK START
            CCYRTBMEntity objCCYRTBM;
            // The currency check runs only when a code was given, since a missing code is already
            // reported above. The first row allowed by the CCYRTBM data permission is taken. If
            // there is none, or it is not Verified, DataNotFd is added; otherwise the stored code
            // replaces the input.
            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(this.objCondition);
                this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE ));
                }
                else
                {
                    // Top is 1, so at most one row is returned and index 0 is that row.
                    objCCYRTBM = (CCYRTBMEntity)this.objEntityContainer[0];
                    if (objCCYRTBM.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE ));
                    }
                }
            }

            ACCDTBMEntity objACCDTBM;
            // The account is checked against ACCDTBM in the same way: no row, or a row that is not
            // Verified, adds DataNotFd, and a Verified row replaces the input with the stored
            // code.
            if (!Util.IsNullOrEmpty(_Entity.ACC_CODE))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(ACCDTBMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("ACC_CODE", _Entity.ACC_CODE);
                _DataPermission.TABLE_NAME = "ACCDTBM";
                _DataPermission.AccessCondition(this.objCondition);
                this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ACC_CODE", "DataNotFd", _Entity.ACC_CODE ));
                }
                else
                {
                    objACCDTBM = (ACCDTBMEntity)this.objEntityContainer[0];
                    if (objACCDTBM.Verified)
                    {
                        _Entity.ACC_CODE = objACCDTBM.ACC_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ACC_CODE", "DataNotFd", _Entity.ACC_CODE ));
                    }
                }
            }

            // Looks up the voucher header for this AR_NO. When one exists, ZZStatusCheck decides
            // under rule ODTP_CODE_DT whether the header's ODTP_STATUS allows the activity in
            // ATVT_CODE, which AddNew and Update set before calling. If no header is found, the
            // status check is skipped.
            CriteriaRetrieve objHeaderRetrieve = new CriteriaRetrieve(typeof(ARVHDTMEntity));
            this.objCondition = objHeaderRetrieve.NewCondition();
            this.objCondition.Equals("AR_NO", _Entity.AR_NO);
            EntityObject __objEntityObject = base.Trans.RetrieveEntity(objHeaderRetrieve);
            if (__objEntityObject != null)
            {
                ARVHDTMEntity entityARVHDTM = (ARVHDTMEntity)__objEntityObject;
                ZZStatusCheck objZZStatusCheck = new ZZStatusCheck();
                objZZStatusCheck.Trans = base.Trans;
                if (!objZZStatusCheck.Validate("ODTP_CODE_DT", entityARVHDTM.ODTP_STATUS, _Entity.ATVT_CODE))
                {
                    // A refusal throws, with the checker's Caption as the message code and the
                    // header status as the data. Any exceptions collected so far are not returned.
                    throw new LogisticException("ODTP_STATUS", objZZStatusCheck.Caption, entityARVHDTM.ODTP_STATUS);
                }
            }
            //FK END

            //END
            return _Entity;
        }

        /// <summary>
        /// Verifies each entity in order into a new list. A throw from any entity ends the loop,
        /// and no list is returned.
        /// </summary>
        public List<UID02205BE> Verify(List<UID02205BE> _Entitys)
        {
            List<UID02205BE> __EntityContainer = new List<UID02205BE>();
            foreach (UID02205BE x in _Entitys)
            {
                __EntityContainer.Add(this.Verify(x));
            }

            return __EntityContainer;
        }

        /// <summary>
        /// Prepares a line for entry. Configured defaults come first, then the exchange rate from
        /// the currency master, then the name and sign from the account master, then the voucher
        /// totals. Lookups that find nothing leave fields as defaulted and add no exceptions.
        /// </summary>
        public UID02205BE Default(UID02205BE _Entity)
        {
            // Each field takes its configured default through getDefault, with the current value
            // passed as the second argument.
            _Entity.SERIAL_NO = objDefault.getDefault("SERIAL_NO", _Entity.SERIAL_NO);
            _Entity.AR_DT = objDefault.getDefault("AR_DT", _Entity.AR_DT);
            _Entity.CCY_CODE = objDefault.getDefault("CCY_CODE", _Entity.CCY_CODE);
            _Entity.XCHG_RATE = objDefault.getDefault("XCHG_RATE", _Entity.XCHG_RATE);
            _Entity.ACC_CODE = objDefault.getDefault("ACC_CODE", _Entity.ACC_CODE);
            _Entity.ACC_NAME01 = objDefault.getDefault("ACC_NAME01", _Entity.ACC_NAME01);
            _Entity.SIGN_CODE = objDefault.getDefault("SIGN_CODE", _Entity.SIGN_CODE);
            _Entity.AR_CCY_AMT = objDefault.getDefault("AR_CCY_AMT", _Entity.AR_CCY_AMT); 
            _Entity.AR_DET_AMT = objDefault.getDefault("AR_DET_AMT", _Entity.AR_DET_AMT);
            _Entity.AR_RMKS = objDefault.getDefault("AR_RMKS", _Entity.AR_RMKS);  
            _Entity.AR_DR_AMT = objDefault.getDefault("AR_DR_AMT", _Entity.AR_DR_AMT); 
            _Entity.AR_CR_AMT = objDefault.getDefault("AR_CR_AMT", _Entity.AR_CR_AMT);
            _Entity.DIFF_DET_AMT = objDefault.getDefault("DIFF_DET_AMT", _Entity.DIFF_DET_AMT);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
            CCYRTBMEntity objCCYRTBM;
            // When the currency is found and Verified, its XCHG_RATE overwrites whatever default
            // or input rate the entity held. When it is not found, nothing changes and no
            // exception is added, unlike in Verify.
            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(this.objCondition);
                this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + this.objEntityContainer.Count);
                if (this.objEntityContainer.Count > 0)
                {

                    objCCYRTBM = (CCYRTBMEntity)this.objEntityContainer[0];
                    if (objCCYRTBM.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
                        _Entity.XCHG_RATE = objCCYRTBM.XCHG_RATE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.ACC_CODE=" + _Entity.ACC_CODE);
            ACCDTBMEntity objACCDTBM;
            // The account lookup fills the name and also SIGN_CODE from the account. This is the
            // only refresh block in the class that takes the sign from the account; the others
            // copy only the code and name.
            if (!Util.IsNullOrEmpty(_Entity.ACC_CODE))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(ACCDTBMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("ACC_CODE", _Entity.ACC_CODE);
                _DataPermission.TABLE_NAME = "ACCDTBM";
                _DataPermission.AccessCondition(this.objCondition);
                this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "ACCDTBM" + this.objEntityContainer.Count);
                if (this.objEntityContainer.Count > 0)
                {

                    objACCDTBM = (ACCDTBMEntity)this.objEntityContainer[0];
                    if (objACCDTBM.Verified)
                    {
                        _Entity.ACC_CODE = objACCDTBM.ACC_CODE;
                        _Entity.ACC_NAME01 = objACCDTBM.ACC_NAME01;
                        _Entity.SIGN_CODE = objACCDTBM.SIGN_CODE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            // Sums AR_DET_AMT over every stored line of the voucher. Rows with SIGN_CODE D add
            // their absolute amount to debit, and all other rows add to credit. For rows D 100, C
            // -30 and C 20 this gives debit 100 and credit 50.
            Decimal RTN_Dr_Amt = 0;
            Decimal RTN_Cr_Amt = 0;

            QueryRows oQueryRows = new QueryRows(this.Trans);
            // AR_NO is escaped and quoted into the statement. Only stored rows are summed, so the
            // entity being defaulted counts only if it is already saved.
            oQueryRows.CommandText = "SELECT * FROM ARVDTLM WHERE AR_NO='" + EscapeSql(_Entity.AR_NO) + "'";
            oQueryRows.Open();
            while (!(oQueryRows.EOF))
            {
                // A row whose SIGN_CODE is anything other than D, including an empty value, is
                // counted as credit.
                if (oQueryRows.getValue("SIGN_CODE") == "D")
                {
                    RTN_Dr_Amt = RTN_Dr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                }
                else
                {
                    RTN_Cr_Amt = RTN_Cr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                }

                oQueryRows.MoveNext();
            }
            oQueryRows.Close();

            _Entity.AR_DR_AMT = RTN_Dr_Amt;
            _Entity.AR_CR_AMT = RTN_Cr_Amt;
            // DIFF_DET_AMT is debit minus credit, so debit 100 and credit 50 give 50. A negative
            // result means the credits are larger.
            _Entity.DIFF_DET_AMT = _Entity.AR_DR_AMT - _Entity.AR_CR_AMT;
 
            return _Entity;
        }

        /// <summary>
        /// Defaults each entity in order into a new list that holds the results.
        /// </summary>
        public List<UID02205BE> Default(List<UID02205BE> _Entitys)
        {
            List<UID02205BE> __EntityContainer = new List<UID02205BE>();
            foreach (UID02205BE x in _Entitys)
            {
                __EntityContainer.Add(this.Default(x));
            }

            return __EntityContainer;
        }

        /// <summary>
        /// Fills a grid from the QID02205B query instead of loading one entity. Rows go into a Wxf
        /// with one column per attribute mapping, plus a PK_DATA string for each row built from its
        /// key columns.
        /// </summary>
        public UID02205BE Search(XEventArgs objEventArgs, UID02205BE _Entity)
        {
            // Without the ACCESS right, the entity comes back with NotAccessRight and no Wxf.
            if (!_DocsPermission.AccessRight("UID02205B", base.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02205B", "NotAccessRight", ""));
                return _Entity;
            }

            ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
            oZZSQLStatement.Trans = this.Trans;
            oZZSQLStatement.UID_CODE = "UID02205B";
            oZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
            // One row more than the requested Top is read. The same limit is also passed to
            // QueryRows.Top below.
            oZZSQLStatement.Restrict = objEventArgs.Top + 1;
            // Builds the query for QID02205B. Its ZZQLite holds the SQL text, the parameters and
            // the column mappings used below.
            oZZSQLStatement.Process("QID02205B");

            ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;

            // Up to three filters come from the event data, each pairing a T key with a V key. How
            // each pair is applied is left to AddXWhereClause.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);

            // Make must run after all where clauses are added, because it produces the
            // SQLStatement and Parameters that are read next.
            oZZQLite.Make();
            QueryRows oQueryRows = new QueryRows(this.Trans);
            oQueryRows.CommandText = oZZQLite.SQLStatement;
            oQueryRows.Parameters = oZZQLite.Parameters;
            oQueryRows.Top = oZZSQLStatement.Restrict;
            oQueryRows.Open();
            Wxf oWxf = new Wxf();
            // Wxf columns are declared from the mappings between XDeclareStart and XDeclareFinal,
            // before any row is added.
            oWxf.XDeclareStart();

            foreach (AttributeMapping oAttributeMapping in oZZQLite.AttributeMappings)
            {
                oWxf.XDeclare(oAttributeMapping);
            }
            oWxf.XDeclareFinal();

            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = this.Trans;


            String tsPK_DATA;
            while (!(oQueryRows.EOF))
            {
                // The key string is rebuilt from empty for each row.
                tsPK_DATA = "";
                oWxf.AddNew();
                int i = 0;
                foreach (AttributeMapping oAttributeMapping in oZZQLite.AttributeMappings)
                {
                    // Columns are read by position, so the i-th query column must match the i-th
                    // attribute mapping.
                    Object obj = oQueryRows[i];
                    oWxf[oAttributeMapping.Name] = obj;
                    // getDefault loads metadata for this mapping's table and column, and
                    // PK_COLUMN_BIT is then read from it.
                    oZZCOLUMN.getDefault(oAttributeMapping.TableName,
                                 oAttributeMapping.ColumnName);
                    if (oZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (tsPK_DATA != "")
                        {
                            tsPK_DATA = tsPK_DATA + "|";
                        }
                        // Each key column adds a Base64 text of NAME=value, and the texts are
                        // joined by a bar. For key columns AR_NO with A1 and SERIAL_NO with 3, the
                        // result is the encoding of AR_NO=A1, a bar, then the encoding of
                        // SERIAL_NO=3.
                        tsPK_DATA = tsPK_DATA + ZZGeneral.Base64Encoder(oAttributeMapping.ColumnName + "=" + obj);
                    }
                    i = i + 1;
                }
                // The row is committed to the Wxf with Update only after its PK_DATA is set.
                oWxf.PK_DATA = tsPK_DATA;
                oWxf.Update();
                oQueryRows.MoveNext();
            }
            oQueryRows.Close();
            _Entity.Wxf = oWxf;
            return _Entity;
        }

        /// <summary>
        /// Loads one detail line for record navigation. UDEF_CODE picks the filter and sort on
        /// AR_DT. A found row is copied into the entity with refreshed currency and account details
        /// and voucher totals, and DATA_STATUS_CODE is set to Verified.
        /// </summary>
        public UID02205BE Retrieves(XEventArgs objEventArgs, UID02205BE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02205B", base.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02205B", "NotAccessRight", ""));
                return _Entity;
            }

            List<UID02205BE> __EntityContainer = new List<UID02205BE>();
            CriteriaRetrieve objDetailRetrieve = new CriteriaRetrieve(typeof(ARVDTLMEntity));
            // Top limits how many rows are read, but only the first row is used below.
            objDetailRetrieve.Top = objEventArgs.Top;
            this.objCondition = objDetailRetrieve.NewCondition();
            // ZZOrderByAsc, which defaults to YES, decides whether forward navigation moves up or
            // down through AR_DT values.
            Boolean tsOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
            String tsColumnName;
            String tsColumnValue;
            String tsItemCode;
            Condition objOrCondition;
            switch (objEventArgs.UDEF_CODE)
            {
                // FIRST and LAST use the same sort in opposite directions and add no filter, so
                // the first row read is the first or last key.
                case "FIRST":
                    objDetailRetrieve.OrderBy("AR_DT", tsOrderByAsc);
                    break;
                case "LAST":
                    objDetailRetrieve.OrderBy("AR_DT", !tsOrderByAsc);
                    break;
                // NEXT starts from P_DATA when it is non-empty, otherwise from the entity's AR_DT,
                // and takes the nearest key on the forward side. With ascending order and a start
                // of 0005, only keys above 0005 are read, lowest first.
                case "NEXT":
                    if (_Entity.P_DATA == "")
                    {
                        if (tsOrderByAsc)
                        {
                            this.objCondition.GreaterThan("AR_DT", _Entity.AR_DT);
                        }
                        else
                        {
                            this.objCondition.LessThan("AR_DT", _Entity.AR_DT);
                        }
                    }
                    else
                    {
                        if (tsOrderByAsc)
                        {
                            this.objCondition.GreaterThan("AR_DT", _Entity.P_DATA);
                        }
                        else
                        {
                            this.objCondition.LessThan("AR_DT", _Entity.P_DATA);
                        }
                    }
                    objDetailRetrieve.OrderBy("AR_DT", tsOrderByAsc);
                    break;
                // PREV filters to keys on the earlier side and sorts the opposite way, so the
                // nearest earlier row comes first. With ascending order and AR_DT 0005, keys below
                // 0005 are read, highest first.
                case "PREV":
                    if (tsOrderByAsc)
                    {
                        this.objCondition.LessThan("AR_DT", _Entity.AR_DT);
                        objDetailRetrieve.OrderBy("AR_DT", !tsOrderByAsc);
                    }
                    else
                    {
                        this.objCondition.GreaterThan("AR_DT", _Entity.AR_DT);
                        objDetailRetrieve.OrderBy("AR_DT", !tsOrderByAsc);
                    }
                    break;
                // CANCEL adds no filter and reads in the configured order.
                case "CANCEL":
                    objDetailRetrieve.OrderBy("AR_DT", tsOrderByAsc);
                    break;
                // LOOKUP takes one or more column names separated by semicolons and a single value
                // to match against each of them.
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                    tsColumnName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    tsColumnValue = objEventArgs.Data["LOOKUP_DATA"];
                    // The appended semicolon means the split always ends with an empty entry,
                    // which IsColumnIdentifier accepts. For AR_NO;ACC_CODE the loop sees AR_NO,
                    // ACC_CODE and an empty name.
                    tsColumnName = tsColumnName + ";";


                    String[] arrColumnNames = tsColumnName.Split(';');
                    
                    for (int i = 0; i < arrColumnNames.Length; i++)
                    {
                        tsItemCode = arrColumnNames[i];
                        // A name with any other character, such as a space or a quote, stops the
                        // lookup with InvalidData before anything is queried.
                        if (!IsColumnIdentifier(tsItemCode))
                        {
                            _Entity.Exceptions.Add(new LogisticException("LOOKUP_COLUMN_NAME", "InvalidData", tsItemCode));
                            return _Entity;
                        }
                        // When the event data has more than one entry, each column gets its own
                        // nested condition from NewCondition; otherwise the expression goes on the
                        // main condition. The same LOOKUP_DATA value is used for every column.
                        if (objEventArgs.Data.Count > 1)
                        {
                            objOrCondition = objCondition.NewCondition();
                            objOrCondition.Expression(tsItemCode, tsColumnValue);
                        }
                        else
                        {
                            objCondition.Expression(tsItemCode, tsColumnValue);
                        }
                    }
                    objDetailRetrieve.OrderBy("AR_DT", tsOrderByAsc);

                    break;
                // ACTIVETAB, like the default branch, matches AR_DT exactly when it is non-empty
                // and otherwise reads in sort order.
                case "ACTIVETAB":
                    if (_Entity.AR_DT != "")
                    {
                        this.objCondition.Equals("AR_DT", _Entity.AR_DT);
                    }
                    objDetailRetrieve.OrderBy("AR_DT", tsOrderByAsc);

                    break;

                default:
                    if (_Entity.AR_DT != "")
                    {
                        this.objCondition.Equals("AR_DT", _Entity.AR_DT);
                    }
                    objDetailRetrieve.OrderBy("AR_DT", tsOrderByAsc);

                    break;
            }

            // The data permission is added after the navigation filter, using the table name last
            // set on the shared helper. When AR_NO is given, navigation is limited to lines of
            // that voucher.
            _DataPermission.AccessCondition(this.objCondition);
            if (!Util.IsNullOrEmpty(_Entity.AR_NO))
            {
                this.objCondition.Equals("AR_NO", _Entity.AR_NO);
            }
            List<ARVDTLMEntity> objDetailContainer = base.Trans.RetrieveEntitys<ARVDTLMEntity>(objDetailRetrieve);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objDetailContainer.Count);
            // An empty result maps to a code for each kind of navigation: NEXT gives DataEOF, PREV
            // gives DataBOF, and FIRST or LAST gives DataBlank.
            if (objDetailContainer.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataEOF", "DataEOF" ));
                return _Entity;
            }
            else if (objDetailContainer.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataBOF", "DataBOF" ));
                return _Entity;
            }
            else if (objDetailContainer.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST"
                           || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataBlank", "DataBlank" ));
                return _Entity;
            }
            else if (objDetailContainer.Count == 0
                     && (objEventArgs.UDEF_CODE == "LOOKUP"))
            {
                //Data Not Found if is lookup.
            }
            else if (objDetailContainer.Count == 0
                         && (objEventArgs.UDEF_CODE == "ACTIVETAB"))
            {
                //pass
            }
            else if (objDetailContainer.Count == 0)
            {
                // Of the remaining codes, only CANCEL marks an empty result as Verified. LOOKUP,
                // ACTIVETAB and the others return the entity as it was.
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Only the first row is loaded into the entity.
                ARVDTLMEntity objARVDTLM = objDetailContainer[0];

                //START
                ZZTrace.IXLELIN_DEBUG_LOG = true;
                // The entity takes its key, amounts and remarks straight from the stored line.
                // ACC_NAME01 and the totals are filled by the steps below.
                _Entity.AR_NO = objARVDTLM.AR_NO;
                _Entity.SERIAL_NO = objARVDTLM.SERIAL_NO;
                _Entity.AR_DT = objARVDTLM.AR_DT;
                _Entity.CCY_CODE = objARVDTLM.CCY_CODE;
                _Entity.XCHG_RATE = objARVDTLM.XCHG_RATE;
                _Entity.ACC_CODE = objARVDTLM.ACC_CODE;
                _Entity.SIGN_CODE = objARVDTLM.SIGN_CODE;
                _Entity.AR_CCY_AMT = objARVDTLM.AR_CCY_AMT;
                _Entity.AR_DET_AMT = objARVDTLM.AR_DET_AMT;
                _Entity.AR_RMKS = objARVDTLM.AR_RMKS;

                // The audit and security fields are copied so the screen can show who created and
                // last changed the line.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(objARVDTLM.ZADD_DATE);
                _Entity.UZADD_USER = objARVDTLM.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objARVDTLM.ZCHG_DATE);
                _Entity.UZCHG_USER = objARVDTLM.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objARVDTLM.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objARVDTLM.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objARVDTLM.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objARVDTLM.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objARVDTLM.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objARVDTLM.ZSECURITY_CODE6;

                ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
                CCYRTBMEntity objCCYRTBM;
                // When the currency is found and Verified, the currency master's rate replaces the
                // rate just read from the line.
                if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
                {
                    this.objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                    this.objRetrieveEntity.Top = 1;
                    this.objCondition = this.objRetrieveEntity.NewCondition();
                    this.objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                    _DataPermission.TABLE_NAME = "CCYRTBM";
                    _DataPermission.AccessCondition(this.objCondition);
                    this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + this.objEntityContainer.Count);
                    if (this.objEntityContainer.Count > 0)
                    {

                        objCCYRTBM = (CCYRTBMEntity)this.objEntityContainer[0];
                        if (objCCYRTBM.Verified)
                        {
                            _Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
                            _Entity.XCHG_RATE = objCCYRTBM.XCHG_RATE;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }

                ZZTrace.Debug(ZFILE_NAME, "_Entity.ACC_CODE=" + _Entity.ACC_CODE);
                ACCDTBMEntity objACCDTBM;
                // The account refresh copies only the code and name, so SIGN_CODE stays as it was
                // stored on the line.
                if (!Util.IsNullOrEmpty(_Entity.ACC_CODE))
                {
                    this.objRetrieveEntity = new CriteriaRetrieve(typeof(ACCDTBMEntity));
                    this.objRetrieveEntity.Top = 1;
                    this.objCondition = this.objRetrieveEntity.NewCondition();
                    this.objCondition.Equals("ACC_CODE", _Entity.ACC_CODE);
                    _DataPermission.TABLE_NAME = "ACCDTBM";
                    _DataPermission.AccessCondition(this.objCondition);
                    this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "ACCDTBM" + this.objEntityContainer.Count);
                    if (this.objEntityContainer.Count > 0)
                    {

                        objACCDTBM = (ACCDTBMEntity)this.objEntityContainer[0];
                        if (objACCDTBM.Verified)
                        {
                            _Entity.ACC_CODE = objACCDTBM.ACC_CODE;
                            _Entity.ACC_NAME01 = objACCDTBM.ACC_NAME01;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }

                Decimal RTN_Dr_Amt = 0;
                Decimal RTN_Cr_Amt = 0;

                // Totals cover every stored line of the loaded line's voucher, with D rows as
                // debit and all others as credit.
                QueryRows oQueryRows = new QueryRows(this.Trans);
                oQueryRows.CommandText = "SELECT * FROM ARVDTLM WHERE AR_NO='" + EscapeSql(_Entity.AR_NO) + "'";
                oQueryRows.Open();
                while (!(oQueryRows.EOF))
                {
                    if (oQueryRows.getValue("SIGN_CODE") == "D")
                    {
                        RTN_Dr_Amt = RTN_Dr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                    }
                    else
                    {
                        RTN_Cr_Amt = RTN_Cr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                    }

                    oQueryRows.MoveNext();
                }
                oQueryRows.Close();

                _Entity.AR_DR_AMT = RTN_Dr_Amt;
                _Entity.AR_CR_AMT = RTN_Cr_Amt;
                _Entity.DIFF_DET_AMT = _Entity.AR_DR_AMT - _Entity.AR_CR_AMT;
                //END

                _Entity.DATA_STATUS_CODE = "Verified";
            }

            return _Entity;
        }

        /// <summary>
        /// Creates a line after checking the ADDNEW right and verifying the entity. Its serial
        /// number and AR_DT come from the key generator, the row is saved with audit and security
        /// stamps, and display fields and totals are then refreshed.
        /// </summary>
        public UID02205BE AddNew(UID02205BE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02205B", base.ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02205B", "NotAddnewRight", ""));
                return _Entity;
            }
            // ATVT_CODE is set before Verify because Verify's header status check reads it.
            _Entity.ATVT_CODE = "ADDNEW";

            _Entity = this.Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                // If Verify collected any problem, the line is not created and the entity is
                // returned with its messages.
                return _Entity;
            }

            ARVDTLMEntity objARVDTLM = new ARVDTLMEntity();
            ZZHDKeyLib oZZHDKeyLib = new ZZHDKeyLib();
            oZZHDKeyLib.Trans = base.Trans;

            // Serial numbers are drawn per AR_NO with the UID02205B prefix. getSerial sets LAST_NO
            // and DT_NO, and DT_NO replaces any AR_DT the caller sent.
            oZZHDKeyLib.LNK_COLUMN("AR_NO", _Entity.AR_NO);
            oZZHDKeyLib.LNK_COLUMN_VALUE = _Entity.AR_NO;
            oZZHDKeyLib.PREFIX_CODE = "UID02205B";
            oZZHDKeyLib.getSerial("ARVDTLM");
            int tnSerialNo = oZZHDKeyLib.LAST_NO;
            _Entity.AR_DT = oZZHDKeyLib.DT_NO;
            objARVDTLM.AR_DT = _Entity.AR_DT;
            // RetrieveEntity fills the new object by its AR_DT. If the result is Verified, a row
            // with this key already exists, so DataExist is returned and nothing is saved.
            base.Trans.RetrieveEntity(objARVDTLM);
            if (objARVDTLM.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataExist", _Entity.AR_DT));
                return _Entity;
            }
            objARVDTLM.ZADD_DATE = DateTime.Now;
            objARVDTLM.ZADD_USER = base.ZZLOGON_ID;
            // TABLE_NAME is reset to ARVDTLM because Verify's lookups left it on another table.
            // DataAccessRight then supplies the security codes and the right value stamped on the
            // new row.
            _DataPermission.TABLE_NAME = "ARVDTLM";
            _DataPermission.DataAccessRight();
            objARVDTLM.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objARVDTLM.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objARVDTLM.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objARVDTLM.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objARVDTLM.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objARVDTLM.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objARVDTLM.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objARVDTLM.ZADD_DATE);
            _Entity.UZADD_USER = objARVDTLM.ZADD_USER;
            // ZCHG_DATE and ZCHG_USER are not assigned in this method, so these fields show
            // whatever the new object starts with.
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objARVDTLM.ZCHG_DATE);
            _Entity.UZCHG_USER = objARVDTLM.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objARVDTLM.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objARVDTLM.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objARVDTLM.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objARVDTLM.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objARVDTLM.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objARVDTLM.ZSECURITY_CODE6;

            //START
            _Entity.AR_DET_AMT = _Entity.XCHG_RATE * _Entity.AR_CCY_AMT;
            // AR_DET_AMT has just been set to XCHG_RATE times AR_CCY_AMT, so a rate of 1.5 and an
            // amount of 200 give 300. It is stored with the other fields.
            objARVDTLM.AR_NO = _Entity.AR_NO;
            objARVDTLM.SERIAL_NO = _Entity.SERIAL_NO;
            objARVDTLM.AR_DT = _Entity.AR_DT;
            objARVDTLM.CCY_CODE = _Entity.CCY_CODE;
            objARVDTLM.XCHG_RATE = _Entity.XCHG_RATE;
            objARVDTLM.ACC_CODE = _Entity.ACC_CODE;
            objARVDTLM.SIGN_CODE = _Entity.SIGN_CODE;
            objARVDTLM.AR_CCY_AMT = _Entity.AR_CCY_AMT;
            objARVDTLM.AR_DET_AMT = _Entity.AR_DET_AMT;
            objARVDTLM.AR_RMKS = _Entity.AR_RMKS;
            //END
            objARVDTLM.SERIAL_NO = tnSerialNo; _Entity.SERIAL_NO = tnSerialNo;

            // Just before this save, SERIAL_NO on both objects was replaced by the generated
            // number, overriding the caller's value.
            base.Trans.SaveChanges(objARVDTLM);

            //START
            ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
            CCYRTBMEntity objCCYRTBM;
            // The refresh after the save runs the same currency and account lookups as Retrieves,
            // and a failed lookup here adds no exception.
            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(this.objCondition);
                this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + this.objEntityContainer.Count);
                if (this.objEntityContainer.Count > 0)
                {

                    objCCYRTBM = (CCYRTBMEntity)this.objEntityContainer[0];
                    if (objCCYRTBM.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
                        _Entity.XCHG_RATE = objCCYRTBM.XCHG_RATE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.ACC_CODE=" + _Entity.ACC_CODE);
            ACCDTBMEntity objACCDTBM;
            if (!Util.IsNullOrEmpty(_Entity.ACC_CODE))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(ACCDTBMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("ACC_CODE", _Entity.ACC_CODE);
                _DataPermission.TABLE_NAME = "ACCDTBM";
                _DataPermission.AccessCondition(this.objCondition);
                this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "ACCDTBM" + this.objEntityContainer.Count);
                if (this.objEntityContainer.Count > 0)
                {

                    objACCDTBM = (ACCDTBMEntity)this.objEntityContainer[0];
                    if (objACCDTBM.Verified)
                    {
                        _Entity.ACC_CODE = objACCDTBM.ACC_CODE;
                        _Entity.ACC_NAME01 = objACCDTBM.ACC_NAME01;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            Decimal RTN_Dr_Amt = 0;
            Decimal RTN_Cr_Amt = 0;

            // The totals are read after SaveChanges through the same transaction that saved the
            // new line.
            QueryRows oQueryRows = new QueryRows(this.Trans);
            oQueryRows.CommandText = "SELECT * FROM ARVDTLM WHERE AR_NO='" + EscapeSql(_Entity.AR_NO) + "'";
            oQueryRows.Open();
            while (!(oQueryRows.EOF))
            {
                if (oQueryRows.getValue("SIGN_CODE") == "D")
                {
                    RTN_Dr_Amt = RTN_Dr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                }
                else
                {
                    RTN_Cr_Amt = RTN_Cr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                }

                oQueryRows.MoveNext();
            }
            oQueryRows.Close();

            _Entity.AR_DR_AMT = RTN_Dr_Amt;
            _Entity.AR_CR_AMT = RTN_Cr_Amt;
            _Entity.DIFF_DET_AMT = _Entity.AR_DR_AMT - _Entity.AR_CR_AMT;
            //END

            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }

        /// <summary>
        /// Changes the stored line whose AR_DT matches, after checking the UPDATE right and running
        /// Verify. A missing row, or a row that is not Verified, ends with DataNotFd.
        /// </summary>
        public UID02205BE Update(UID02205BE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02205B", base.ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02205B", "NotUpdateRight", ""));
                return _Entity;
            }
            // Set before Verify so that the header status check judges an UPDATE.
            _Entity.ATVT_CODE = "UPDATE";

            // A blank AR_DT is reported, but Verify still runs. Its other messages are added as
            // well, and a nonpositive amount still throws.
            if (_Entity.AR_DT == "")
            {
                _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataMiss", ""));
            }
            _Entity = this.Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }
            // Finds the stored line by AR_DT under the update permission for ARVDTLM.
            this.objRetrieveEntity = new CriteriaRetrieve(typeof(ARVDTLMEntity));
            this.objCondition = this.objRetrieveEntity.NewCondition();
            this.objCondition.Equals("AR_DT", _Entity.AR_DT);
            _DataPermission.TABLE_NAME = "ARVDTLM";
            _DataPermission.UpdateCondition(this.objCondition);

            EntityObject __objEntityObject = base.Trans.RetrieveEntity(this.objRetrieveEntity);
            if (__objEntityObject != null)
            {
                ARVDTLMEntity objARVDTLM = (ARVDTLMEntity)__objEntityObject;
                if (objARVDTLM.Verified)
                {
                    // Only the change stamps are refreshed; the creation and security fields keep
                    // their stored values.
                    objARVDTLM.ZCHG_DATE = DateTime.Now;
                    objARVDTLM.ZCHG_USER = base.ZZLOGON_ID;
                    //START
                    _Entity.AR_DET_AMT = _Entity.XCHG_RATE * _Entity.AR_CCY_AMT;
                    // Every editable field, AR_NO and SERIAL_NO included, is overwritten from the
                    // entity. AR_DET_AMT was recomputed from rate times amount just before, as in
                    // AddNew.
                    objARVDTLM.AR_NO = _Entity.AR_NO;
                    objARVDTLM.SERIAL_NO = _Entity.SERIAL_NO;
                    objARVDTLM.AR_DT = _Entity.AR_DT;
                    objARVDTLM.CCY_CODE = _Entity.CCY_CODE;
                    objARVDTLM.XCHG_RATE = _Entity.XCHG_RATE;
                    objARVDTLM.ACC_CODE = _Entity.ACC_CODE;
                    objARVDTLM.SIGN_CODE = _Entity.SIGN_CODE;
                    objARVDTLM.AR_CCY_AMT = _Entity.AR_CCY_AMT;
                    objARVDTLM.AR_DET_AMT = _Entity.AR_DET_AMT;
                    objARVDTLM.AR_RMKS = _Entity.AR_RMKS;
                    //END
                    base.Trans.SaveChanges(objARVDTLM);
                    //START
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
                    CCYRTBMEntity objCCYRTBM;
                    if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
                    {
                        this.objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                        this.objRetrieveEntity.Top = 1;
                        this.objCondition = this.objRetrieveEntity.NewCondition();
                        this.objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                        _DataPermission.TABLE_NAME = "CCYRTBM";
                        _DataPermission.AccessCondition(this.objCondition);
                        this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + this.objEntityContainer.Count);
                        if (this.objEntityContainer.Count > 0)
                        {

                            objCCYRTBM = (CCYRTBMEntity)this.objEntityContainer[0];
                            if (objCCYRTBM.Verified)
                            {
                                _Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
                                _Entity.XCHG_RATE = objCCYRTBM.XCHG_RATE;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.ACC_CODE=" + _Entity.ACC_CODE);
                    ACCDTBMEntity objACCDTBM;
                    if (!Util.IsNullOrEmpty(_Entity.ACC_CODE))
                    {
                        this.objRetrieveEntity = new CriteriaRetrieve(typeof(ACCDTBMEntity));
                        this.objRetrieveEntity.Top = 1;
                        this.objCondition = this.objRetrieveEntity.NewCondition();
                        this.objCondition.Equals("ACC_CODE", _Entity.ACC_CODE);
                        _DataPermission.TABLE_NAME = "ACCDTBM";
                        _DataPermission.AccessCondition(this.objCondition);
                        this.objEntityContainer = base.Trans.RetrieveEntitys(this.objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "ACCDTBM" + this.objEntityContainer.Count);
                        if (this.objEntityContainer.Count > 0)
                        {

                            objACCDTBM = (ACCDTBMEntity)this.objEntityContainer[0];
                            if (objACCDTBM.Verified)
                            {
                                _Entity.ACC_CODE = objACCDTBM.ACC_CODE;
                                _Entity.ACC_NAME01 = objACCDTBM.ACC_NAME01;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                    Decimal RTN_Dr_Amt = 0;
                    Decimal RTN_Cr_Amt = 0;

                    QueryRows oQueryRows = new QueryRows(this.Trans);
                    oQueryRows.CommandText = "SELECT * FROM ARVDTLM WHERE AR_NO='" + EscapeSql(_Entity.AR_NO) + "'";
                    oQueryRows.Open();
                    while (!(oQueryRows.EOF))
                    {
                        if (oQueryRows.getValue("SIGN_CODE") == "D")
                        {
                            RTN_Dr_Amt = RTN_Dr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                        }
                        else
                        {
                            RTN_Cr_Amt = RTN_Cr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                        }

                        oQueryRows.MoveNext();
                    }
                    oQueryRows.Close();

                    _Entity.AR_DR_AMT = RTN_Dr_Amt;
                    _Entity.AR_CR_AMT = RTN_Cr_Amt;
                    _Entity.DIFF_DET_AMT = _Entity.AR_DR_AMT - _Entity.AR_CR_AMT;
                    //END
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(objARVDTLM.ZADD_DATE);
                    _Entity.UZADD_USER = objARVDTLM.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objARVDTLM.ZCHG_DATE);
                    _Entity.UZCHG_USER = objARVDTLM.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objARVDTLM.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objARVDTLM.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objARVDTLM.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objARVDTLM.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objARVDTLM.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objARVDTLM.ZSECURITY_CODE6;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataNotFd", ""));
            }
            return _Entity;
        }

        /// <summary>
        /// Removes the stored line whose AR_DT matches, after checking the DELETE right and the
        /// header status. The voucher totals are recomputed after the delete call.
        /// </summary>
        public UID02205BE Delete(UID02205BE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02205B", base.ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02205B", "NotDeleteRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "DELETE";
            // Delete does not call Verify, so a blank AR_DT is checked here and the header status
            // check below is done with ATVT_CODE set to DELETE.
            if (_Entity.AR_DT == "")
            {
                _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataMiss", ""));
                return _Entity;
            }

            // When the voucher header exists and its ODTP_STATUS refuses DELETE under rule
            // ODTP_CODE_DT, the call throws. If no header is found, the delete goes ahead.
            CriteriaRetrieve objHeaderRetrieve = new CriteriaRetrieve(typeof(ARVHDTMEntity));
            this.objCondition = objHeaderRetrieve.NewCondition();
            this.objCondition.Equals("AR_NO", _Entity.AR_NO);
            EntityObject __objEntityObject = base.Trans.RetrieveEntity(objHeaderRetrieve);
            if (__objEntityObject != null)
            {
                ARVHDTMEntity entityARVHDTM = (ARVHDTMEntity)__objEntityObject;
                ZZStatusCheck objZZStatusCheck = new ZZStatusCheck();
                objZZStatusCheck.Trans = base.Trans;
                if (!objZZStatusCheck.Validate("ODTP_CODE_DT", entityARVHDTM.ODTP_STATUS, _Entity.ATVT_CODE))
                {
                    throw new LogisticException("ODTP_STATUS", objZZStatusCheck.Caption, entityARVHDTM.ODTP_STATUS);
                }
            }

            this.objRetrieveEntity = new CriteriaRetrieve(typeof(ARVDTLMEntity));
            this.objCondition = this.objRetrieveEntity.NewCondition();
            this.objCondition.Equals("AR_DT", _Entity.AR_DT);
            // DeleteCondition adds the deletion permission filter to the AR_DT lookup.
            _DataPermission.DeleteCondition(this.objCondition);
            EntityObject objEntityObject = base.Trans.RetrieveEntity(this.objRetrieveEntity);
            if (objEntityObject != null)
            {
                if (objEntityObject.Verified)
                {
                    // After the delete call, the voucher totals are recomputed through the same
                    // transaction, with D rows as debit and all others as credit.
                    base.Trans.DeleteEntity(objEntityObject);


                    Decimal RTN_Dr_Amt = 0;
                    Decimal RTN_Cr_Amt = 0;

                    QueryRows oQueryRows = new QueryRows(this.Trans);
                    oQueryRows.CommandText = "SELECT * FROM ARVDTLM WHERE AR_NO='" + EscapeSql(_Entity.AR_NO) + "'";
                    oQueryRows.Open();
                    while (!(oQueryRows.EOF))
                    {
                        if (oQueryRows.getValue("SIGN_CODE") == "D")
                        {
                            RTN_Dr_Amt = RTN_Dr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                        }
                        else
                        {
                            RTN_Cr_Amt = RTN_Cr_Amt + Math.Abs(oQueryRows.getDecimal("AR_DET_AMT"));
                        }

                        oQueryRows.MoveNext();
                    }
                    oQueryRows.Close();

                    _Entity.AR_DR_AMT = RTN_Dr_Amt;
                    _Entity.AR_CR_AMT = RTN_Cr_Amt;
                    _Entity.DIFF_DET_AMT = _Entity.AR_DR_AMT - _Entity.AR_CR_AMT;
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("AR_DT", "DataNotFd", ""));
            }
            return _Entity;
        }

        /// <summary>
        /// Hook for custom screen actions; it returns the entity unchanged.
        /// </summary>
        public UID02205BE UserDefine(XEventArgs objEventArgs, UID02205BE _Entity)
        {
            return _Entity;
        }
    }
}
