/*
 * Every entry is formatted in Write as local time to the millisecond, the process id in brackets,
 * the level and the message. For errors, the exception text follows on the next lines. The whole
 * entry is appended to a log file beside the program, so lines from several starter processes
 * share one file and can be told apart by id.
 */
using System;
using System.IO;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// The starter's log, Scheduler.TdpStarter.log beside the program. Errors and WriteLog lines are
    /// always written; WriteLogExtended only when the scheduler asked for the detailed log.
    /// </summary>
    public static class LogExecution
    {
        private static readonly object fileLock = new object();

        /// <summary>
        /// Set by the caller; it gates only WriteLogExtended.
        /// </summary>
        public static bool IsLoggingEnabled { get; set; }

        private static string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scheduler.TdpStarter.log"); }
        }

        public static void WriteLog(string message)
        {
            Write("INFO", message, null);
        }

        public static void WriteLogExtended(string message)
        {
            if (IsLoggingEnabled)
            {
                Write("INFO", message, null);
            }
        }

        public static void WriteError(string message, Exception exception)
        {
            Write("ERROR", message, exception);
        }

        private static void Write(string level, string message, Exception exception)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss,fff} [{1}] {2} {3}{4}", DateTime.Now,
                System.Diagnostics.Process.GetCurrentProcess().Id, level, message,
                exception == null ? string.Empty : Environment.NewLine + exception);
            try
            {
                // The lock serialises appends from threads of this process only.
                lock (fileLock)
                {
                    File.AppendAllText(LogFile, line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // When the file cannot be written, the line goes to standard error instead, so
                // logging never throws to the caller.
                Console.Error.WriteLine(line);
            }
        }
    }
}
