// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Cache
{
    /// <summary>Caches nodes' data by TRL; an object change drops the entries under its TRL.</summary>
    public static partial class LiveCache
    {
        private static readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public static void Set(string trl, object data) { lock (_data) _data[trl] = data; }
        public static object Get(string trl) { object d; lock (_data) return _data.TryGetValue(trl, out d) ? d : null; }

        public static void InvalidateCache(string trl, bool update)
        {
            lock (_data)
            {
                var keys = new List<string>();
                foreach (var k in _data.Keys) if (k.StartsWith(trl ?? string.Empty, StringComparison.Ordinal)) keys.Add(k);
                foreach (var k in keys) _data.Remove(k);
            }
        }
    }
}
