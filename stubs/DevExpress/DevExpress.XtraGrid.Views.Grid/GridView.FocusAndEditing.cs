// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public int GroupRowHeight { get; set; }
        /// <summary>The value in the cell being edited (the focused cell's value).</summary>
        public object EditingValue
        {
            get { return Grid == null || Grid.CurrentCell == null ? null : (Grid.IsCurrentCellInEditMode && Grid.EditingControl != null ? Grid.EditingControl.Text : Grid.CurrentCell.Value); }
            set { if (Grid != null && Grid.CurrentCell != null) Grid.CurrentCell.Value = value; }
        }
        public bool IsFocusedView { get { return Grid != null && Grid.ContainsFocus; } }
        public event EventHandler DoubleClick { add { if (Grid != null) Grid.DoubleClick += value; } remove { if (Grid != null) Grid.DoubleClick -= value; } }
        public event MouseEventHandler MouseMove { add { if (Grid != null) Grid.MouseMove += value; } remove { if (Grid != null) Grid.MouseMove -= value; } }
        public event MouseEventHandler MouseUp { add { if (Grid != null) Grid.MouseUp += value; } remove { if (Grid != null) Grid.MouseUp -= value; } }
        public event EventHandler EndSorting { add { if (Grid != null) Grid.Sorted += value; } remove { if (Grid != null) Grid.Sorted -= value; } }
        public event CellValueChangedEventHandler CellValueChanging;
        public void ClearSorting() { foreach (var c in Columns) c.SortOrder = DevExpress.Data.ColumnSortOrder.None; }
        public void ClearSelection() { if (Grid != null) Grid.ClearSelection(); }
        public void DeleteSelectedRows()
        {
            if (Grid == null) return;
            foreach (DataGridViewRow r in Grid.SelectedRows) if (!r.IsNewRow) Grid.Rows.Remove(r);
        }
        public bool Focus() { return Grid != null && Grid.Focus(); }
        public object GetFocusedValue() { return Grid == null || Grid.CurrentCell == null ? null : Grid.CurrentCell.Value; }
        public void SetFocusedValue(object value) { if (Grid != null && Grid.CurrentCell != null) Grid.CurrentCell.Value = value; }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
        /// <summary>
        /// Does nothing here, unlike DevExpress, which opens or closes the row's detail view.
        /// </summary>
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { }
    }
}
