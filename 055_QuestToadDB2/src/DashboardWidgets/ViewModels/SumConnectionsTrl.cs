using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    /// <summary>
    /// The connection limits of the instance (database manager configuration): max_connections
    /// and max_coordagents, by name, as the configuration shows them.
    /// </summary>
    public class SumConnectionsTrl
    {
        private const string sqlConnectionLimits =
            "SELECT NAME, VALUE FROM SYSIBMADM.DBMCFG WHERE NAME IN (?, ?)";

        private readonly IConnection connection;

        public SumConnectionsTrl(IConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>The limits by parameter name (lower case); a parameter the server does not report is left out.</summary>
        public Dictionary<string, string> GetList()
        {
            Dictionary<string, string> list = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            FastTable table = connection.ExecuteQuery(sqlConnectionLimits, "max_connections", "max_coordagents");
            foreach (FastRow row in table.Rows)
            {
                list[Convert.ToString(row["NAME"]).Trim().ToLowerInvariant()] = Convert.ToString(row["VALUE"]).Trim();
            }
            return list;
        }
    }
}
