// Stand-in for DevExpress XtraReports (not served): a container of report controls.
namespace DevExpress.XtraReports.UI
{
    public partial class XRPanel : XRControl
    {
    }
}
