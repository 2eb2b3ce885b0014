// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.XtraEditors
{
    /// <summary>A drop-down of checkable items; EditValue is the checked values joined by the separator.</summary>
    public class CheckedComboBoxEdit : PopupContainerEdit
    {
        public new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit Properties { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();

        public void RefreshEditValue()
        {
            EditValue = string.Join(Properties.SeparatorChar + " ", Properties.Items.Where(i => i.CheckState == System.Windows.Forms.CheckState.Checked).Select(i => System.Convert.ToString(i.Value)));
        }
    }
}
