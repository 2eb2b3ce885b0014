/*
 * Returns the cluster key columns of one table, renamed to COLUMN_NAME, with owner and table name
 * taken from the URI. DBA connections read DBA_CLU_COLUMNS filtered by owner, while non-DBA ones
 * read USER_CLU_COLUMNS, which holds only the session user's own tables.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    public sealed class TableClusterColumnsTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TableClusterColumnsTrl), "TableClusterColumnsTrl", "Cluster columns for table");
        public TableClusterColumnsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {

            base.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            this.Parameters = new object[] { tp.Schema, tp.DatabaseObject };
        }

        public static void Init()
        {
            sqlStatement.Add(queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }


        private static string queryTextDba = @"SELECT TAB_COLUMN_NAME AS COLUMN_NAME FROM SYS.DBA_CLU_COLUMNS WHERE OWNER = :f1 AND TABLE_NAME = :f2";
        /// <summary>
        /// USER_CLU_COLUMNS has no OWNER column, so the schema still bound to :f1 is only compared
        /// with a single space instead of matched against an owner.
        /// </summary>
        private static string queryTextUser = @"SELECT TAB_COLUMN_NAME AS COLUMN_NAME FROM SYS.USER_CLU_COLUMNS WHERE :f1 != ' ' AND TABLE_NAME = :f2";
    }
}
