// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class LineStyle
    {
        public int Thickness { get; set; } = 1;
    }
}
