/*
 * Holds one threshold queue's statistics as settable properties, with no logic of its own. They
 * sit beside the names of the threshold and of the service class, work action set, work class and
 * workload it is tied to.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Dov.WLM
{
    public sealed class ThresholdQueue : WlmObject
	{
		public string threshold_predicate { get; set; }

		public string threshold_domain { get; set; }

		public string threshold_name { get; set; }

		public int threshold_id { get; set; }

		public string service_superclass_name { get; set; }

		public string service_subclass_name { get; set; }

		public string work_action_set_name { get; set; }

		public string work_class_name { get; set; }

		public string workload_name { get; set; }

		public int queue_size_top { get; set; }

		public long queue_time_total { get; set; }

		public long queue_assignments_total { get; set; }

		public int queue_size_current { get; set; }

		public long queue_time_latest { get; set; }

		/// <summary>
		/// Kept as text rather than a date type, so nothing here parses it.
		/// </summary>
		public string queue_exit_time_latest { get; set; }

		public int threshold_current_concurrency { get; set; }

		public int threshold_max_concurrency { get; set; }
	}
}
