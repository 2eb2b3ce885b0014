// Stand-in for DevExpress XtraReports (not served): the picture of a report image element.
using System.Drawing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XRPictureBox
    {
        public Image Image { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }
}
