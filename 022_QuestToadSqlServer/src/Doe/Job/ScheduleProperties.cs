/*
 * Holds one SQL Server Agent schedule as a property-grid object and turns it into a single
 * sp_add_jobschedule statement. The constructor sets a working default: a recurring daily schedule
 * that runs once per day from today at 00:00:00, with no end date. GenerateScript maps Type, and
 * for recurring schedules FrequencyType and the daily-frequency settings, onto msdb's freq_*
 * codes. It then adds the active start and end dates and times that apply to that kind of
 * schedule. ForceEnabled pins Enabled to true and marks it read-only.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Enumerations;
using Quest.Toad.SqlServer.Doe.Utils;

namespace Quest.Toad.SqlServer.Doe.Job
{
    /// <summary>
    /// A SQL Server Agent job schedule as the job editor holds it, and the sp_add_jobschedule call
    /// that creates it (msdb.dbo.sysschedules codes).
    /// </summary>
    internal sealed class ScheduleProperties : BaseGlobalizedObject
    {
        /// <summary>
        /// Set only by ForceEnabled and never cleared.
        /// </summary>
        private bool _forcedEnabled;

        /// <summary>
        /// With these defaults GenerateScript emits freq_type 4, freq_interval 1 and
        /// freq_subday_type 1, with start time 000000 and end time 235959.
        /// </summary>
        public ScheduleProperties(IConnection connection)
        {
            Connection = connection;
            Name = "Schedule";
            Type = EnumScheduleType.Recurring;
            FrequencyType = EnumScheduleFrequencyType.Daily;
            OccursOnce = EnumDailyFrequencyType.Once;
            OccursManyTimes = new DailyOccurenceFrequency(this, 1, EnumDailyOccurenceTimeInterval.Hour);
            RecursEveryDay = 1;
            RecursEveryWeek = 1;
            RecursEveryMonth = 1;
            EveryMonthDay = 1;
            EveryWeekOnSunday = true;
            EveryMonthWeekNumber = EnumWeekNumber.First;
            // One-time schedules take both their date and their time from this value.
            OneTimeStartDataTime = DateTime.Now;
            DailyStartTime = DateTime.Today;
            // 23:59:59 today, scripted as active_end_time 235959 for recurring schedules.
            DailyEndTime = DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59);
            StartDate = DateTime.Today;
            Enabled = true;
        }

        [Browsable(false)]
        public IConnection Connection { get; private set; }

        [GlobalizedCategory("General"), GlobalizedName("Name"), PropertyOrder(10)]
        public string Name { get; set; }

        [GlobalizedCategory("General"), GlobalizedName("Enabled"), PropertyOrder(20)]
        public bool Enabled { get; set; }

        [GlobalizedCategory("General"), GlobalizedName("Schedule type"), PropertyOrder(30)]
        public EnumScheduleType Type { get; set; }

        [GlobalizedCategory("One time"), GlobalizedName("Date and time"), PropertyOrder(40)]
        public DateTime OneTimeStartDataTime { get; set; }

        [GlobalizedCategory("Frequency"), GlobalizedName("Occurs"), PropertyOrder(50)]
        public EnumScheduleFrequencyType FrequencyType { get; set; }

        [GlobalizedCategory("Frequency"), GlobalizedName("Recurs every (days)"), PropertyOrder(60)]
        public int RecursEveryDay { get; set; }

        [GlobalizedCategory("Frequency"), GlobalizedName("Recurs every (weeks)"), PropertyOrder(70)]
        public int RecursEveryWeek { get; set; }

        public bool EveryWeekOnMonday { get; set; }
        public bool EveryWeekOnTuesday { get; set; }
        public bool EveryWeekOnWednesday { get; set; }
        public bool EveryWeekOnThursday { get; set; }
        public bool EveryWeekOnFriday { get; set; }
        public bool EveryWeekOnSaturday { get; set; }
        public bool EveryWeekOnSunday { get; set; }

        [GlobalizedCategory("Frequency"), GlobalizedName("Recurs every (months)"), PropertyOrder(80)]
        public int RecursEveryMonth { get; set; }

        [GlobalizedCategory("Frequency"), GlobalizedName("Day of month"), PropertyOrder(90)]
        public int EveryMonthDay { get; set; }

        public EnumWeekNumber EveryMonthWeekNumber { get; set; }

        [GlobalizedCategory("Daily frequency"), GlobalizedName("Occurs"), PropertyOrder(100)]
        public EnumDailyFrequencyType OccursOnce { get; set; }

        [GlobalizedCategory("Daily frequency"), GlobalizedName("Occurs every"), PropertyOrder(110)]
        public DailyOccurenceFrequency OccursManyTimes { get; set; }

        [GlobalizedCategory("Daily frequency"), GlobalizedName("Starting at"), PropertyOrder(120)]
        public DateTime DailyStartTime { get; set; }

        [GlobalizedCategory("Daily frequency"), GlobalizedName("Ending at"), PropertyOrder(130)]
        public DateTime DailyEndTime { get; set; }

        [GlobalizedCategory("Duration"), GlobalizedName("Start date"), PropertyOrder(140)]
        public DateTime StartDate { get; set; }

        [GlobalizedCategory("Duration"), GlobalizedName("End date"), PropertyOrder(150)]
        public DateTime? EndDate { get; set; }

        /// <summary>Keeps the schedule enabled whatever the user sets (a schedule the job cannot run without).</summary>
        public void ForceEnabled()
        {
            // Enabled is set to true here, and the base SetEditable call makes the "Enabled"
            // property read-only.
            _forcedEnabled = true;
            Enabled = true;
            SetEditable("Enabled", false);
        }

        public bool IsForcedEnabled
        {
            get { return _forcedEnabled; }
        }

        /// <summary>The days of a weekly schedule as msdb's freq_interval mask (Sunday 1 ... Saturday 64).</summary>
        public int WeekDaysMask
        {
            get
            {
                // Each selected day sets its own bit, so Monday and Friday give 2 | 32 = 34, and
                // no selected day gives 0.
                int mask = 0;
                if (EveryWeekOnSunday) mask |= 1;
                if (EveryWeekOnMonday) mask |= 2;
                if (EveryWeekOnTuesday) mask |= 4;
                if (EveryWeekOnWednesday) mask |= 8;
                if (EveryWeekOnThursday) mask |= 16;
                if (EveryWeekOnFriday) mask |= 32;
                if (EveryWeekOnSaturday) mask |= 64;
                return mask;
            }
        }

        /// <summary>
        /// The invariant culture keeps the digits and calendar the same whatever the user's locale
        /// is, giving eight digits, year first.
        /// </summary>
        private static string Date(DateTime value)
        {
            return value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 24-hour time with seconds; 14:30:05 gives 143005.
        /// </summary>
        private static string Time(DateTime value)
        {
            return value.ToString("HHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>The statement that adds this schedule to the job.</summary>
        public string GenerateScript(string jobName)
        {
            // The fields left at 0 are still scripted for daily, weekly and monthly schedules;
            // relativeInterval stays 0 in every case.
            int freqType, freqInterval = 0, subdayType = 0, subdayInterval = 0, relativeInterval = 0, recurrenceFactor = 0;
            DateTime startDate = StartDate, startTime = DailyStartTime;
            switch (Type)
            {
                // freq_type 1 means run once, so both the active start date and time come from
                // OneTimeStartDataTime and not from StartDate or DailyStartTime.
                case EnumScheduleType.OneTime:
                    freqType = 1;
                    startDate = OneTimeStartDataTime;
                    startTime = OneTimeStartDataTime;
                    break;
                // 64 (start with the Agent) and 128 (start when idle) have no interval and no
                // active dates; both are cut off further down.
                case EnumScheduleType.StartAutomatically:
                    freqType = 64;
                    break;
                case EnumScheduleType.StartWhenIdle:
                    freqType = 128;
                    break;
                // Every other Type counts as recurring. Weekly uses the day mask and the week
                // step, monthly uses the day of month and the month step, and anything else is
                // daily every RecursEveryDay days with recurrence factor 0.
                default:
                    switch (FrequencyType)
                    {
                        case EnumScheduleFrequencyType.Weekly:
                            freqType = 8;
                            freqInterval = WeekDaysMask;
                            recurrenceFactor = RecursEveryWeek;
                            break;
                        case EnumScheduleFrequencyType.Monthly:
                            freqType = 16;
                            freqInterval = EveryMonthDay;
                            recurrenceFactor = RecursEveryMonth;
                            break;
                        default:
                            freqType = 4;
                            freqInterval = RecursEveryDay;
                            break;
                    }
                    // Repeating within the day needs both ManyTimes and a non-null
                    // OccursManyTimes; otherwise subday type 1 runs the schedule once, at the
                    // daily start time.
                    if (OccursOnce == EnumDailyFrequencyType.ManyTimes && OccursManyTimes != null)
                    {
                        // The interval unit is passed as the integer value of
                        // OccursManyTimes.Type, and its Value is the count of those units.
                        subdayType = (int)OccursManyTimes.Type;
                        subdayInterval = OccursManyTimes.Value;
                    }
                    else
                    {
                        subdayType = 1;
                    }
                    relativeInterval = 0;
                    break;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("EXEC msdb.dbo.sp_add_jobschedule");
            // A null job or schedule name is scripted as an empty literal, and quotes are doubled
            // through DuplicateQuotas.
            sb.AppendFormat(" @job_name = N'{0}', @name = N'{1}', @enabled = {2}, @freq_type = {3}",
                (jobName ?? string.Empty).DuplicateQuotas(), (Name ?? string.Empty).DuplicateQuotas(), Enabled ? 1 : 0, freqType);
            // The interval parameters are written only for daily (4), weekly (8) and monthly (16)
            // schedules.
            if (freqType == 4 || freqType == 8 || freqType == 16)
            {
                sb.AppendFormat(", @freq_interval = {0}, @freq_subday_type = {1}, @freq_subday_interval = {2}, @freq_relative_interval = {3}, @freq_recurrence_factor = {4}",
                    freqInterval, subdayType, subdayInterval, relativeInterval, recurrenceFactor);
            }
            if (freqType != 64 && freqType != 128)
            {
                sb.AppendFormat(", @active_start_date = {0}, @active_start_time = {1}", Date(startDate), Time(startTime));
                // A one-time schedule gets no end; the others end at EndDate, or at 99991231 when
                // none is set, and always at DailyEndTime.
                if (freqType != 1)
                {
                    sb.AppendFormat(", @active_end_date = {0}, @active_end_time = {1}",
                        EndDate.HasValue ? Date(EndDate.Value) : "99991231", Time(DailyEndTime));
                }
            }
            sb.Append(';');
            return sb.ToString();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
