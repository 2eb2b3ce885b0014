// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList
{
    /// <summary>A tree with columns (a WinForms TreeView showing the first column).</summary>
    public partial class TreeList : TreeView
    {
        public TreeList()
        {
            Nodes = new TreeListNodes(this, null, base.Nodes);
            OptionsView.Owner = this;
            AfterSelect += (s, e) =>
            {
                var node = e.Node == null ? null : e.Node.Tag as TreeListNode;
                var old = _focused;
                _focused = node;
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            };
            ItemDrag += (s, e) =>
            {
                var node = ((TreeNode)e.Item).Tag as TreeListNode;
                var args = new BeforeDragNodeEventArgs(node);
                BeforeDragNode?.Invoke(this, args);
                if (args.CanDrag) DoDragDrop(node, DragDropEffects.Move);
            };
        }

        private TreeListNode _focused;

        public new TreeListNodes Nodes { get; private set; }
        public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeDragNodeEventHandler BeforeDragNode;

        public TreeListNode FocusedNode
        {
            get { return SelectedNode == null ? null : SelectedNode.Tag as TreeListNode; }
            set { SelectedNode = value == null ? null : value.Inner; }
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            object[] values = nodeData as object[] ?? new[] { nodeData };
            return parentNode == null ? Nodes.Add(values) : parentNode.Nodes.Add(values);
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            // This stub ignores parentNodeId and always appends at the top level; DevExpress
            // appends under the node with that id, with -1 meaning the top level.
            return AppendNode(nodeData, (TreeListNode)null);
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var n = GetNodeAt(point);
            // Any point over a node reports Cell; DevExpress also tells apart expand buttons,
            // indents and other parts of the row.
            return new TreeListHitInfo { Node = n == null ? null : n.Tag as TreeListNode, HitInfoType = n == null ? HitInfoType.Empty : HitInfoType.Cell };
        }

        public void ClearNodes() { Nodes.Clear(); }
        public void BeginUnboundLoad() { BeginUpdate(); }
        public void EndUnboundLoad() { EndUpdate(); }
    }
}
