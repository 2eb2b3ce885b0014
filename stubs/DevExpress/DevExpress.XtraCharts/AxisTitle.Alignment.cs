// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class AxisTitle
    {
        public System.Drawing.StringAlignment Alignment { get; set; }
    }
}
