// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Dov
{
    public partial class DovUserControl
    {
        /// <summary>Called when the shown node's data changed.</summary>
        protected virtual void TrlUpdated(object sender, EventArgs eventArgs) { }
    }
}
