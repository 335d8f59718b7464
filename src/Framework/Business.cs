/*
 * Wraps the program's own tables in small lookups, each running a parameterized query through
 * BLogic's Select or First: defaults, settings, document rights, per-user row security, status
 * blocks, key counters and stored queries. Each needs its Trans set before use, and several also
 * read UID_CODE or ZZLOGON_ID from BLogic. ZZSQLStatement turns a ZZUSQLM row into a ZZQLite.
 * Where clauses are added to that ZZQLite with their values as @p parameters, and then Make writes
 * SQLStatement for the grids and pick lists to run. ZZCOLUMN asks StreamContext for primary key
 * columns, and Wxf collects query rows with a key string per row.
 */
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    // The current value where it is set, else the panel's default for the column (ZZDEFAULTM).
    public class ZZDefault : BLogic
    {
        /// <summary>
        /// Reads the panel's default for the column, keyed by the UID_CODE of BLogic; First gives
        /// an empty row where ZZDEFAULTM has none.
        /// </summary>
        private string Value(string cColumn)
        {
            return First("SELECT DEFAULT_VALUE FROM ZZDEFAULTM WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn)
                .getValue("DEFAULT_VALUE");
        }

        /// <summary>
        /// 0 counts as not set, so an explicit 0 can't be kept: getDefault("QTY", 0) returns the
        /// stored default converted by XConvert.ToInt, while getDefault("QTY", 5) returns 5 without
        /// a query.
        /// </summary>
        public int getDefault(string cColumn, int nValue)
        {
            return nValue != 0 ? nValue : new XConvert().ToInt(Value(cColumn));
        }

        public string getDefault(string cColumn, string cValue)
        {
            // Only the empty string counts as not set; a value of blanks is kept as given.
            return cValue != "" ? cValue : Value(cColumn);
        }

        public decimal getDefault(string cColumn, decimal nValue)
        {
            // As with the int overload, 0 (and so also 0.00) falls back to the stored default,
            // read through XConvert.ToDecimal.
            return nValue != 0 ? nValue : new XConvert().ToDecimal(Value(cColumn));
        }
    }

    // A setting of ZZSETTINGM, the given default where it has no row.
    public class ZZSetting : BLogic
    {
        public bool getBoolean(string cCode, string cDefault)
        {
            // MAX makes the query return one row even where no setting matches; MAX over no rows
            // is NULL, so COALESCE puts cDefault in its place.
            return First("SELECT COALESCE(MAX(SETTING_VALUE), @p1) AS SETTING_VALUE FROM ZZSETTINGM WHERE SETTING_CODE = @p0",
                cCode, cDefault).getBoolean("SETTING_VALUE");
        }
    }

    // A user holds a right on a panel where ZZDOCSRIGHT has its row.
    public class ZZDocsPermission : BLogic
    {
        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRight)
        {
            // Any matching row grants the right; the selected value itself is never read.
            return Select("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
                cUID_CODE, cLOGON_ID, cRight).Count > 0;
        }
    }

    // The user's security codes for TABLE_NAME (ZZDATAAUTH): a row is in reach where each code the user
    // holds is the row's code or the row has none.
    public class ZZDataPermission : BLogic
    {
        /// <summary>
        /// The table whose security codes AccessCondition applies; changing it makes the next
        /// AccessCondition reload ACCESS_AUTH.
        /// </summary>
        public string TABLE_NAME = "";
        public VContexts ACCESS_AUTH = new VContexts();

        public void DataAccessRight()
        {
            // Loads the user's row for TABLE_NAME; ZZLOGON_ID of BLogic must be set first.
            ACCESS_AUTH = First("SELECT * FROM ZZDATAAUTH WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME);
        }

        public void AccessCondition(Condition objCondition)
        {
            // ACCESS_AUTH is reused while it belongs to TABLE_NAME, so repeated calls for the same
            // table share one query.
            if (ACCESS_AUTH.getValue("TABLE_NAME") != TABLE_NAME) DataAccessRight();
            // Codes 1 to 6: for SECURITY_CODE2 set to S1 the term is ZSECURITY_CODE2 = @pN OR
            // ZSECURITY_CODE2 = '', and Condition.Sql wraps each term in parentheses so this OR
            // does not loosen the other terms joined by AND. An empty code adds no term, leaving
            // that column unrestricted.
            for (int i = 1; i <= 6; i++)
            {
                string cCode = ACCESS_AUTH.getValue("SECURITY_CODE" + i);
                if (cCode != "") objCondition.Add("ZSECURITY_CODE" + i + " = {0} OR ZSECURITY_CODE" + i + " = ''", cCode);
            }
        }

        public void UpdateCondition(Condition objCondition)
        {
            // Updates are held to the same rows as reads.
            AccessCondition(objCondition);
        }

        public void DeleteCondition(Condition objCondition)
        {
            // Deletes are held to the same rows as reads.
            AccessCondition(objCondition);
        }
    }

    // false where ZZSTATUSCHK blocks the activity for that status; Caption then says why.
    public class ZZStatusCheck : BLogic
    {
        public string Caption = "";

        public bool Validate(string cCheck_Code, string cStatus, string cActivity)
        {
            // Any row blocks the activity; with several rows only the first one's CAPTION is kept.
            List<VContexts> objBlocks = Select("SELECT CAPTION FROM ZZSTATUSCHK WHERE CHECK_CODE = @p0 AND STATUS_CODE = @p1"
                + " AND ATVT_CODE = @p2", cCheck_Code, cStatus, cActivity);
            // Caption is reset on every call, so a passing check clears the text left by an
            // earlier failure.
            Caption = objBlocks.Count > 0 ? objBlocks[0].getValue("CAPTION") : "";
            return objBlocks.Count == 0;
        }
    }

    // LAST_NO: the next SERIAL_NO under the link value; DT_NO: a new line key from the prefix's counter.
    public class ZZHDKeyLib : BLogic
    {
        /// <summary>
        /// Set through LNK_COLUMN; it goes into the SQL text as a column name, while
        /// LNK_COLUMN_VALUE goes as a parameter.
        /// </summary>
        private string _LNK_COLUMN = "";
        public string LNK_COLUMN_VALUE = "";
        public string PREFIX_CODE = "";
        public int LAST_NO;
        public string DT_NO = "";

        /// <summary>
        /// Must run before getSerial, which needs the column to filter on.
        /// </summary>
        public void LNK_COLUMN(string cColumn, string cValue)
        {
            _LNK_COLUMN = cColumn;
            LNK_COLUMN_VALUE = cValue;
        }

        public void getSerial(string cTable)
        {
            // One more than the highest SERIAL_NO among rows with the link value, 1 where there
            // are none: serials 1, 2 and 4 give 5.
            LAST_NO = First("SELECT COALESCE(MAX(SERIAL_NO), 0) + 1 AS LAST_NO FROM " + cTable + " WHERE " + _LNK_COLUMN + " = @p0",
                LNK_COLUMN_VALUE).getInteger("LAST_NO");
            // Creates the prefix counter at 1 or adds 1 to it; the upsert relies on PREFIX_CODE
            // being a unique or primary key of ZZHDKEYM.
            Select("INSERT INTO ZZHDKEYM VALUES (@p0, 1) ON DUPLICATE KEY UPDATE LAST_NO = LAST_NO + 1", PREFIX_CODE);
            // Reads the counter back and pads it to 11 digits after D: counter 42 gives
            // D00000000042. With a writeable StreamContext the increment and this read share one
            // connection and transaction.
            DT_NO = "D" + First("SELECT LAST_NO FROM ZZHDKEYM WHERE PREFIX_CODE = @p0", PREFIX_CODE).getInteger("LAST_NO").ToString("D11");
        }
    }

    // A stored query (ZZUSQLM) into oZZQLite; Restrict limits its rows.
    public class ZZSQLStatement : BLogic
    {
        /// <summary>
        /// Row limit copied into the ZZQLite; 0 or less means no LIMIT.
        /// </summary>
        public int Restrict;
        public ZZQLite oZZQLite;

        public void Process(string cUSQL_CODE)
        {
            // The stored query row; its COLUMNS value holds Table.Column entries separated by ';'.
            VContexts objQuery = First("SELECT * FROM ZZUSQLM WHERE USQL_CODE = @p0", cUSQL_CODE);
            oZZQLite = new ZZQLite();
            // Each entry is split at '.': CUST.NAME becomes table CUST and column NAME, whose Name
            // reads CUST.NAME again. An entry without a dot throws at cNames[1].
            foreach (string cColumn in objQuery.getValue("COLUMNS").Split(';'))
            {
                string[] cNames = cColumn.Split('.');
                oZZQLite.AttributeMappings.Add(new AttributeMapping { TableName = cNames[0], ColumnName = cNames[1] });
            }
            oZZQLite.From = objQuery.getValue("FROM_TEXT");
            oZZQLite.OrderBy = objQuery.getValue("ORDER_TEXT");
            oZZQLite.Restrict = Restrict;
        }
    }

    public class ZZQLite
    {
        /// <summary>
        /// Where clauses that Make joins by AND.
        /// </summary>
        private List<string> _Where = new List<string>();
        internal string From = "";
        internal string OrderBy = "";
        internal int Restrict;
        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public List<object> Parameters = new List<object>();
        public string SQLStatement = "";

        // the value goes with the statement as a parameter
        private string Parameter(string cValue)
        {
            Parameters.Add(cValue);
            // The name matches the value's position in Parameters: the first value is @p0, the
            // third @p2.
            return "@p" + (Parameters.Count - 1);
        }

        // cKind "": the column contains the value; ZZLOOKUP_ANY_COLUMN: any column of the ';'-list does
        public void AddXWhereClause(string cKind, string cColumns, string cValue)
        {
            // Empty names are dropped, so a list such as A.X;;A.Y or one with a trailing ';'
            // yields only real columns.
            string[] cNames = (cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new[] { cColumns }).Where(x => x != "").ToArray();
            if (cValue != "" && cNames.Length > 0)
            {
                // Each column takes its own parameter holding the same pattern: columns A.X;A.Y
                // with value ab give (A.X LIKE @p0 OR A.Y LIKE @p1), both parameters %ab%. An
                // empty value or no column adds no clause.
                _Where.Add("(" + string.Join(" OR ", cNames.Select(x => x + " LIKE " + Parameter(Condition.LikeContains(cValue)))) + ")");
            }
        }

        internal void AddSimpleWhereClause(string cTable, string cColumn, string cValue)
        {
            // Exact match on Table.Column, with the value as a parameter.
            _Where.Add(cTable + "." + cColumn + " = " + Parameter(cValue));
        }

        public void Make()
        {
            // Call after all clauses are added; it rebuilds SQLStatement from the current state
            // each time. Columns T.A and T.B, From T, one clause, order T.A and Restrict 10 give
            // SELECT T.A, T.B FROM T WHERE ... ORDER BY T.A LIMIT 10.
            SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(x => x.Name)) + " FROM " + From
                + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where) : "")
                + (OrderBy != "" ? " ORDER BY " + OrderBy : "") + (Restrict > 0 ? " LIMIT " + Restrict : "");
        }
    }

    // PK_COLUMN_BIT: the column is part of its table's primary key.
    public class ZZCOLUMN : BLogic
    {
        /// <summary>
        /// Holds the answer for the last column passed to getDefault.
        /// </summary>
        public bool PK_COLUMN_BIT;

        public void getDefault(string cTable, string cColumn)
        {
            // StreamContext.Keys caches the key list per table, so asking once per cell costs one
            // query per table.
            PK_COLUMN_BIT = Trans.Keys(cTable).Contains(cColumn);
        }
    }

    // The rows of a query: the columns declared, then each row's cells and key (PK_DATA).
    public class Wxf
    {
        /// <summary>
        /// The row being filled between AddNew and Update; setting a cell before the first AddNew
        /// fails on a null row.
        /// </summary>
        private Dictionary<string, object> _Row;
        public List<AttributeMapping> Columns = new List<AttributeMapping>();
        public List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
        /// <summary>
        /// Key text of the row being built; Update stores it under PK_DATA, so a column named
        /// PK_DATA would be overwritten.
        /// </summary>
        public string PK_DATA = "";

        public void XDeclareStart()
        {
            // Declaring columns starts from an empty list each time.
            Columns.Clear();
        }

        public void XDeclare(AttributeMapping objColumn)
        {
            Columns.Add(objColumn);
        }

        public void XDeclareFinal()
        {
            // Closing the declaration empties the rows, so each new declaration begins a new
            // result.
            Rows.Clear();
        }

        public void AddNew()
        {
            _Row = new Dictionary<string, object>();
            // Clears the key so a row without key columns stores an empty PK_DATA.
            PK_DATA = "";
        }

        public object this[string cName]
        {
            set { _Row[cName] = value; }
        }

        public void Update()
        {
            // Adds this dictionary object itself, so AddNew must come before the next row's cells
            // are set.
            _Row["PK_DATA"] = PK_DATA;
            Rows.Add(_Row);
        }
    }

    // The logged-on sessions (ZZLIVEBLOCK) that the program's sign-in writes.
    public class XLiveManagement : BLogic
    {
        /// <summary>
        /// One shared instance for the whole process; DbName and Trans set on it are seen by every
        /// caller.
        /// </summary>
        private static XLiveManagement _Instance = new XLiveManagement();
        public string DbName = "";

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public VContexts this[string cLiveBlock]
        {
            get
            {
                // Every read builds a fresh StreamContext; since it is not Writeable, its query
                // opens and closes its own connection.
                Trans = new StreamContext(DbName);
                return First("SELECT * FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", cLiveBlock);
            }
        }
    }
}
