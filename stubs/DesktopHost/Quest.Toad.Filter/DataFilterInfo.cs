// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Filter
{
    /// <summary>A filter on a data grid (a WHERE clause and an ORDER BY).</summary>
    public partial class DataFilterInfo : FilterInfo
    {
        public string Where { get; set; }
        public string OrderBy { get; set; }
        public override bool Unfiltered { get { return string.IsNullOrEmpty(Where) && string.IsNullOrEmpty(OrderBy); } }
    }
}
