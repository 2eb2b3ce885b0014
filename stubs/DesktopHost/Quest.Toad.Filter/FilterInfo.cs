// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Filter
{
    /// <summary>A filter the user put on a browser list or data grid.</summary>
    public partial class FilterInfo
    {
        public virtual string Sql { get; set; }
        public virtual bool IsEmpty { get { return string.IsNullOrEmpty(Sql); } }
        /// <summary>True when the filter lets everything through.</summary>
        public virtual bool Unfiltered { get { return IsEmpty; } }
        /// <summary>Whether a node passes the filter (by name).</summary>
        public virtual bool IncludeTrl(Quest.Toad.Trl.ITrl trl) { return true; }
    }
}
