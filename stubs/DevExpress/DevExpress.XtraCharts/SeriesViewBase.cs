// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>How a series is drawn.</summary>
    public partial class SeriesViewBase
    {
        public Color Color { get; set; }
    }
}
