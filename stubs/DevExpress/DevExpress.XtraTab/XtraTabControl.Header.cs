// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraTab
{
    public partial class XtraTabControl
    {
        public object Images { get; set; }
        public TabHeaderLocation HeaderLocation { get; set; }
    }
}
