// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNodes : IEnumerable<TreeListNode>
    {
        IEnumerator<TreeListNode> IEnumerable<TreeListNode>.GetEnumerator() { foreach (System.Windows.Forms.TreeNode n in _inner) yield return (TreeListNode)n.Tag; }
    }
}
