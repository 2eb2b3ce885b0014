// Stand-in for DevExpress (not served): the members the DB2 parts call, over the WinForms grid.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>The handles of the selected rows (the focused row when none is selected).</summary>
        public int[] GetSelectedRows()
        {
            var rows = new List<int>();
            if (Grid == null) return rows.ToArray();
            foreach (DataGridViewRow r in Grid.SelectedRows) if (r.Visible) rows.Add(HandleOfGridRow(r.Index));
            if (rows.Count == 0 && Grid.CurrentRow != null) rows.Add(HandleOfGridRow(Grid.CurrentRow.Index));
            rows.Sort();
            return rows.ToArray();
        }

        /// <summary>Group rows have negative handles; this grid shows data rows only.</summary>
        public bool IsGroupRow(int rowHandle) { return rowHandle < 0 && rowHandle != InvalidRowHandle; }

        public string GetGroupRowDisplayText(int rowHandle) { return string.Empty; }

        public int GetChildRowCount(int rowHandle) { return 0; }

        public int GetChildRowHandle(int rowHandle, int childIndex) { return InvalidRowHandle; }

        public void CollapseAllGroups() { }

        /// <summary>The first row shown (scrolls the grid).</summary>
        public int TopRowIndex
        {
            get { return Grid == null ? 0 : Grid.FirstDisplayedScrollingRowIndex; }
            set { if (Grid != null && value >= 0 && value < Grid.Rows.Count) Grid.FirstDisplayedScrollingRowIndex = value; }
        }

        /// <summary>Selects a row (a handle outside the rows selects nothing).</summary>
        public void SelectRow(int rowHandle)
        {
            int row = GridRowOfHandle(rowHandle);
            if (row >= 0) Grid.Rows[row].Selected = true;
        }
    }
}
