// Stand-in for DevExpress (not served): only the members the parts call.
using System;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public LineStyle TreeLineStyle { get; set; }

        /// <summary>The first node (depth first) the condition holds for, or null.</summary>
        public TreeListNode FindNode(Predicate<TreeListNode> match)
        {
            foreach (TreeListNode node in Nodes)
            {
                var found = FindNode(node, match);
                if (found != null) return found;
            }
            return null;
        }

        private static TreeListNode FindNode(TreeListNode node, Predicate<TreeListNode> match)
        {
            if (match(node)) return node;
            foreach (TreeListNode child in node.Nodes)
            {
                var found = FindNode(child, match);
                if (found != null) return found;
            }
            return null;
        }
    }
}
