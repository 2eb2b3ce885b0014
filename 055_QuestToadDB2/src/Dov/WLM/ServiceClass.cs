/*
 * Holds one service class's activity and request statistics as settable properties, next to the
 * partition number and reset text it inherits from WlmObject. Its only logic is
 * ServiceClassFullName, which builds a dotted key each time it is read from the current names and
 * the inherited dbpartitionnum.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Dov.WLM
{
    public sealed class ServiceClass : WlmObject
	{
        public ServiceClass()
        {
        }

        /// <summary>
        /// Example: superclass "A" and subclass "B" on partition 3 give "A.B.3". A null name
        /// concatenates as an empty string, so an unset subclass gives "A..3".
        /// </summary>
        public string ServiceClassFullName
        {
            get
            {
                return service_superclass_name + "." + service_subclass_name + "." + dbpartitionnum.ToString();              
            }
        }

		public string service_superclass_name { get; set; }

		public string service_subclass_name { get; set; }

		public int service_class_id { get; set; }

		public long coord_act_completed_total { get; set; }

		public long coord_act_aborted_total { get; set; }

		public long coord_act_rejected_total { get; set; }

		public int concurrent_act_top { get; set; }

		public long coord_act_lifetime_top { get; set; }

		public double coord_act_lifetime_avg { get; set; }

		public double coord_act_lifetime_stddev { get; set; }

		public double coord_act_exec_time_avg { get; set; }

		public double coord_act_exec_time_stddev { get; set; }

		public double coord_act_queue_time_avg { get; set; }

		public double coord_act_queue_time_stddev { get; set; }

		public long num_requests_active { get; set; }

		public long num_requests_total { get; set; }

		public double request_exec_time_avg { get; set; }

		public double request_exec_time_stddev { get; set; }

		public long request_exec_time_total { get; set; }

		public long act_remapped_in { get; set; }

		public long act_remapped_out { get; set; }

		public int concurrent_wlo_top { get; set; }

		public long uow_total_time_top { get; set; }

	}
}
