// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>The rows of a FastTable (a list of FastRow that also takes plain value arrays).</summary>
    public partial class FastRowCollection : BaseRowCollection<FastTable>
    {
        internal FastTable Table { get; set; }

        public FastRow Add(params object[] values)
        {
            var row = new FastRow(Table, values);
            base.Add(row);
            return row;
        }
    }
}
