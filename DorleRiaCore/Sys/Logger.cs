// Own code: the engine's diagnostic log: a line to the trace listeners, and to a log file when one is named.
using System;
using System.Diagnostics;
using System.IO;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.SysInterfaces
{
    public enum LogInfoLevel
    {
        Error,
        Warning,
        Info,
        InfoAdvanced,
        Trace
    }
}

namespace DorleRia.General.Sys
{

    public class Logger : ILogger
    {
        private static readonly Logger s_instance = new Logger();
        private readonly object m_lock = new object();
        private readonly string m_name;
        private readonly string m_file;
        private long m_maxSizeKb;

        public static Logger LoggerInstance { get { return s_instance; } }

        /// <summary>The log file's full path (null when the log goes to the trace listeners only).</summary>
        public string FullName { get { return m_file; } }

        public Logger()
        {
        }

        /// <summary>A logger that also appends to <paramref name="fileName"/> in <paramref name="path"/>.</summary>
        public Logger(string name, string path, string fileName)
        {
            m_name = name;
            if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(fileName))
                m_file = Path.Combine(path, fileName);
        }

        /// <summary>The log file is started afresh once it grows past this size (in KB; 0 = no limit).</summary>
        public void SetMaxLogfileSize(long sizeKb)
        {
            m_maxSizeKb = sizeKb;
        }

        public void Write(string text)
        {
            Log(text);
        }

        public void Write(string text, LogInfoLevel level)
        {
            Write(text, level, null);
        }

        public void Write(string text, LogInfoLevel level, string source)
        {
            Log(string.Format("{0} [{1}] {2}", level, source ?? m_name, text));
        }

        public void Log(string text)
        {
            Trace.WriteLine(text);
            if (m_file == null) return;
            try
            {
                lock (m_lock)
                {
                    var fi = new FileInfo(m_file);
                    if (m_maxSizeKb > 0 && fi.Exists && fi.Length > m_maxSizeKb * 1024) fi.Delete();
                    File.AppendAllText(m_file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
