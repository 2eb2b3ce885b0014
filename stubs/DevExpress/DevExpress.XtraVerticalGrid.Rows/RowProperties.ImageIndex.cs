// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraVerticalGrid.Rows
{
    public partial class RowProperties
    {
        public int ImageIndex { get; set; } = -1;
    }
}
