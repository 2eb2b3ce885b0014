// Own code: the object a delayed message sends.
using System;

namespace DorleRia.General.UI.SchemaCompareBase
{
    public class TimerEventArgs : EventArgs
    {
        public object DelayedObject { get; set; }
    }

    public delegate void TimerEventHandler(object sender, TimerEventArgs args);
}
