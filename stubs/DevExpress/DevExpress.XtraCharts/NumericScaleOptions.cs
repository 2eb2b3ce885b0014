// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class NumericScaleOptions { public bool AutoGrid { get; set; } = true; public double GridSpacing { get; set; } = 1; }
}
