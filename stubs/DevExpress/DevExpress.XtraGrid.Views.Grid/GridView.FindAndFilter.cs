// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private bool _findPanelVisible;
        public DevExpress.XtraGrid.GridGroupSummaryItemCollection GroupSummary { get; } = new DevExpress.XtraGrid.GridGroupSummaryItemCollection();
        public event EventHandler ColumnPositionChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event DragObjectDropEventHandler DragObjectDrop;
        public event DevExpress.XtraGrid.Dragging.DragObjectOverEventHandler DragObjectOver;
        public event FilterControlEventHandler FilterEditorCreated;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellClickEventHandler RowCellClick;
        public event EventHandler ShownEditor;
        public int DataRowCount { get { return RowCount; } }
        public bool IsFindPanelVisible { get { return _findPanelVisible; } }
        public List<GridColumn> VisibleColumns { get { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); } }
        /// <summary>Makes the view's columns anew, one per field of the grid's data source.</summary>
        public override void PopulateColumns() { Columns.Clear(); if (GridControl != null) GridControl.RepopulateColumns(); }
        public void ShowFindPanel() { _findPanelVisible = true; }
        public void HideFindPanel() { _findPanelVisible = false; }
        /// <summary>The find panel's text (a search, not the view's filter criteria).</summary>
        public string FindFilterText { get; private set; }
        public void ApplyFindFilter(string text) { FindFilterText = text ?? string.Empty; }
        public void BeginSort() { }
        public void EndSort() { RefreshData(); }
        public void BeginSummaryUpdate() { }
        public void EndSummaryUpdate() { }
        public void ClearGrouping() { foreach (var c in Columns) c.GroupIndex = -1; }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object row = GetRow(rowHandle);
            if (row == null || column == null) return;
            var p = System.ComponentModel.TypeDescriptor.GetProperties(row)[column.FieldName];
            if (p != null && !p.IsReadOnly) p.SetValue(row, value);
            InvalidateRow(rowHandle);
        }
        /// <summary>The selected cells of the grid.</summary>
        public GridCell[] GetSelectedCells()
        {
            if (Grid == null) return new GridCell[0];
            return Grid.SelectedCells.Cast<DataGridViewCell>()
                .Select(c => new GridCell(HandleOfGridRow(c.RowIndex), Columns.ColumnByFieldName(Grid.Columns[c.ColumnIndex].DataPropertyName)))
                .ToArray();
        }
        public void UnselectCell(GridCell cell)
        {
            int row = cell == null ? -1 : GridRowOfHandle(cell.RowHandle);
            if (row < 0 || cell.Column == null) return;
            foreach (DataGridViewColumn c in Grid.Columns)
                if (c.DataPropertyName == cell.Column.FieldName) Grid.Rows[row].Cells[c.Index].Selected = false;
        }
        /// <summary>
        /// Shows the filter editor for the view's criteria, with the value editor of a condition on the given column
        /// (its values as the FilterControl's BeforeShowValueEditor handlers list them); OK applies the edited criteria.
        /// </summary>
        public void ShowFilterEditor(GridColumn defaultColumn)
        {
            using (var builder = new DevExpress.XtraGrid.FilterEditor.FilterBuilder())
            {
                builder.FilterControl.Text = ActiveFilterString;
                var args = new FilterControlEventArgs(builder);
                FilterEditorCreated?.Invoke(this, args);
                if (!args.ShowFilterEditor) return;
                if (defaultColumn != null) builder.Controls.Add(builder.FilterControl.ShowValueEditor(defaultColumn.FieldName));
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                builder.Controls.Add(ok);
                builder.AcceptButton = ok;
                if (builder.ShowDialog() != DialogResult.OK) return;
                ActiveFilterString = builder.FilterControl.Text;
                ApplyCustomRowFilter();
            }
        }
    }
}
