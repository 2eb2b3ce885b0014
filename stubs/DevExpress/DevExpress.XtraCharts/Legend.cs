// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class Legend
    {
        public RectangleBorder Border { get; } = new RectangleBorder();
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; }
        public bool EquallySpacedItems { get; set; } = true;
        public Color BackColor { get; set; }
        public DevExpress.Utils.DefaultBoolean Visibility { get; set; }
    }
}
