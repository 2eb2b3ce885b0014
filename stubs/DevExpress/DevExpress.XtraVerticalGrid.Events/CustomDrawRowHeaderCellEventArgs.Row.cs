// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events
{
    public partial class CustomDrawRowHeaderCellEventArgs
    {
        public BaseRow Row { get; set; }
        public bool Handled { get; set; }
    }
}
