// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnCollection
    {
        /// <summary>The view whose columns these are; a column added here gets it as its View.</summary>
        internal DevExpress.XtraGrid.Views.Grid.GridView OwnerView { get; set; }
    }
}
