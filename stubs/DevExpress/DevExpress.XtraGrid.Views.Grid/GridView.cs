// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>The table view of a grid: its columns and options; the rows shown are the grid control's data source.</summary>
    public partial class GridView : DevExpress.XtraGrid.Views.Base.ColumnView
    {
        public const int InvalidRowHandle = -2147483648;

        public GridView()
        {
            Columns = new GridColumnCollection { OwnerView = this };
            OptionsView = new GridOptionsView();
            OptionsSelection = new GridOptionsSelection();
            OptionsNavigation = new GridOptionsNavigation();
            OptionsMenu = new GridOptionsMenu();
            OptionsCustomization = new GridOptionsCustomization();
            OptionsBehavior = new GridOptionsBehavior();
        }

        public GridView(GridControl grid) : this() { GridControl = grid; }

        public GridColumnCollection Columns { get; private set; }
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridOptionsNavigation OptionsNavigation { get; private set; }
        public GridOptionsMenu OptionsMenu { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount;
        public event MouseEventHandler MouseDown;

        private DataGridView Grid { get { return GridControl == null ? null : GridControl.InnerGrid; } }

        public int RowCount { get { return ShownRowCount(); } }

        public int FocusedRowHandle
        {
            get
            {
                if (GridControl != null && GridControl.Updating && GridControl.PendingFocus.HasValue) return GridControl.PendingFocus.Value;
                return Grid == null || Grid.CurrentRow == null ? InvalidRowHandle : HandleOfGridRow(Grid.CurrentRow.Index);
            }
            set
            {
                // during an update the rows may not be the data source's yet: focused at its end
                if (GridControl != null && GridControl.Updating) { GridControl.PendingFocus = value; return; }
                int row = GridRowOfHandle(value);
                if (Grid == null || row < 0) return;
                int col = Grid.CurrentCell == null ? FirstVisibleColumn() : Grid.CurrentCell.ColumnIndex;
                if (col >= 0) Grid.CurrentCell = Grid.Rows[row].Cells[col];
            }
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn c in Grid.Columns) if (c.Visible) return c.Index;
            return -1;
        }

        public object GetRow(int rowHandle)
        {
            int row = GridRowOfHandle(rowHandle);
            if (row < 0) return null;
            return Grid.Rows[row].DataBoundItem;
        }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            object row = GetRow(rowHandle);
            if (row == null || column == null) return null;
            var p = System.ComponentModel.TypeDescriptor.GetProperties(row)[column.FieldName];
            return p == null ? null : p.GetValue(row);
        }

        public object GetRowCellValue(int rowHandle, string fieldName) { return GetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }); }

        /// <summary>Takes over the column layout of another view (null leaves this view as it is).</summary>
        public void SynchronizeData(BaseView view)
        {
            var other = view as GridView;
            if (other == null || ReferenceEquals(other, this)) return;
            Columns.Clear();
            foreach (var c in other.Columns) Columns.Add(c);
            if (GridControl != null) GridControl.ApplyColumns();
        }

        public void PostEditor() { if (Grid != null) Grid.EndEdit(); }

        /// <summary>The row and column under a point of the grid.</summary>
        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo CalcHitInfo(System.Drawing.Point point)
        {
            var info = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo();
            if (Grid == null) return info;
            var hit = Grid.HitTest(point.X, point.Y);
            if (hit.RowIndex >= 0) info.RowHandle = HandleOfGridRow(hit.RowIndex);
            if (hit.ColumnIndex >= 0) info.Column = Grid.Columns[hit.ColumnIndex].Tag as GridColumn;
            return info;
        }

        /// <summary>Writes the rows shown to a CSV file (comma separated, quoted when needed).</summary>
        public void ExportToCsv(string fileName, DevExpress.XtraPrinting.CsvExportOptionsEx options)
        {
            string sep = options == null || string.IsNullOrEmpty(options.Separator) ? "," : options.Separator;
            using (var w = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.UTF8))
            {
                if (Grid == null) return;
                var cols = new List<DataGridViewColumn>();
                foreach (DataGridViewColumn c in Grid.Columns) if (c.Visible) cols.Add(c);
                w.WriteLine(string.Join(sep, cols.Select(c => Csv(c.HeaderText, sep))));
                foreach (DataGridViewRow r in Grid.Rows)
                    w.WriteLine(string.Join(sep, cols.Select(c => Csv(Convert.ToString(r.Cells[c.Index].FormattedValue), sep))));
            }
        }

        private static string Csv(string value, string sep)
        {
            value = value ?? string.Empty;
            return value.Contains(sep) || value.Contains("\"") || value.Contains("\n") ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
        public bool CloseEditor() { return Grid == null || Grid.EndEdit(); }
        public void ShowEditor() { if (Grid != null) Grid.BeginEdit(true); }
        public void BestFitColumns() { if (Grid != null) Grid.AutoResizeColumns(); }
        /// <summary>
        /// Does nothing here, unlike DevExpress, which expands every group row.
        /// </summary>
        public void ExpandAllGroups() { }

        internal void RaiseFocusedRowChanged(int prev, int now) { FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(HandleOfGridRow(prev), HandleOfGridRow(now))); }
        internal void RaiseCellValueChanged(int row, GridColumn column, object value) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(HandleOfGridRow(row), column, value)); }
        internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
    }
}
