// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsBehavior
    {
        /// <summary>Keep expanded groups expanded when the rows are sorted again.</summary>
        public bool KeepGroupExpandedOnSorting { get; set; }
    }
}
