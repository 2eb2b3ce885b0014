// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>The saved connection list.</summary>
    public partial class ConnectionHierarchy
    {
        private static readonly ConnectionHierarchy _instance = new ConnectionHierarchy();
        private readonly List<ConnectMediator> _items = new List<ConnectMediator>();

        public static ConnectionHierarchy Instance { get { return _instance; } }

        public IList<ConnectMediator> Items { get { return _items; } }

        public void Add(ConnectMediator mediator) { if (Find(mediator, true) == null) _items.Add(mediator); }

        /// <summary>The list node of a saved connection, or null.</summary>
    public Grouping.Node Find(ConnectMediator mediator)
    {
        ConnectMediator m = Find(mediator, true);
        return m == null ? null : new Grouping.ConnHostNode(m) { Hierarchy = this };
    }

    /// <summary>The group the connection belongs in (by its group path).</summary>
    public Grouping.ConnGroupNode FindGroup(ConnectMediator mediator)
    {
        return new Grouping.ConnGroupNode(mediator.GroupPath) { Hierarchy = this };
    }

    public void Remove(Grouping.Node node)
    {
        var host = node as Grouping.ConnHostNode;
        if (host != null) _items.RemoveAll(m => ReferenceEquals(m, host.Mediator) || m.IsEqual(host.Mediator));
    }

    public event EventHandler<ConnectionNodeEventArgs> Added;

    public void SignalAdded(Grouping.Node node) { Added?.Invoke(this, new ConnectionNodeEventArgs(node)); }

    public ConnectMediator Find(ConnectMediator mediator, bool ignorePassword)
        {
            foreach (var m in _items)
                if (m.IsEqual(mediator)) return m;
            return null;
        }
    }
}
