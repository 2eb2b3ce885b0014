// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.SupportBundle
{
    /// <summary>The application's debug log (written to the trace output when Logging is on).</summary>
    public static partial class DebugLogging
    {
        public static bool Logging { get; set; } = Environment.GetEnvironmentVariable("TOAD_DEBUG_LOG") == "1";

        public static void Debug(string module, string format, params object[] args)
        {
            if (Logging) System.Diagnostics.Trace.WriteLine(module + ": " + Format(format, args));
        }

        public static void Error(string module, string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(module + " ERROR: " + Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0) return format;
            try { return string.Format(format, args); } catch (FormatException) { return format + " " + string.Join(" ", args); }
        }
    }
}
