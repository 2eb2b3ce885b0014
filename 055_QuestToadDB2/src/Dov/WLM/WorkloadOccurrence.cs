/*
 * Holds one workload occurrence as settable properties with no logic: service superclass and
 * subclass, workload name, occurrence ID and state, application and session identity, client
 * details, activity counters and an address string.
 */
using Quest.FastData;
using Quest.Toad.DB2.Dov.ScriptHelper;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov.WLM
{
    public sealed class WorkloadOccurrence : WlmObject
    {
        public string service_superclass_name { get; set; }

        public string service_subclass_name { get; set; }
        
        public string workload_name { get; set; }

        public int workload_occurrence_id { get; set; }

        public string workload_occurrence_state { get; set; }

        public short coord_partition_num { get; set; }

        public long application_handle { get; set; }

        public int uow_id { get; set; }

        public string system_auth_id { get; set; }

        public string session_auth_id { get; set; }

        public string application_name { get; set; }

        public string client_wrkstnname { get; set; }

        public string client_acctng { get; set; }

        public string client_user { get; set; }

        public string client_applname { get; set; }

        /// <summary>
        /// Unlike the matching Workload counters, these activity totals are int, not long.
        /// </summary>
        public int coord_act_completed_total { get; set; }

        public int coord_act_aborted_total { get; set; }

        public int coord_act_rejected_total { get; set; }

        public int concurrent_act_top { get; set; }

        public string address { get; set; }
    }
}
