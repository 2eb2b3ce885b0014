// Stand-in for DevExpress XtraTreeList (not served): only the members the parts call.
using System.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        /// <summary>Raised when a cell's value was edited.</summary>
        public event CellValueChangedEventHandler CellValueChanged;

        /// <summary>Raised to let a handler draw a cell.</summary>
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        /// <summary>The column of the data's key field.</summary>
        public string KeyFieldName { get; set; }

        public TreeListColumn FocusedColumn { get; set; }

        /// <summary>Where the column chooser is shown.</summary>
        public Rectangle CustomizationFormBounds { get; set; }

        /// <summary>Starts editing the focused node's label.</summary>
        public void ShowEditor()
        {
            if (SelectedNode != null)
            {
                LabelEdit = true;
                SelectedNode.BeginEdit();
            }
        }

        /// <summary>Ends editing, keeping the value.</summary>
        public void CloseEditor()
        {
            if (SelectedNode != null && SelectedNode.IsEditing)
                SelectedNode.EndEdit(false);
        }

        /// <summary>Ends editing, keeping the value (as CloseEditor).</summary>
        public void EndCurrentEdit()
        {
            CloseEditor();
        }

        /// <summary>Moves a node to the index among its siblings.</summary>
        public void SetNodeIndex(TreeListNode node, int index)
        {
            System.Windows.Forms.TreeNodeCollection siblings = node.Inner.Parent == null ? base.Nodes : node.Inner.Parent.Nodes;
            siblings.Remove(node.Inner);
            siblings.Insert(System.Math.Max(0, System.Math.Min(index, siblings.Count)), node.Inner);
        }

        /// <summary>Re-sorts after the sort columns changed (the tree keeps its order).</summary>
        public void EndSort()
        {
            EndSorting?.Invoke(this, System.EventArgs.Empty);
        }

        protected virtual void OnCellValueChanged(CellValueChangedEventArgs e)
        {
            CellValueChanged?.Invoke(this, e);
        }

        protected virtual void OnCustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            CustomDrawNodeCell?.Invoke(this, e);
        }
    }
}
