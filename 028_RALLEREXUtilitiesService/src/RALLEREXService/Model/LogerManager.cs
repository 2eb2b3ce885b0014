using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using log4net;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace RALLEREXService.Model
{
    /// <summary>
    /// The app server's log level: 0 OFF, 1 FATAL, 2 ERROR, 3 WARN, 4 INFO, 5 DEBUG, 6 ALL. A level
    /// that is set is kept in the app server's data folder and applied again at start.
    /// </summary>
    public static class LogerManager
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly string[] LogLevels = { "OFF", "FATAL", "ERROR", "WARN", "INFO", "DEBUG", "ALL" };

        private static string LevelFile
        {
            get
            {
                string folder = ConfigurationManager.AppSettings["AppServer_Data_Folder"];
                return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, "logging_level");
            }
        }

        /// <summary>
        /// Applies the level kept by the last SetLoggingLevel, if any.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                string file = LevelFile;
                if (file != null && File.Exists(file) && int.TryParse(File.ReadAllText(file).Trim(), out int level))
                {
                    ApplyLevel(level);
                }
            }
            catch (Exception ex)
            {
                log.Error("Failed to restore the logging level", ex);
            }
        }

        public static void SetLoggingLevel(int level)
        {
            level = Math.Max(0, Math.Min(LogLevels.Length - 1, level));
            ApplyLevel(level);
            string file = LevelFile;
            if (file != null)
            {
                File.WriteAllText(file, level.ToString());
            }
        }

        /// <summary>
        /// The current level of the root logger, as its number in plain text.
        /// </summary>
        public static Stream GetLoggingLevel()
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(LogerManager).Assembly);
            string name = hierarchy.Root.Level == null ? "ALL" : hierarchy.Root.Level.Name;
            int level = Array.IndexOf(LogLevels, name);
            return new MemoryStream(Encoding.UTF8.GetBytes((level < 0 ? 4 : level).ToString()));
        }

        /// <summary>
        /// Reads the level from a request body: "3" or the form field "level=3".
        /// </summary>
        public static int ConvertStreamToIntLevel(Stream stream)
        {
            string body;
            using (var reader = new StreamReader(stream))
            {
                body = reader.ReadToEnd().Trim();
            }

            string value = body.Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2 && p[0].Trim() == "level").Select(p => p[1]).FirstOrDefault() ?? body;
            return int.Parse(Uri.UnescapeDataString(value).Trim());
        }

        private static void ApplyLevel(int level)
        {
            foreach (ILoggerRepository repository in LogManager.GetAllRepositories())
            {
                var hierarchy = (Hierarchy)repository;
                var value = hierarchy.LevelMap[LogLevels[level]];
                hierarchy.Threshold = value;
                hierarchy.Root.Level = value;
                foreach (Logger logger in hierarchy.GetCurrentLoggers().OfType<Logger>())
                {
                    logger.Level = value;
                }
            }
            log.Info("Set Logging Level " + level);
        }
    }
}
