// Stand-in for DevExpress XtraReports (not served): the band printed once after the data.
namespace DevExpress.XtraReports.UI
{
    public partial class ReportFooterBand : Band
    {
        public override BandKind BandKind { get { return BandKind.ReportFooter; } }
    }
}
