/*
 * Extension methods on DateTime for date functions: the next given weekday, a fractional month
 * difference, English month and quarter names, the year as text, and the earlier or later of two
 * dates. Each method stands alone and works on its own copy of the date, so none changes the
 * caller's value.
 */
namespace Quest.FastETL.ExpressionEvaluator
{
    using System;
    using System.Linq;

    public static class DateTimeExtensions
    {
        /// <summary>
        /// Returns the first date strictly after date that falls on the named weekday, and keeps
        /// the time of day. The name is matched case-insensitively. An unknown name throws, and a
        /// null name fails at ToLower.
        /// </summary>
        public static DateTime NextDay(this DateTime date, string day)
        {
            DayOfWeek DOW = DayOfWeek.Sunday;
            switch (day.ToLower())
            {
                case "sunday":
                    DOW = DayOfWeek.Sunday;
                    break;
                case "monday":
                    DOW = DayOfWeek.Monday;
                    break;
                case "tuesday":
                    DOW = DayOfWeek.Tuesday;
                    break;
                case "wednesday":
                    DOW = DayOfWeek.Wednesday;
                    break;
                case "thursday":
                    DOW = DayOfWeek.Thursday;
                    break;
                case "friday":
                    DOW = DayOfWeek.Friday;
                    break;
                case "saturday":
                    DOW = DayOfWeek.Saturday;
                    break;
                default:
                    throw new Exception(String.Format("Day of week ({0}) not found for NextDay function", day));
            }
            // The i != 0 test skips a match on the first pass, so a date already on that weekday
            // moves a full week. A Monday with "monday" steps through Tuesday to Sunday and
            // returns the next Monday at i = 7. A Wednesday with "friday" stops at i = 2, two days
            // on.
            for (int i = 0; i < 7; i++)
            {
                if (date.DayOfWeek == DOW && i != 0)
                {
                    break;
                }
                date = date.AddDays(1);
            }
            return date;

        }

        /// <summary>
        /// Gives date1 minus date2 in months: whole calendar months plus the day difference divided
        /// by a fixed 31, ignoring time of day. March 15 minus January 10 is 2 + 5/31 ≈ 2.16. A
        /// negative result means date1 is the earlier date.
        /// </summary>
        public static double MonthsBetween(this DateTime date1, DateTime date2)
        {
            double diffInMonths = 0;
            diffInMonths = (((date1.Year - date2.Year) * 12) + (date1.Month - date2.Month)) + ((double)(date1.Day - date2.Day) / (double)31);
            return diffInMonths;
        }

        /// <summary>
        /// Month names are fixed English text and do not come from the current culture.
        /// </summary>
        public static string ToMonth(this DateTime date)
        {
            int month = date.Month;
            string ret = string.Empty;
            switch (month)
            {
                case 1: ret = "January"; break;
                case 2: ret = "February"; break;
                case 3: ret = "March"; break;
                case 4: ret = "April"; break;
                case 5: ret = "May"; break;
                case 6: ret = "June"; break;
                case 7: ret = "July"; break;
                case 8: ret = "August"; break;
                case 9: ret = "September"; break;
                case 10: ret = "October"; break;
                case 11: ret = "November"; break;
                case 12: ret = "December"; break;
                default:
                    ret = "Unknown";
                    break;
            }
            return ret;
        }

        public static string ToQtr(this DateTime date)
        {
            int month = date.Month;
            string ret = string.Empty;
            switch (month)
            {
                case 1:
                case 2:
                case 3:
                    ret = "Q1"; break;
                case 4:
                case 5:
                case 6:
                    ret = "Q2"; break;
                case 7:
                case 8:
                case 9:
                    ret = "Q3"; break;
                case 10:
                case 11:
                case 12:
                    ret = "Q4"; break;
                default:
                    ret = "Unknown";
                    break;
            }
            return ret;
        }

        public static string ToYear(this DateTime date)
        {
            return date.Year.ToString();
        }

        /// <summary>
        /// Compares by Ticks alone and ignores Kind, and the result is rebuilt from raw ticks, so
        /// its Kind is Unspecified.
        /// </summary>
        public static DateTime Min(this DateTime date1, DateTime date2)
        {
            return new DateTime(Math.Min(date1.Ticks, date2.Ticks));
        }
        public static DateTime Max(this DateTime date1, DateTime date2)
        {
            return new DateTime(Math.Max(date1.Ticks, date2.Ticks));
        }
    }
}
