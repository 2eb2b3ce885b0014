// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Cache
{
    /// <summary>
    /// Keeps ODBC browser data between sessions when the option is on (kept in memory for the session here).
    /// </summary>
    public static partial class OdbcPersistentCache
    {
        private static readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        private static bool Enabled { get { return Quest.Toad.Util.Global.Settings.OdbcPersitentCacheEnabled; } }

        public static void CachePersistentData(string trl, object data) { if (Enabled) lock (_data) _data[trl] = data; }
        public static object GetPersistentData(string trl) { object d; lock (_data) return Enabled && _data.TryGetValue(trl, out d) ? d : null; }
        public static void DeleteCacheFile(string trl) { lock (_data) _data.Remove(trl); }
        public static void DeleteCacheFilesAndChildren(string trlPattern)
        {
            lock (_data)
            {
                string prefix = (trlPattern ?? string.Empty).TrimEnd('*');
                var keys = new List<string>();
                foreach (var k in _data.Keys) if (k.StartsWith(prefix, StringComparison.Ordinal)) keys.Add(k);
                foreach (var k in keys) _data.Remove(k);
            }
        }
    }
}
