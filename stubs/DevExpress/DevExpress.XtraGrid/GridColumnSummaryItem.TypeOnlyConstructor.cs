// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid
{
    public partial class GridColumnSummaryItem
    {
        /// <summary>A summary of the column it is added to.</summary>
        public GridColumnSummaryItem(DevExpress.Data.SummaryItemType summaryType)
        {
            SummaryType = summaryType;
        }
    }
}
