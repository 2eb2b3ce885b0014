// Stand-in for DevExpress XtraReports (not served): a named style of report controls.
using System.Drawing;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControlStyle
    {
        public XRControlStyle()
        {
            StyleUsing = new StyleFlagsBase();
        }

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public StyleFlagsBase StyleUsing { get; private set; }
    }
}
