// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>What the axes of a 2D diagram share: the range shown now.</summary>
    public class Axis2D
    {
        public VisualAxisRange VisualRange { get; } = new VisualAxisRange();
    }
}
