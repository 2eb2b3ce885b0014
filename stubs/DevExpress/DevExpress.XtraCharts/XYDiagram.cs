// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public partial class XYDiagram : XYDiagram2D
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public XYDiagramPane DefaultPane { get; } = new XYDiagramPane();
    }
}
