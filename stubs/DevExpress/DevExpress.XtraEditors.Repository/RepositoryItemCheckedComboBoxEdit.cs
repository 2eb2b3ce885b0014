// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckedComboBoxEdit : RepositoryItem
    {
        public char SeparatorChar { get; set; } = ',';
        public DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection Items { get; } = new DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection();
    }
}
