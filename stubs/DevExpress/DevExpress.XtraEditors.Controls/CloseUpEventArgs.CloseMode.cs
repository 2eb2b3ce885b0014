// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Controls
{
    public partial class CloseUpEventArgs
    {
        public DevExpress.XtraEditors.PopupCloseMode CloseMode { get; set; }
    }
}
