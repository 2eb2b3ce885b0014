// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.Filter
{
    /// <summary>The browser filters in force, one per object list (keyed by the list's type and connection).</summary>
    public partial class TrlContextCollection
    {
        public class TrlContextChangedArgs : EventArgs
        {
            public TrlContextChangedArgs(ITrl trl) { Trl = trl; }
            public ITrl Trl { get; private set; }
        }
        public delegate void TrlContextChangedHandler(object sender, TrlContextChangedArgs args);
        public event TrlContextChangedHandler ContextChanged;

        private readonly Dictionary<string, FilterInfo> filters = new Dictionary<string, FilterInfo>();

        private static string Key(ITrl trl) { return trl == null ? "" : trl.GetType().FullName + "|" + (trl.Connection == null ? "" : trl.Connection.ToString()); }

        /// <summary>The filter of a list (an empty one when none was set).</summary>
        public FilterInfo this[ITrl trl]
        {
            get { FilterInfo f; return filters.TryGetValue(Key(trl), out f) ? f : new FilterInfo(); }
            set { filters[Key(trl)] = value; ContextChanged?.Invoke(this, new TrlContextChangedArgs(trl)); }
        }
    }
}
