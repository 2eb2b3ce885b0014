/*
 * Holds an activity record as settable properties with no logic: application handle, partition,
 * unit of work and activity IDs, parent IDs, state and type, nesting and routine details, service
 * class, work action set and work class IDs, and CPU, row, cost and direct I/O counters.
 */
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov.WLM
{
    public sealed class WorkloadOccurrenceActivity : WlmObject
    {
        public long application_handle { get; set; }

        public short coord_partition_num { get; set; }

        /// <summary>
        /// The start time is kept as text, not DateTime, so no parsing happens when it is set.
        /// </summary>
        public string local_start_time { get; set; }
        
        public int uow_id { get; set; }

        public int activity_id { get; set; }

        public int parent_uow_id { get; set; }

        public int parent_activity_id { get; set; }

        public string activity_state { get; set; }

        public string activity_type { get; set; }

        public int nesting_level { get; set; }

        public int invocation_id { get; set; }

        public int routine_id { get; set; }

        public int utility_id { get; set; }

        public int service_class_id { get; set; }

        public int database_work_action_set_id { get; set; }

        public int database_work_class_id { get; set; }

        public int service_class_work_action_set_id { get; set; }

        public int service_class_work_class_id { get; set; }

        public string executable_id { get; set; }

        public long total_cpu_time { get; set; }

        public long rows_read { get; set; }

        public long rows_returned { get; set; }

        public long query_cost_estimate { get; set; }

        public long direct_reads { get; set; }

        public long direct_writes { get; set; }
    }
}
