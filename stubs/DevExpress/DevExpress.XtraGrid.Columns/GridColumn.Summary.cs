// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public DevExpress.XtraGrid.ColumnFilterMode FilterMode { get; set; }
        public StringAlignment ImageAlignment { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
    }
}
