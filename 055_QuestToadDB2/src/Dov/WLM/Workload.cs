/*
 * Holds one workload's statistics as settable properties with no logic of its own: identity, peak
 * concurrency figures, counts of completed, aborted and rejected activities, and lifetime,
 * execution and queue-time statistics.
 */
using Quest.FastData;
using Quest.Toad.DB2.Dov.ScriptHelper;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov.WLM
{
    public sealed class Workload : WlmObject
    {
        #region Properties

        public string workload_name { get; set; }

        public int workload_id { get; set; }

        public int concurrent_wlo_top { get; set; }

        public int concurrent_wlo_act_top { get; set; }

        /// <summary>
        /// The counters are long, so they can hold totals beyond the int range used for the
        /// concurrency peaks.
        /// </summary>
        public long coord_act_completed_total { get; set; }

        public long coord_act_aborted_total { get; set; }

        public long coord_act_rejected_total { get; set; }

        public long wlo_completed_total { get; set; }

        public long coord_act_lifetime_top { get; set; }

        /// <summary>
        /// The averages and standard deviations are double, which keeps fractional values.
        /// </summary>
        public double coord_act_lifetime_avg { get; set; }

        public double coord_act_lifetime_stddev { get; set; }

        public double coord_act_exec_time_avg { get; set; }

        public double coord_act_exec_time_stddev { get; set; }

        public double coord_act_queue_time_avg { get; set; }

        public double coord_act_queue_time_stddev { get; set; }

        public long uow_total_time_top { get; set; }

        #endregion
    }
}
