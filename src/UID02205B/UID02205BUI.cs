/*
 * Moves one ARVDTLM record between a page view (UID02205BV) and a model (UID02205BM), and defines
 * the entity (UID02205BE) that carries the record. OnInit must run first: it loads the view from
 * the HTTP request and copies the database name that Process later uses to open a writeable
 * StreamContext. Process gives that context to the model and calls base.Process. Any exception
 * there is rolled back and reported through the view, and the context is closed in every case.
 * Each On* handler sends the view's entity to the model and, on success, puts the returned entity
 * and the event status and stage back into the view. The handlers always copy the model's
 * exception list to the view.
 */
using System;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;

using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

using Ixlelin.Framework.UI;
using Ixlelin.Framework;
using Dot.StreamObject;
namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Page action for the UID02205B panel. The view holds page state across requests and the model
    /// does the data work. This class decides when to commit and what the view keeps.
    /// </summary>
    public class UID02205BUI : BaseAction
    {
        private const string ZFILE_NAME = "UID02205BC";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Shared by OnRetrieve and OnUserDef. Both set UDEF_CODE on it before calling the model,
        /// and OnRetrieve's LOOKUP branch also adds lookup entries to its Data.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02205BM _UID02205BM = new UID02205BM();

        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        /// <summary>
        /// Only ACTIVETAB writes to this panel, restoring its VIEW_STATUS from the saved panel
        /// context.
        /// </summary>
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private ZZCaptions _Captions = new ZZCaptions();

        private UID02205BV _UID02205BV = new UID02205BV();

        public UID02205BUI() { }

        /// <summary>
        /// cDefined_Code decides how the entity is prepared: LOOKUP passes search text and columns,
        /// PICKUP takes AR_DT from the event options, and ACTIVETAB restores saved panel state. Any
        /// other code, such as the "NEXT" sent by OnDelete, only sets AR_NO.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code) {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            // Entity whose key fields are filled in below before it goes to the model's Retrieves.
            UID02205BE _UID02205BE = this._UID02205BV.Entity;
            if (cDefined_Code == "LOOKUP")
            {
                // An empty column option falls through to the else branch, which searches on
                // AR_DT.
                if (_UID02205BV.ZZWebOption != "")
                {
                    if (_UID02205BV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02205BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02205BV.ZZWebOption;
                        // Saves the lookup text and column under the "UID02205B" panel so that
                        // ACTIVETAB can restore them later.
                        _UID02205BV.ZZPanels["UID02205B", "lookup"] = _UID02205BV.ZZLookup;
                        _UID02205BV.ZZPanels["UID02205B", "column"] = _UID02205BV.ZZWebOption;
                    }
                    else
                    {
                        // Each entry begins with ';', so the list starts with a separator, e.g.
                        // ";ARVDTLM.AR_NO;ARVDTLM.AR_DT;…" with six columns in all.
                        string cColumns = "";
                        cColumns += ";ARVDTLM.AR_NO";
                        cColumns += ";ARVDTLM.AR_DT";
                        cColumns += ";ARVDTLM.CCY_CODE";
                        cColumns += ";ARVDTLM.ACC_CODE";
                        cColumns += ";ARVDTLM.SIGN_CODE";
                        cColumns += ";ARVDTLM.AR_RMKS";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02205BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumns;
                        _UID02205BV.ZZPanels["UID02205B", "lookup"] = _UID02205BV.ZZLookup;
                        // The marker is saved instead of the column list. When ACTIVETAB restores
                        // it into ZZWebOption, a later LOOKUP takes this same any-column branch
                        // again.
                        _UID02205BV.ZZPanels["UID02205B", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02205BV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "AR_DT";
                    _UID02205BV.ZZPanels["UID02205B", "lookup"] = _UID02205BV.ZZLookup;
                    // Saves the empty option rather than "AR_DT", so a restored lookup again
                    // reaches this default branch.
                    _UID02205BV.ZZPanels["UID02205B", "column"] = _UID02205BV.ZZWebOption;
                }
            }

            else if (cDefined_Code == "PICKUP")
            {
                // Splits the event options into '|'-separated entries of key=value pairs with
                // Base64 decoding turned on. Only the AR_DT value is read.
                Spliter _Spliter = new
                Spliter(this._UID02205BV.ZZEventOpts);
                _Spliter.Separator = '|';
                _Spliter.Separatorb = '=';
                _Spliter.DecodeBase64 = true;
                _Spliter.Split();
                _UID02205BE.AR_DT = _Spliter["AR_DT"];
            }

            else if (cDefined_Code == "ACTIVETAB")
            {
                // Brings back the lookup text, column and stage saved for this panel, so switching
                // tabs keeps the previous search.
                _UID02205BV.ZZLookup = _UID02205BV.ZZPanels["UID02205B", "lookup"];
                _UID02205BV.ZZWebOption = _UID02205BV.ZZPanels["UID02205B", "column"];
                _UID02205BV.ZZEventStage = _UID02205BV.ZZPanels["UID02205B", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02205BV.ZZPanels.getVContexts("UID02205B", "view_status");
                _UID02205BE.AR_NO = _UID02205BV.ZZPanels["UID02205A", "XAR_NO"];
            }
            // Every path, PICKUP and NEXT included, ends up with AR_NO taken from the UID02205A
            // panel's XAR_NO. This replaces any AR_NO the entity already had.
            _UID02205BE.AR_NO = _UID02205BV.ZZPanels["UID02205A", "XAR_NO"];

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // The model gets the event arguments (code, plus the lookup entries for LOOKUP) and
            // the prepared entity, and returns the entity it loaded.
            _UID02205BE = _UID02205BM.Retrieves(_XEventArgs, _UID02205BE);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02205BE.DATA_STATUS_CODE);
            foreach (LogisticException obj in _UID02205BE.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + obj.Name + " - " + obj.Logistic + " - " + obj.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02205BE.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, _UID02205BE.AR_DT);

            // The loaded entity replaces the view's entity only when the model marks it
            // "Verified". Otherwise the view keeps its earlier entity, while the exceptions are
            // still passed on below.
            if (cDefined_Code == "LOOKUP")
            {
                if (_UID02205BE.DATA_STATUS_CODE == "Verified")
                {
                    _UID02205BV.Entity = _UID02205BE;
                    // Copies the event's status and stage into the view's current status and
                    // stage, so the page reflects the event that just completed.
                    _UID02205BV.ZZVIEW_STATUS_CODE = _UID02205BV.ZZEventStatus;
                    _UID02205BV.ZZVIEW_STAGEU_CODE = _UID02205BV.ZZEventStage;
                }
            }
            else
            {
                if (_UID02205BE.DATA_STATUS_CODE == "Verified")
                {
                    _UID02205BV.Entity = _UID02205BE;
                    _UID02205BV.ZZVIEW_STATUS_CODE = _UID02205BV.ZZEventStatus;
                    _UID02205BV.ZZVIEW_STAGEU_CODE = _UID02205BV.ZZEventStage;
                }
            }
            // Runs in every case, so the view always shows this retrieve's messages, even when the
            // entity was not accepted.
            _UID02205BV.Exceptions = _UID02205BE.Exceptions;
        }

        /// <summary>
        /// Asks the model to fill default values into the view's entity. The result is committed
        /// and shown only when the model reports no exceptions.
        /// </summary>
        public override void OnDefault()
        {
            UID02205BE _UID02205BE = this._UID02205BM.Default(this._UID02205BV.Entity);
            if (_UID02205BE.Exceptions.Count == 0)
            {
                // The commit happens before the view is updated, so the page only shows defaults
                // that were written successfully.
                base.Trans.Commit();
                _UID02205BV.Entity = _UID02205BE;
                _UID02205BV.ZZVIEW_STATUS_CODE = _UID02205BV.ZZEventStatus;
                _UID02205BV.ZZVIEW_STAGEU_CODE = _UID02205BV.ZZEventStage;
            }
            _UID02205BV.Exceptions = _UID02205BE.Exceptions;
        }

        /// <summary>
        /// Sends the edited entity to the model. An empty exception list counts as success, which
        /// leads to a commit and a view refresh. Otherwise the view keeps the values the user
        /// entered, and the model's messages are shown with them.
        /// </summary>
        public override void OnUpdate()
        {
            UID02205BE _UID02205BE = this._UID02205BM.Update(this._UID02205BV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02205BE.DATA_STATUS_CODE);
            foreach(LogisticException obj in _UID02205BE.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + obj.Name + " - " + obj.Logistic + " - " + obj.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02205BE.Exceptions.Count);


            // Success is judged only by the exception count, not by DATA_STATUS_CODE.
            if (_UID02205BE.Exceptions.Count == 0)
            {
                base.Trans.Commit();
                _UID02205BV.Entity = _UID02205BE;
                _UID02205BV.ZZVIEW_STATUS_CODE = _UID02205BV.ZZEventStatus;
                _UID02205BV.ZZVIEW_STAGEU_CODE = _UID02205BV.ZZEventStage;
            }
            _UID02205BV.Exceptions = _UID02205BE.Exceptions;
        }
        /// <summary>
        /// Same commit-on-no-exceptions flow as OnUpdate, using the model's AddNew.
        /// </summary>
        public override void OnAddNew()
        {
            UID02205BE _UID02205BE = this._UID02205BM.AddNew(this._UID02205BV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02205BE.DATA_STATUS_CODE);
            foreach (LogisticException obj in _UID02205BE.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + obj.Name + " - " + obj.Logistic + " - " + obj.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02205BE.Exceptions.Count);
            if (_UID02205BE.Exceptions.Count == 0)
            {
                base.Trans.Commit();
                _UID02205BV.Entity = _UID02205BE;
                _UID02205BV.ZZVIEW_STATUS_CODE = _UID02205BV.ZZEventStatus;
                _UID02205BV.ZZVIEW_STAGEU_CODE = _UID02205BV.ZZEventStage;
            }
            _UID02205BV.Exceptions = _UID02205BE.Exceptions;
        }
        public override void OnDelete()
        {
            UID02205BE _UID02205BE = this._UID02205BM.Delete(this._UID02205BV.Entity);
            if (_UID02205BE.Exceptions.Count == 0)
            {
                base.Trans.Commit();
                // "NEXT" matches none of OnRetrieve's special branches, so only AR_NO is set
                // before the model's Retrieves runs.
                OnRetrieve("NEXT");
                _UID02205BV.ZZVIEW_STATUS_CODE = _UID02205BV.ZZEventStatus;
                _UID02205BV.ZZVIEW_STAGEU_CODE = _UID02205BV.ZZEventStage;
            }
            _UID02205BV.Exceptions = _UID02205BE.Exceptions;
        }

        /// <summary>
        /// Passes a custom action to the model with the action code, defined code, current view
        /// status and the fixed sender "UID02205B". Unlike add, update and delete, this handler
        /// calls no Commit.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code) {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = this._UID02205BV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02205B";

            UID02205BE _UID02205BE = this._UID02205BM.UserDefine(_XEventArgs, this._UID02205BV.Entity);
            if (_UID02205BE.Exceptions.Count == 0)
            {
                _UID02205BV.Entity = _UID02205BE;
                _UID02205BV.ZZVIEW_STATUS_CODE = this._UID02205BV.ZZEventStatus;
                _UID02205BV.ZZVIEW_STAGEU_CODE = this._UID02205BV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02205BV.Exceptions = _UID02205BE.Exceptions;
        }

        /// <summary>
        /// The order here matters. The context is created and made writeable before the model
        /// receives it. The model gets the live block and is initialised before base.Process runs.
        /// DbName must already be set by OnInit.
        /// </summary>
        public override void Process()
        {
            try
            {
                base.Trans = new StreamContext(DbName);
                base.Trans.Writeable = true;
                _UID02205BM.Trans = base.Trans;
                _UID02205BM.ZZLiveBlock = _UID02205BV.ZZLiveBlock;
                _UID02205BM.Initialize();

                // Exceptions raised below here are handled by the catch blocks that follow, so
                // they reach the view instead of the caller.
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException _LogisticException)
            {
                // Business errors are shown to the user unchanged.
                this._UID02205BV.Exceptions.Add(_LogisticException);
                ZZTrace.Error(ZFILE_NAME, _LogisticException);
                // A failed rollback is logged but not rethrown, so the original business error is
                // still what the view reports.
                try
                {
                    base.Trans.RollBack();
                }
                catch (Exception _Exception) { ZZTrace.Error(ZFILE_NAME, _Exception); }
            }
            catch (Exception ex)
            {
                // Other errors are replaced by a generic "SystemError" entry, so internal details
                // stay in the trace log and out of the page. Rollback failures here are ignored.
                this._UID02205BV.Exceptions.Add(new LogisticException("UID02205B", "SystemError", ""));
                ZZTrace.Error(ZFILE_NAME, ex);
                try { base.Trans.RollBack(); }catch (Exception) { }
            }
            finally
            {
                // Runs on success and on failure, so the context opened at the start of Process is
                // always closed.
                base.Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        /// <summary>
        /// The view reads the request first, because every value copied after it comes from the
        /// view. setValue is called last, after the base class and the model have been given their
        /// settings.
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {
            _UID02205BV.OnInit(objHttpContext);
            base.DbName = _UID02205BV.DbName;
            base.ZZEventArgs = _UID02205BV.ZZEventArgs;
            base.ZZVIEW_STATUS_CODE = _UID02205BV.ZZVIEW_STATUS_CODE;
            this._UID02205BM.ZZLOGON_ID = this._UID02205BV.ZZLOGON_ID;
            _UID02205BV.setValue();
        }

        /// <summary>
        /// Reads the values back from the view before it writes its HTML.
        /// </summary>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            _UID02205BV.getValue();
            _UID02205BV.Render(objTextWriter);
        }

    }

    /// <summary>
    /// Record for one ARVDTLM row. Members mapped to table "VARIABLE" hold values not stored in
    /// ARVDTLM columns, such as an account name and debit, credit and difference amounts. Members
    /// without a mapping carry status, activity and audit data.
    /// </summary>
    public class UID02205BE : EntityObject
    {
        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "AR_NO")]
        public string AR_NO {
            get { return this._AR_NO; }
            set { this._AR_NO = value; }
        }

        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "SERIAL_NO")]
        public int SERIAL_NO {
            get { return this._SERIAL_NO; }
            set { this._SERIAL_NO = value; }
        }

        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "AR_DT")]
        public string AR_DT {
            get { return this._AR_DT; }
            set { this._AR_DT = value; }
        }


        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "CCY_CODE")]
        public string CCY_CODE {
            get { return this._CCY_CODE; }
            set { this._CCY_CODE = value; }
        }

        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "XCHG_RATE")]
        public decimal XCHG_RATE {
            get { return this._XCHG_RATE; }
            set { this._XCHG_RATE = value; }
        }

        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "ACC_CODE")]
        public string ACC_CODE {
            get { return this._ACC_CODE; }
            set { this._ACC_CODE = value; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ACC_NAME01")]
        public string ACC_NAME01 {
            get { return this._ACC_NAME01; }
            set { this._ACC_NAME01 = value; }
        }

        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "SIGN_CODE")]
        public string SIGN_CODE {
            get { return this._SIGN_CODE; }
            set { this._SIGN_CODE = value; }
        }

        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "AR_CCY_AMT")]
        public decimal AR_CCY_AMT {
            get { return this._AR_CCY_AMT; }
            set { this._AR_CCY_AMT = value; }
        }

        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "AR_DET_AMT")]
        public decimal AR_DET_AMT {
            get { return this._AR_DET_AMT; }
            set { this._AR_DET_AMT = value; }
        }

        [AttributeMapping(TableName = "ARVDTLM", ColumnName = "AR_RMKS")]
        public string AR_RMKS {
            get { return this._AR_RMKS; }
            set { this._AR_RMKS = value; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "AR_DR_AMT")]
        public decimal AR_DR_AMT {
            get { return this._AR_DR_AMT; }
            set { this._AR_DR_AMT = value; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "AR_CR_AMT")]
        public decimal AR_CR_AMT {
            get { return this._AR_CR_AMT; }
            set { this._AR_CR_AMT = value; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "DIFF_DET_AMT")]
        public decimal DIFF_DET_AMT {
            get { return this._DIFF_DET_AMT; }
            set { this._DIFF_DET_AMT = value; }
        }

        /// <summary>
        /// OnRetrieve keeps a loaded entity only when this equals "Verified". A new entity starts
        /// as "Unproven".
        /// </summary>
        public string DATA_STATUS_CODE
        {
            get { return this._DATA_STATUS_CODE; }
            set { this._DATA_STATUS_CODE = value; }
        }

        public string DATA_ATVT_CODE
        {
            get { return this._DATA_ATVT_CODE; }
            set { this._DATA_ATVT_CODE = value; }
        }

        public string ATVT_CODE
        {
            get { return this._ATVT_CODE; }
            set { this._ATVT_CODE = value; }
        }

        public string P_DATA
        {
            get { return this._P_DATA; }
            set { this._P_DATA = value; }
        }

        public Wxf Wxf
        {
            get { return this._Wxf; }
            set { this._Wxf = value; }
        }

        /// <summary>
        /// Computed on every read as Base64 of "AR_DT=" plus the current AR_DT, so it changes
        /// whenever AR_DT does.
        /// </summary>
        public string PK_DATA
        {
            get { return ZZGeneral.Base64Encoder("AR_DT="+AR_DT); }
        }

        /// <summary>
        /// A new, empty list for each entity. The UI handlers treat an empty list as success and
        /// copy it to the view whatever it holds.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
       
        private string _AR_NO = "";

        private int _SERIAL_NO = 0;

        private string _AR_DT = "";
        
        private string _CCY_CODE = "";

        private decimal _XCHG_RATE = 0;

        private string _ACC_CODE = "";

        private string _ACC_NAME01 = "";

        private string _SIGN_CODE = "";

        private decimal _AR_CCY_AMT = 0;

        private decimal _AR_DET_AMT = 0;

        private string _AR_RMKS = "";

        private decimal _AR_DR_AMT = 0;

        private decimal _AR_CR_AMT = 0;

        private decimal _DIFF_DET_AMT = 0;
      
        private string _DATA_ATVT_CODE = "";

        /// <summary>
        /// Default status, so an entity never counts as verified until the model sets it.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";

        private string _ATVT_CODE = "";

        private string _P_DATA = "";

        private Wxf _Wxf = new Wxf();

        /// <summary>
        /// Six security code slots, all empty by default. They are exposed through the
        /// USECURITY_CODE1 to USECURITY_CODE6 properties below.
        /// </summary>
        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";

        /// <summary>
        /// Starts at 50 until the USECURITY_RIGHT setter changes it.
        /// </summary>
        private int _USECURITY_RIGHT = 50;

        /// <summary>
        /// Add and change stamps are kept as plain strings, each starting empty.
        /// </summary>
        private string _UZADD_DATE = "";

        private string _UZADD_USER = "";

        private string _UZCHG_DATE = "";

        private string _UZCHG_USER = "";

        public string USECURITY_CODE1
        {
            get { return this._USECURITY_CODE1; }
            set { this._USECURITY_CODE1 = value; }
        }

        public string USECURITY_CODE2
        {
            get { return this._USECURITY_CODE2; }
            set { this._USECURITY_CODE2 = value; }
        }

        public string USECURITY_CODE3
        {
            get { return this._USECURITY_CODE3; }
            set { this._USECURITY_CODE3 = value; }
        }

        public string USECURITY_CODE4
        {
            get { return this._USECURITY_CODE4; }
            set { this._USECURITY_CODE4 = value; }
        }

        public string USECURITY_CODE5
        {
            get { return this._USECURITY_CODE5; }
            set { this._USECURITY_CODE5 = value; }
        }

        public string USECURITY_CODE6
        {
            get { return this._USECURITY_CODE6; }
            set { this._USECURITY_CODE6 = value; }
        }

        public int USECURITY_RIGHT
        {
            get { return this._USECURITY_RIGHT; }
            set { this._USECURITY_RIGHT = value; }
        }

        public string UZADD_DATE
        {
            get { return this._UZADD_DATE; }
            set { this._UZADD_DATE = value; }
        }

        public string UZADD_USER
        {
            get { return this._UZADD_USER; }
            set { this._UZADD_USER = value; }
        }

        public string UZCHG_DATE
        {
            get { return this._UZCHG_DATE; }
            set { this._UZCHG_DATE = value; }
        }

        public string UZCHG_USER
        {
            get { return this._UZCHG_USER; }
            set { this._UZCHG_USER = value; }
        }

    }
}
