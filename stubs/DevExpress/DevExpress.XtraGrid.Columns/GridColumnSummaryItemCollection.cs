// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnSummaryItemCollection
    {
        public void AddRange(DevExpress.XtraGrid.GridSummaryItem[] items) { m_items.AddRange(items); }
        private readonly List<DevExpress.XtraGrid.GridSummaryItem> m_items = new List<DevExpress.XtraGrid.GridSummaryItem>();
    }
}
