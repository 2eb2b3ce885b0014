// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.ObjectModel;

namespace Quest.FastData
{
    /// <summary>A set of FastTables, found by their TableName.</summary>
    public partial class FastSet
    {
        public FastSet()
        {
            Tables = new FastTableCollection();
        }

        public FastTableCollection Tables { get; private set; }
    }
}
