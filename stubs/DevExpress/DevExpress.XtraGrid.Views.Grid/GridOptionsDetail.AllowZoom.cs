// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsDetail
    {
        public bool AllowZoomDetail { get; set; } = true;
    }
}
