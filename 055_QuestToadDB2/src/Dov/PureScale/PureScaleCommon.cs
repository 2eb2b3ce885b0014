/*
 * Builds once, then caches, the shared instance-information query, which lists every member and
 * caching facility with the memory and processor figures of its home host.
 */
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>Catalog queries the pureScale pages share.</summary>
    public static class PureScaleCommon
    {
        private static Sql instanceInfoSql;

        /// <summary>
        /// The members and caching facilities of the instance (TYPE is MEMBER or CF) with their
        /// hosts, states and alerts, and the memory and processors of each home host.
        /// </summary>
        public static Sql GetInstanceInfoSQL()
        {
            if (instanceInfoSql == null)
            {
                // The subquery groups system resources by host with MAX, so each host yields at
                // most one row and the join cannot duplicate an instance entry. The LEFT OUTER
                // JOIN keeps entries whose home host has no resources row, leaving their figures
                // null. PARTITION_NUMBER is renamed DBPARTITIONNUM, the column Member.Assign
                // reads. ORDER BY TYPE DESC puts MEMBER rows before CF rows, each sorted by ID.
                instanceInfoSql = new Sql(
                    typeof(PureScaleCommon),
                    "InstanceInfo",
                    "pureScale instance information",
                    @"SELECT I.TYPE, I.ID, I.HOME_HOST, I.CURRENT_HOST, I.STATE, I.ALERT, I.PARTITION_NUMBER AS DBPARTITIONNUM,
                             R.MEMORY_TOTAL, R.MEMORY_FREE, R.MEMORY_SWAP_TOTAL, R.MEMORY_SWAP_FREE,
                             R.VIRTUAL_MEM_TOTAL, R.VIRTUAL_MEM_FREE, R.VIRTUAL_MEM_RESERVED,
                             R.CPU_TOTAL, R.CPU_SPEED, R.CPU_CORES_PER_SOCKET, R.CPU_USAGE_TOTAL
                        FROM TABLE(DB2_GET_INSTANCE_INFO(NULL, NULL, NULL, NULL, NULL)) AS I
                        LEFT OUTER JOIN (SELECT HOST_NAME, MAX(MEMORY_TOTAL) AS MEMORY_TOTAL, MAX(MEMORY_FREE) AS MEMORY_FREE,
                                                MAX(MEMORY_SWAP_TOTAL) AS MEMORY_SWAP_TOTAL, MAX(MEMORY_SWAP_FREE) AS MEMORY_SWAP_FREE,
                                                MAX(VIRTUAL_MEM_TOTAL) AS VIRTUAL_MEM_TOTAL, MAX(VIRTUAL_MEM_FREE) AS VIRTUAL_MEM_FREE,
                                                MAX(VIRTUAL_MEM_RESERVED) AS VIRTUAL_MEM_RESERVED, MAX(CPU_TOTAL) AS CPU_TOTAL,
                                                MAX(CPU_SPEED) AS CPU_SPEED, MAX(CPU_CORES_PER_SOCKET) AS CPU_CORES_PER_SOCKET,
                                                MAX(CPU_USAGE_TOTAL) AS CPU_USAGE_TOTAL
                                           FROM TABLE(SYSPROC.ENV_GET_SYSTEM_RESOURCES()) AS S
                                          GROUP BY HOST_NAME) AS R
                          ON R.HOST_NAME = I.HOME_HOST
                       ORDER BY I.TYPE DESC, I.ID",
                    "DB2",
                    "9.8");
            }
            return instanceInfoSql;
        }
    }
}
