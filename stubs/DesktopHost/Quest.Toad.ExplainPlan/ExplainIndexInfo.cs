// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.ExplainPlan
{
    /// <summary>An index a plan says is missing: its table and its key and included columns.</summary>
    public partial class ExplainIndexInfo
    {
        public Guid ID { get; set; }
        public string DatabaseName { get; set; }
        public string SchemaName { get; set; }
        /// <summary>The table the index is on.</summary>
        public string ParentName { get; set; }
        public IEnumerable<string> ColumnNames { get; set; }
        public IEnumerable<string> IncludedColumnNames { get; set; }
    }
}
