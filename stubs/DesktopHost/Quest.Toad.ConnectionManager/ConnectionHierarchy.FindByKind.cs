// Stand-in for the desktop host's connection list: the saved connections of one kind.
using System;
using System.Collections.Generic;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionHierarchy
    {
        public List<ConnectionNode> FindAll(Type mediatorType)
        {
            List<ConnectionNode> nodes = new List<ConnectionNode>();
            foreach (ConnectMediator m in Items)
                if (mediatorType == null || mediatorType.IsInstanceOfType(m))
                    nodes.Add(new ConnectionNode(m));
            return nodes;
        }

        /// <summary>The saved connection matching the description (password ignored), or null.</summary>
        public static ConnectMediator FindFirstConnection(ConnectMediator mediator)
        {
            return mediator == null ? null : Instance.Find(mediator, true);
        }
    }
}
