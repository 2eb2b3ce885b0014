// Stand-in for DevExpress XtraReports (not served): a line drawn on a report band.
namespace DevExpress.XtraReports.UI
{
    public partial class XRLine : XRControl
    {
    }
}
