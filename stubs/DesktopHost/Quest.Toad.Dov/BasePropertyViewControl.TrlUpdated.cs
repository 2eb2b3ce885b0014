// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Dov
{
    public partial class BasePropertyViewControl
    {
        /// <summary>Called when the node shown has new data.</summary>
        protected virtual void TrlUpdated(object sender, EventArgs eventArgs) { }
    }
}
