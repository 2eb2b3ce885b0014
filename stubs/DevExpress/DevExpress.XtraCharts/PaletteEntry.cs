// Stand-in for DevExpress (not served): only the members the parts call.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>A colour of a palette.</summary>
    public class PaletteEntry
    {
        public PaletteEntry(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }
}
