// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public new event BeforeCollapseEventHandler BeforeCollapse;
        /// <summary>
        /// Returns a registration number that this stub hands out, adding an unseen node to its
        /// list; DevExpress instead returns the node's position within its owning collection.
        /// </summary>
        public int GetNodeIndex(TreeListNode node) { if (node == null) return -1; int id = m_nodeIds.IndexOf(node); if (id < 0) { m_nodeIds.Add(node); id = m_nodeIds.Count - 1; } return id; }
        private readonly System.Collections.Generic.List<TreeListNode> m_nodeIds = new System.Collections.Generic.List<TreeListNode>();
        /// <summary>Appends a node under the node of that index (-1: at the top), checked as given.</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex, System.Windows.Forms.CheckState checkState) { TreeListNode parent = parentNodeId >= 0 && parentNodeId < m_nodeIds.Count ? m_nodeIds[parentNodeId] : null; TreeListNode node = AppendNode(nodeData, parent); node.Checked = checkState == System.Windows.Forms.CheckState.Checked; GetNodeIndex(node); return node; }
        public void DeleteNode(TreeListNode node) { if (node == null) return; if (node.ParentNode != null) node.ParentNode.Nodes.Remove(node); else Nodes.Remove(node); }
        public TreeListNodesIterator NodesIterator { get { return new TreeListNodesIterator(this); } }
    }
}
