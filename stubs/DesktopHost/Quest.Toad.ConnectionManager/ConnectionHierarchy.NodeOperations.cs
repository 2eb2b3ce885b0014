// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using Quest.Toad.Grouping;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionHierarchy
    {
        private readonly List<string> _groupPaths = new List<string>();

        internal void AddGroupPath(string path)
        {
            lock (_groupPaths)
                if (!_groupPaths.Exists(p => string.Equals(p, path, StringComparison.OrdinalIgnoreCase)))
                    _groupPaths.Add(path);
        }

        /// <summary>Every group path in use: the added groups and the saved connections' groups.</summary>
        internal List<string> GroupPaths()
        {
            var paths = new List<string>();
            lock (_groupPaths) paths.AddRange(_groupPaths);
            foreach (ConnectMediator m in Items)
                if (!string.IsNullOrEmpty(m.GroupPath)) paths.Add(m.GroupPath);
            return paths;
        }

        /// <summary>Puts a connection (or a whole group) into the destination group.</summary>
        public void Move(Node node, ConnGroupNode destination, MoveEffect effect)
        {
            var host = node as ConnHostNode;
            if (host != null)
            {
                ConnectMediator m = host.Mediator;
                if (effect == MoveEffect.Copy && Items.Contains(m))
                    m = m.Clone();
                m.GroupPath = destination.Path;
                if (!Items.Contains(m)) Items.Add(m);
                return;
            }
            var group = node as ConnGroupNode;
            if (group == null) return;
            string target = string.IsNullOrEmpty(destination.Path) ? group.Name : destination.Path + ConnGroupNode.PathSeparator + group.Name;
            foreach (ConnectMediator m in new List<ConnectMediator>(Items))
            {
                string gp = m.GroupPath ?? string.Empty;
                if (string.Equals(gp, group.Path, StringComparison.OrdinalIgnoreCase) || gp.StartsWith(group.Path + ConnGroupNode.PathSeparator, StringComparison.OrdinalIgnoreCase))
                    m.GroupPath = target + gp.Substring(group.Path.Length);
            }
            AddGroupPath(target);
        }

        /// <summary>The saved connections the test accepts for the given argument.</summary>
        public NodeCollection FindAll<T>(T argument, Func<ConnectMediator, T, bool> match)
        {
            var result = new NodeCollection();
            foreach (ConnectMediator m in new List<ConnectMediator>(Items))
                if (match(m, argument))
                    result.Add(new ConnHostNode(m) { Hierarchy = this });
            return result;
        }

        public void Remove(NodeCollection nodes)
        {
            foreach (Node node in nodes)
                Remove(node);
        }

        /// <summary>The open connection of a saved connection node, or null.</summary>
        public static Quest.Toad.Db.Connection FindConnection(Node node)
        {
            var host = node as ConnHostNode;
            if (host == null) return null;
            foreach (Quest.Toad.Db.Connection c in ConnectionFacade.OpenConnections)
                if (c.ConnectOptions != null && c.ConnectOptions.IsEqual(host.Mediator, false, true))
                    return c;
            return null;
        }
    }
}
