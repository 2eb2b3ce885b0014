/*
 * Lists partitioned tables in one schema that use a given partitioning type, have no
 * subpartitioning and whose highest column id equals a given count, returning owner and table name
 * sorted by both. Init stores a DBA text and a non-DBA text for Oracle 8.1 on a static Sql that
 * all instances share.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    public sealed class CandidateForExchangePartitionWithSPTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(CandidateForExchangePartitionWithSPTrl), "CandidateForExchangePartitionWithSPTrl", "CandidateForExchangePartitionWithSPTrl");
        /// <summary>
        /// subPartType binds to :f1 and is compared with partitioning_type, while the query fixes
        /// subpartitioning_type to 'NONE'; the schema from the URI is :f2 and countColumns is :f3,
        /// for example ('RANGE', schema, 4) finds range-partitioned tables whose last column id is
        /// 4.
        /// </summary>
        public CandidateForExchangePartitionWithSPTrl(string uri, IConnection conn, string subPartType, int countColumns)
            : base(uri, conn)
        {
            base.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            this.Parameters = new object[] { subPartType, tp.Schema, countColumns };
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


        private static string queryTextDba = @"SELECT t.owner, t.table_name FROM DBA_PART_TABLES t, DBA_TAB_COLUMNS c WHERE  t.owner = c.owner and    t.table_name = c.table_name and    t.partitioning_type = :f1 and    t.subpartitioning_type = 'NONE' and    t.owner = :f2 having max(c.COLUMN_id) = :f3 group by t.OWNER, t.table_name order by 1, 2";
        private static string queryTextUser = @"SELECT t.owner, t.table_name FROM ALL_PART_TABLES t, ALL_TAB_COLUMNS c WHERE  t.owner = c.owner and    t.table_name = c.table_name and    t.partitioning_type = :f1 and    t.subpartitioning_type = 'NONE' and    t.owner = :f2 having max(c.COLUMN_id) = :f3 group by t.OWNER, t.table_name order by 1, 2";
    }
}
