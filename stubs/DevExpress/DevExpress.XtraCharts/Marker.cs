// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>The marker drawn at each point of a line.</summary>
    public class Marker
    {
        public int Size { get; set; } = 8;
        public DevExpress.Utils.DefaultBoolean Visible { get; set; }
    }
}
