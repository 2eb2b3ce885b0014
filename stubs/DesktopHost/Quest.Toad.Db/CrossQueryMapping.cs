// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>Maps tables of other connections into a statement (cross-connection queries).</summary>
    public partial class CrossQueryMapping
    {
        public CrossQueryMapping(Connection connection) { Connection = connection; }
        public Connection Connection { get; private set; }

        public virtual string GenerateReference(StatementTableReference reference, out Connection newConnection, object context)
        {
            newConnection = Connection;
            return string.IsNullOrEmpty(reference.Schema) ? reference.Table : reference.Schema + "." + reference.Table;
        }
    }
}
