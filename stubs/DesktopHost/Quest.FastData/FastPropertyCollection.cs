// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>Named values kept about a column or table: a dictionary that also answers as a Hashtable does (Contains, null for a missing key).</summary>
    public partial class FastPropertyCollection : Dictionary<string, object>
    {
        public FastPropertyCollection() : base(StringComparer.OrdinalIgnoreCase) { }
        public bool Contains(string key) { return key != null && ContainsKey(key); }
        public new object this[string key]
        {
            get { object v; return key != null && TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }
    }
}
