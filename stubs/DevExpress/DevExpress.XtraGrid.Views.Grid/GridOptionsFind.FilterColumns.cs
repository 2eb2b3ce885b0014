// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsFind
    {
        public string FindFilterColumns { get; set; } = "*";
        public bool ShowCloseButton { get; set; } = true;
    }
}
