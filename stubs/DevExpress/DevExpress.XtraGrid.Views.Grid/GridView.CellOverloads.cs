// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>The value of the focused row in the column.</summary>
        public object GetFocusedRowCellValue(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            return column == null ? null : GetFocusedRowCellValue(column.FieldName);
        }

        /// <summary>Focuses a cell given as row and column.</summary>
        public void SelectCell(GridCell cell)
        {
            if (cell != null)
                SelectCell(cell.RowHandle, cell.Column);
        }
    }
}
