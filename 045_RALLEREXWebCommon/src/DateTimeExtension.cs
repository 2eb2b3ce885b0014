/*
 * Formats a DateTime with a format string; a null provider uses the current culture.
 */
using System;

namespace RALLEREX.Web.Common
{
    public static class DateTimeExtension
    {
        public static string ToStringWithProvider(this DateTime input, string format, IFormatProvider provider = null)
        {
            return input.ToString(format, provider);
        }
    }
}
