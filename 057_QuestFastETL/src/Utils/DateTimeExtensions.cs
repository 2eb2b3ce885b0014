/*
 * Date helpers that give the quarter of a date and its week within the month, with weeks starting
 * on Sunday.
 */
using System;
using System.Globalization;

namespace Quest.FastETL.Utils
{
    public static class DateTimeExtensions
    {
        static readonly GregorianCalendar _gc = new GregorianCalendar();
        /// <summary>
        /// For example, May gives (5-1)/3+1 = 2, and December gives (12-1)/3+1 = 4.
        /// </summary>
        public static int Quarter(this DateTime dateTime)
        {
            return Convert.ToInt16((dateTime.Month-1)/ 3) + 1;
        }
        /// <summary>
        /// Counts Sunday-started weeks from the first of the month. If the 1st is a Saturday, the
        /// 1st is in week 1 and the 2nd, a Sunday, starts week 2.
        /// </summary>
        public static int GetWeekOfMonth(this DateTime time)
        {
            DateTime first = new DateTime(time.Year, time.Month, 1);
            return GetWeekOfYear(time) - GetWeekOfYear(first) + 1;
        }

        static int GetWeekOfYear(this DateTime time)
        {
            return _gc.GetWeekOfYear(time, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
        }
    }
}
