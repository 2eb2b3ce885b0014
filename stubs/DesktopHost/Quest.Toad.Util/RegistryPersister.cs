// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Util
{
    /// <summary>Saves small settings (kept in memory here).</summary>
    public partial class RegistryPersister
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public static object GetValue(string key, object defaultValue) { object v; lock (_values) return _values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetValue(string key, object value) { lock (_values) _values[key] = value; }
    }
}
