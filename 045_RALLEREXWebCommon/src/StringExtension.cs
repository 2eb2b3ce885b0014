/*
 * Extension methods that wrap framework string comparison and conversion calls with default modes
 * and, for most, a fallback on null or empty input. Prefix and suffix checks default to Ordinal
 * and equality to OrdinalIgnoreCase, so results do not depend on the current culture unless a
 * caller passes another mode.
 */
using System;
using System.Globalization;

namespace RALLEREX.Web.Common
{
    public static class StringExtension
    {
        /// <summary>
        /// string.Equals treats two nulls as equal and a null against any non-null string as
        /// unequal, so no guard is needed here.
        /// </summary>
        public static bool EqualsIgnoreCase(this string input, string compare, StringComparison stringComparison = StringComparison.OrdinalIgnoreCase)
        {
            return string.Equals(input, compare, stringComparison);
        }

        /// <summary>
        /// A null or empty input returns false even when compare is empty, although
        /// "abc".StartsWith("") alone would be true.
        /// </summary>
        public static bool StartsWithComparison(this string input, string compare, StringComparison stringComparison = StringComparison.Ordinal)
        {
            if(string.IsNullOrEmpty(input))
            {
                return false;
            }

            return input.StartsWith(compare, stringComparison);
        }

        public static bool EndsWithComparison(this string input, string compare, StringComparison stringComparison = StringComparison.Ordinal)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            return input.EndsWith(compare, stringComparison);
        }

        /// <summary>
        /// Convert.ToDateTime returns DateTime.MinValue for null and throws on text it cannot
        /// parse; a null provider uses the current culture.
        /// </summary>
        public static DateTime ToDateTime(this string input, IFormatProvider provider = null)
        {
            return Convert.ToDateTime(input, provider);
        }

        public static string ToLowerWithCurrentCulture(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            return input.ToLower(CultureInfo.CurrentCulture);
        }

        public static string ToStringWithProvider(this string input, IFormatProvider provider = null)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            return input.ToString(provider);
        }

        /// <summary>
        /// Accepts "True" or "False" in any case with surrounding whitespace; other text, such as
        /// "1", throws.
        /// </summary>
        public static bool ToBoolean(this string input, IFormatProvider provider = null)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            return Convert.ToBoolean(input, provider);
        }

        /// <summary>
        /// There is no empty check here: int.Parse throws on null, empty or out-of-range text such
        /// as "3000000000".
        /// </summary>
        public static int ToInt(this string input, IFormatProvider provider = null)
        {
            return int.Parse(input, provider);
        }

        public static long ToInt64(this string input, IFormatProvider provider = null)
        {
            return Convert.ToInt64(input, provider);
        }
    }
}
