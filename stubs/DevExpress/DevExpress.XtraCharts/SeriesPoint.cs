// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>One point of a series: its argument and values.</summary>
    public partial class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values) { Argument = argument; Values = values; }
        public SeriesPoint(object argument, params object[] values) { Argument = argument; Values = values == null ? new double[0] : System.Array.ConvertAll(values, v => System.Convert.ToDouble(v)); }

        public object Argument { get; private set; }
        public double[] Values { get; set; }
    }
}
