/*
 * Runs SQL on MySQL through MySqlConnector. Every query of the program, from BLogic, QueryRows and
 * the entity methods, goes through StreamContext.Rows, which sends values as @p0, @p1, ...
 * parameters and returns rows as object arrays. The entity methods map a class with an Entity
 * suffix to a table and its public properties to columns, using the primary key the database
 * reports to load, upsert and delete one row. CriteriaRetrieve and Condition build WHERE, ORDER BY
 * and LIMIT text while appending values to a shared list, so each term's parameter number equals
 * its position in that list. QueryRows reads a whole result first and then steps through it like a
 * cursor.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MySqlConnector;

namespace Dot.StreamObject
{
    // One database, named by its connection string setting. Writeable: one connection and transaction
    // until Commit or RollBack, and the work after goes on in a new one; else a connection per call.
    public class StreamContext
    {
        /// <summary>
        /// Built once in the constructor; each new connection uses it.
        /// </summary>
        private readonly string _ConnectionString;
        /// <summary>
        /// The kept connection of a writeable context; null otherwise and after Close.
        /// </summary>
        private MySqlConnection _Connection;
        private MySqlTransaction _Transaction;
        /// <summary>
        /// Primary key columns per table, filled on first use and kept for the life of the context;
        /// a table without a primary key caches an empty list.
        /// </summary>
        private Dictionary<string, List<string>> _Keys = new Dictionary<string, List<string>>();
        /// <summary>
        /// Takes effect when Rows opens a connection, so set it before the first query of a
        /// transaction.
        /// </summary>
        public bool Writeable;

        public StreamContext(string cDbName)
        {
            // the driver sends parameter values for the NO_BACKSLASH_ESCAPES mode that each connection sets
            _ConnectionString = new MySqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings[cDbName].ConnectionString)
                { NoBackslashEscapes = true }.ConnectionString;
        }

        internal List<object[]> Rows(string cSQL, IList<object> objValues, out string[] cNames)
        {
            // Reuses the kept connection where there is one; otherwise a new one is opened for
            // this call alone.
            MySqlConnection objConnection = _Connection ?? new MySqlConnection(_ConnectionString);
            try
            {
                if (objConnection != _Connection)
                {
                    objConnection.Open();
                    // the code quotes values by doubling ' alone: backslashes are plain characters
                    new MySqlCommand("SET sql_mode = CONCAT(@@sql_mode, ',NO_BACKSLASH_ESCAPES')", objConnection).ExecuteNonQuery();
                    // Only a writeable context keeps the connection and starts a transaction on
                    // it; the finally block then leaves it open because it equals _Connection.
                    if (Writeable)
                    {
                        _Connection = objConnection;
                        _Transaction = objConnection.BeginTransaction();
                    }
                }
                // _Transaction is null outside a writeable context, so the command then runs
                // without one.
                using (MySqlCommand objCommand = new MySqlCommand(cSQL, objConnection, _Transaction))
                {
                    for (int i = 0; i < objValues.Count; i++)
                    {
                        // Values are bound by position, so the i-th value becomes @pi, and null
                        // goes as SQL NULL.
                        objCommand.Parameters.AddWithValue("@p" + i, objValues[i] ?? DBNull.Value);
                    }
                    using (MySqlDataReader objReader = objCommand.ExecuteReader())
                    {
                        // Names are read even for statements that return no result set, such as
                        // INSERT, where the array is empty.
                        cNames = Enumerable.Range(0, objReader.FieldCount).Select(objReader.GetName).ToArray();
                        List<object[]> objRows = new List<object[]>();
                        while (objReader.Read())
                        {
                            object[] objRow = new object[objReader.FieldCount];
                            // GetValues fills the array with the row's values, using DBNull for
                            // NULL cells.
                            objReader.GetValues(objRow);
                            objRows.Add(objRow);
                        }
                        return objRows;
                    }
                }
            }
            finally
            {
                // Closes a connection opened only for this call, also when the query fails; the
                // kept connection stays open.
                if (objConnection != _Connection) objConnection.Close();
            }
        }

        // the primary key columns the database declares for a table
        internal List<string> Keys(string cTable)
        {
            string[] cNames;
            // Only the first request per table queries information_schema.
            if (!_Keys.ContainsKey(cTable))
            {
                // DATABASE() limits the lookup to the connection's schema, and ORDINAL_POSITION
                // keeps the key's column order.
                _Keys[cTable] = Rows("SELECT COLUMN_NAME FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA = DATABASE()"
                    + " AND TABLE_NAME = @p0 AND CONSTRAINT_NAME = 'PRIMARY' ORDER BY ORDINAL_POSITION",
                    new object[] { cTable }, out cNames).Select(x => (string)x[0]).ToList();
            }
            return _Keys[cTable];
        }

        public void Commit()
        {
            // A context that never opened a transaction just closes.
            if (_Transaction != null) _Transaction.Commit();
            Close();
        }

        public void RollBack()
        {
            if (_Transaction != null) _Transaction.Rollback();
            Close();
        }

        public void Close()
        {
            // With the kept connection and transaction dropped, the next Rows starts a new one
            // where Writeable is set.
            if (_Connection != null) _Connection.Close();
            _Connection = null;
            _Transaction = null;
        }

        private static string Table(Type objType)
        {
            // Drops the last six characters, so CustomerEntity gives Customer; type names shorter
            // than six characters throw.
            return objType.Name.Substring(0, objType.Name.Length - "Entity".Length);
        }

        private static PropertyInfo[] Columns(Type objType)
        {
            // All public properties are columns; Verified is a field, so it is not listed.
            return objType.GetProperties();
        }

        private List<EntityObject> Retrieve(CriteriaRetrieve objCriteria, EntityObject objEntity)
        {
            Type objType = objCriteria.EntityType;
            List<object> objValues = new List<object>();
            // Columns follow the property order, and the criteria append their values to
            // objValues: for CustomerEntity with an Equals on ID the text reads SELECT ... FROM
            // Customer WHERE (ID = @p0).
            string cSQL = "SELECT " + string.Join(", ", Columns(objType).Select(x => x.Name)) + " FROM " + Table(objType)
                + objCriteria.Sql(objValues);
            string[] cNames;
            List<EntityObject> objEntitys = new List<EntityObject>();
            foreach (object[] objRow in Rows(cSQL, objValues, out cNames))
            {
                // With objEntity given, each row is written into that one object; without it, each
                // row gets a new instance of the criteria's type, which needs a public
                // parameterless constructor.
                EntityObject objItem = objEntity ?? (EntityObject)Activator.CreateInstance(objType);
                for (int i = 0; i < cNames.Length; i++)
                {
                    // Result columns are matched to properties by name.
                    PropertyInfo objProperty = objType.GetProperty(cNames[i]);
                    // NULL cells are skipped, so the property keeps its earlier value.
                    if (objRow[i] != DBNull.Value)
                    {
                        // ChangeType converts the driver's value to the property's type using
                        // invariant culture.
                        objProperty.SetValue(objItem, Convert.ChangeType(objRow[i], objProperty.PropertyType, CultureInfo.InvariantCulture));
                    }
                }
                objItem.Verified = true;
                objEntitys.Add(objItem);
            }
            return objEntitys;
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
        {
            return Retrieve(objCriteria, null);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
        {
            // Cast throws where the criteria's type is not T.
            return Retrieve(objCriteria, null).Cast<T>().ToList();
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
        {
            // Null where no row matches.
            return Retrieve(objCriteria, null).FirstOrDefault();
        }

        // loads the entity by its primary key; Verified tells whether the row is there
        public void RetrieveEntity(EntityObject objEntity)
        {
            // Overwrites the Verified that Retrieve set with whether any row came back, so it is
            // false where the key has no row.
            objEntity.Verified = Retrieve(ByKey(objEntity), objEntity).Count > 0;
        }

        private CriteriaRetrieve ByKey(EntityObject objEntity)
        {
            CriteriaRetrieve objCriteria = new CriteriaRetrieve(objEntity.GetType());
            // At most one row, as the key names one.
            objCriteria.Top = 1;
            Condition objCondition = objCriteria.NewCondition();
            // Each primary key column is read from the entity property of the same name, which the
            // entity must have.
            foreach (string cKey in Keys(Table(objEntity.GetType())))
            {
                objCondition.Equals(cKey, objEntity.GetType().GetProperty(cKey).GetValue(objEntity));
            }
            return objCriteria;
        }

        // inserts the row, or updates it where its primary key is there
        public void SaveChanges(EntityObject objEntity)
        {
            PropertyInfo[] objColumns = Columns(objEntity.GetType());
            // For columns ID and NAME this gives INSERT INTO T (ID, NAME) VALUES (@p0, @p1) ON
            // DUPLICATE KEY UPDATE ID = VALUES(ID), NAME = VALUES(NAME), so a row with the same
            // key has every column overwritten.
            string cSQL = "INSERT INTO " + Table(objEntity.GetType()) + " (" + string.Join(", ", objColumns.Select(x => x.Name))
                + ") VALUES (" + string.Join(", ", objColumns.Select((x, i) => "@p" + i)) + ") ON DUPLICATE KEY UPDATE "
                + string.Join(", ", objColumns.Select(x => x.Name + " = VALUES(" + x.Name + ")"));
            string[] cNames;
            // Values go in property order to match @p0, @p1, ...; DateTime.MinValue is stored as
            // NULL.
            Rows(cSQL, objColumns.Select(x => x.GetValue(objEntity)).Select(x => object.Equals(x, DateTime.MinValue) ? null : x).ToList(), out cNames);
            objEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            List<object> objValues = new List<object>();
            // The key condition carries LIMIT 1, so at most one row is deleted.
            string cSQL = "DELETE FROM " + Table(objEntity.GetType()) + ByKey(objEntity).Sql(objValues);
            string[] cNames;
            Rows(cSQL, objValues, out cNames);
            // False marks the entity as no longer stored.
            objEntity.Verified = false;
        }
    }

    public class EntityObject
    {
        /// <summary>
        /// True after the entity was loaded or saved; false after a load that found nothing or
        /// after a delete.
        /// </summary>
        public bool Verified;
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string TableName = "";
        public string ColumnName = "";

        public string Name
        {
            // Table.Column, the text used in SELECT lists and to find ACTIVE_FIELD.
            get { return TableName + "." + ColumnName; }
        }
    }

    public class CriteriaRetrieve
    {
        internal readonly Type EntityType;
        private Condition _Condition = new Condition();
        private List<string> _OrderBy = new List<string>();
        public int Top;

        public CriteriaRetrieve(Type objType)
        {
            EntityType = objType;
        }

        public Condition NewCondition()
        {
            // Replaces the criteria's condition, so terms added to an earlier one are dropped.
            return _Condition = new Condition();
        }

        public void OrderBy(string cColumn, bool isAscending)
        {
            // A descending order adds DESC: OrderBy("NAME", false) gives NAME DESC.
            _OrderBy.Add(cColumn + (isAscending ? "" : " DESC"));
        }

        internal string Sql(List<object> objValues)
        {
            // Appends WHERE, ORDER BY and LIMIT in that order; each part is left out when empty,
            // and LIMIT when Top is 0 or less.
            string cWhere = _Condition.Sql(objValues);
            return (cWhere == "" ? "" : " WHERE " + cWhere)
                + (_OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", _OrderBy))
                + (Top > 0 ? " LIMIT " + Top : "");
        }
    }

    // Terms AND-ed; the child conditions OR-ed together and AND-ed with the terms. Values go as parameters.
    public class Condition
    {
        private List<KeyValuePair<string, object>> _Terms = new List<KeyValuePair<string, object>>();
        private List<Condition> _Children = new List<Condition>();

        // cTerm names the value {0}
        internal void Add(string cTerm, object objValue)
        {
            // The value is numbered only when Sql runs, so the term text keeps {0} until then.
            _Terms.Add(new KeyValuePair<string, object>(cTerm, objValue));
        }

        public void Equals(string cColumn, object objValue)
        {
            Add(cColumn + " = {0}", objValue);
        }

        public void GreaterThan(string cColumn, object objValue)
        {
            Add(cColumn + " > {0}", objValue);
        }

        public void LessThan(string cColumn, object objValue)
        {
            Add(cColumn + " < {0}", objValue);
        }

        // the column contains the value; an empty column name adds nothing
        public void Expression(string cColumn, string cValue)
        {
            // A column and value become column LIKE %value%.
            if (cColumn != "") Add(cColumn + " LIKE {0}", LikeContains(cValue));
        }

        // the LIKE pattern that any text containing the value matches: a backslash in it stands for itself
        internal static string LikeContains(string cValue)
        {
            // A value with one backslash gets two in the pattern: a\b gives %a\\b%.
            return "%" + cValue.Replace("\\", "\\\\") + "%";
        }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            // Children are OR-ed with each other, so each child is one alternative.
            _Children.Add(objCondition);
            return objCondition;
        }

        internal string Sql(List<object> objValues)
        {
            List<string> cParts = new List<string>();
            foreach (KeyValuePair<string, object> objTerm in _Terms)
            {
                // The parameter number is the list's size before the add, so numbers run on across
                // nested and sibling conditions: Equals A 1 with children Equals B 2 and Equals C
                // 3 gives (A = @p0) AND ((B = @p1) OR (C = @p2)).
                cParts.Add("(" + string.Format(objTerm.Key, "@p" + objValues.Count) + ")");
                objValues.Add(objTerm.Value);
            }
            // Empty children are left out; a condition with no content gives an empty string,
            // which CriteriaRetrieve turns into no WHERE.
            List<string> cAny = _Children.Select(x => x.Sql(objValues)).Where(x => x != "").ToList();
            if (cAny.Count > 0) cParts.Add("(" + string.Join(" OR ", cAny) + ")");
            return string.Join(" AND ", cParts);
        }
    }

    public class QueryRows
    {
        private StreamContext _Trans;
        private List<object[]> _Rows;
        private string[] _Names;
        private int _Index;
        public string CommandText = "";
        public List<object> Parameters = new List<object>();
        public int Top;

        public QueryRows(StreamContext objTrans)
        {
            _Trans = objTrans;
        }

        public void Open()
        {
            _Rows = _Trans.Rows(CommandText, Parameters, out _Names);
            // Top trims the rows after they are read; all rows still come from the database.
            if (Top > 0 && _Rows.Count > Top) _Rows.RemoveRange(Top, _Rows.Count - Top);
            // The cursor starts on the first row, so Open must come before EOF or any read.
            _Index = 0;
        }

        public bool EOF
        {
            get { return _Index >= _Rows.Count; }
        }

        public void MoveNext()
        {
            _Index++;
        }

        public object this[int nIndex]
        {
            // Cell of the current row by column position.
            get { return _Rows[_Index][nIndex]; }
        }

        private object Value(string cColumn)
        {
            // The column is found by name, ignoring case; a name not in the result gives index -1
            // and throws.
            return _Rows[_Index][Array.FindIndex(_Names, x => string.Equals(x, cColumn, StringComparison.OrdinalIgnoreCase))];
        }

        public string getValue(string cColumn)
        {
            return Convert.ToString(Value(cColumn), CultureInfo.InvariantCulture);
        }

        public decimal getDecimal(string cColumn)
        {
            object objValue = Value(cColumn);
            // NULL reads as 0.
            return objValue == DBNull.Value ? 0 : Convert.ToDecimal(objValue);
        }

        public void Close()
        {
            // After Close the rows are gone, so further reads need another Open.
            _Rows = null;
        }
    }
}
