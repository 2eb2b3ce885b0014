// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>
    /// A grid of captioned rows (one record): shown as a two-column DataGridView (caption, value);
    /// each editor row keeps its value.
    /// </summary>
    public partial class VGridControl : UserControl
    {
        private readonly DataGridView view = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly List<BaseRow> shown = new List<BaseRow>();

        public VGridControl()
        {
            Rows = new VGridRows(this);
            view.Columns.Add("Caption", "Property");
            view.Columns.Add("Value", "Value");
            view.Columns[0].ReadOnly = true;
            // the captions are read whole (the column as wide as the longest), the values take the rest
            view.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            view.Columns[1].MinimumWidth = 80;
            view.CellValueChanged += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.RowIndex < shown.Count && e.ColumnIndex == 1)
                    shown[e.RowIndex].Properties.Value = view.Rows[e.RowIndex].Cells[1].Value;
            };
            Controls.Add(view);
        }

        public VGridRows Rows { get; private set; }

        public BaseRow FocusedRow
        {
            get { int i = view.CurrentCell == null ? -1 : view.CurrentCell.RowIndex; return i >= 0 && i < shown.Count ? shown[i] : null; }
            set { int i = shown.IndexOf(value); if (i >= 0) view.CurrentCell = view.Rows[i].Cells[1]; }
        }

        public object GetCellValue(BaseRow row, int recordIndex) { return row.Properties.Value; }

        public void SetCellValue(BaseRow row, int recordIndex, object value)
        {
            row.Properties.Value = value;
            int i = shown.IndexOf(row);
            if (i >= 0) view.Rows[i].Cells[1].Value = value;
        }

        /// <summary>Lists the visible rows again (categories as read-only headings).</summary>
        internal void RefreshRows()
        {
            shown.Clear();
            view.Rows.Clear();
            foreach (BaseRow row in Rows) Add(row, 0);
        }

        private void Add(BaseRow row, int level)
        {
            if (!row.Visible) return;
            shown.Add(row);
            int i = view.Rows.Add(new string(' ', level * 2) + row.Properties.Caption, row is CategoryRow ? null : row.Properties.Value);
            view.Rows[i].ReadOnly = row is CategoryRow || row.Properties.ReadOnly == true;
            foreach (BaseRow child in row.ChildRows) Add(child, level + 1);
        }
    }

    public partial class VGridRows : List<BaseRow>
    {
        private readonly VGridControl grid;
        internal VGridRows(VGridControl grid) { this.grid = grid; }
        public new void Add(BaseRow row) { base.Add(row); grid.RefreshRows(); }
        public new void AddRange(IEnumerable<BaseRow> rows) { base.AddRange(rows); grid.RefreshRows(); }
        public new void Clear() { base.Clear(); grid.RefreshRows(); }
    }
}
