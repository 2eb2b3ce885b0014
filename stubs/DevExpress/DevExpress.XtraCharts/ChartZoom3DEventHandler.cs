// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public delegate void ChartZoom3DEventHandler(object sender, ChartZoom3DEventArgs e);
}
