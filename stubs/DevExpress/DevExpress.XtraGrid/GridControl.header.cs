// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>The inner grid: a column header sorts on a left click only (Mono's DataGridView sorts on any button;
        /// a right click is the grid's context menu).</summary>
        private sealed partial class LeftClickSortGrid : DataGridView
        {
            protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
            {
                DataGridViewColumn column = e.ColumnIndex >= 0 ? Columns[e.ColumnIndex] : null;
                if (e.Button == MouseButtons.Left || column == null || column.SortMode != DataGridViewColumnSortMode.Automatic) { base.OnColumnHeaderMouseClick(e); return; }
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
                try { base.OnColumnHeaderMouseClick(e); }
                finally { column.SortMode = DataGridViewColumnSortMode.Automatic; }
            }
        }
    }
}
