// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        public event NodeEventHandler AfterCheckNode;
        public event FilterNodeEventHandler FilterNode;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public int FixedLineWidth { get; set; }
        public int MinWidth { get; set; }
        public int TreeLevelWidth { get { return Indent; } set { Indent = value; } }
        public int RowHeight { get { return ItemHeight; } set { ItemHeight = value; } }
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public object SelectImageList { get { return ImageList; } set { ImageList = value as ImageList; } }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = AppendNode(nodeData, parentNode);
            node.Tag = tag;
            return node;
        }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, CheckState checkState)
        {
            var node = AppendNode(nodeData, parentNode);
            node.CheckState = checkState;
            return node;
        }
        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }
        public void CheckAll() { foreach (TreeListNode n in AllNodes()) n.Checked = true; }
        public void UncheckAll() { foreach (TreeListNode n in AllNodes()) n.Checked = false; }
        /// <summary>Runs the FilterNode handlers over every node (they set each node's Visible).</summary>
        public void FilterNodes() { foreach (TreeListNode n in AllNodes()) FilterNode?.Invoke(this, new FilterNodeEventArgs(n)); }
        private System.Collections.Generic.IEnumerable<TreeListNode> AllNodes()
        {
            foreach (TreeListNode n in Nodes)
            {
                yield return n;
                foreach (var c in n.GetNodesRecursive()) yield return c;
            }
        }
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            // Raised for a check the user made (mouse or keyboard), not for one set in code.
            var node = e.Node == null || e.Action == TreeViewAction.Unknown ? null : e.Node.Tag as TreeListNode;
            if (node != null) AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
        }
    }
}
