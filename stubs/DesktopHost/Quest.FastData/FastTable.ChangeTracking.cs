// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;

namespace Quest.FastData
{
    public partial class FastTable : IFastTable
    {
        /// <summary>Whether rows were edited since they were read (edits go through the grid's own copy here, so none).</summary>
        public bool HasChanges { get { return false; } }
        /// <summary>The edited rows as a DataTable (null: none).</summary>
        public DataTable GetChanges(IFastConversion conversion) { return null; }
        public void RejectChanges() { }
        public event EventHandler<FastRowChangedArgs> RowChanged { add { } remove { } }
    }
}
