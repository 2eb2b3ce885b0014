// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraVerticalGrid
{
    public partial class VGridOptionsBehavior
    {
        public bool UseEnterAsTab { get; set; }
        public bool UseTabKey { get; set; } = true;
    }
}
