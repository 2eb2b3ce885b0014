// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>Bars from a start value to an end value, the bars of one argument drawn over each other.</summary>
    public class OverlappedRangeBarSeriesView : SeriesViewBase
    {
        /// <summary>Width of a bar in axis units (0.6 by default).</summary>
        public double BarWidth { get; set; } = 0.6;
    }
}
