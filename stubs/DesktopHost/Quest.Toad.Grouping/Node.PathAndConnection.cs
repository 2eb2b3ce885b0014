// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grouping
{
    public abstract partial class Node
    {
        /// <summary>The node's path in the connection tree (groups, then the node's text).</summary>
        public virtual string GroupPathFull { get { return Text; } }

        /// <summary>The connection of a host node (null for a group).</summary>
        public Quest.Toad.ConnectionManager.ConnectMediator ConnectOptions { get { ConnHostNode host = this as ConnHostNode; return host != null ? host.Mediator : null; } }

        /// <summary>The node with that path in the connection tree; none is kept here.</summary>
        public static Node FindByPath(string path)
        {
            return null;
        }
    }
}
