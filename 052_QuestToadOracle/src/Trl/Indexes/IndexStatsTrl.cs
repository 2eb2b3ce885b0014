/*
 * Sums the bytes and extents of one index's segments, counting index, partition and subpartition
 * segments together. DBA connections query DBA_SEGMENTS filtered by owner and name. Other
 * connections query USER_SEGMENTS, which covers only the current user's segments, so just the name
 * is bound. EncapsulateData wraps the result in a DBObjectLiveCache.
 */
using System;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    public sealed class IndexStatsTrl : SqlTrl
    {
        public IndexStatsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = ListIndexStats;

            var trlParser = new TrlParser(uri);
            // The connection must be an OracleToadConnection. The number of parameters has to
            // match the registered text: two binds for DBA, one for non-DBA.
            if ((conn as OracleToadConnection).IsDba)
            {
                Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            }
            else
            {
                Parameters = new object[] { trlParser.DatabaseObject };
            }
        }

        private static readonly Sql ListIndexStats = new Sql(typeof(IndexStatsTrl), nameof(ListIndexStats), "List Index stats for a specific Index.");

        /// <summary>
        /// Both sums aggregate with no GROUP BY, so even with no matching segment the query returns
        /// one row, holding NULL sums.
        /// </summary>
        private static string indexStatsSql =
                "Select sum(bytes), sum(extents)\n  from  {0}\n  Where segment_type in ('INDEX', 'INDEX PARTITION', 'INDEX SUBPARTITION')\n  and OWNER = :f1\n  and segment_name=:f2";

        private static string indexStatsNonDbaSql =
                "Select sum(bytes), sum(extents)\n  from  {0}\n  Where segment_type in ('INDEX', 'INDEX PARTITION', 'INDEX SUBPARTITION')\n  and segment_name=:f1";

        public static void Init()
        {
            ListIndexStats.Add(string.Format(indexStatsSql, "SYS.DBA_SEGMENTS"), "Oracle", "8.1", "DBA");
            // {0} becomes the full view name here rather than a DBA or ALL prefix.
            ListIndexStats.Add(string.Format(indexStatsNonDbaSql, "SYS.USER_SEGMENTS"), "Oracle", "8.1", "NONDBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
