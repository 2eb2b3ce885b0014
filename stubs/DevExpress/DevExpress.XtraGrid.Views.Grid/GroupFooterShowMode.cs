// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>When the grid shows group footers.</summary>
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
}
