// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class LayoutDefinition
    {
        public PaneSizeMode SizeMode { get; set; }
        public double Weight { get; set; } = 1;
        public int SizeInPixels { get; set; }
    }
}
