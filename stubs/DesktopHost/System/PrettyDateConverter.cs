// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace System
{
    /// <summary>Says how long ago a moment was, in words ("5 minutes ago").</summary>
    public static class PrettyDateConverter
    {
        public static string ToPrettyDateString(DateTime date, string suffix)
        {
            TimeSpan span = DateTime.Now - date;
            if (span < TimeSpan.Zero) return date.ToString("g");
            if (span.TotalMinutes < 1) return "just now";
            if (span.TotalHours < 1) return Count((int)span.TotalMinutes, "minute") + suffix;
            if (span.TotalDays < 1) return Count((int)span.TotalHours, "hour") + suffix;
            if (span.TotalDays < 30) return Count((int)span.TotalDays, "day") + suffix;
            if (span.TotalDays < 365) return Count((int)(span.TotalDays / 30), "month") + suffix;
            return Count((int)(span.TotalDays / 365), "year") + suffix;
        }

        private static string Count(int n, string unit) { return n + " " + unit + (n == 1 ? string.Empty : "s"); }
    }
}
