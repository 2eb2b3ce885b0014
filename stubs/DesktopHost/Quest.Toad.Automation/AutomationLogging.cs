// Stand-in for the desktop host's automation log: lines appended to the log file (LogFileDir\LogName) and to the run's message table.
using System;
using System.Data;
using System.IO;

namespace Quest.Toad.Automation
{
    public static partial class AutomationLogging
    {
        private static readonly object sync = new object();

        public static string LogName { get; set; }
        public static string LogFileDir { get; set; }
        public static LoggingLevelEnum LogLevel { get; set; } = LoggingLevelEnum.Full;
        public static LoggingTypeEnum LogType { get; set; } = LoggingTypeEnum.File;
        public static bool TruncateLog { get; set; }

        /// <summary>The log file, or null while no name is set.</summary>
        public static string LogFile
        {
            get
            {
                if (string.IsNullOrEmpty(LogName))
                    return null;
                string name = Path.HasExtension(LogName) ? LogName : LogName + ".log";
                return string.IsNullOrEmpty(LogFileDir) ? name : Path.Combine(LogFileDir, name);
            }
        }

        /// <summary>
        /// Appends "time [icon]: message" to the log file (the hub scheduler reads a run's outcome from its last line, ": Failed") and, when a message table is given (a
        /// DataTable with Time, Icon and Message columns, made here when missing), a row to it.
        /// </summary>
        public static void LogMessage(object storage, int icon, string message)
        {
            DateTime now = DateTime.Now;
            DataTable table = storage as DataTable;
            if (table != null)
            {
                lock (table)
                {
                    if (!table.Columns.Contains("Time")) table.Columns.Add("Time", typeof(DateTime));
                    if (!table.Columns.Contains("Icon")) table.Columns.Add("Icon", typeof(int));
                    if (!table.Columns.Contains("Message")) table.Columns.Add("Message", typeof(string));
                    DataRow row = table.NewRow();
                    row["Time"] = now;
                    row["Icon"] = icon;
                    row["Message"] = message;
                    table.Rows.Add(row);
                }
            }
            string file = LogFile;
            if (file == null)
                return;
            lock (sync)
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(file));
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                File.AppendAllText(file, string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}]: {2}{3}", now, icon, message, Environment.NewLine));
            }
        }

        public static void DeleteLog()
        {
            string file = LogFile;
            lock (sync)
            {
                if (file != null && File.Exists(file))
                    File.Delete(file);
            }
        }
    }
}
