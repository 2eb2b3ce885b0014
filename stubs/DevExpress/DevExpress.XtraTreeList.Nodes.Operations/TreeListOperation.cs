// Stand-in for DevExpress XtraTreeList (not served): an action run on every node of a tree.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public abstract partial class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
    }
}
