// Stand-in for DevExpress XtraReports (not served): the look a named report style gives.
using System.Drawing;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControlStyle
    {
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public BorderSide Borders { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
    }
}
