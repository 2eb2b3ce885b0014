// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class XYDiagramPaneBase
    {
        public string Name { get; set; }
        public int PaneID { get; set; }
        public ChartElementVisibility Visibility { get; set; }
        public DevExpress.Utils.DefaultBoolean EnableAxisXScrolling { get; set; }
        public PaneLayoutOptions LayoutOptions { get; } = new PaneLayoutOptions();
    }
}
