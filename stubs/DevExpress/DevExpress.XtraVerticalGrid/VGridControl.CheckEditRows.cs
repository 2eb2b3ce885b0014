// Stand-in for DevExpress (not served): the DorleRia options panel (046) sets its rows' values before the grid is shown
// and reads them back as the editors' types (check editors give bool).
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid
{
    public partial class VGridControl
    {
        private bool checkEditsCommit;

        /// <summary>Shows the rows' current values when the grid is shown; a check-editor row (or a bool value) as a check box.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) return;
            if (!checkEditsCommit)
            {
                checkEditsCommit = true;
                view.CurrentCellDirtyStateChanged += (s, a) => { if (view.CurrentCell is DataGridViewCheckBoxCell) view.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            }
            RefreshRows();
            for (int i = 0; i < shown.Count; i++)
                if (shown[i].Properties.RowEdit is RepositoryItemCheckEdit || shown[i].Properties.Value is bool)
                {
                    bool value = shown[i].Properties.Value is bool && (bool)shown[i].Properties.Value;
                    view.Rows[i].Cells[1] = new DataGridViewCheckBoxCell();
                    view.Rows[i].Cells[1].Value = value;
                }
        }
    }
}
