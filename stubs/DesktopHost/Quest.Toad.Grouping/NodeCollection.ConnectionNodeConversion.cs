// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Grouping
{
    public partial class NodeCollection
    {
        /// <summary>The connection nodes as nodes of the connection tree.</summary>
        public static implicit operator NodeCollection(List<ConnectionNode> nodes)
        {
            var result = new NodeCollection();
            if (nodes != null) foreach (ConnectionNode n in nodes) result.Add(new ConnHostNode(n.ConnectOptions));
            return result;
        }
    }
}
