// Own code: what the desktop program hands the compare tool when it starts it from its browser: the objects
// selected there, their display names, the engine settings, the registered connections and the current one.
using System.Collections.Generic;
using DorleRia.General.UI;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.General.UI
{
    public class ToadPluginOptions
    {
        /// <summary>The objects selected in the browser (empty when the tool was started without a selection, as the wizard's entry reads it).</summary>
        public IList<NodeId> MigratedIDCollection { get; set; } = new List<NodeId>();
        public Dictionary<NodeId, string> DisplayNames { get; set; }
        public ICNSPLSettings PLSettings { get; set; }
        public InitRegisteredListHandler RegisteredListHandler { get; set; }
        public ConnectParams CurrentRegisteredConnection { get; set; }
    }
}
