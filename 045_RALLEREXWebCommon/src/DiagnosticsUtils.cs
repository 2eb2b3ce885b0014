/*
 * Formats a stopwatch's elapsed time as hours:minutes:seconds.hundredths.
 */
using System;
using System.Diagnostics;

namespace RALLEREX.Web.Common
{
    public class DiagnosticsUtils
    {
        public static string getElapsedTime(Stopwatch stopWatch)
        {
            TimeSpan ts = stopWatch.Elapsed;
            // Days are dropped and milliseconds cut to hundredths: 1h 2m 3.456s gives
            // "01:02:03.45".
            return String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
        }
    }
}
