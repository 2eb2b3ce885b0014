// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class Diagram3D : Diagram
    {
        public int ZoomPercent { get; set; } = 100;
        public bool RuntimeRotation { get; set; }
        public bool RuntimeZooming { get; set; }
        public bool PerspectiveEnabled { get; set; } = true;
    }
}
