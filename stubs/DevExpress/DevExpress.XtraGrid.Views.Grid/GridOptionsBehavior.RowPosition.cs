// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsBehavior
    {
        /// <summary>Whether an edited row moves to its sorted place at once.</summary>
        public bool ImmediateUpdateRowPosition { get; set; } = true;
    }
}
