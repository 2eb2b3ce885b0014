/*
 * Converts strings to numbers, booleans or a duration value. Null, empty or whitespace input
 * returns the given default instead of being converted.
 */
using System;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public static class StringExtensions
    {
        public static long ToLong(this string s, long defaultValue = 0)
        {
            // Only blank input falls back to the default. Text such as "abc" still reaches Convert
            // and throws FormatException, and out-of-range numbers throw OverflowException.
            if (!String.IsNullOrWhiteSpace(s))
                return Convert.ToInt64(s);
            else
                return defaultValue;
        }

        /// <summary>
        /// The default is declared as long and widened to double, so a default of 5 comes back as
        /// 5.0.
        /// </summary>
        public static double ToDouble(this string s, long defaultValue = 0)
        {
            if (!String.IsNullOrWhiteSpace(s))
                return Convert.ToDouble(s);
            else
                return defaultValue;
        }

        public static int ToInt(this string s, int defaultValue = 0)
        {
            if (!String.IsNullOrWhiteSpace(s))
                return Convert.ToInt32(s);
            else
                return defaultValue;
        }

        public static short ToShort(this string s, short defaultValue = 0)
        {
            if (!String.IsNullOrWhiteSpace(s))
                return Convert.ToInt16(s);
            else
                return defaultValue;
        }

        public static bool ToBool(this string s, bool defaultValue = false)
        {
            if (!String.IsNullOrWhiteSpace(s))
                return Convert.ToBoolean(s);
            else
                return defaultValue;
        }

        public static string WithDefault(this string s, string defaultValue = null)
        {
            if (!String.IsNullOrWhiteSpace(s))
                return s;
            else
                return defaultValue;
        }

        public static CNS2Table_UDB.DurationInd ToDuration(this string s, CNS2Table_UDB.DurationInd defaultValue = CNS2Table_UDB.DurationInd.None)
        {
            CNS2Table_UDB.DurationInd d;
            // Unlike the helpers above, this never throws. Null, blank or unknown names make
            // TryParse return false and give the default, and the name match is case-sensitive.
            if (!Enum.TryParse(s, out d))
                d = defaultValue;

            return d;
        }
    }
}
