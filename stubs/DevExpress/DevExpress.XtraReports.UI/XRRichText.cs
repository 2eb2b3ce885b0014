// Stand-in for DevExpress XtraReports (not served): formatted text on a report band.
namespace DevExpress.XtraReports.UI
{
    public partial class XRRichText : XRControl
    {
    }
}
