/*
 * Parses a string into enum T, ignoring case by default; unknown names throw.
 */
using System;

namespace RALLEREX.Web.Common
{
    static public class EnumUtils
    {
        public static T ToEnum<T>(this string value, bool ignoreCase = true)
        {
            return (T)Enum.Parse(typeof(T), value, ignoreCase);
        }
    }
}
