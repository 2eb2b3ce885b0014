// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>Lets a plug-in write the SQL of a registered Sql for a connection at the moment it is asked for.</summary>
    public partial class DynamicSqlArgs : EventArgs
    {
        public DynamicSqlArgs(Connection connection, Sql sql) { Connection = connection; SqlDefinition = sql; }
        public Connection Connection { get; private set; }
        public Sql SqlDefinition { get; private set; }
        /// <summary>The text to use; left null when the handler has nothing for this connection.</summary>
        public string Sql { get; set; }
    }
}
