// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraBars
{
    public partial class BarManager
    {
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public BarManagerController GetController() { return BarManagerController.Default; }
    }
}
