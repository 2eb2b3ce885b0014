// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.Grouping;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>The node chosen in a connection selector.</summary>
    public class ConnectionControlSelectionArgs : EventArgs
    {
        public ConnectionControlSelectionArgs(Node hierarchyNode) { HierarchyNode = hierarchyNode; }
        public Node HierarchyNode { get; private set; }
    }
}
