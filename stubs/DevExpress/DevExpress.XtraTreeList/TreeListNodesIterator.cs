// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    public partial class TreeListNodesIterator
    {
        private readonly TreeList m_tree;
        public TreeListNodesIterator(TreeList tree) { m_tree = tree; }
        public void DoOperation(TreeListOperation operation) { foreach (TreeListNode n in m_tree.Nodes) Visit(n, operation); }
        /// <summary>
        /// Visits every child; DevExpress lets the operation's NeedsVisitChildren skip a subtree.
        /// </summary>
        private static void Visit(TreeListNode node, TreeListOperation operation) { operation.Execute(node); foreach (TreeListNode c in node.Nodes) Visit(c, operation); }
    }
}
