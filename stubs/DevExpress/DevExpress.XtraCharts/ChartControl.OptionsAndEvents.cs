// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class ChartControl
    {
        /// <summary>
        /// Only stored in this stub; DevExpress uses these to cache drawing and to render with
        /// hardware acceleration.
        /// </summary>
        public bool CacheToMemory { get; set; }
        public bool HardwareAcceleration { get; set; }
        public bool RefreshDataOnRepaint { get; set; } = true;
        public bool RuntimeHitTesting { get; set; }
        public PaletteRepository PaletteRepository { get; } = new PaletteRepository();
        public event HotTrackEventHandler ObjectHotTracked;
        public event ChartZoom3DEventHandler Zoom3D;
        protected virtual void OnObjectHotTracked(HotTrackEventArgs e) { if (ObjectHotTracked != null) ObjectHotTracked(this, e); }
        protected virtual void OnZoom3D(ChartZoom3DEventArgs e) { if (Zoom3D != null) Zoom3D(this, e); }
    }
}
