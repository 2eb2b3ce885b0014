// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public event EventHandler Click;
        public void RaiseClick(object sender) { Click?.Invoke(sender, EventArgs.Empty); }
    }
}
