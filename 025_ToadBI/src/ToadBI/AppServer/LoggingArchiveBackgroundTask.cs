/*
 * Runs a one-minute timer that zips rotated log files from the app server's logs folder and from a
 * web server logs folder under the common application data directory. It deletes each source file,
 * then deletes date-stamped .zip and .gz files more than ten days old. Each tick archives, cleans
 * up and then writes its finish time to an archive.info file beside the logs. A volatile flag
 * makes a tick that overlaps a running one return at once. Generated archive names take the form
 * prefix + yyyyMMdd + "." + sequence + ".zip", and errors in a tick are logged without stopping
 * the timer.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using log4net;

namespace ToadBI.AppServer
{
    internal class LoggingArchiveBackgroundTask : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Used as both due time and period: 1000 × 60 × 1 = 60000 ms, so the first tick comes one
        /// minute after construction.
        /// </summary>
        private const int ARCHIVE_INTERVAL = 1000 * 60 * 1; // for 1 minutes.
        /// <summary>
        /// Key that precedes the timestamp in archive.info; ReadLastArchive takes the first line
        /// starting with it.
        /// </summary>
        private static readonly string LAST_ARCHIVE_OPTION = "LastArchive=";

        /// <summary>
        /// Prefixes ending in a dot are also the leading part of generated zip names, and with the
        /// dot trimmed they give the name of the active log, which is never archived.
        /// </summary>
        private const string PRE_INSTALL_LOG_PREFIX = "dd_vcredist_";
        private const string INSTALLTION_LOG_PREFIX = "Bundle_";
        private const string HUB_LOG_PREFIX = "hub.log.";
        private const string HUB_PROXY_LOG_PREFIX = "proxy.log.";
        private const string APP_SERVER_LOG_PREFIX = "ToadBIAppServer.log.";
        private const string APP_SERVER_MYSQL_PROCESS_LIST_LOG_PREFIX = "ToadBIAppServerMysqlProcessList.log.";
        private const string WEB_CONSOLE_LOG_PREFIX = "RALLEREXWebServer.log.";
        private const string ZIP_FILE_POSTFIX = ".zip";
        private const string LOG_FILE_POSTFIX = ".log";
        private const string GZIP_FILE_POSTFIX = ".gz";

        /// <summary>
        /// Compared with TimeSpan.Days, so a file 10 days 23 hours old is kept and one 11 whole
        /// days old is deleted.
        /// </summary>
        private const int ARCHIVE_KEEP_DAYS = 10;

        /// <summary>
        /// Guards reads and writes of archive.info and the lastArchive field.
        /// </summary>
        private object infoLock;
        private DateTime lastArchive;
        private Timer timer;

        /// <summary>
        /// True while a tick is working, so a tick firing during a long pass returns without doing
        /// anything.
        /// </summary>
        private volatile bool archiving;

        public LoggingArchiveBackgroundTask()
        {
            infoLock = new object();
            
            // Read before the timer exists, so the field is set before any tick can run; a
            // malformed stored value throws out of the constructor.
            lastArchive = ReadLastArchive();
            
            timer = new System.Threading.Timer(BackgroundWorker, null, ARCHIVE_INTERVAL, ARCHIVE_INTERVAL);
        }

        public void Dispose()
        {
            // Stops further ticks; a tick already running is not waited for.
            timer.Dispose();
        }

        private string HubLogFolder
        {
            get
            {
                // The logs folder is a sibling of the configured data folder: a data folder
                // C:\X\data gives C:\X\logs, while a trailing separator makes GetParent return the
                // data folder itself.
                string hubDataFolder = System.Configuration.ConfigurationManager.AppSettings["AppServer_Data_Folder"];
                string logFolder = Path.Combine(Directory.GetParent(hubDataFolder).FullName, "logs");
                return logFolder;
            }
        }

        private string WebConsoleLogFolder
        {
            get
            {
                var programDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // Built from the machine-wide common application data folder, so it is the same
                // for every user account.
                var logFolder = Path.Combine(programDataDir, @"Quest Software\Toad Intelligence Central Web Server\logs\");
                return logFolder;
            }
        }

        private string ArchiveInfoFile
        {
            get
            {
                string hubDataFolder = System.Configuration.ConfigurationManager.AppSettings["AppServer_Data_Folder"];
                string logFolder = Path.Combine(Directory.GetParent(hubDataFolder).FullName, "logs");
                // Same folder as HubLogFolder, so the info file sits with the logs it tracks.
                return Path.Combine(logFolder, @"archive.info");
            }
        }

        private DateTime ReadLastArchive()
        {
            // A missing file gives DateTime.MinValue, the same result as a file without a
            // LastArchive= line.
            if (!File.Exists(ArchiveInfoFile))
            {
                return DateTime.MinValue;
            }

            lock (infoLock)
            {
                using (StreamReader sr = new StreamReader(ArchiveInfoFile))
                {
                    // Splitting on CR and LF separately leaves empty entries between them, which
                    // the StartsWith test passes over.
                    String[] lines = sr.ReadToEnd().Split(new char[] { '\r', '\n' });
                    foreach (var line in lines)
                    {
                        if (line.StartsWith(LAST_ARCHIVE_OPTION))
                        {
                            // Parsed with the current culture; the round-trip "o" text written by
                            // UpdateLastArchive is accepted.
                            return System.DateTime.Parse(line.Substring(LAST_ARCHIVE_OPTION.Length));
                        }
                    }
                    log.Error("Could not find LastArchive value in archive.info file");
                    return DateTime.MinValue;
                }
            }
        }

        private void UpdateLastArchive()
        {
            lock (infoLock)
            {
                // Recorded as local time at the end of a pass; the file is overwritten with one
                // key line.
                lastArchive = DateTime.Now;
                using (StreamWriter sw = new StreamWriter(ArchiveInfoFile, false))
                {
                    string str = lastArchive.ToString("o"); // --- Example: 2020-06-30T14:00:00.0000005-08:00, ignored DateTimeKind.
                    sw.WriteLine(LAST_ARCHIVE_OPTION + str);
                }
            }
        }

        private void BackgroundWorker(object state)
        {
            if (archiving)
            {
                return;
            }
            try
            {
                archiving = true;
                // Order matters: archiving creates the zips that cleanup later ages out, and the
                // timestamp is written only if both steps finish without throwing.
                ArchiveLogs();
                ClearOverdueLogs();
                UpdateLastArchive();
            }
            catch (Exception e)
            {
                log.Error("Error in log archive background task", e);
            }
            finally
            {
                // Reset in finally so an exception cannot leave every later tick skipping.
                archiving = false;
            }
        }

        private void ArchiveLogs()
        {
            // The four archivers run in sequence, and each lists and filters its own files.
            ArchiveInstallationLogs();
            ArchiveAppServerLogs();
            ArchiveAppServerLogsMysqlProcessList();
            ArchiveWebConsoleLogs();
        }

        private void ClearOverdueLogs()
        {
            ClearOverdueLogs(HubLogFolder);
            ClearOverdueLogs(WebConsoleLogFolder);
        }

        private void ClearOverdueLogs(string folder)
        {
            // Both the .zip and .gz sets go through the same name and age rules.
            var zipFiles = ListFolderFiles(folder, "*.zip");
            ClearOverdueLogs(zipFiles, ZIP_FILE_POSTFIX);

            var gzipFiles = ListFolderFiles(folder, "*.gz");
            ClearOverdueLogs(gzipFiles, GZIP_FILE_POSTFIX);
        }

        private void ClearOverdueLogs(FileInfo[] zipLogFiles, string zipFilePostFix)
        {
            foreach (var fi in zipLogFiles)
            {
                // Installer, hub and proxy archives are never deleted by age, whatever date their
                // names carry.
                if (fi.Name.StartsWith(@"Bundle_") || fi.Name.StartsWith(@"dd_vcredist_") || fi.Name.StartsWith("hub.log.") || fi.Name.StartsWith("proxy.log."))
                {
                    continue;
                }

                // The first run of eight digits anywhere in the name is taken as the date, e.g.
                // ToadBIAppServer.log.yyyyMMdd.1.zip yields that yyyyMMdd.
                Regex r = new Regex("[0-9]{8}"); // parse 20200824 from hub.20200824.zip.
                var m = r.Match(fi.Name);
                if (m.Success)
                {
                    DateTime fileTime;
                    try
                    {
                        // Eight digits that are not a valid date, or a failed delete, throw into
                        // the catch below, and the file is left where it is.
                        fileTime = DateTime.ParseExact(m.Value, "yyyyMMdd", CultureInfo.InvariantCulture);
                        // Age runs from midnight of the named day to the local time now, so a file
                        // named for day D is deleted once now reaches D + 11 days.
                        TimeSpan age = DateTime.Now - fileTime;
                        if (age.Days > ARCHIVE_KEEP_DAYS)
                        {
                            File.Delete(fi.FullName);
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error("Fail to parse log time of file " + fi.Name, e);
                    }
                }
            }
        }

        private void CommonArchiveLogs(string folder, string prefix)
        {
            // prefix + "*" also matches existing zips, which are filtered out in the loop.
            FileInfo[] logs = ListFolderFiles(folder, prefix + "*");
            // Nothing is archived unless at least two files match; a single match, zip or not, is
            // left alone.
            if (logs.Length > 1)
            {
                foreach (var fi in logs)
                {
                    if (!string.Equals(fi.Extension, ZIP_FILE_POSTFIX))
                    {
                        // The zip takes the full source name plus .zip, e.g. Bundle_x.log becomes
                        // Bundle_x.log.zip.
                        CompressAndClear(fi, fi.FullName + ZIP_FILE_POSTFIX);
                    }
                }

            }
        }

        private void ArchiveInstallationLogs()
        {
            CommonArchiveLogs(HubLogFolder, PRE_INSTALL_LOG_PREFIX);
            CommonArchiveLogs(HubLogFolder, INSTALLTION_LOG_PREFIX);
        }


        private void ArchiveHubLogs()
        {
            // Hub log names must carry a yyyyMMdd-HHmmss stamp; the newest by that stamp stays
            // uncompressed and the others go into day archives.
            var logs = ListFolderFiles(HubLogFolder, "hub.log.*");
            if (logs.Length > 1)
            {
                var latestLog = GetLatestLogFile(logs);
                foreach (var fi in logs)
                {
                    if (!string.Equals(fi.Extension, ZIP_FILE_POSTFIX) && fi != latestLog)
                    {
                        // Throws for a name without a parsable stamp, and the exception ends the
                        // whole pass.
                        DateTime time = ResolveHubLogTime(fi);
                        CompressAndClear(fi, HUB_LOG_PREFIX, time);
                    }
                }
            }
        }

        private void ArchiveHubProxyLogs()
        {
            // Only a file named exactly proxy.log.old matches, and it is filed under the current
            // day.
            var logs = ListFolderFiles(HubLogFolder, "proxy.log.old");
            if (logs.Length > 0)
            {
                foreach (var fi in logs)
                {
                    if (!string.Equals(fi.Extension, ZIP_FILE_POSTFIX))
                    {
                        CompressAndClear(fi, HUB_PROXY_LOG_PREFIX, DateTime.Now);
                    }
                }
            }
        }

        private DateTime GetLastWriteTime(string filePath)
        {
            // A file last written in the first 30 seconds after midnight is moved back one minute,
            // e.g. 00:00:12 becomes 23:59:12 the day before, so it lands in the previous day's
            // archive.
            DateTime lastWriteTime = File.GetLastWriteTime(filePath);
            // --- NLog archive mode + log rename, some time will have problems.
            if (lastWriteTime.Hour == 0 && lastWriteTime.Minute == 0 && lastWriteTime.Second < 30)
            {
                lastWriteTime = lastWriteTime.AddMinutes(-1);
            }
            return lastWriteTime;
        }

        private void ArchiveAppServerLogs()
        {
            // The pattern can also match the active file "ToadBIAppServer.log" itself, which the
            // name check below keeps out.
            var logs = ListFolderFiles(HubLogFolder, "ToadBIAppServer.log.*");
            if (logs.Length > 1)
            {
                foreach (var fi in logs)
                {
                    if (!string.Equals(fi.Extension, ZIP_FILE_POSTFIX) && !string.Equals(fi.Name, APP_SERVER_LOG_PREFIX.TrimEnd(new char[] { '.' })))
                    {
                        // The zip is chosen by the adjusted last-write day, so rotated files from
                        // day D collect in ToadBIAppServer.log.D.n.zip files.
                        DateTime lastWriteTime = GetLastWriteTime(fi.FullName);
                        CompressAndClear(fi, APP_SERVER_LOG_PREFIX, lastWriteTime);
                    }
                }
            }
        }
        
        private void ArchiveAppServerLogsMysqlProcessList()
        {
            // Follows the same rules as ArchiveAppServerLogs, with its own prefix and active-file
            // name.
            var logs = ListFolderFiles(HubLogFolder, "ToadBIAppServerMysqlProcessList.log.*");
            if (logs.Length > 1)
            {
                foreach (var fi in logs)
                {
                    if (!string.Equals(fi.Extension, ZIP_FILE_POSTFIX) && !string.Equals(fi.Name, APP_SERVER_MYSQL_PROCESS_LIST_LOG_PREFIX.TrimEnd(new char[] { '.' })))
                    {
                        DateTime lastWriteTime = GetLastWriteTime(fi.FullName);
                        CompressAndClear(fi, APP_SERVER_MYSQL_PROCESS_LIST_LOG_PREFIX, lastWriteTime);
                    }
                }
            }
        }


        private void ArchiveWebConsoleLogs()
        {
            // Matches from both folders are merged, and each zip is still written in the folder of
            // its own source file.
            var hubLogs = ListFolderFiles(HubLogFolder, "RALLEREXWebServer.log.*");
            var logs = ListFolderFiles(WebConsoleLogFolder, "RALLEREXWebServer.log.*");
            if (logs.Length > 0)
            {
                var posBeforeHubLogs = hubLogs.Length;
                // hubLogs is grown in place and the web server files are copied in after its
                // existing entries.
                Array.Resize(ref hubLogs, hubLogs.Length + logs.Length);
                logs.CopyTo(hubLogs, posBeforeHubLogs);
            }

            // Unlike the other archivers this needs only one match, so a single rotated file is
            // archived too; the active file is still excluded.
            if (hubLogs.Length > 0)
            {
                foreach (var fi in hubLogs)
                {
                    if (!string.Equals(fi.Extension, ZIP_FILE_POSTFIX) && !string.Equals(fi.Name, WEB_CONSOLE_LOG_PREFIX.TrimEnd(new char[] { '.' })))
                    {
                        DateTime lastWriteTime = GetLastWriteTime(fi.FullName);
                        CompressAndClear(fi, WEB_CONSOLE_LOG_PREFIX, lastWriteTime);
                    }
                }
            }
        }

        static private void CompressAndClear(FileInfo fi, string prefix, DateTime logTime)
        {
            // The zip path is resolved in the source file's own folder, so each folder numbers its
            // sequences on its own.
            string zipFilePath = GetZipFilePath(fi.Directory.FullName, prefix, logTime);
            CompressAndClear(fi, zipFilePath);
        }

        static private void CompressAndClear(FileInfo fi, string zipFilePath)
        {
            try
            {
                // If the target zip already exists, the source is deleted without being added; a
                // hidden source or one ending in .zip is likewise deleted with no archive made.
                if (!File.Exists(zipFilePath))
                {
                    // Opening the source first means a file another process holds without read
                    // sharing throws here, before the delete, so it is kept for a later tick.
                    using (var logFileStream = fi.OpenRead())
                    {
                        if ((File.GetAttributes(fi.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden && fi.Extension != ZIP_FILE_POSTFIX)
                        {
                            using (var archive = ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
                            {
                                // Each zip holds one entry named after the source file.
                                archive.CreateEntryFromFile(fi.FullName, fi.Name, CompressionLevel.Optimal);
                            }
                        }
                    }
                }
                File.Delete(fi.FullName);
            }
            catch (Exception e)
            {
                // Failures are logged per file so the remaining files in the loop still get
                // processed.
                log.Error("Fail to compress log file " + fi.FullName, e);
            }
        }

        /// <summary>
        /// Returns null when every file is a zip; on equal stamps the first file found wins.
        /// </summary>
        static private FileInfo GetLatestLogFile(FileInfo[] hubLogFiles)
        {
            DateTime max = DateTime.MinValue;
            FileInfo maxLogFile = null;
            foreach (var fi in hubLogFiles)
            {
                if (!string.Equals(fi.Extension, ZIP_FILE_POSTFIX))
                {
                    DateTime time = ResolveHubLogTime(fi);
                    if (time > max)
                    {
                        max = time;
                        maxLogFile = fi;
                    }
                }
            }
            return maxLogFile;
        }


        static private DateTime ResolveHubLogTime(FileInfo hubLogFile)
        {
            // Reads the 15 characters after "hub.log.", i.e. yyyyMMdd-HHmmss; a shorter name
            // throws in Substring and a mismatched one throws in ParseExact.
            return DateTime.ParseExact(hubLogFile.Name.Substring(HUB_LOG_PREFIX.Length, 15), "yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);
        }

        static private FileInfo[] ListFolderFiles(string folder, string searchPattern)
        {
            // A missing folder gives an empty array, so every caller simply finds nothing to do.
            if (!Directory.Exists(folder))
            {
                return new FileInfo[0];
            }
            var directory = new DirectoryInfo(folder);
            return directory.GetFiles(searchPattern);
        }

        static private int ResolveSeq(FileInfo logZipFile)
        {
            int seq = 0;
            // Reads the next-to-last dot-separated part, e.g. ToadBIAppServer.log.yyyyMMdd.3.zip
            // splits into five parts and gives 3; three or fewer parts, or a non-number, give 0.
            var parts = logZipFile.Name.Split(new char[] { '.' });
            if (parts.Length > 3)
            {
                int.TryParse(parts[parts.Length - 2], out seq);
            }
            return seq;
        }

        static private int ResolveMaxSeq(FileInfo[] logZipFiles)
        {
            // Starts at 0, so a set with no readable sequence gives 0.
            int maxSeq = 0;
            foreach (var fi in logZipFiles)
            {
                var seq = ResolveSeq(fi);
                if (seq > maxSeq)
                {
                    maxSeq = seq;
                }
            }
            return maxSeq;
        }

        static private string GetZipFilePath(string folder, string prefix, DateTime logTime)
        {
            // Uses the local calendar day of logTime.
            var fileTime = logTime.ToString("yyyyMMdd");

            // Finds existing zips for this prefix and day, e.g. ToadBIAppServer.log.yyyyMMdd*.zip.
            var zipFiles = ListFolderFiles(folder, prefix + fileTime + "*.zip");
            int seq = 0;
            if (zipFiles.Length > 0)
            {
                seq = ResolveMaxSeq(zipFiles);
            }
            // One past the highest found: no zips gives .1.zip, and zips .1 and .2 give .3.zip.
            seq++;
            return Path.Combine(folder, prefix + fileTime + "." + seq + ZIP_FILE_POSTFIX);
        }
    }
}
