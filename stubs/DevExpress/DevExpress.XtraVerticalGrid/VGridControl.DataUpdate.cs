// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraVerticalGrid
{
    public partial class VGridControl
    {
        public void BeginDataUpdate() { SuspendLayout(); }
        public void EndDataUpdate() { ResumeLayout(); RefreshRows(); }
    }
}
