// Stand-in for DevExpress XtraGrid (not served): row handles number the rows shown (those CustomRowFilter leaves), as RowCount counts them.
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>Set while CustomRowFilter is raised: the handles then are the grid's rows, shown or not.</summary>
        private bool _rowFilterPass;

        /// <summary>The number of rows shown. Only a view with a CustomRowFilter hides rows, so any other view shows all of its grid's.</summary>
        private int ShownRowCount()
        {
            DataGridView grid = Grid;
            if (grid == null) return 0;
            if (_rowFilterPass || !HasCustomRowFilter) return grid.Rows.Count;
            int count = 0;
            for (int i = 0; i < grid.Rows.Count; i++) if (grid.Rows[i].Visible) count++;
            return count;
        }

        /// <summary>The grid row a handle stands for: the handle-th row shown (-1 when there is none).</summary>
        internal int GridRowOfHandle(int rowHandle)
        {
            DataGridView grid = Grid;
            if (grid == null || rowHandle < 0 || rowHandle >= grid.Rows.Count) return -1;
            if (_rowFilterPass || !HasCustomRowFilter) return rowHandle;
            for (int i = 0, shown = 0; i < grid.Rows.Count; i++)
                if (grid.Rows[i].Visible && shown++ == rowHandle) return i;
            return -1;
        }

        /// <summary>The handle of a grid row (InvalidRowHandle for a hidden row; a negative index stays as it is).</summary>
        internal int HandleOfGridRow(int rowIndex)
        {
            DataGridView grid = Grid;
            if (rowIndex < 0 || grid == null || _rowFilterPass || !HasCustomRowFilter) return rowIndex;
            if (rowIndex >= grid.Rows.Count || !grid.Rows[rowIndex].Visible) return InvalidRowHandle;
            int handle = 0;
            for (int i = 0; i < rowIndex; i++) if (grid.Rows[i].Visible) handle++;
            return handle;
        }
    }
}
