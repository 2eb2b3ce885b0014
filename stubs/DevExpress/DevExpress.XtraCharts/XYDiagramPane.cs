// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public partial class XYDiagramPane { public Color BackColor { get; set; } public Color BorderColor { get; set; } }
}
