// Stand-in for DevExpress XtraReports (not served): the band printed at the top of each page.
namespace DevExpress.XtraReports.UI
{
    public partial class PageHeaderBand : Band
    {
        public override BandKind BandKind { get { return BandKind.PageHeader; } }
    }
}
