// Stand-in for DevExpress (not served): only the members the parts call.
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event FooterCellCustomDrawEventHandler CustomDrawFooterCell;
        public event RowObjectEventHandler RowUpdated;

        /// <summary>Width of the row indicator column.</summary>
        public int IndicatorWidth { get; set; }

        /// <summary>Text shown in the empty group panel.</summary>
        public string GroupPanelText { get; set; }

        public ScrollVisibility HorzScrollVisibility { get; set; }

        /// <summary>The columns the rows are grouped by (none: the grid does not group).</summary>
        public List<GridColumn> GroupedColumns { get; } = new List<GridColumn>();

        /// <summary>Recomputes the footer totals (the grid shows none).</summary>
        public void UpdateTotalSummary()
        {
        }

        /// <summary>The handle of the row showing the object, or null when none shows it.</summary>
        public int? GetRowHandleByRowObject(object row)
        {
            for (int i = 0; i < RowCount; i++)
                if (Equals(GetRow(i), row))
                    return i;
            return null;
        }

        /// <summary>The focused row's object when it is a T.</summary>
        public T GetFocusedObject<T>() where T : class
        {
            return GetFocusedRow() as T;
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetRowCellValue(FocusedRowHandle, fieldName);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>The index in the data source of the focused row (rows are not sorted apart from the source).</summary>
        public int GetFocusedDataSourceRowIndex()
        {
            return FocusedRowHandle;
        }

        /// <summary>Focuses a cell.</summary>
        public void SelectCell(int rowHandle, GridColumn column)
        {
            FocusedRowHandle = rowHandle;
        }

        protected virtual void OnRowUpdated(RowObjectEventArgs e)
        {
            RowUpdated?.Invoke(this, e);
        }
    }
}
