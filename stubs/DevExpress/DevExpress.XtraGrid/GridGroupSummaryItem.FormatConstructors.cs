// Stand-in for DevExpress XtraGrid (not served): a group summary made by a designer (with its format and tag).
namespace DevExpress.XtraGrid
{
    public partial class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem(DevExpress.Data.SummaryItemType summaryType, string fieldName, DevExpress.XtraGrid.Columns.GridColumn showInGroupColumnFooter, string displayFormat)
            : this(summaryType, fieldName, showInGroupColumnFooter)
        {
            DisplayFormat = displayFormat;
        }

        public GridGroupSummaryItem(DevExpress.Data.SummaryItemType summaryType, string fieldName, DevExpress.XtraGrid.Columns.GridColumn showInGroupColumnFooter, string displayFormat, object tag)
            : this(summaryType, fieldName, showInGroupColumnFooter, displayFormat)
        {
            Tag = tag;
        }
    }
}
