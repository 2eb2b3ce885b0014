// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemButtonEdit
    {
        /// <summary>Raised when the editor's text box is clicked.</summary>
        public event EventHandler Click;
        internal void RaiseClick(object sender, EventArgs e) { Click?.Invoke(sender, e); }
    }
}
