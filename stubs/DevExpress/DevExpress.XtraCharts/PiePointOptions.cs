// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>How a pie's point labels show their values.</summary>
    public partial class PiePointOptions
    {
    }
}
