// Stand-in for DevExpress XtraTreeList (not served): asks whether a node may collapse.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class BeforeCollapseEventArgs : System.EventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
        public bool CanCollapse { get; set; } = true;
    }

    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
}
