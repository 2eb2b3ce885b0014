// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>Whether the view's filter is applied.</summary>
        public bool ActiveFilterEnabled { get; set; } = true;

        public int SelectedRowsCount => GetSelectedRows().Length;

        private DataGridView InnerRows => GridControl == null ? null : GridControl.InnerGrid;

        /// <summary>The index in the data source of the row shown at a handle (sorting moves rows).</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            DataGridView grid = InnerRows;
            int row = GridRowOfHandle(rowHandle);
            if (grid == null || row < 0)
                return rowHandle;
            DataRowView view = grid.Rows[row].DataBoundItem as DataRowView;
            return view == null ? row : view.Row.Table.Rows.IndexOf(view.Row);
        }

        /// <summary>The handle of the row that shows a data source row.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            DataGridView grid = InnerRows;
            if (grid == null)
                return InvalidRowHandle;
            for (int i = 0; i < RowCount; i++)
            {
                if (GetDataSourceRowIndex(i) == dataSourceIndex)
                    return i;
            }
            return InvalidRowHandle;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            DataGridView grid = InnerRows;
            int row = GridRowOfHandle(rowHandle);
            if (grid == null || row < 0)
                return null;
            return (grid.Rows[row].DataBoundItem as DataRowView)?.Row;
        }

        public void InvalidateRow(int rowHandle)
        {
            DataGridView grid = InnerRows;
            int row = GridRowOfHandle(rowHandle);
            if (grid != null && row >= 0)
                grid.InvalidateRow(row);
        }

        /// <summary>Takes over another view's layout (columns); the mode says which parts.</summary>
        public void Synchronize(BaseView view, SynchronizationMode mode = SynchronizationMode.Full)
        {
        }
    }
}
