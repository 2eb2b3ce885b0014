// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        /// <summary>Reports an exception; <paramref name="showDialog"/> asks for it to be shown (the report is the same here).</summary>
        public static void Exception(object sender, Exception exception, bool showDialog) { Exception(sender, exception); }
        /// <summary>Handles the end of a debug run.</summary>
        public delegate void DebugStopHandler(object sender, Quest.Toad.Debugger.DebugExecutionArgs args);
    }
}
