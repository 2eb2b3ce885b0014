// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraCharts
{
    /// <summary>The chart element under the mouse; Cancel keeps it from being highlighted.</summary>
    public class HotTrackEventArgs : EventArgs
    {
        public HotTrackEventArgs(object obj, object additionalObject)
        {
            Object = obj;
            AdditionalObject = additionalObject;
        }

        public object Object { get; private set; }
        public object AdditionalObject { get; private set; }
        public bool Cancel { get; set; }
    }
}
