// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Grouping
{
    public partial class ConnHostNode
    {
        /// <summary>The saved connection's description.</summary>
        public ConnectMediator ConnectOptions { get { return Mediator; } }
    }
}
