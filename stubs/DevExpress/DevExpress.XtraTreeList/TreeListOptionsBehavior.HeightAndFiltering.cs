// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList
{
    public partial class TreeListOptionsBehavior
    {
        public bool AutoNodeHeight { get; set; } = true;
        public bool EnableFiltering { get; set; }
    }
}
