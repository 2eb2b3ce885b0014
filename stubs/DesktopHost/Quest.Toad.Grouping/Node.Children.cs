// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grouping
{
    public abstract partial class Node
    {
        /// <summary>The node's name (its text).</summary>
        public string Name { get { return Text; } }

        /// <summary>The number of nodes under this one (a group's children; none for other nodes).</summary>
        public int ChildCount { get { var g = this as ConnGroupNode; return g == null ? 0 : g.ChildCount; } }

        public Node Child(int index) { var g = this as ConnGroupNode; return g == null ? null : g.Child(index); }
    }
}
