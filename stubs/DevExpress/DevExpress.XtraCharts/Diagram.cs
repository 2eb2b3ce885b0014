// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>Where a chart's series are drawn.</summary>
    public partial class Diagram
    {
    }
}
