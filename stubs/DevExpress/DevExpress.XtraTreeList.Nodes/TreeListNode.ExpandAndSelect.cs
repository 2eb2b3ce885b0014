// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        public void ExpandAll() { Inner.ExpandAll(); }
        /// <summary>Whether the node is the tree's selected node.</summary>
        public bool Selected
        {
            get { return Inner.IsSelected; }
            set { if (value && Inner.TreeView != null) Inner.TreeView.SelectedNode = Inner; }
        }
    }
}
