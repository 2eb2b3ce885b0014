// Stand-in for the desktop application's common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Common.Util.Extensions
{
    /// <summary>"value.In(a, b, c)": whether the value is one of the given ones.</summary>
    public static partial class InExtensions
    {
        public static bool In<T>(this T value, params T[] values)
        {
            return values != null && values.Contains(value);
        }

        public static bool In<T>(this T value, IEnumerable<T> values)
        {
            return values != null && values.Contains(value);
        }

        public static bool In(this string value, IEnumerable<string> values, StringComparison comparison)
        {
            return values != null && values.Any(v => string.Equals(value, v, comparison));
        }
    }
}
