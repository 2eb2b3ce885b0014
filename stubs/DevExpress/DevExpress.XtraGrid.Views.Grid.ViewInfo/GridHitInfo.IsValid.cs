// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        /// <summary>Whether the point is on something of the grid (a row or a column).</summary>
        public bool IsValid { get { return InRow || Column != null; } }
    }
}
