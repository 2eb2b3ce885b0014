/*
 * Appends log lines to one file shared by all processes, taking a cross-process file lock around
 * every write. Before each write the file is rolled once it reaches 10 MB, keeping two older
 * copies. Errors are always written; debug lines only while an indicator file exists, and that
 * existence is rechecked on each call to Get. Failures while writing are swallowed, so logging
 * never throws from the write itself.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Quest.Reactive.Utils;

namespace Quest.Reactive
{
    public class Log
    {
        #region Class Members
        private static Log thisInstance = null;
        private static readonly string debugEnabledIndicatorFileName = PathUtils.GetEnableLogFullPath();
        private static readonly string logFileName = PathUtils.GetLogFileFullPath();
        /// <summary>
        /// 10485760 is 10 × 1024 × 1024 bytes.
        /// </summary>
        private static readonly long logFileSizeInBytesThreashold = 10485760; // 10 MB
        #endregion

        #region Class Properties
        public bool DebugEnabled { get; private set; }
        #endregion

        #region Constructors
        private Log()
        {
            // nothing
        }
        #endregion

        #region Log file handling
        /// <summary>
        /// Shifts .1 to .2 and the current file to .1, then deletes the current file, so at most
        /// three files exist and the oldest content is dropped. It runs only inside LogLog's lock,
        /// which keeps two processes from rolling at once.
        /// </summary>
        private void RollLogFiles()
        {
            if (File.Exists(logFileName) && new FileInfo(logFileName).Length >= logFileSizeInBytesThreashold)
            {
                if (File.Exists(logFileName + ".2"))
                {
                    File.Delete(logFileName + ".2");
                }

                if (File.Exists(logFileName + ".1"))
                {
                    File.Copy(logFileName + ".1", logFileName + ".2", true);
                }

                File.Copy(logFileName, logFileName + ".1", true);
                File.Delete(logFileName);
            }
        }
        #endregion

        #region Common API
        /// <summary>
        /// Every call, not just the first, recomputes DebugEnabled, so creating or deleting the
        /// indicator file takes effect at the next Get from any caller.
        /// </summary>
        public static Log Get()
        {
            if (thisInstance == null)
            {
                thisInstance = new Log();
            }

            thisInstance.DebugEnabled = File.Exists(debugEnabledIndicatorFileName);
            // Goes through Debug, so the line is written only when debug is on, and is written
            // again on each Get.
            thisInstance.Debug($"Debug is {thisInstance.DebugEnabled}, to Enable Debug feature, please put {debugEnabledIndicatorFileName} file.");

            return thisInstance;

        }

        private void LogLog(LogLevel level, string message)
        {
            LogLog(level, message, null);
        }

        /// <summary>
        /// The lock is taken outside the try, so a TimeoutException from SingleGlobalInstance
        /// reaches the caller, while errors during rolling or writing are swallowed below.
        /// </summary>
        private void LogLog(LogLevel level, string message, Exception e)
        {
            using (new SingleGlobalInstance(10000))
            {
                try
                {
                    RollLogFiles();

                    // Unnamed threads fall back to the managed thread id.
                    var l_thread_name = Thread.CurrentThread.Name;
                    if (string.IsNullOrEmpty(l_thread_name))
                    {
                        l_thread_name = Thread.CurrentThread.ManagedThreadId.ToString();
                    }

                    // Produces a line such as "PID 1234 THD 7 <round-trip local timestamp> ERROR
                    // message"; each append opens and closes the file.
                    File.AppendAllText(logFileName, "" + "PID " + Process.GetCurrentProcess().Id.ToString() + " " + "THD " + l_thread_name + " " + DateTime.Now.ToString("o") + " " + level.ToString() + " " + message + Environment.NewLine);

                    // Message and stack trace go on their own lines after the entry line.
                    if (e != null)
                    {
                        File.AppendAllText(logFileName, e.Message + Environment.NewLine);
                        File.AppendAllText(logFileName, e.StackTrace + Environment.NewLine);
                    }
                }
                catch
                {
                    //nothing
                }
            }
        }
        #endregion

        #region Error API
        public void Error(string errorMessage)
        {
            this.LogLog(LogLevel.ERROR, errorMessage);
        }

        public void Error(string errorMessage, Exception e)
        {
            this.LogLog(LogLevel.ERROR, errorMessage, e);
        }
        #endregion

        #region DebugAPI
        public void Debug(string debugMessage)
        {
            if (this.DebugEnabled)
            {
                this.LogLog(LogLevel.DEBUG, debugMessage);
            }
        }

        public void Debug(string debugMessage, Exception e)
        {
            if (this.DebugEnabled)
            {
                this.LogLog(LogLevel.DEBUG, debugMessage, e);
            }
        }
        #endregion
    }
}
