// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>The nodes of the saved connection list: groups and connections.</summary>
    public static partial class Grouping
    {
        public abstract class Node
        {
            public ConnectionHierarchy Hierarchy { get; set; }
            public abstract string Text { get; }
        }

        public class ConnGroupNode : Node
        {
            public ConnGroupNode(string path) { Path = path; }
            public string Path { get; private set; }
            public override string Text { get { return Path; } }
            public void Add(Node node)
            {
                var host = node as ConnHostNode;
                if (host != null && Hierarchy != null) Hierarchy.Add(host.Mediator);
            }
        }

        public class ConnHostNode : Node
        {
            public ConnHostNode(ConnectMediator mediator) { Mediator = mediator; }
            public ConnectMediator Mediator { get; private set; }
            public override string Text { get { return Mediator.Name; } }
        }
    }
}
