// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.QueryBuilder.Utils
{
    /// <summary>Helpers of the query builder.</summary>
    public static partial class QueryBuilderUtils
    {
        /// <summary>Whether the ODBC source limits rows with LIMIT (PostgreSQL, MySQL and their kin).</summary>
        public static bool IsOdbcSupportRowLimit(IConnection connection)
        {
            string server = connection == null ? string.Empty : (connection.ServerDescription ?? string.Empty);
            return server.IndexOf("PostgreSQL", StringComparison.OrdinalIgnoreCase) >= 0 || server.IndexOf("MySQL", StringComparison.OrdinalIgnoreCase) >= 0 || server.IndexOf("MariaDB", StringComparison.OrdinalIgnoreCase) >= 0 || server.IndexOf("Vertica", StringComparison.OrdinalIgnoreCase) >= 0 || server.IndexOf("Redshift", StringComparison.OrdinalIgnoreCase) >= 0 || server.IndexOf("Impala", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
