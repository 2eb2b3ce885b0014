// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Util
{
    /// <summary>Network checks of the application.</summary>
    public static partial class Internet
    {
        /// <summary>This host is not connected to the internet (the checks of online definitions are skipped).</summary>
        public static bool IsConnectedToInternet() { return false; }
    }
}
