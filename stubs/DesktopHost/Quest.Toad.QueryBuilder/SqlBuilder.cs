// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Text.RegularExpressions;

namespace Quest.Toad.QueryBuilder
{
    /// <summary>Helpers of the query builder's SQL.</summary>
    public static partial class SqlBuilder
    {
        private static readonly Regex calendarDays = new Regex(@"BETWEEN\s+'?([^'\s]+)'?\s+AND\s+'?([^'\s]+)'?", RegexOptions.IgnoreCase);

        /// <summary>The two dates of a "BETWEEN a AND b" date range; false when the range is not of that form.</summary>
        public static bool GetCalendarDaysBounds(string dateRange, out string startDate, out string endDate)
        {
            startDate = endDate = null;
            Match m = calendarDays.Match(dateRange ?? string.Empty);
            if (!m.Success) return false;
            startDate = m.Groups[1].Value;
            endDate = m.Groups[2].Value;
            return true;
        }
    }
}
