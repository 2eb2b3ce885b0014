// Stand-in for DevExpress XtraTreeList (not served): only the members the parts call.
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        /// <summary>The next node shown (expanded parents open their children).</summary>
        public TreeListNode NextVisibleNode
        {
            get { return Inner.NextVisibleNode == null ? null : Inner.NextVisibleNode.Tag as TreeListNode; }
        }

        public TreeListNode PrevVisibleNode
        {
            get { return Inner.PrevVisibleNode == null ? null : Inner.PrevVisibleNode.Tag as TreeListNode; }
        }
    }
}
