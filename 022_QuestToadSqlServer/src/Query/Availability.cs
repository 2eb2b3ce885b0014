/*
 * Holds three catalog queries that walk the availability hierarchy from group to replica to
 * database. The ids returned by each query supply the parameters of the next one.
 */
namespace Quest.Toad.SqlServer.Query
{
    /// <summary>
    /// Queries of the Always On availability nodes (SQL Server 2012 and later): groups, the replicas
    /// of a group (@AvailabilityGroupId) and the databases of a replica (@AvailabilityReplicaId).
    /// </summary>
    public static class Availability
    {
        /// <summary>
        /// Role comes only from the local replica's state row, so it is the role this server plays
        /// in the group. A group without state rows still appears, filled with the fixed fallback
        /// codes from ISNULL.
        /// </summary>
        public const string AvailabilityGroupList2012 = @"SELECT ag.group_id AS Id, ag.name AS Name,
  ISNULL(CAST(agst.synchronization_health AS int), -1) AS SynchronizationHealth,
  ISNULL(CAST(arst.role AS int), 3) AS Role, agst.primary_replica AS PrimaryReplicaServerName
FROM sys.availability_groups ag
LEFT JOIN sys.dm_hadr_availability_group_states agst ON agst.group_id = ag.group_id
LEFT JOIN sys.dm_hadr_availability_replica_states arst ON arst.group_id = ag.group_id AND arst.is_local = 1
WHERE 1 = 1{{Filter}}
ORDER BY ag.name";

        /// <summary>
        /// The text that replaces {{Filter}} is appended right after a complete condition, so it
        /// must be empty or begin with a connector such as AND.
        /// </summary>
        public const string AvailabilityReplicaList2012 = @"SELECT ar.replica_id AS Id, ar.replica_server_name AS Name,
  ISNULL(CAST(arst.synchronization_health AS int), -1) AS SynchronizationHealth, ISNULL(CAST(arst.role AS int), 3) AS Role,
  ISNULL(CAST(ar.failover_mode AS int), 2) AS FailoverMode, CAST(ar.availability_mode AS int) AS AvailabilityMode, arst.is_local AS IsLocal
FROM sys.availability_replicas ar
LEFT JOIN sys.dm_hadr_availability_replica_states arst ON arst.replica_id = ar.replica_id
WHERE ar.group_id = @AvailabilityGroupId{{Filter}}
ORDER BY ar.replica_server_name";

        public const string AvailabilityDatabaseList2012 = @"SELECT adc.group_database_id AS Id, adc.database_name AS Name,
  ISNULL(CAST(drs.synchronization_health AS int), -1) AS SynchronizationHealth,
  ISNULL(CAST(drs.synchronization_state AS int), -1) AS SynchronizationState, drs.is_suspended AS IsSuspended
FROM sys.availability_databases_cluster adc
LEFT JOIN sys.dm_hadr_database_replica_states drs ON drs.group_database_id = adc.group_database_id AND drs.replica_id = @AvailabilityReplicaId
WHERE adc.group_id = @AvailabilityGroupId{{Filter}}
ORDER BY adc.database_name";
    }
}
