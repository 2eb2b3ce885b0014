/*
 * Converts between a stored schedule, a list of Schedule entries ordered by sequence with start,
 * end, repeat unit and quantity held as strings, and an editing detail with once, daily, weekly,
 * monthly and other sections. ConvertToArtifactScheduleDetail fills one section of
 * CreateArtifactScheduleDetail's defaults from the entries; ConvertToScheduleInfo dispatches on
 * frequency to one private builder, then appends an optional one-time entry and sorts. The
 * builders join the date of one field with the time of another through GetStartTimeString, and the
 * weekly and monthly ones push past starts forward until they follow the current local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALLEREX.Web.Common;

namespace RALLEREX.Web.Model
{
    public class ScheduleComponentModelConvertor
    {
        /// <summary>
        /// Entries are sorted by sequence and the sorted list replaces artifactSchedule.schedules,
        /// so the caller's object changes. If the first entry has no repeat_time_unit it fills the
        /// once section and is removed, leaving later entries to set the frequency and feed the
        /// loops below. A null schedules list throws before the try block.
        /// </summary>
        public static ArtifactScheduleDetail ConvertToArtifactScheduleDetail(ArtifactSchedule artifactSchedule)
        {
            var detail = CreateArtifactScheduleDetail();
            detail.disable = artifactSchedule.disable;
            detail.description = artifactSchedule.description;
            if (artifactSchedule.schedules.Count == 0)
                return detail;

            try
            {
                artifactSchedule.schedules = artifactSchedule.schedules.OrderBy(x => x.sequence).ToList();
                var schedule = artifactSchedule.schedules[0];
                if (string.IsNullOrEmpty(schedule.repeat_time_unit))
                {
                    DateTime date;
                    if (DateTime.TryParse(schedule.start_at, out date))
                    {
                        // on_time is true only when the one-time start lies after the current
                        // local time; the start strings are copied either way.
                        detail.once.on_time = IsBiggerThanNow(date);
                        detail.once.start_at = schedule.start_at;
                        detail.once.time = schedule.start_at;
                    }

                    if (artifactSchedule.schedules.Count == 1)
                        return detail;
                    
                    artifactSchedule.schedules.Remove(schedule);
                    schedule = artifactSchedule.schedules[0];
                }

                // A second entry without a unit yields NONE, which no branch below matches, so it
                // ends in the OTHER branch with other.frequency "NONE".
                var frequency = string.IsNullOrEmpty(schedule.repeat_time_unit) 
                    ? ScheduleType.NONE.ToString() 
                    : schedule.repeat_time_unit.ToUpper();

                detail.frequency = frequency;
                detail.start_at = schedule.start_at;
                detail.end_at = schedule.end_at;
                detail.end_at_checked = string.IsNullOrEmpty(schedule.end_at) ? "false" : "true";
                if (string.Equals(frequency, ScheduleType.DAY.ToString()))
                {
                    // Convert.ToInt16 gives 0 for a null string and throws on non-numeric or
                    // out-of-range text; the catch then returns the detail with only the fields
                    // set so far.
                    detail.dayly.quantity = Convert.ToInt16(schedule.repeat_quantity);
                    detail.dayly.time = schedule.start_at;
                }
                else if (string.Equals(frequency, ScheduleType.WEEK.ToString()))
                {
                    detail.weekly.time = schedule.start_at;
                    detail.weekly.quantity = Convert.ToInt16(schedule.repeat_quantity);
                    // Each entry marks the weekday of its own start_at, e.g. entries starting on a
                    // Monday and a Thursday select those two days.
                    foreach (var simple in artifactSchedule.schedules)
                    {
                        var selected = DateTime.Parse(simple.start_at).DayOfWeek;
                        var selDay = detail.weekly.selected.Find(item => item.value == selected);
                        if (selDay != null)
                            selDay.sel = true;
                    }
                }
                else if (string.Equals(frequency, ScheduleType.MONTH.ToString()))
                {
                    detail.monthly.time = schedule.start_at;
                    detail.monthly.quantity = Convert.ToInt16(schedule.repeat_quantity);
                    // Exactly 12 is read back as the yearly per-selected-month mode that
                    // SetMonthlyScheduleInfo writes; other quantities leave repeat "false".
                    detail.monthly.repeat = detail.monthly.quantity == 12 ? "true" : "false";
                    detail.monthly.day = DateTime.Parse(schedule.start_at).Day;
                    foreach (var simple in artifactSchedule.schedules)
                    {
                        // The cast needs MonthsOfYear values to equal month numbers 1 to 12, the
                        // same mapping SetMonthlyScheduleInfo uses when it passes (int)item.value
                        // as a month.
                        var selected = (MonthsOfYear)DateTime.Parse(simple.start_at).Month;
                        var selMonth = detail.monthly.selected.Find(item => item.value == selected);
                        if (selMonth != null)
                            selMonth.sel = true;
                    }
                }
                else
                {
                    // Units such as HOUR are kept in other.frequency while the top-level frequency
                    // becomes OTHER.
                    detail.frequency = ScheduleType.OTHER.ToString();
                    detail.other.frequency = frequency;
                    detail.other.time = schedule.start_at;
                    detail.other.quantity = Convert.ToInt16(schedule.repeat_quantity);
                }

                return detail;
            }
            catch
            {
                return detail;
            }
        }

        /// <summary>
        /// Every section and selection list is created so callers can read any section without null
        /// checks. Defaults: frequency NONE, start at today's local midnight, end a week later,
        /// quantities 1, day of month 1, other frequency HOUR, and one unselected item per
        /// DayOfWeek and per MonthsOfYear member in enum order.
        /// </summary>
        public static ArtifactScheduleDetail CreateArtifactScheduleDetail()
        {
            var detail = new ArtifactScheduleDetail();
            detail.once = new ArtifactScheduleOnce();
            detail.dayly = new ArtifactScheduleDayly();
            detail.weekly = new ArtifactScheduleWeekly();
            detail.weekly.selected = new List<ArtifactScheduleWeekSelected>();
            detail.monthly = new ArtifactScheduleMonthly();
            detail.monthly.selected = new List<ArtifactScheduleMonthlySelected>();
            detail.other = new ArtifactScheduleOther();

            var defaultQuantity = 1;
            var defaultDay = 1;

            // The pattern has a literal T and the zzz offset, e.g. local midnight in a UTC+2 zone
            // ends in T00:00:00+02:00.
            var currentDateTimeString = DateTime.Now.Date.ToString("yyyy-MM-ddTHH:mm:sszzz");

            detail.disable = false;

            detail.frequency = ScheduleType.NONE.ToString();
            detail.start_at = currentDateTimeString;
            detail.end_at = DateTime.Now.AddDays(7).Date.ToString("yyyy-MM-ddTHH:mm:sszzz");
            detail.end_at_checked = "false";

            detail.once.on_time = false;
            detail.once.start_at = currentDateTimeString;
            detail.once.time = currentDateTimeString;

            detail.dayly.quantity = defaultQuantity;
            detail.dayly.time = DateTime.Today.Date.ToString("yyyy-MM-ddTHH:mm:sszzz");

            detail.weekly.quantity = defaultQuantity;
            detail.weekly.time = currentDateTimeString;
            var arraySchduleDay = (DayOfWeek[])Enum.GetValues(typeof(DayOfWeek));
            foreach (var day in arraySchduleDay)
            {
                detail.weekly.selected.Add(new ArtifactScheduleWeekSelected() { name = day.ToString(), sel = false, value = day });
            }

            detail.monthly.quantity = defaultQuantity;
            detail.monthly.time = currentDateTimeString;
            detail.monthly.repeat = "false";
            detail.monthly.day = defaultDay;
            var arrayMonth = (MonthsOfYear[])Enum.GetValues(typeof(MonthsOfYear));
            foreach (var day in arrayMonth)
            {
                detail.monthly.selected.Add(new ArtifactScheduleMonthlySelected() { name = day.ToString(), sel = false, value = day });
            }

            detail.other.quantity = defaultQuantity;
            detail.other.time = currentDateTimeString;
            detail.other.frequency = ScheduleType.HOUR.ToString();

            return detail;
        }

        /// <summary>
        /// Returns null for null input. frequency is upper-cased and must be NONE, DAY, WEEK, MONTH
        /// or OTHER; any other value leaves scheduleInfo null and a NullReferenceException follows.
        /// With once.on_time set, repeating entries are numbered from 1 and the one-time entry
        /// takes 0, so the final sort puts it first.
        /// </summary>
        public static ArtifactSchedule ConvertToScheduleInfo(ArtifactScheduleDetail detail)
        {
            if (detail == null) return null;

            ArtifactSchedule scheduleInfo = null;
            int defaultStartSequence = detail.once.on_time ? 1 : 0;

            string frequency = detail.frequency.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
            if (frequency == "NONE")
            {
                scheduleInfo = SetNoneScheduleInfo();
            }
            else if (frequency == "DAY")
            {
                scheduleInfo = SetDaylyScheduleInfo(detail, defaultStartSequence);
            }
            else if (frequency == "WEEK")
            {
                scheduleInfo = SetWeeklyScheduleInfo(detail, defaultStartSequence);
            }
            else if (frequency == "MONTH")
            {
                scheduleInfo = SetMonthlyScheduleInfo(detail, defaultStartSequence);
            }
            else if (frequency == "OTHER")
            {
                scheduleInfo = SetOtherScheduleInfo(detail, defaultStartSequence);
            }

            SetOnceScheduleInfo(scheduleInfo, detail);

            scheduleInfo.disable = detail.disable;
            scheduleInfo.schedules = scheduleInfo.schedules.OrderBy(x => x.sequence).ToList();
            return scheduleInfo;
        }

        #region Private functions

        private static ArtifactSchedule CreateArtifactScheduleInfo()
        {
            return new ArtifactSchedule() { schedules = new List<Schedule>() };
        }

        /// <summary>
        /// Adds an entry only when once.on_time is set, taking the date from once.start_at and the
        /// time from once.time, with sequence 0, quantity 0, repeat_time_unit the text "null" and
        /// an empty end.
        /// </summary>
        private static void SetOnceScheduleInfo(ArtifactSchedule scheduleInfo, ArtifactScheduleDetail detail)
        {
            if (!detail.once.on_time) return;

            var date = detail.once.start_at.ToDateTime();
            var time = detail.once.time.ToDateTime();

            var startString = GetStartTimeString(date, time);
            var schedule = SetSchedule(0, 0, "null", startString, "");

            scheduleInfo.schedules.Add(schedule);
        }

        private static ArtifactSchedule SetNoneScheduleInfo()
        {
            return CreateArtifactScheduleInfo();
        }

        /// <summary>
        /// The end is written only when end_at_checked is not "false" (ignoring case) and end_at is
        /// non-empty; it is then midnight of end_at's date, otherwise an empty string.
        /// </summary>
        private static string GetEndTimeString(ArtifactScheduleDetail detail, DateTime time)
        {
            if (detail.end_at_checked.EqualsIgnoreCase("false") || string.IsNullOrEmpty(detail.end_at))
            {
                return "";
            }

            return GetEndTimeString(detail.end_at.ToDateTime(), time);
        }

        /// <summary>
        /// One entry joining start_at's date with dayly.time's time and using detail.frequency
        /// unchanged; unlike the weekly and monthly builders it does not move a past start forward.
        /// </summary>
        private static ArtifactSchedule SetDaylyScheduleInfo(ArtifactScheduleDetail detail, int defaultStartSequence)
        {
            var scheduleInfo = CreateArtifactScheduleInfo();
            DateTime startTime = detail.dayly.time.ToDateTime();

            string startString = GetStartTimeString(GetStartTime(detail), startTime);
            string endString = GetEndTimeString(detail, startTime);

            var scheduleItem = SetSchedule(defaultStartSequence, detail.dayly.quantity, detail.frequency, startString, endString);
            scheduleInfo.schedules.Add(scheduleItem);

            return scheduleInfo;
        }

        /// <summary>
        /// startDate is start_at's date at the weekly time. Each selected weekday becomes the first
        /// such day from the next future occurrence of that time, and sorting the fixed-format
        /// strings numbers them in date order. E.g. with start_at on or before today, time 09:00,
        /// and Monday and Friday selected on a Wednesday afternoon, this Friday gets
        /// defaultStartSequence and next Monday the one after.
        /// </summary>
        private static ArtifactSchedule SetWeeklyScheduleInfo(ArtifactScheduleDetail detail, int defaultStartSequence)
        {
            var scheduleInfo = CreateArtifactScheduleInfo();
            DateTime startTime = detail.weekly.time.ToDateTime();
            DateTime startDate = GetStartTime(detail);
            startDate = GetStartTime(startDate, startTime);
            var endString = GetEndTimeString(detail, startTime);

            var startStrings = new List<string>();
            foreach (var item in detail.weekly.selected)
            {
                if (item.sel)
                {
                    var weekDay = SetWeeklySelectedDay(startDate, item.value);
                    var startString = GetStartTimeString(weekDay, startTime);

                    startStrings.Add(startString);
                }
            }

            startStrings.Sort();
            int index = defaultStartSequence;
            foreach (var item in startStrings)
            {
                var scheduleItem = SetSchedule(index++, detail.weekly.quantity, detail.frequency, item, endString);
                scheduleInfo.schedules.Add(scheduleItem);
            }

            return scheduleInfo;
        }

        /// <summary>
        /// In repeat mode (monthly.repeat "true", any case) quantity becomes 12 and each selected
        /// month gets an entry in startDate's year, moved on a year at a time until it is in the
        /// future; otherwise one entry in startDate's month moves on a month at a time. The unit is
        /// the upper-cased frequency.
        /// </summary>
        private static ArtifactSchedule SetMonthlyScheduleInfo(ArtifactScheduleDetail detail, int defaultStartSequence)
        {
            var scheduleInfo = CreateArtifactScheduleInfo();
            int repeatQuantity = detail.monthly.quantity;
            string repeatTimeUnit = detail.frequency.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
            DateTime startTime = detail.monthly.time.ToDateTime();
            DateTime startDate = GetStartTime(detail);
            startDate = GetStartTime(startDate, startTime);
            string endString = GetEndTimeString(detail, startTime);

            int startSequence = defaultStartSequence;

            // Check whether repeat every month in a year
            bool everyMonth = string.Equals(detail.monthly.repeat, "true", StringComparison.OrdinalIgnoreCase);

            var startStrList = new List<string>();
            if (everyMonth)
            {
                repeatQuantity = 12;
                foreach (var item in detail.monthly.selected)
                {
                    if (item.sel)
                    {
                        var monthlyDate = JudgeAndGetMonthlyDay(startDate, (int)item.value, detail.monthly.day);
                        var realDate = GetMonthlyReallyStartTime(monthlyDate, everyMonth);
                        var startString = GetStartTimeString(realDate, startTime);
                        startStrList.Add(startString);
                    }
                }
            }
            else
            {
                // E.g. day 31 with an April start gives April 30; if that has passed, AddMonths(1)
                // gives May 30, since AddMonths keeps the day whenever it fits.
                var monthlyDate = JudgeAndGetMonthlyDay(startDate, startDate.Month, detail.monthly.day);
                var realDate = GetMonthlyReallyStartTime(monthlyDate, everyMonth);
                var startString = GetStartTimeString(realDate, startTime);
                startStrList.Add(startString);
            }

            startStrList.Sort();
            foreach (var item in startStrList)
            {
                var scheduleItem = SetSchedule(startSequence++, repeatQuantity, repeatTimeUnit, item, endString);
                scheduleInfo.schedules.Add(scheduleItem);
            }

            return scheduleInfo;
        }

        private static ArtifactSchedule SetOtherScheduleInfo(ArtifactScheduleDetail detail, int defaultStartSequence)
        {
            var scheduleInfo = CreateArtifactScheduleInfo();
            DateTime startTime = detail.other.time.ToDateTime();

            string startString = GetStartTimeString(GetStartTime(detail), startTime);
            int startSequence = defaultStartSequence;
            string endString = GetEndTimeString(detail, startTime);
            var scheduleItem = SetSchedule(startSequence,
                detail.other.quantity, detail.other.frequency, startString, endString);
            scheduleInfo.schedules.Add(scheduleItem);

            return scheduleInfo;
        }

        /// <summary>
        /// Adds one day per recursive call, keeping the time of day, until startTime follows the
        /// current local time; a start already in the future comes back unchanged.
        /// </summary>
        private static DateTime GetWeeklyReallyStartTime(DateTime startTime)
        {
            if (IsBiggerThanNow(startTime))
                return startTime;

            return GetWeeklyReallyStartTime(startTime.AddDays(1));
        }

        /// <summary>
        /// Seven consecutive days contain every DayOfWeek, so the loop returns the first matching
        /// day at most six days after the first future start.
        /// </summary>
        private static DateTime SetWeeklySelectedDay(DateTime startTime, DayOfWeek seledDay)
        {
            DateTime reallyTime = GetWeeklyReallyStartTime(startTime);

            for (int i = 0; i < 7; i++)
            {
                DateTime date = reallyTime.AddDays(i);
                if (date.DayOfWeek == seledDay)
                {
                    return date;
                }
            }

            return reallyTime;
        }

        /// <summary>
        /// True only when startTime is strictly later than DateTime.Now; DateTime.Compare ignores
        /// Kind and compares ticks.
        /// </summary>
        private static bool IsBiggerThanNow(DateTime startTime)
        {
            return (1 == DateTime.Compare(startTime, DateTime.Now));
        }

        /// <summary>
        /// Clamps dayOfMonth to the month's length in startDate's year, e.g. day 31 in February of
        /// a non-leap year gives 28. It then builds a custom format in which month and day are
        /// literal digits, while yyyy, HH:mm:ss and zzz still come from startDate; month 3 and day
        /// 15 give yyyy-3-15THH:mm:sszzz. A seledMonth outside 1 to 12 makes DaysInMonth throw.
        /// </summary>
        private static DateTime JudgeAndGetMonthlyDay(DateTime startDate, int seledMonth, int dayOfMonth)
        {
            int maxDay = DateTime.DaysInMonth(startDate.Year, seledMonth);
            int reallyDay = maxDay >= dayOfMonth ? dayOfMonth : maxDay;

            string dateFormat = string.Format(null, "yyyy-{0}-{1}THH:mm:sszzz", seledMonth, reallyDay);

            var dateString = startDate.ToString(dateFormat);
            return dateString.ToDateTime();
        }

        private static DateTime GetMonthlyReallyStartTime(DateTime startTime, bool isAddYear)
        {
            if (IsBiggerThanNow(startTime))
                return startTime;

            if (isAddYear)
            {
                return GetMonthlyReallyStartTime(startTime.AddYears(1), isAddYear);
            }
            
            return GetMonthlyReallyStartTime(startTime.AddMonths(1), isAddYear);
        }

        private static DateTime GetStartTime(ArtifactScheduleDetail detail)
        {
            return detail.start_at.ToDateTime();
        }

        private static DateTime GetStartTime(DateTime startDate, DateTime startTime)
        {
            string dateTimeStr = GetStartTimeString(startDate, startTime);
            return dateTimeStr.ToDateTime();
        }

        /// <summary>
        /// Only the calendar date of startDate is used; the time and zzz offset come from
        /// startTime, e.g. the 5th and 14:30 give ...-05T14:30:00 followed by the offset.
        /// </summary>
        private static string GetStartTimeString(DateTime startDate, DateTime startTime)
        {
            return startDate.ToString("yyyy-MM-dd") + startTime.ToString("THH:mm:sszzz");
        }

        private static string GetEndTimeString(DateTime endDate, DateTime endTime)
        {
            var toTime = new DateTime(endDate.Year, endDate.Month, endDate.Day);
            return toTime.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }

        private static Schedule SetSchedule(int sequence
            , int repeat_quantity
            , string repeat_time_unit
            , string start_at
            , string end_at)
        {
            return new Schedule()
            {
                sequence = sequence,
                repeat_quantity = repeat_quantity.ToString(),
                repeat_time_unit = repeat_time_unit,
                start_at = start_at,
                end_at = end_at
            };
        }
        #endregion
    }
}
