// Stand-in for DevExpress (not served): one click on a check-box row's box toggles it, also when the row wasn't
// selected (Mono's DataGridView only selects the cell on that first click).
using System;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public partial class VGridControl
    {
        private bool checkClicksHooked;
        private DataGridViewCell checkClickCell;
        private object checkClickValue;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (checkClicksHooked) return;
            checkClicksHooked = true;
            view.CellMouseDown += (s, a) =>
            {
                checkClickCell = a.RowIndex >= 0 && a.ColumnIndex >= 0 && a.Button == MouseButtons.Left ? view.Rows[a.RowIndex].Cells[a.ColumnIndex] as DataGridViewCheckBoxCell : null;
                checkClickValue = checkClickCell == null ? null : checkClickCell.Value;
            };
            view.CellMouseUp += (s, a) =>
            {
                DataGridViewCell cell = checkClickCell;
                checkClickCell = null;
                if (cell == null || a.RowIndex != cell.RowIndex || a.ColumnIndex != cell.ColumnIndex || cell.ReadOnly) return;
                object before = checkClickValue;
                // After the click is handled: when it didn't reach the box (the row was only selected), toggle it.
                BeginInvoke((Action)(() =>
                {
                    if (cell.DataGridView != view) return;
                    view.EndEdit();
                    if (!Equals(cell.Value, before)) return;
                    cell.Value = !(cell.Value is bool && (bool)cell.Value);
                }));
            };
        }
    }
}
