// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        /// <summary>Raised before a node's check box is drawn (the WinForms tree draws its own; nothing is raised here).</summary>
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;

        /// <summary>All the nodes, depth first.</summary>
        public IEnumerable<TreeListNode> GetNodesRecursive()
        {
            var stack = new Stack<TreeListNode>();
            var top = new List<TreeListNode>();
            foreach (TreeListNode n in Nodes) top.Add(n);
            for (int i = top.Count - 1; i >= 0; i--) stack.Push(top[i]);
            while (stack.Count > 0)
            {
                TreeListNode node = stack.Pop();
                yield return node;
                var children = new List<TreeListNode>();
                foreach (TreeListNode c in node.Nodes) children.Add(c);
                for (int i = children.Count - 1; i >= 0; i--) stack.Push(children[i]);
            }
        }
    }
}
