using System;

namespace Quest.Toad.SAP.Trl.SA.Schedule
{
    /// <summary>
    /// Cached attributes of one event schedule, taken from a SYSSCHEDULE row. Unset times and
    /// dates are DateTime.MinValue.
    /// </summary>
    public sealed class ScheduleData
    {
        public string EventName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StopTime { get; set; }
        public bool IsRecurring { get; set; }
        public DateTime StartDate { get; set; }
        public string DaysOfWeek { get; set; }
        public string DaysOfMonth { get; set; }
        public float IntervalAmt { get; set; }
        public string IntervalUnits { get; set; }
    }
}
