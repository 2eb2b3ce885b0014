using System.Collections.Generic;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// The editor tab listing the objects an ALTER affects: the compared pairs of the database
    /// model that depend on the edited object. It is filled on the UI thread through
    /// FillImpactedObjects.
    /// </summary>
    public class ImpactedTabControl : UserControl
    {
        public delegate void DelegateFillImpactedObjectsToToadTreeList(List<ICNSPair> pairs, ICNSNode node);

        private readonly TreeView tree;

        public ImpactedTabControl()
        {
            tree = new TreeView { Dock = DockStyle.Fill };
            Controls.Add(tree);
        }

        public DelegateFillImpactedObjectsToToadTreeList FillImpactedObjects { get; set; }

        /// <summary>Lists the pairs, one node per pair, under the edited object.</summary>
        public void FillImpactedObjectsToToadTreeList(List<ICNSPair> pairs, ICNSNode node)
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            TreeNode root = tree.Nodes.Add(node == null ? string.Empty : node.ToString());
            if (pairs != null)
                foreach (ICNSPair pair in pairs)
                    root.Nodes.Add(pair.ToString());
            root.Expand();
            tree.EndUpdate();
        }
    }
}
