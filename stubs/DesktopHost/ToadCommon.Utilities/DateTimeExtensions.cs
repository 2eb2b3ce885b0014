// Stand-in for the desktop host's ToadCommon.Utilities: the date helpers the transform-and-cleanse formulas call.
using System;

namespace ToadCommon.Utilities
{
    public static class DateTimeExtensions
    {
        /// <summary>The first given weekday strictly after the date (time of day kept); an unknown day name throws.</summary>
        public static DateTime NextDay(this DateTime date, string day)
        {
            DayOfWeek dow;
            if (!Enum.TryParse(day, true, out dow))
                throw new Exception(String.Format("Day of week ({0}) not found for NextDay function", day));
            do
            {
                date = date.AddDays(1);
            }
            while (date.DayOfWeek != dow);
            return date;
        }

        /// <summary>Months from date2 to date1: whole months plus the day difference over a 31-day month.</summary>
        public static double MonthsBetween(this DateTime date, DateTime date1, DateTime date2)
        {
            return ((date1.Year - date2.Year) * 12) + (date1.Month - date2.Month) + ((double)(date1.Day - date2.Day) / 31d);
        }

        public static string ToMonth(this DateTime date)
        {
            return System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(date.Month);
        }

        public static string ToQtr(this DateTime date)
        {
            return "Q" + ((date.Month - 1) / 3 + 1);
        }

        public static string ToYear(this DateTime date)
        {
            return date.Year.ToString();
        }
    }
}
