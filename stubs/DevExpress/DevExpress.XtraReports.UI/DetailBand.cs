// Stand-in for DevExpress XtraReports (not served): the band printed once per data row.
namespace DevExpress.XtraReports.UI
{
    public partial class DetailBand : Band
    {
        public override BandKind BandKind { get { return BandKind.Detail; } }
    }
}
