using System;
using System.Reflection;
using log4net;

namespace Toad.Scheduler
{
    /// <summary>
    /// The scheduler's log, written through the app server's log4net set-up. WriteLogExtended is the
    /// detailed trace: it is written only when the debug log is on (AddDebugLog in InitService.xml,
    /// or the DEBUG level for this logger).
    /// </summary>
    public static class LogExecution
    {
        private static readonly ILog log = LogManager.GetLogger(Consts.AppName);

        public static bool LocalDebug { get; set; }

        /// <summary>
        /// True when the detailed trace is written; then the started programs are asked to log too.
        /// </summary>
        public static bool IsLoggingEnabled
        {
            get { return LocalDebug || log.IsDebugEnabled; }
        }

        public static void Init()
        {
            WriteLog(string.Format("{0} {1} logging started, detailed log {2}.",
                Consts.AppName, Assembly.GetExecutingAssembly().GetName().Version, IsLoggingEnabled ? "on" : "off"));
        }

        public static void WriteLog(string message)
        {
            log.Info(message);
        }

        public static void WriteLogExtended(string message)
        {
            if (IsLoggingEnabled)
            {
                log.Info(message);
            }
        }

        public static void WriteError(string message, Exception exception)
        {
            log.Error(message, exception);
        }

        public static void WriteError(string owner, string scriptId, DateTime? scriptStartTime, string message, Exception exception)
        {
            if (owner != null || scriptId != null)
            {
                message = string.Format("[{0}.{1}{2}] {3}", owner, scriptId,
                    scriptStartTime.HasValue ? " " + scriptStartTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty, message);
            }
            log.Error(message, exception);
        }

        public static void WriteErrorToFile(string message, Exception exception)
        {
            log.Error(message, exception);
        }
    }
}
