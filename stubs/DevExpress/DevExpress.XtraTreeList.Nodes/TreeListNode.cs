// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a tree list (a WinForms tree node; the cell values are kept per column).</summary>
    public partial class TreeListNode
    {
        internal TreeNode Inner { get; private set; }
        private readonly object[] _values;

        internal TreeListNode(TreeList tree, TreeListNode parent, object[] values)
        {
            TreeList = tree;
            ParentNode = parent;
            _values = values ?? new object[0];
            Inner = new TreeNode(values != null && values.Length > 0 ? Convert.ToString(values[0]) : string.Empty) { Tag = this };
            Nodes = new TreeListNodes(tree, this, Inner.Nodes);
        }

        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; private set; }
        public object Tag { get; set; }
        public bool Expanded { get { return Inner.IsExpanded; } set { if (value) Inner.Expand(); else Inner.Collapse(); } }
        public bool Checked { get { return Inner.Checked; } set { Inner.Checked = value; } }
        /// <summary>
        /// The index among its siblings, so nodes under different parents can share it;
        /// DevExpress's Id is unique across the tree list.
        /// </summary>
        public int Id { get { return Inner.Index; } }
        public TreeListNode NextNode { get { return Inner.NextNode == null ? null : Inner.NextNode.Tag as TreeListNode; } }
        public TreeListNode PrevNode { get { return Inner.PrevNode == null ? null : Inner.PrevNode.Tag as TreeListNode; } }
        public object this[object column]
        {
            get { return GetValue(ColumnIndex(column)); }
            set { SetValue(ColumnIndex(column), value); }
        }
        private int ColumnIndex(object column)
        {
            if (column is int) return (int)column;
            var c = column as DevExpress.XtraTreeList.Columns.TreeListColumn;
            if (c != null && TreeList != null) { int i = TreeList.Columns.IndexOf(c); return i < 0 ? 0 : i; }
            return 0;
        }
        public object GetValue(int column) { return column < _values.Length ? _values[column] : null; }
        /// <summary>
        /// Ignores the column and always gives the first value, whereas DevExpress reads the given
        /// column.
        /// </summary>
        public object GetValue(object column) { return GetValue(0); }
        public void SetValue(int column, object value) { if (column < _values.Length) _values[column] = value; if (column == 0) Inner.Text = Convert.ToString(value); }
        public string GetDisplayText(int column) { return Convert.ToString(GetValue(column)); }
    }
}
