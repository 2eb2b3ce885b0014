// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.ComponentModel;

namespace Quest.Toad.GlobalizedProperties
{
    public partial class GlobalizedObject
    {
        private EventHandlerList _events;
        /// <summary>The handlers of the object's events, by key.</summary>
        protected EventHandlerList Events { get { return _events ?? (_events = new EventHandlerList()); } }
    }
}
