// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars.Docking
{
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
}
