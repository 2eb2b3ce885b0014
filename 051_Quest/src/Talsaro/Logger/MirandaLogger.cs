/*
 * Forwards info, error, warning and debug messages to the plugin's DebugLogging facility, tagging
 * each one with a single fixed module name.
 */
using System;

namespace Quest.Talsaro.Logger
{
    public static class MirandaLogger
    {
        /// <summary>
        /// Passed as the first argument of every call below, so changing it relabels every message
        /// these methods send.
        /// </summary>
        private static string _moduleName = "DimViewer";

        public static void LogInfo(string information)
        {
            Quest.Toad.Plugin.Plugin.DebugLogging.Info(_moduleName, information);
        }
        public static void LogError(string erroMessage, Exception ex)
        {
            Quest.Toad.Plugin.Plugin.DebugLogging.Error(_moduleName, erroMessage, ex);
        }
        public static void LogWarnings(string warningText)
        {
            Quest.Toad.Plugin.Plugin.DebugLogging.Warning(_moduleName, warningText);
        }
        public static void LogDebug(string debugMessage)
        {
            Quest.Toad.Plugin.Plugin.DebugLogging.Debug(_moduleName, debugMessage);
        }

    }
}
