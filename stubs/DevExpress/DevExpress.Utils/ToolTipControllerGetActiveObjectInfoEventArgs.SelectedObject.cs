// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    public partial class ToolTipControllerGetActiveObjectInfoEventArgs
    {
        public object SelectedObject { get; set; }
    }
}
