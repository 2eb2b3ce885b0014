/*
 * Static facade that forwards event, feature and logging calls to one IWorkflowLogger kept in a
 * static field. SetLogger must run before any other member, because every other member
 * dereferences that field without a null check. Info and error text goes through the private Log
 * helper with an icon code. StartLogging without arguments uses the engine's instance log file
 * name.
 */
using System;

using Quest.Toad.Automation;
using Quest.Toad.Util;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public static class WorkflowLogging
    {
        private const int InfoIcon = 331;
        private const int ErrorIcon = 330;

        private static IWorkflowLogger logger;

        static IWorkflowLogger Logger { get { return logger; } }

        public static void SetLogger(IWorkflowLogger wl)
        {
            logger = wl;
        }

        public static void AddEvent(string eventName)
        {
            Logger.AddEvent(eventName);
        }

        public static void AddEventToReactiv(string eventName)
        {
            Logger.AddEventToReactiv(eventName);
        }

        public static void AddEventToReactiv(string moduleName, string eventName)
        {
            Logger.AddEventToReactiv(moduleName, eventName);
        }

        public static void EnterFeature()
        {
            Logger.EnterFeature();
        }

        public static void ExitFeature()
        {
            Logger.ExitFeature();
        }

        #region Logger

        public static bool Verbose { get { return Logger.Verbose; } }

        public static string LogFile { get { return Logger.LogFile; } }

        public static string SilentLogFile { get { return Logger.SilentLogFile; } }

        #region LogMethods

        public static void LogInfo(string message)
        {
            Log(InfoIcon, message);
        }

        /// <summary>
        /// Writes the caller's message first, then hands the exception to LogError(ex). With a null
        /// exception, only the ERROR_MSG line is written.
        /// </summary>
        public static void LogError(Exception ex, string message)
        {
            Log(ErrorIcon, $"ERROR_MSG: {message}");
            LogError(ex);
        }

        public static void LogError(Exception ex)
        {
            if (ex == null)
            {
                return;
            }

            Log(ErrorIcon, $"ERROR: {ex.Message}");
            // The stack trace is added only when the logger reports verbose mode. It is written as
            // its own entry, starting on a new line.
            if (Verbose)
            {
                Log(ErrorIcon, $"STACK_TRACE:{Environment.NewLine}{ex.StackTrace}");
            }
        }


        private static void Log(int icon, string message)
        {
            Logger.Log(icon, message);
        }
        #endregion

        public static void StartLogging()
        {
            StartLogging(WorkflowEngine.InstanceLogFileName);
        }

        /// <summary>
        /// This internal overload lets code in this assembly start logging under a name other than
        /// the instance log file name.
        /// </summary>
        internal static void StartLogging(string logName)
        {
            Logger.StartLogging(logName);
        }

        public static void SetLoggingValues(string logName)
        {
            Logger.SetLoggingValues(logName);
        }
        #endregion
    }
}
