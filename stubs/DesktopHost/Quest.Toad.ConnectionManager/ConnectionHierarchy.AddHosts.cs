// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionHierarchy
    {
        /// <summary>Adds the connections (those not there yet).</summary>
        public void AddHosts(IEnumerable<ConnectMediator> mediators)
        {
            foreach (ConnectMediator mediator in mediators)
                Add(mediator);
        }
    }
}
