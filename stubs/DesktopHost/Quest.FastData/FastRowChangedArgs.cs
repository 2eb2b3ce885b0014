// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.FastData
{
    /// <summary>A row of a FastTable was changed, added or deleted.</summary>
    public partial class FastRowChangedArgs : EventArgs
    {
        public FastRowChangedArgs(FastRow row) { Row = row; }

        public FastRow Row { get; }
    }
}
