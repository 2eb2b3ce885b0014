// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.SharePoint
{
    /// <summary>The SharePoint servers the user has connected to (none are kept here).</summary>
    public static class SharePointServerList
    {
        private static readonly List<ConnectMediator> servers = new List<ConnectMediator>();

        public static List<ConnectMediator> Servers { get { return servers; } }
    }
}
