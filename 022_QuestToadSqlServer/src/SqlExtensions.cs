using Quest.Toad.Data.Sql.Data;
using Quest.Toad.Db;

namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// Registers a query text of the plug-in for the Microsoft SQL family of connections: SQL
    /// Server from a version on, PDW, and Azure SQL.
    /// </summary>
    public static class SqlExtensions
    {
        public static Sql AddSqlServer(this Sql sql, string text, string minVersion)
        {
            sql.Add(text, ConnectionTypes.SqlServer, minVersion);
            return sql;
        }

        public static Sql AddPDW(this Sql sql, string text)
        {
            sql.Add(text, ConnectionTypes.PDW, null);
            return sql;
        }

        public static Sql AddAzureAll(this Sql sql, string text)
        {
            sql.Add(text, ConnectionTypes.Azure, null);
            return sql;
        }

        /// <summary>Azure SQL databases other than the data warehouse (the same connection type here).</summary>
        public static Sql AddAzureExceptDW(this Sql sql, string text)
        {
            sql.Add(text, ConnectionTypes.Azure, null);
            return sql;
        }
    }
}
