// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class AxisTitle { public string Text { get; set; } public DevExpress.Utils.DefaultBoolean Visibility { get; set; } }
}
