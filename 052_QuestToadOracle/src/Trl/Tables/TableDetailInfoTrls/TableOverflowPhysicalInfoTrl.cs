using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    /// <summary>
    /// Reads the non-LOB indexes on either of two tables in the owner's schema, such as an
    /// index-organized table and its overflow segment.
    /// </summary>
    public sealed class TableOverflowPhysicalInfoTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TableOverflowPhysicalInfoTrl), "TableOverflowPhysicalInfoTrl", "Physical attributes for overflow IO table");
        public TableOverflowPhysicalInfoTrl(string uri, IConnection conn, string tableName1, string tableName2)
            : base(uri, conn)
        {

            base.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            this.Parameters = new object[] { tp.Schema, tableName1, tableName2 };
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

        private static string queryTextDba = @"SELECT * FROM SYS.DBA_INDEXES WHERE TABLE_OWNER = :f1 AND INDEX_TYPE <> 'LOB' AND ( TABLE_NAME = :f2 OR TABLE_NAME = :f3 )";
        private static string queryTextUser = @"SELECT * FROM SYS.ALL_INDEXES WHERE TABLE_OWNER = :f1 AND INDEX_TYPE <> 'LOB' AND ( TABLE_NAME = :f2 OR TABLE_NAME = :f3 )";
    }
}
