/*
 * Holds the live cache for database space usage. Invalidating it also invalidates the
 * per-tablespace container caches and the partitioned (DPF) cache for the connected database.
 */
using System;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    [Serializable]
    public sealed class DatabaseSpaceUsageCache : ConnectionLiveCache
    {
        private ITrl trl;
        private readonly IConnection conn;
        public DatabaseSpaceUsageCache(ITrl trl, Object data)
            : base(trl, data)
        {
            this.trl = trl;
            conn = trl.Connection;
        }

        public override void InvalidateCache(bool update)
        {
            // this table has info about all of the tablespaces (so we need to refresh all of them)
            int colIndex;
            FastTable table = Data as FastTable;

            // The base invalidation runs first, and the data that was read before it is then used
            // to find each tablespace name.
            base.InvalidateCache(update);
            if (table != null && ((colIndex = table.Columns.IndexOf("TSNAME")) >= 0))
            {
                foreach (FastRow row in table.Rows)
                {
                    // For a row with TSNAME "USERSPACE1", this invalidates the type location plus
                    // "SPACEUSAGE/CONTAINERS/" plus the encoded name. The loop runs only when the
                    // data is a FastTable with a TSNAME column.
                    Quest.Toad.Cache.LiveCache.InvalidateCache(conn.TypeTrl.Location + "SPACEUSAGE/CONTAINERS/" + TrlParser.Encode(row[colIndex].ToString()), update);
                }
            }

            // Runs even when no tablespace rows were found, keyed by the encoded database name.
            Quest.Toad.Cache.LiveCache.InvalidateCache(conn.TypeTrl.Location + "DB2SPACEUSAGEDPF/TSDPFTRL/" + TrlParser.Encode(conn.ConnectOptions.Database), update);
        }

    }
}
