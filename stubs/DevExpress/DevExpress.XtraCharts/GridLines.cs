// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class GridLines { public bool Visible { get; set; } public System.Drawing.Color Color { get; set; } }
}
