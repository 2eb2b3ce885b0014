// Stand-in for DevExpress XtraReports (not served): the formatted text of a report element.
namespace DevExpress.XtraReports.UI
{
    public partial class XRRichText
    {
        public string Rtf { get; set; }
    }
}
