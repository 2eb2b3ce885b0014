// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraCharts
{
    /// <summary>A 3D chart's zoom changed.</summary>
    public class ChartZoom3DEventArgs : EventArgs
    {
        public ChartZoom3DEventArgs(int oldZoomPercent, int newZoomPercent)
        {
            OldZoomPercent = oldZoomPercent;
            NewZoomPercent = newZoomPercent;
        }

        public int OldZoomPercent { get; private set; }
        public int NewZoomPercent { get; private set; }
    }
}
