// Stand-in for DevExpress XtraReports (not served): a text label placed on a report band.
namespace DevExpress.XtraReports.UI
{
    public partial class XRLabel : XRControl
    {
    }
}
