// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseBrowser
{
    public partial class BrowserSettings
    {
        /// <summary>The extra columns chosen for a kind of list (none are chosen in this build).</summary>
        public List<TrlExtraColumn> GetExtraColumns(ITrlExtraColumnsAvailable trl, bool visibleOnly) { return new List<TrlExtraColumn>(); }
    }
}
