// Stand-in for the Windows.TSA task-scheduling library (not served): what a task runs and when, as the service keeps it.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Windows.TSA.Interfaces;

namespace Windows.TSA.Scheduling
{
    [Serializable]
    public class ScheduleInfo : IScheduleSetting
    {
        public ScheduleInfo()
        {
            MonthOfYear = new List<MonthOfYear>();
            WeekOfMonth = new List<WeekOfMonth>();
            DayOfWeek = new List<DayOfWeek>();
        }

        public string ScheduleName { get; set; }
        public string FileName { get; set; }
        public string AppPath { get; set; }
        public string Parameters { get; set; }
        public string ExecPath { get; set; }
        public string Description { get; set; }
        public Frequency Frequency { get; set; }
        public DateTime StartAt { get; set; }
        public int RecurDay { get; set; }
        public int RecurWeek { get; set; }
        public bool Sunday { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        [XmlIgnore]
        public IList<MonthOfYear> MonthOfYear { get; set; }
        [XmlArray("MonthOfYear")]
        public List<MonthOfYear> MonthOfYearList { get { return new List<MonthOfYear>(MonthOfYear); } set { MonthOfYear = value; } }
        public bool IsSelectedByDays { get; set; }
        public string DayOfMonth { get; set; }
        [XmlIgnore]
        public IList<WeekOfMonth> WeekOfMonth { get; set; }
        [XmlArray("WeekOfMonth")]
        public List<WeekOfMonth> WeekOfMonthList { get { return new List<WeekOfMonth>(WeekOfMonth); } set { WeekOfMonth = value; } }
        [XmlIgnore]
        public IList<DayOfWeek> DayOfWeek { get; set; }
        [XmlArray("DayOfWeek")]
        public List<DayOfWeek> DayOfWeekList { get { return new List<DayOfWeek>(DayOfWeek); } set { DayOfWeek = value; } }

        public static ScheduleInfo CopyOf(IScheduleSetting s)
        {
            return new ScheduleInfo
            {
                ScheduleName = s.ScheduleName, FileName = s.FileName, AppPath = s.AppPath, Parameters = s.Parameters,
                ExecPath = s.ExecPath, Description = s.Description, Frequency = s.Frequency, StartAt = s.StartAt,
                RecurDay = s.RecurDay, RecurWeek = s.RecurWeek, Sunday = s.Sunday, Monday = s.Monday, Tuesday = s.Tuesday,
                Wednesday = s.Wednesday, Thursday = s.Thursday, Friday = s.Friday, Saturday = s.Saturday,
                MonthOfYear = new List<MonthOfYear>(s.MonthOfYear ?? new List<MonthOfYear>()),
                IsSelectedByDays = s.IsSelectedByDays, DayOfMonth = s.DayOfMonth,
                WeekOfMonth = new List<WeekOfMonth>(s.WeekOfMonth ?? new List<WeekOfMonth>()),
                DayOfWeek = new List<DayOfWeek>(s.DayOfWeek ?? new List<DayOfWeek>())
            };
        }

        private bool RunsOn(DayOfWeek day)
        {
            switch (day)
            {
                case System.DayOfWeek.Sunday: return Sunday;
                case System.DayOfWeek.Monday: return Monday;
                case System.DayOfWeek.Tuesday: return Tuesday;
                case System.DayOfWeek.Wednesday: return Wednesday;
                case System.DayOfWeek.Thursday: return Thursday;
                case System.DayOfWeek.Friday: return Friday;
                default: return Saturday;
            }
        }

        /// <summary>The first run time after 'after' (null when the schedule has no more runs).</summary>
        public DateTime? NextRun(DateTime after)
        {
            if (StartAt > after)
                return StartAt;
            switch (Frequency)
            {
                case Frequency.Daily:
                    {
                        int step = Math.Max(1, RecurDay);
                        int days = (int)Math.Floor((after - StartAt).TotalDays / step) * step;
                        DateTime next = StartAt.AddDays(days);
                        while (next <= after) next = next.AddDays(step);
                        return next;
                    }
                case Frequency.Weekly:
                    {
                        int step = Math.Max(1, RecurWeek);
                        for (DateTime d = after.Date; d < after.Date.AddDays(7 * step + 7); d = d.AddDays(1))
                        {
                            DateTime candidate = d + StartAt.TimeOfDay;
                            int weekIndex = (int)((candidate.Date - StartAt.Date).TotalDays / 7);
                            if (candidate > after && weekIndex % step == 0 && RunsOn(candidate.DayOfWeek))
                                return candidate;
                        }
                        return null;
                    }
                case Frequency.Monthly:
                    {
                        int day;
                        for (DateTime m = new DateTime(after.Year, after.Month, 1); m < after.AddYears(2); m = m.AddMonths(1))
                        {
                            if (MonthOfYear.Count > 0 && !MonthOfYear.Contains((MonthOfYear)(m.Month - 1)))
                                continue;
                            if (!int.TryParse(DayOfMonth, out day))
                                day = StartAt.Day;
                            day = Math.Min(day, DateTime.DaysInMonth(m.Year, m.Month));
                            DateTime candidate = new DateTime(m.Year, m.Month, day) + StartAt.TimeOfDay;
                            if (candidate > after)
                                return candidate;
                        }
                        return null;
                    }
                default:
                    return null;
            }
        }
    }
}
