// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.SupportBundle
{
    public static partial class DebugLogging
    {
        /// <summary>Whether the debug log of a module is on (TOAD_DEBUG_LOG_&lt;module&gt;=1, or the whole log).</summary>
        public static bool EnabledLogging(string module)
        {
            return Logging || Environment.GetEnvironmentVariable("TOAD_DEBUG_LOG_" + module) == "1";
        }
    }
}
