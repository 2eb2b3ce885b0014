// Stand-in for DevExpress XtraReports (not served): a band that repeats over the rows of a data member.
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    public partial class DetailReportBand : Component
    {
        public string Name { get; set; }
        public string DataMember { get; set; }
        public object DataSource { get; set; }
    }
}
