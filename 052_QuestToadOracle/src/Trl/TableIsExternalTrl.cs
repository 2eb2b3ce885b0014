/*
 * Answers whether one table is an external table by querying the external-table views, and reports
 * through IsExternal whether any row came back.
 */
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{
    public sealed class TableIsExternalTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TableIsExternalTrl), "TableIsExternalTrl", "Table is external or not");

        private static string queryTextDba =
            @"SELECT TABLE_NAME FROM   SYS.DBA_EXTERNAL_TABLES WHERE  OWNER = :f1 AND TABLE_NAME = :f2";

        private static string queryTextUser =
            @"SELECT TABLE_NAME FROM   SYS.USER_EXTERNAL_TABLES WHERE  :f1 IS NOT NULL AND TABLE_NAME = :f2";

        /// <summary>
        /// WHERE 1 = 2 never holds, so this text always returns zero rows.
        /// </summary>
        private static string queryText8i =
            @"SELECT NULL FROM DUAL WHERE 1 = 2";

        public TableIsExternalTrl(string uri, IConnection conn)
          : base(uri, conn)
        {
            Sql = sqlStatement;
            TrlParser parser = new TrlParser(uri);
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }

        /// <summary>
        /// Under the 8.1 tags both roles get the empty query, so IsExternal reads false there; the
        /// real views are registered only under 9.0.
        /// </summary>
        public static void Init()
        {
            sqlStatement.Add(queryText8i, "Oracle", "8.1", "DBA");
            sqlStatement.Add(queryText8i, "Oracle", "8.1", "NONDBA");
            sqlStatement.Add(queryTextDba, "Oracle", "9.0", "DBA");
            sqlStatement.Add(queryTextUser, "Oracle", "9.0", "NONDBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// True only when the table exists and holds at least one row; a null table or a null row
        /// set gives false.
        /// </summary>
        public bool IsExternal
        {
            get 
            {
                if (FastTable != null && FastTable.Rows != null &&
                    FastTable.Rows.Count > 0)
                    return true;
                else
                    return false;
            }
        }
    }
}
