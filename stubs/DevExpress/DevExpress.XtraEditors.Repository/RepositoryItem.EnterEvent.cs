// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        /// <summary>Raised when an editor of this item gets the focus.</summary>
        public event EventHandler Enter;
        public void RaiseEnterEvent(object sender) { Enter?.Invoke(sender, EventArgs.Empty); }
    }
}
