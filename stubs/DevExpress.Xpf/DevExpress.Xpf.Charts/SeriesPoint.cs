// Stand-in for DevExpress WPF charts (not served): only the members the parts call.
using System;

namespace DevExpress.Xpf.Charts
{
    /// <summary>One point of a chart series: its argument (a name, number or date) and value.</summary>
    public class SeriesPoint
    {
        public SeriesPoint() { }

        public SeriesPoint(string argument, double value) { Argument = argument; Value = value; }

        public SeriesPoint(double argument, double value) { NumericalArgument = argument; Argument = Convert.ToString(argument); Value = value; }

        public SeriesPoint(DateTime argument, double value) { DateTimeArgument = argument; Argument = Convert.ToString(argument); Value = value; }

        public string Argument { get; set; }
        public double NumericalArgument { get; set; }
        public DateTime DateTimeArgument { get; set; }
        public double Value { get; set; }
        public object Tag { get; set; }

        /// <summary>The point's fill (the palette's colour when null).</summary>
        public System.Windows.Media.Brush Brush { get; set; }

        public SeriesPoint Clone()
        {
            return (SeriesPoint)MemberwiseClone();
        }
    }
}
