// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        private object _dataSource;
        private NodeEventHandler _afterExpand;
        private NodeEventHandler _afterFocusNode;

        /// <summary>Rows shown as nodes (a DataTable's rows, or a list's items), one level deep.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; LoadData(); }
        }

        private void LoadData()
        {
            Nodes.Clear();
            var table = _dataSource as DataTable;
            if (table != null)
            {
                foreach (DataRow row in table.Rows) Nodes.Add(row.ItemArray);
                return;
            }
            var list = _dataSource as IEnumerable;
            if (list != null && !(_dataSource is string))
                foreach (object item in list) Nodes.Add(new object[] { item });
        }

        /// <summary>Makes a column for each of the data source's columns.</summary>
        public void PopulateColumns()
        {
            var table = _dataSource as DataTable;
            if (table == null) return;
            Columns.Clear();
            for (int i = 0; i < table.Columns.Count; i++)
                Columns.Add(new TreeListColumn { FieldName = table.Columns[i].ColumnName, Caption = table.Columns[i].Caption, VisibleIndex = i, AbsoluteIndex = i });
        }

        public void BestFitColumns() { }
        public void ForceInitialize() { CreateControl(); }
        /// <summary>The saved layout of the columns (none kept here).</summary>
        public string LayoutXml { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }

        /// <summary>The selected nodes (the focused one).</summary>
        public TreeListMultiSelection Selection
        {
            get { var s = new TreeListMultiSelection(); if (FocusedNode != null) s.Add(FocusedNode); return s; }
        }

        /// <summary>The first node whose value in the column with the field name equals the value.</summary>
        public TreeListNode FindNodeByFieldValue(string fieldName, object value)
        {
            int col = Columns.FindIndex(c => c.FieldName == fieldName);
            if (col < 0) col = 0;
            return Find(Nodes, col, value);
        }

        private static TreeListNode Find(TreeListNodes nodes, int col, object value)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                var n = nodes[i];
                if (Equals(n.GetValue(col), value) || (value != null && Equals(Convert.ToString(n.GetValue(col)), value.ToString()))) return n;
                var f = Find(n.Nodes, col, value);
                if (f != null) return f;
            }
            return null;
        }

        /// <summary>Raised after a node was expanded.</summary>
        public new event NodeEventHandler AfterExpand
        {
            add { if (_afterExpand == null) base.AfterExpand += OnInnerAfterExpand; _afterExpand += value; }
            remove { _afterExpand -= value; }
        }

        private void OnInnerAfterExpand(object sender, TreeViewEventArgs e)
        {
            var n = e.Node == null ? null : e.Node.Tag as TreeListNode;
            if (n != null && _afterExpand != null) _afterExpand(this, new NodeEventArgs(n));
        }

        /// <summary>Raised after another node got the focus.</summary>
        public event NodeEventHandler AfterFocusNode
        {
            add { if (_afterFocusNode == null) FocusedNodeChanged += (s, e) => { if (_afterFocusNode != null && FocusedNode != null) _afterFocusNode(this, new NodeEventArgs(FocusedNode)); }; _afterFocusNode += value; }
            remove { _afterFocusNode -= value; }
        }
    }
}
