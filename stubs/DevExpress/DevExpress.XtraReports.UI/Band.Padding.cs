// Stand-in for DevExpress XtraReports (not served): the padding of a report band.
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public abstract partial class Band
    {
        public PaddingInfo Padding { get; set; }
    }
}
