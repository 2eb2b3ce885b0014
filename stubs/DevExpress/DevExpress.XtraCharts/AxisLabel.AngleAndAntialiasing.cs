// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class AxisLabel
    {
        public int Angle { get; set; }
        public DevExpress.Utils.DefaultBoolean EnableAntialiasing { get; set; }
    }
}
