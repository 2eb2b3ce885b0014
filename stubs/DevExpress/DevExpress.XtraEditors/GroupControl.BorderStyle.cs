// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class GroupControl
    {
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
    }
}
