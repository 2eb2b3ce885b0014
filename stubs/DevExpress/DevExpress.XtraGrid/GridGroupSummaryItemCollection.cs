// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid
{
    public partial class GridGroupSummaryItemCollection : Collection<GridGroupSummaryItem>
    {
        public GridGroupSummaryItem Add(DevExpress.Data.SummaryItemType summaryType, string fieldName, DevExpress.XtraGrid.Columns.GridColumn showInGroupColumnFooter, string displayFormat)
        {
            var item = new GridGroupSummaryItem(summaryType, fieldName, showInGroupColumnFooter) { DisplayFormat = displayFormat };
            Add(item);
            return item;
        }

        protected override void InsertItem(int index, GridGroupSummaryItem item)
        {
            base.InsertItem(index, item);
            for (int i = 0; i < Count; i++) this[i].Index = i;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            for (int i = 0; i < Count; i++) this[i].Index = i;
        }
    }
}
