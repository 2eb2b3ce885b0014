// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class AreaSeriesView : SeriesViewBase
    {
        public byte Transparency { get; set; }
        public string PaneName { get; set; }
        public string AxisYName { get; set; }
    }
}
