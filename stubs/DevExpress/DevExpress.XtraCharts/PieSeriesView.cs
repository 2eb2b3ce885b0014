// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class PieSeriesView : SeriesViewBase
    {
        public PieSweepDirection SweepDirection { get; set; }
        public object RuntimeExploding { get; set; }
        public bool EqualPieSize { get; set; }
    }
}
