// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>The trace of what was sent on each connection (kept in memory; the host shows it in its trace window).</summary>
    public static class ConnectionTrace
    {
        private static readonly List<string> entries = new List<string>();
        private const int MaxEntries = 1000;

        public static void AddEntry(Connection connection, IDbConnection dbConnection, string caption, string text)
        {
            lock (entries)
            {
                entries.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + caption + (string.IsNullOrEmpty(text) ? string.Empty : " " + text));
                if (entries.Count > MaxEntries)
                    entries.RemoveAt(0);
            }
        }

        public static IList<string> Entries { get { lock (entries) return entries.ToArray(); } }
    }
}
