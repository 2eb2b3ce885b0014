// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.WebBrowser
{
    /// <summary>Resolves the application's own link scheme ("toad://...") to the web address it stands for.</summary>
    public static partial class ToadResolver
    {
        /// <summary>No web service is configured here: the link is handed back as it is (requests to it fail).</summary>
        public static string ResolveLink(string link) { return link; }
    }
}
