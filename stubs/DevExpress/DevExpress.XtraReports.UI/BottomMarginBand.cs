// Stand-in for DevExpress XtraReports (not served): the band in the bottom page margin.
namespace DevExpress.XtraReports.UI
{
    public partial class BottomMarginBand : Band
    {
        public override BandKind BandKind { get { return BandKind.BottomMargin; } }
    }
}
