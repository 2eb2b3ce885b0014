// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        /// <summary>Depth of the node (0 for a root node).</summary>
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;

        /// <summary>Whether the node shows an expand button (it has children, unless set otherwise for nodes loaded on expand).</summary>
        public bool HasChildren { get { return _hasChildren ?? Nodes.Count > 0; } set { _hasChildren = value; } }
        private bool? _hasChildren;

        public TreeListNode FirstNode => Nodes.Count > 0 ? Nodes[0] : null;
    }
}
