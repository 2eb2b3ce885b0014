// Stand-in for DevExpress (not served): only the members the parts call.
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>The selected nodes of a tree list (also what a drag from the tree carries).</summary>
    public partial class TreeListMultiSelection : List<TreeListNode>
    {
    }
}
