// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraBars
{
    public partial class BarOptions
    {
        public bool MultiLine { get; set; }
    }
}
