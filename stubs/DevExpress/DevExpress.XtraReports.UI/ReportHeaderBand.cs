// Stand-in for DevExpress XtraReports (not served): the band printed once at the start of a report.
namespace DevExpress.XtraReports.UI
{
    public partial class ReportHeaderBand : Band
    {
        public override BandKind BandKind { get { return BandKind.ReportHeader; } }
    }
}
