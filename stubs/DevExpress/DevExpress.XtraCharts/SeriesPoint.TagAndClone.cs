// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System;
namespace DevExpress.XtraCharts
{
    public partial class SeriesPoint
    {
        public SeriesPoint() { Values = new double[0]; }
        public object Tag { get; set; }
        public DateTime DateTimeArgument { get { return Argument is DateTime ? (DateTime)Argument : Convert.ToDateTime(Argument); } set { Argument = value; } }
        public SeriesPoint Clone() { var p = (SeriesPoint)MemberwiseClone(); p.Values = (double[])Values.Clone(); return p; }
    }
}
