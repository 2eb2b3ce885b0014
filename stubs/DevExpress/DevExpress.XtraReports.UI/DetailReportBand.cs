// Stand-in for DevExpress XtraReports (not served): a band that repeats over the rows of a data member.
namespace DevExpress.XtraReports.UI
{
    public partial class DetailReportBand : Band
    {
        public override BandKind BandKind { get { return BandKind.DetailReport; } }
        public string DataMember { get; set; }
        public object DataSource { get; set; }
    }
}
