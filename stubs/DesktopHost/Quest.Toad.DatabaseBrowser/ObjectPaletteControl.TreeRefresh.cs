// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.DatabaseBrowser
{
    public partial class ObjectPaletteControl
    {
        /// <summary>Raised when the browser's object tree must be read again.</summary>
        public static event EventHandler LeftRefreshRequested;

        /// <summary>Reads the browser's object tree again (e.g. after a server service started or stopped).</summary>
        public static void RefreshLeft()
        {
            EventHandler handler = LeftRefreshRequested;
            if (handler != null) handler(null, EventArgs.Empty);
        }
    }
}
