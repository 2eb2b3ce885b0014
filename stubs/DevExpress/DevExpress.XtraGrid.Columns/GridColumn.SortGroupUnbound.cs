// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public DevExpress.XtraGrid.GridColumnSummaryItem SummaryItem { get; } = new DevExpress.XtraGrid.GridColumnSummaryItem();
        public string UnboundExpression { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public int GroupIndex { get; set; } = -1;
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public string GetCaption() { return GetTextCaption(); }
    }
}
