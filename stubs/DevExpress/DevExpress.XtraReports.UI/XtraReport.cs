// Stand-in for DevExpress XtraReports (not served): only the members the parts call.
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    /// <summary>A report over a data source (a component, like the original).</summary>
    public partial class XtraReport : Component
    {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }
}
