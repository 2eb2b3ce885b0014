// Stand-in for DevExpress XtraReports (not served): the named styles an element uses (even and odd rows).
namespace DevExpress.XtraReports.UI
{
    public partial class XRControlStyles
    {
        public XRControlStyle Style { get; set; }
        public XRControlStyle EvenStyle { get; set; }
        public XRControlStyle OddStyle { get; set; }
    }
}
