// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        /// <summary>True on a column header.</summary>
        public bool InColumn { get { return Column != null && RowHandle < 0; } }
    }
}
