/*
 * Lists non-partitioned, non-temporary tables in one schema whose highest column id equals a given
 * count, returning owner and table name sorted by both. Init adds a DBA text and a non-DBA text
 * for Oracle 8.1 to one static Sql that every instance shares, and the constructor only points at
 * it and sets the bind values.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    public sealed class CandidateForExchangePartitionTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(CandidateForExchangePartitionTrl), "CandidateForExchangePartitionTrl", "CandidateForExchangePartitionTrl");
        /// <summary>
        /// The array order follows the placeholders: the schema parsed from the URI goes to :f1 and
        /// countColumns to :f2.
        /// </summary>
        public CandidateForExchangePartitionTrl(string uri, IConnection conn, int countColumns)
            : base(uri, conn)
        {
            base.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            this.Parameters = new object[] { tp.Schema, countColumns };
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


        /// <summary>
        /// The DBA_ views cover every schema, while the NONDBA text reads the ALL_ views, which
        /// list only tables the session can access.
        /// </summary>
        private static string queryTextDba = @"SELECT t.owner, t.table_name FROM   DBA_TABLES t, DBA_TAB_COLUMNS c WHERE  t.owner = c.owner and    t.table_name = c.table_name and    t.partitioned = 'NO' and    t.temporary = 'N' and    t.owner = :f1 having max(c.COLUMN_id) = :f2 group by t.OWNER, t.table_name order by 1,2";
        private static string queryTextUser = @"SELECT t.owner, t.table_name FROM   ALL_TABLES t, ALL_TAB_COLUMNS c WHERE  t.owner = c.owner and    t.table_name = c.table_name and    t.partitioned = 'NO' and    t.temporary = 'N' and    t.owner = :f1 having max(c.COLUMN_id) = :f2 group by t.OWNER, t.table_name order by 1,2";

    }
}
