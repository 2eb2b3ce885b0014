/*
 * Carries one service class's summary figures as plain settable properties with no logic of its
 * own. It is identified by the same superclass, subclass and id fields as ServiceClass and shares
 * WlmObject's partition number.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Dov.WLM
{
    public sealed class ServiceClassSummary : WlmObject
	{
		public string service_superclass_name { get; set; }

		public string service_subclass_name { get; set; }

		public int service_class_id { get; set; }

		public long total_app_commits { get; set; }

		public long total_app_rollbacks { get; set; }

		public long act_completed_total { get; set; }

		public long app_rqsts_completed_total { get; set; }

		/// <summary>
		/// This is held as long, as are the avg_ fields and rows_read_per_rows_returned below, so
		/// whatever sets them must supply whole numbers. The percentage fields are double.
		/// </summary>
		public long avg_rqst_cpu_time { get; set; }

		public double routine_time_rqst_percent { get; set; }

		public double rqst_wait_time_percent { get; set; }

		public double act_wait_time_percent { get; set; }

		public double io_wait_time_percent { get; set; }

		public double lock_wait_time_percent { get; set; }

		public double agent_wait_time_percent { get; set; }

		public double network_wait_time_percent { get; set; }

		public double section_proc_time_percent { get; set; }

		public double section_sort_proc_time_percent { get; set; }

		public double compile_proc_time_percent { get; set; }

		public double transact_end_proc_time_percent { get; set; }

		public double utils_proc_time_percent { get; set; }

		public long avg_lock_waits_per_act { get; set; }

		public long avg_lock_timeouts_per_act { get; set; }

		public long avg_deadlocks_per_act { get; set; }

		public long avg_lock_escals_per_act { get; set; }

		public long rows_read_per_rows_returned { get; set; }

		public double total_bp_hit_ratio_percent { get; set; }
	}
}
