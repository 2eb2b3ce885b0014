// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars.Docking
{
    public partial class DockManager
    {
        public bool IsInitialized { get { return true; } }
    }
}
