/*
 * Reads the name of a column listed in the including clause of a materialized view's index from
 * Oracle data dictionary views. The constructor binds the owner and object name parsed from the
 * URI, Init registers one query text per privilege level, and ColumnName reads the first returned
 * row.
 */
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
    public sealed class MaterializedViewIncludingColumnTrl : SqlTrl
    {
        #region Private Data Elements

        private static readonly Sql ColumnNameVal = 
            new Sql(typeof(MaterializedViewIncludingColumnTrl), 
            "ColumnName", "Column name in including clause.");
        #endregion

        #region Public Methods

        public MaterializedViewIncludingColumnTrl(string uri, IConnection conn) :
            base(uri, conn)
        {
            Sql = ColumnNameVal;
            Quest.Toad.Trl.TrlParser p = new Quest.Toad.Trl.TrlParser(uri);
            // Order matters: the schema fills :f1 (OWNER) and the object name fills :f2
            // (TABLE_NAME), each used in both the outer query and the subquery.
            Parameters = new object[] { p.Schema, p.DatabaseObject };
        }

        public static void Init()
        {
            // The DBA variant reads the SYS.DBA_* views and the NONDBA variant the SYS.ALL_*
            // views; both are tagged for Oracle 8.1.
            ColumnNameVal.Add(string.Format(columnNameSql, "SYS.DBA_TAB_COLUMNS ", "SYS.DBA_INDEXES"), "Oracle", "8.1", "DBA");
            ColumnNameVal.Add(string.Format(columnNameSql, "SYS.ALL_TAB_COLUMNS", "SYS.ALL_INDEXES"), "Oracle", "8.1", "NONDBA");

        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region Public Properties
        public string ColumnName
        {
            get
            {
                string rltVal = string.Empty;

                // With no rows the result is an empty string; with several, only the first is
                // returned.
                if (FastTable.Rows.Count > 0)
                {
                    rltVal = (string)FastTable.Rows[0]["Column Name"];
                }
                return rltVal;
            }
        }

        private static string columnNameSql =
            "SELECT COLUMN_NAME \"Column Name\" FROM {0} WHERE OWNER = :f1 " +
            "AND TABLE_NAME = :f2 AND COLUMN_ID IN (" +
            "SELECT INCLUDE_COLUMN FROM {1} WHERE OWNER = :f1 AND TABLE_NAME = :f2)";
        #endregion


    }

}
