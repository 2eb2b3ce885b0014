// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
using System.Collections.Generic;

namespace DTS
{
    /// <summary>The connections of a package.</summary>
    public class Connections
    {
        private readonly List<Connection> _items = new List<Connection>();

        public Connection New(string providerID) { return new Connection { ProviderID = providerID }; }
        public void Add(Connection connection) { _items.Add(connection); }
        public int Count { get { return _items.Count; } }
    }
}
