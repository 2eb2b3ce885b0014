// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Grouping
{
    /// <summary>A node of the saved connection list: a group or a connection.</summary>
    public abstract partial class Node
    {
        public ConnectionHierarchy Hierarchy { get; set; }
        public abstract string Text { get; }
    }
}
