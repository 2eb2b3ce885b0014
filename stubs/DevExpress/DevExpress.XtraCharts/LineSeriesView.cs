// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class LineSeriesView : SeriesViewBase
    {
        public Marker LineMarkerOptions { get; } = new Marker();
        public LineStyle LineStyle { get; } = new LineStyle();
        public string PaneName { get; set; }
        public string AxisYName { get; set; }
    }
}
