using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    /// <summary>
    /// Lists the subpartition key columns of one index in key order. The location carries the
    /// index owner and the index name.
    /// </summary>
    public sealed class IndexSubpartitionColumnsTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(IndexSubpartitionColumnsTrl), "IndexSubpartitionColumnsTrl", "Index subpartition columns list");

        /// <summary>
        /// Only INDEX entries are returned, not table keys.
        /// </summary>
        private static string queryTextDba =
            @"SELECT  NAME, rtrim(object_type) object_type, COLUMN_NAME FROM SYS.DBA_SUBPART_KEY_COLUMNS WHERE owner = :f1 and name = :f2 and object_type = 'INDEX' ORDER BY COLUMN_POSITION";

        private static string queryTextUser =
            @"SELECT  NAME, rtrim(object_type) object_type, COLUMN_NAME FROM SYS.ALL_SUBPART_KEY_COLUMNS WHERE owner = :f1 and name = :f2 and object_type = 'INDEX' ORDER BY COLUMN_POSITION";

        public IndexSubpartitionColumnsTrl(string uri, IConnection conn)
          : base(uri, conn)
        {
            Sql = sqlStatement;
            TrlParser parser = new TrlParser(uri);
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };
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
    }
}
