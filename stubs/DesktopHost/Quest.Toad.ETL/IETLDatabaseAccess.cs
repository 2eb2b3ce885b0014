// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.ETL
{
    /// <summary>The connection an ETL provider reads and writes through.</summary>
    public partial interface IETLDatabaseAccess
    {
        Connection Connection { get; }
    }
}
