// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System.Data.Common;

namespace IBM.Data.DB2
{
    public partial class DB2ConnectionStringBuilder : DbConnectionStringBuilder
    {
        public DB2ConnectionStringBuilder() { }
        public DB2ConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }
        private string Get(string key) { object v; return TryGetValue(key, out v) ? v as string : null; }
        public string Database { get { return Get("Database"); } set { this["Database"] = value; } }
        public string Server { get { return Get("Server"); } set { this["Server"] = value; } }
        public string UserID { get { return Get("UID"); } set { this["UID"] = value; } }
        public string Password { get { return Get("PWD"); } set { this["PWD"] = value; } }
        public string CurrentSchema { get { return Get("CurrentSchema"); } set { this["CurrentSchema"] = value; } }
        public bool Pooling { get { object v; return !TryGetValue("Pooling", out v) || !string.Equals(v as string, "false", System.StringComparison.OrdinalIgnoreCase); } set { this["Pooling"] = value ? "true" : "false"; } }
    }
}
