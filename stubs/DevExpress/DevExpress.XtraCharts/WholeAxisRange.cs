// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class WholeAxisRange { public bool AutoSideMargins { get; set; } public object MinValue { get; set; } public object MaxValue { get; set; } }
}
