// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class XYDiagramPane : XYDiagramPaneBase
    {
        public XYDiagramPane() { }
        public XYDiagramPane(string name) { Name = name; }
    }
}
