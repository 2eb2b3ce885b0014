/*
 * Reads one index's monitoring flag, and only DBA connections actually consult the dictionary
 * tables. The constructor requires the connection to be an OracleToadConnection and binds schema
 * and index name only when it is a DBA connection. The non-DBA text has no bind variables and
 * always returns 'false'. Monitoring parses the first row of the result.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    public sealed class IndexMonitoringTrl : SqlTrl
    {
        public IndexMonitoringTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = ListIndexMonitoring;

            var trlParser = new TrlParser(trl);
            // The connection must be an OracleToadConnection; any other type leaves the cast null.
            // Parameters stay unset for non-DBA connections, whose query has nothing to bind.
            if ((conn as OracleToadConnection).IsDba)
            {
                Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            }
        }

        private static readonly Sql ListIndexMonitoring = new Sql(typeof(IndexMonitoringTrl), nameof(ListIndexMonitoring), "Index Monitoring.");

        /// <summary>
        /// Joins USER$ to obj$ by owner number and obj$ to ind$ by object number, then tests one
        /// bit of ind$.flags: zero gives 'false', nonzero gives 'true'.
        /// </summary>
        private static string indexMonitoringSql =
                @"select DECODE (bitand (g.flags, 65536), 0, 'false', 'true') ""MONITORING"" from SYS.USER$ e, SYS.obj$ f, SYS.ind$ g where e.NAME = :f1 and f.NAME = :f2 and e.USER# = f.OWNER# and g.OBJ# = f.OBJ#";

        private static string indexMonitoringNonDbaSql =
                @"select 'false' ""MONITORING"" from dual";

        public static void Init()
        {
            ListIndexMonitoring.Add(indexMonitoringSql, "Oracle", "8.1", "DBA");
            ListIndexMonitoring.Add(indexMonitoringNonDbaSql, "Oracle", "8.1", "NONDBA");
        }

        public bool Monitoring
        {
            get
            {
                FastTable table = FastTable;
                // Reads Rows[0] without checking the row count, so it relies on the query
                // returning at least one row.
                return bool.Parse(table.Rows[0]["MONITORING"].ToString());
            }
        }
    }
}
