// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraGrid
{
    public partial class GridGroupSummaryItemCollection
    {
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) Add(i as GridGroupSummaryItem ?? new GridGroupSummaryItem()); }
    }
}
