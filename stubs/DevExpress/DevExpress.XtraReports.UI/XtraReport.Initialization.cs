// Stand-in for DevExpress XtraReports (not served): a report's designer code begins and ends its initialisation.
namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport : System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
