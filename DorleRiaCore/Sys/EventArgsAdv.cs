// Own code: event data carrying one object (Tag), used by the engine's UI and the workflow activities.
using System;

namespace DorleRia.General.SysInterfaces
{
    public class EventArgsAdv : EventArgs
    {
        public EventArgsAdv()
        {
        }

        public EventArgsAdv(object tag)
        {
            Tag = tag;
        }

        public object Tag { get; set; }
    }
}

namespace DorleRia.General.SysInterfaces
{
    /// <summary>The engine and its forms' event signature: the sender and an EventArgsAdv with the payload.</summary>
    public delegate void EventHandlerAdv(object sender, EventArgsAdv e);
}
