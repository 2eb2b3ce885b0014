// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>Options of a view's find panel.</summary>
    public partial class GridOptionsFind
    {
        public bool AlwaysVisible { get; set; }
    }
}
