/*
 * Writes timestamped lines to one log file through a shared StreamWriter, and deletes guardian log
 * files older than ten days. The constructor replaces any existing file at the given path. It also
 * hands PeriodicTask a flush action with a one-second interval. Every write and that flush lock
 * the same writer, so lines from different threads stay whole. When the file cannot be opened,
 * writes go to an in-memory stream and are discarded.
 */
using System;
using System.IO;
using HubGuardian.Util;
using System.Text.RegularExpressions;

namespace HubGuardian.Model
{
    public class Logger : IDisposable
    {
        /// <summary>
        /// Age limit for ClearOverdueLogs: a file whose name stamp is more than 10 days before now
        /// is deleted, and one exactly 10.0 days old is kept.
        /// </summary>
        public const int LOG_FILE_KEEP_DAYS = 10;
        /// <summary>
        /// Seventeen characters long, which is why ClearOverdueLogs searches file names for exactly
        /// 17 digits.
        /// </summary>
        public const string LOG_FILE_TIMESTAMP = "yyyyMMddHHmmssfff";
        private const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
        /// <summary>
        /// Set by GetStreamWriter only when a real file is opened; it stays null when the in-memory
        /// fallback is used.
        /// </summary>
        FileStream stream;
        readonly StreamWriter writer;
        readonly bool debug;

        public Logger(string logFile, bool debug)
        {
            this.debug = debug;
            this.writer = GetStreamWriter(logFile);
            // The flush takes the same lock as the Log methods, so it never lands in the middle of
            // a multi-line error entry.
            PeriodicTask.Run(() => {
                lock (this.writer)
                {
                    this.writer.Flush();
                }
            }, new TimeSpan(0, 0, 1));
        }

        /// <summary>
        /// Deleting the old file first makes each run start an empty log. If that delete fails,
        /// OpenOrCreate opens the existing file at its start without truncating it. Any other
        /// failure falls back to a MemoryStream writer, so callers never get an exception here.
        /// </summary>
        private StreamWriter GetStreamWriter(string logFile)
        {
            try
            {
                if (File.Exists(logFile))
                {
                    try
                    {
                        File.Delete(logFile);
                    }
                    catch (Exception) { }
                }
                var logFolder = Path.GetDirectoryName(logFile);
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }

                stream = new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.Write);

                return new StreamWriter(stream);
            }
            catch (Exception)
            {
                //init fake stream
                return new StreamWriter(new MemoryStream());
            }
        }

        /// <summary>
        /// The file line is prefixed with local time in TIME_FORMAT and a space. The console copy
        /// has no timestamp and is skipped for a null or empty message, though the file still gets
        /// the timestamped line.
        /// </summary>
        public void Log(string msg, bool console = false)
        {
            var now = DateTime.Now.ToString(TIME_FORMAT);
            lock (this.writer)
            {
                this.writer.WriteLine(now + " " + msg);
            }
            if (console && !string.IsNullOrEmpty(msg))
            {
                Console.WriteLine(msg);
            }
        }

        /// <summary>
        /// Writes the tagged message, the exception message and the stack trace under one lock so
        /// the three lines stay together. The console copy goes to standard error as message,
        /// colon, exception message.
        /// </summary>
        public void Log(string msg, Exception e, bool console = false)
        {
            var now = DateTime.Now.ToString(TIME_FORMAT);
            lock (this.writer)
            {
                this.writer.WriteLine(now + " [ERROR] " + msg);
                this.writer.WriteLine(e.Message);
                this.writer.WriteLine(e.StackTrace);
            }

            if (console && !string.IsNullOrEmpty(msg))
            {
                Console.Error.WriteLine(msg + ": " + e.Message);
            }
        }

        /// <summary>
        /// Forwards to Log only when debug was set in the constructor; otherwise the message is
        /// dropped.
        /// </summary>
        public void Debug(string msg, bool console = false)
        {
            if (debug)
            {
                Log(msg, console);
            }
        }

        /// <summary>
        /// Any exception while flushing or closing is swallowed, so disposal never throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.writer.Flush();
                this.stream.Close();
                this.writer.Close();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Static, so it can run before any Logger exists. Errors for a single file and for the
        /// folder as a whole are both swallowed.
        /// </summary>
        public static void ClearOverdueLogs(string logFolder)
        {
            try
            {
                //don't need to create logFolder here
                //because sometimes accessing it might be refused. normal logger will create it at last
                if (!Directory.Exists(logFolder))
                {
                    return;
                }

                var logFiles = ListFolderFiles(logFolder, "guardian_*.log");

                foreach (var logFile in logFiles)
                {
                    // The first run of 17 digits in the name is taken as the file's creation
                    // stamp; names without one are left alone.
                    var regex = new Regex("[0-9]{17}");
                    var match = regex.Match(logFile.Name);
                    if (match.Success)
                    {
                        try
                        {
                            // A 17-digit run that is not a valid date, such as one with month 13,
                            // makes ParseExact throw, and that file is skipped.
                            var fileCreateDate = DateTime.ParseExact(match.Value, LOG_FILE_TIMESTAMP, System.Globalization.CultureInfo.InvariantCulture);
                            var spanOfDay = DateTime.Now - fileCreateDate;
                            if (spanOfDay.TotalDays > LOG_FILE_KEEP_DAYS)
                            {
                                File.Delete(logFile.FullName);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private static FileInfo[] ListFolderFiles(string folder, string searchPattern)
        {
            if (!Directory.Exists(folder))
            {
                return new FileInfo[] { };
            }
            var info = new DirectoryInfo(folder);

            return info.GetFiles(searchPattern);
        }
    }
}
