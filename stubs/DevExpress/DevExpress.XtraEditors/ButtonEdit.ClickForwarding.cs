// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class ButtonEdit
    {
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ((RepositoryItemButtonEdit)Properties).RaiseClick(this, e);
        }
    }
}
