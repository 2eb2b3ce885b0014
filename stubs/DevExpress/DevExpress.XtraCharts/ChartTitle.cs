// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>A title of a chart (its text, font, colour and the side it stands on).</summary>
    public class ChartTitle : Title
    {
        public ChartTitleDockStyle Dock { get; set; }
        public Font Font { get; set; } = new Font("Tahoma", 18f); // a chart title's default font
        public Color TextColor { get; set; }
        public bool Visible { get; set; } = true;
    }
}
