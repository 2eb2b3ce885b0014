// Stand-in for DevExpress XtraReports (not served): the band in the top page margin.
namespace DevExpress.XtraReports.UI
{
    public partial class TopMarginBand : Band
    {
        public override BandKind BandKind { get { return BandKind.TopMargin; } }
    }
}
