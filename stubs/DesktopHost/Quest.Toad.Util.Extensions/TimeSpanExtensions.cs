// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Util.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>The span rounded to the nearest multiple of the given minutes.</summary>
        public static TimeSpan RoundToNearestMinutes(this TimeSpan span, int minutes)
        {
            double step = TimeSpan.FromMinutes(minutes).Ticks;
            return TimeSpan.FromTicks((long)(Math.Round(span.Ticks / step) * step));
        }
    }
}
