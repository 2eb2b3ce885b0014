// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Collections.Generic;
namespace DevExpress.XtraCharts
{
    public partial class XYDiagram
    {
        /// <summary>
        /// Supplies AxisY, then each SecondaryAxesY entry in order, to the inherited GetAllAxesY
        /// list.
        /// </summary>
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public bool EnableAxisYZooming { get; set; }
        public PaneLayout PaneLayout { get; } = new PaneLayout();
        public XYDiagramPaneCollection Panes { get; } = new XYDiagramPaneCollection();
        public SecondaryAxisYCollection SecondaryAxesY { get; } = new SecondaryAxisYCollection();
        protected override Axis PrimaryAxisY { get { return AxisY; } }
        protected override IEnumerable<Axis> SecondaryAxesYList { get { return SecondaryAxesY; } }
    }
}
