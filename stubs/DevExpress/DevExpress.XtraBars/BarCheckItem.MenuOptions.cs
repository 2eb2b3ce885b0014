// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraBars
{
    public partial class BarCheckItem
    {
        public bool CloseSubMenuOnClick { get; set; } = true;
        public int ImageIndexDisabled { get; set; } = -1;
    }
}
