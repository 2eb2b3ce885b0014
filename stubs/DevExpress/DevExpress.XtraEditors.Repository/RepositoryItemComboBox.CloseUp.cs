// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        public event DevExpress.XtraEditors.Controls.CloseUpEventHandler CloseUp;
        public void RaiseCloseUp(DevExpress.XtraEditors.Controls.CloseUpEventArgs e) { CloseUp?.Invoke(this, e); }
    }
}
