// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        /// <summary>Whether the node passes the tree's filter.</summary>
        public bool Visible { get; set; } = true;
        public int ImageIndex { get { return Inner.ImageIndex; } set { Inner.ImageIndex = value; } }
        public int SelectImageIndex { get { return Inner.SelectedImageIndex; } set { Inner.SelectedImageIndex = value; } }
        /// <summary>All nodes below this one, depth first.</summary>
        public IEnumerable<TreeListNode> GetNodesRecursive()
        {
            foreach (TreeListNode child in Nodes)
            {
                yield return child;
                foreach (var n in child.GetNodesRecursive()) yield return n;
            }
        }
    }
}
