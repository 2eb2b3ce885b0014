/*
 * Turns one schedule entry received as strings into typed values and derives the next refresh time
 * and display text from them. The constructor parses the entry once into private fields. After
 * that each property only reads those fields, and NextRefresh is the only one that depends on the
 * clock. NextRefresh steps forward from the start time in whole repeat intervals until it reaches
 * now, then drops any result past the end time. RefreshDataAt, SelectedOneDateIndex,
 * SelectedOneDate and Day supply the pieces a schedule display needs, and the index from
 * SelectedOneDateIndex fits the lists SelectedOneDate reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using RALLEREXService.Common.Extensions;
namespace RALLEREXService.Entity.Schedule
{
    public class ArtifactsScheduleEvent
    {
        /// <summary>
        /// StaticNow is 0, so an event built from null info counts as StaticNow.
        /// </summary>
        public enum RefreshType
        {
            StaticNow = 0,
            StaticLater = 1,
            DynamicLater = 2,
        }

        /// <summary>
        /// None is 0, which an event gets from null info, an empty unit or an unknown unit.
        /// </summary>
        public enum Frequency
		{
			None = 0,
            Daily = 1,
            Weekly = 2,
            Monthly = 3,
            Hourly = 4,
            Minutely = 5,
        }

        /// <summary>
        /// Set only by the constructor and never changed afterwards within this class.
        /// </summary>
        private int sequence;
        private DateTime? startAt;
        private DateTime? endAt;
        private int repeatQuantity;
        private Frequency frequency;
        private RefreshType refreshType;

        /// <summary>
        /// Ordered like DayOfWeek, where Sunday is 0, so the day number indexes this list directly.
        /// </summary>
        private static readonly List<string> ListDays = new List<string>() {
            "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday"
        };

        /// <summary>
        /// Index 0 is January, matching the Month - 1 value from SelectedOneDateIndex.
        /// </summary>
        private static readonly List<string> ListMonths = new List<string>() {
            "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"
        };

        /// <summary>
        /// Case-insensitive match on the unit name, so "week" gives Weekly; null, empty or any
        /// unknown text gives None rather than an error.
        /// </summary>
        private Frequency GetFrequency(string frequency)
        {
            if (string.IsNullOrEmpty(frequency)) {
                return Frequency.None;
            }
            frequency = frequency.ToUpper();
            if (frequency == "DAY") {
                return Frequency.Daily;
            }else if ( frequency == "HOUR"){
                return Frequency.Hourly;
            }else if ( frequency == "MINUTE"){
                return Frequency.Minutely;
            }else if ( frequency == "MONTH"){
                return Frequency.Monthly;
            }else if ( frequency == "WEEK"){
                return Frequency.Weekly;
            }
            return Frequency.None;
        }

        /// <summary>
        /// Empty and unknown values both fall back to StaticNow; only DYNAMIC_LATER and
        /// STATIC_LATER, in any case, select the other two types.
        /// </summary>
        private RefreshType GetRefreshType(string refreshType)
        {
            if( string.IsNullOrEmpty(refreshType) ){
                return RefreshType.StaticNow;
            }
            refreshType = refreshType.ToUpper();
            if( refreshType == "DYNAMIC_LATER"){
                return RefreshType.DynamicLater;
            }else if ( refreshType == "STATIC_LATER"){
                return RefreshType.StaticLater;
            }
            return RefreshType.StaticNow;
        }

        public bool IsStaticLater {
            get {
                return this.refreshType == RefreshType.StaticLater;
            }
        }

        public bool IsStaticNow {
            get {
                return this.refreshType == RefreshType.StaticNow;
            }
        }

        /// <summary>
        /// With null info every field keeps its default: no dates, sequence and repeat 0,
        /// Frequency.None and RefreshType.StaticNow.
        /// </summary>
        public ArtifactsScheduleEvent(ArtifactScheduleInfo scheduleInfo)
        {
            if (scheduleInfo == null)  return;

            // int.Parse throws FormatException on non-numeric text and OverflowException outside
            // the Int32 range, so bad input fails construction instead of falling back to a
            // default.
            this.sequence = string.IsNullOrEmpty(scheduleInfo.Sequence)? 0 : int.Parse(scheduleInfo.Sequence);
            // An empty start or end string leaves that date null, and NextRefresh and
            // RefreshDataAt treat a missing start as no schedule.
            if( !string.IsNullOrEmpty(scheduleInfo.StartAt)){
                this.startAt = scheduleInfo.StartAt.ToDate(true);
            }
            if (!string.IsNullOrEmpty(scheduleInfo.EndAt))
            {
                this.endAt = scheduleInfo.EndAt.ToDate(true);
            }
            this.repeatQuantity = string.IsNullOrEmpty(scheduleInfo.RepeatQuantity)? 0 : int.Parse(scheduleInfo.RepeatQuantity);
            this.frequency = this.GetFrequency(scheduleInfo.RepeatTimeUnit);
            this.refreshType = this.GetRefreshType(scheduleInfo.RefreshType);
        }

        /// <summary>
        /// Gives the next run at or after the later of now and the start time, or null. For
        /// example, a Daily entry with quantity 2 starting at 09:00 on day 1, read at 10:00 on day
        /// 4, steps to day 3 and then day 5 and returns day 5 at 09:00. A start still in the future
        /// is returned as it is, because the loops never run.
        /// </summary>
        public DateTime? NextRefresh
        {
            get {
                if (!this.startAt.HasValue) {
                    return null;
                }
                DateTime nextDate = this.startAt.Value;
                // Moving the comparison point up to the start keeps a future start from being
                // skipped, and makes nextDate < startDate true only once the start has passed.
                DateTime startDate = DateTime.Now;
                if (startDate < this.startAt.Value) {
                    startDate = this.startAt.Value;
                }


                switch (this.frequency) {
                    // With no repeat, StaticNow never has a next run, StaticLater gives the start
                    // until it has passed and null after, and DynamicLater returns the start even
                    // when it is past.
                    case Frequency.None:
                    {
                            switch (this.refreshType)
                            {
                                case RefreshType.StaticNow:
                                    return null;
                                case RefreshType.StaticLater:
                                    if (nextDate < startDate)
                                        return null;
                                    break;
                                default:
                                    break;
                            }
                    }
                        break;
                    case Frequency.Minutely:
                    {
                        // A quantity of 0 or less exits the loop at once and leaves the past start
                        // as the result instead of looping forever; the other units below use the
                        // same guard.
                        while (nextDate < startDate)
                        {
                            if (this.repeatQuantity > 0)
                            {
                                nextDate = nextDate.AddMinutes(this.repeatQuantity);
                            }else
                            {
                                break;
                            }
                        }
                    }
                        break;
                    case Frequency.Hourly:
                        {
                            while (nextDate < startDate)
                            {
                                if (this.repeatQuantity > 0)
                                {
                                    nextDate = nextDate.AddHours(this.repeatQuantity);
                                }else{
                                    break;
                                }
                            }
                        }
                        break;
                    case Frequency.Daily:
                        {
                            while (nextDate < startDate)
                            {
                                if (this.repeatQuantity > 0)
                                {
                                    nextDate = nextDate.AddDays(this.repeatQuantity);
                                }else
                                {
                                    break;
                                }
                            }
                        }
                        break;
                    case Frequency.Weekly:
                        {
                            while (nextDate < startDate)
                            {
                                if (this.repeatQuantity > 0)
                                {
                                    // A week is seven days, so quantity 3 moves 21 days per step.
                                    nextDate = nextDate.AddDays(this.repeatQuantity * 7);
                                }else
                                {
                                    break;
                                }
                            }
                        }
                        break;
                    case Frequency.Monthly:
                        {
                            while (nextDate < startDate)
                            {
                                if (this.repeatQuantity > 0)
                                {
                                    // AddMonths clamps to the month's last day, so a start on the
                                    // 31st steps to the 30th, 29th or 28th, and later steps keep
                                    // that smaller day.
                                    nextDate = nextDate.AddMonths(this.repeatQuantity);
                                }else
                                {
                                    break;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                // The end bound is checked after stepping, so a result later than EndAt gives
                // null, while one equal to EndAt is still returned.
                if (EndAt.HasValue) {
                    if( nextDate > EndAt.Value){
                        return null;
                    }
                }
                return nextDate;
            }
        }

        public DateTime? StartAt
        {
            get {
                return this.startAt;
            }
        }

        public DateTime? EndAt
        {
            get {
                return this.endAt;
            }
        }

        /// <summary>
        /// Text for the repeat, using the start's time of day; Daily, quantity 2, at 9:00 gives "at
        /// 9:00:00 AM every 2 day(s)". The minute and hour forms leave the time out because their
        /// format strings use only {1}. None or a missing start gives an empty string.
        /// </summary>
        public string RefreshDataAt
        {
            get {
                string refreshString = string.Empty;
                if (!this.startAt.HasValue) {
                    return refreshString;
                }

                var time = FormatTimeString(this.startAt.Value);
                switch (this.frequency)
                {
                    case Frequency.Minutely:
                        refreshString = string.Format("every {1} minute(s)", time, this.repeatQuantity);
                        break;
                    case Frequency.Hourly:
                        refreshString = string.Format("every {1} hour(s)", time, this.repeatQuantity);
                        break;
                    case Frequency.Daily:
                        refreshString = string.Format("at {0} every {1} day(s)", time, this.repeatQuantity);
                        break;
                    case Frequency.Weekly:
                        refreshString = string.Format("at {0} every {1} week(s)", time, this.repeatQuantity);
                        break;
                    case Frequency.Monthly:
                        // A 12-month repeat is shown as "at " plus the time, with no interval.
                        refreshString = this.repeatQuantity == 12? "at " + time:
                        string.Format("at {0} every {1} month(s)", time, this.repeatQuantity);
                        break;
                    default:
                        break;
                }

                return refreshString;
            }
        }

        /// <summary>
        /// Returns the day or month name at idx. Weekly reads ListDays, Monthly reads ListMonths
        /// only when repeatQty is 12, and every other case gives an empty string. An idx outside
        /// 0-6 or 0-11 throws ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public static string SelectedOneDate(int idx, Frequency curFrequency, int repeatQty)
        {
            string dayStr = string.Empty;
            switch( curFrequency)
            {
                case Frequency.Weekly:
                    dayStr = ListDays[idx];
                    break;
                case Frequency.Monthly:
                {
                    if(repeatQty == 12)
                    {
                        dayStr = ListMonths[idx];
                    }     
                }
                    break;
            }

            return dayStr;
        }

        /// <summary>
        /// Gives 0-6 from the start's DayOfWeek for Weekly, with Sunday as 0, and 0-11 from its
        /// month for Monthly; any other case, or a missing start, gives null.
        /// </summary>
        public int? SelectedOneDateIndex
        {
            get {
                int? selectedOneDate = null;
                if (!this.startAt.HasValue) return selectedOneDate;

                switch (this.frequency) {
                    case Frequency.Weekly:
                        {
                            selectedOneDate = Convert.ToInt16(this.startAt.Value.DayOfWeek);
                        }
                        break;
                    case Frequency.Monthly:
                        {
                            selectedOneDate = this.startAt.Value.Month - 1;
                        }
                        break;
                    default:
                        break;
                }

                return selectedOneDate;
            }
        }

        public Frequency CurFrequency
        {
            get {
                return this.frequency;
            }
        }

        public int RepeatQuantity
        {
            get {
                return this.repeatQuantity;
            }
        }

        /// <summary>
        /// Day of the month of the start, only for Monthly schedules; any other case gives null.
        /// </summary>
        public int? Day
        {
            get {
                if (this.startAt.HasValue && frequency == Frequency.Monthly) {
                    return this.startAt.Value.Day;
                }
                return null;
            }
        }
        /// <summary>
        /// The invariant culture keeps these strings the same under any server locale. Month and
        /// day carry no leading zero, and hours use a 12-hour clock with AM or PM.
        /// </summary>
        public static string FormatDateString(DateTime time)
        {
            return time.ToString("M/d/yyyy", DateTimeFormatInfo.InvariantInfo);
        }
        public static string FormatTimeString(DateTime time)
        {
            return time.ToString("h:mm:ss tt", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Null gives an empty string instead of throwing.
        /// </summary>
        public static string FormatFullString(DateTime? time)
        {
            if (time.HasValue)
                return time.Value.ToString("M/d/yyyy h:mm:ss tt", DateTimeFormatInfo.InvariantInfo);
            return string.Empty;
        }
    }
}
