// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraBars
{
    public partial class BarManagerController
    {
        public static readonly BarManagerController Default = new BarManagerController();
        public string PaintStyleName { get; set; } = "Default";
            public void ResetStyleDefaults() { PaintStyleName = "Default"; }
    }
}
