/*
 * Reads the partitioning summary row of one index from DBA_PART_INDEXES or ALL_PART_INDEXES,
 * depending on the registered variant. The constructor binds schema and index name from the URI.
 * The two properties read the first row and return empty strings when the index has no such row,
 * which is the case for a non-partitioned index.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    public sealed class IndexPartitionsOveralInfoTrl : SqlTrl
    {
        public IndexPartitionsOveralInfoTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = sqlStatement;

            var trlParser = new TrlParser(uri);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
        }

        private static readonly Sql sqlStatement = new Sql(typeof(IndexPartitionsOveralInfoTrl), nameof(IndexPartitionsOveralInfoTrl), "Partitions overall info");

        /// <summary>
        /// SELECT * returns every view column. Only PARTITIONING_TYPE and SUBPARTITIONING_TYPE are
        /// read by name in this class.
        /// </summary>
        private static readonly string queryTextDba = "SELECT * FROM SYS.DBA_PART_INDEXES P WHERE P.OWNER = :f1 and P.INDEX_NAME = :f2";

        private static readonly string queryTextUser = "SELECT * FROM SYS.ALL_PART_INDEXES P WHERE P.OWNER = :f1 and P.INDEX_NAME = :f2";

        public static void Init()
        {
            sqlStatement.Add(queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        public string PartitionType
        {
            get
            {
                FastTable table = FastTable;
                if (table.Rows.Count > 0)
                {
                    // Trimmed and uppercased so that callers can compare directly; for example, "
                    // range " becomes "RANGE".
                    return table.Rows[0]["PARTITIONING_TYPE"].ToString().Trim().ToUpper();
                }

                return string.Empty;
            }
        }

        public string SubpartitionType
        {
            get
            {
                FastTable table = FastTable;
                if (table.Rows.Count > 0)
                {
                    // Follows the same rules as PartitionType but reads the subpartitioning
                    // column.
                    return table.Rows[0]["SUBPARTITIONING_TYPE"].ToString().Trim().ToUpper();
                }

                return string.Empty;
            }
        }
    }
}
