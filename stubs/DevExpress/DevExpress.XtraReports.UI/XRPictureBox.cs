// Stand-in for DevExpress XtraReports (not served): an image on a report band.
namespace DevExpress.XtraReports.UI
{
    public partial class XRPictureBox : XRControl
    {
    }
}
