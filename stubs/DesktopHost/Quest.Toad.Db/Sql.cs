// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Toad.Db
{
    /// <summary>
    /// A named SQL text with one version per database type and minimum server version; plug-ins register
    /// their texts at start (Add) and the browser asks for the best text for a connection (String/Version).
    /// </summary>
    public partial class Sql
    {
        private static readonly Dictionary<string, Sql> _all = new Dictionary<string, Sql>();
        private readonly List<SqlVersion> _versions = new List<SqlVersion>();

        public Sql(Type owner, string name, string description)
        {
            Owner = owner;
            Name = name;
            Description = description;
            lock (_all) _all[FullName] = this;
        }

        public Type Owner { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string FullName { get { return (Owner == null ? "" : Owner.FullName + ".") + Name; } }
        public IList<SqlVersion> Versions { get { return _versions; } }

        public event EventHandler<DynamicSqlArgs> DynamicSQLGeneration;

        public static IEnumerable<string> AvailableSql { get { lock (_all) return _all.Keys.ToList(); } }

        public static Sql Get(string fullName)
        {
            Sql s;
            lock (_all) return _all.TryGetValue(fullName, out s) ? s : null;
        }

        public SqlVersion Add(string sql) { return Add(sql, null, null); }

        public SqlVersion Add(string sql, string dbType, string minVersion, string category)
        {
            var v = new SqlVersion(this, sql, dbType, minVersion) { Category = category };
            lock (_versions)
            {
                _versions.RemoveAll(x => string.Equals(x.DbType, dbType, StringComparison.OrdinalIgnoreCase) && string.Equals(x.MinVersionText, minVersion) && x.Category == category);
                _versions.Add(v);
            }
            return v;
        }

        public SqlVersion Add(string sql, string dbType, string minVersion) { return Add(sql, dbType, minVersion, null); }

        /// <summary>The text for the connection: a plug-in's dynamic text first, then the registered version for the connection's type (or base type) with the highest minimum version the server meets, of the session's most preferred SQL category.</summary>
        public SqlVersion Version(IConnection connection, bool throwIfMissing)
        {
            var conn = connection as Connection;
            if (conn != null && DynamicSQLGeneration != null)
            {
                var args = new DynamicSqlArgs(conn, this);
                DynamicSQLGeneration(this, args);
                if (args.Sql != null) return new SqlVersion(this, args.Sql, conn.Type, null);
            }
            SqlVersion found = null;
            if (conn != null)
            {
                found = Find(conn.Type, conn) ?? Find(conn.DbType, conn);
            }
            if (found == null)
                lock (_versions) found = _versions.FirstOrDefault(x => x.DbType == null);
            if (found == null && throwIfMissing)
                throw new InvalidOperationException("No SQL '" + Name + "' for " + (conn == null ? "this connection" : conn.Type) + ".");
            return found;
        }

        private SqlVersion Find(string type, Connection conn)
        {
            if (type == null) return null;
            DatabaseVersion serverVersion = null;
            try { serverVersion = conn.Version; } catch (Exception) { }
            lock (_versions)
            {
                return _versions
                    .Where(x => string.Equals(x.DbType, type, StringComparison.OrdinalIgnoreCase))
                    .Where(x => serverVersion == null || x.MinVersion <= serverVersion || serverVersion.Major == 0)
                    .Where(x => x.Category == null || conn.SqlCategory.Count == 0 || conn.SqlCategory.Contains(x.Category))
                    .OrderByDescending(x => x.MinVersion)
                    .ThenBy(x => x.Category == null ? int.MaxValue : conn.SqlCategory.IndexOf(x.Category))
                    .FirstOrDefault();
            }
        }

        /// <summary>The text of the version for the connection (a missing version throws).</summary>
        public string String(IConnection connection) { return String(connection, true); }

        public string String(IConnection connection, bool throwIfMissing)
        {
            SqlVersion v = Version(connection, throwIfMissing);
            return v == null ? null : v.Sql;
        }

        public static implicit operator string(Sql sql) { return sql == null ? null : sql.String(null, false); }

        public override string ToString() { return FullName; }

        /// <summary>One text of a Sql.</summary>
        public partial class SqlVersion
        {
            public SqlVersion(Sql owner, string sql, string dbType, string minVersion)
            {
                Owner = owner; Sql = sql; DbType = dbType; MinVersionText = minVersion;
                MinVersion = new DatabaseVersion(minVersion ?? "0");
            }
            public Sql Owner { get; private set; }
            public string Sql { get; set; }
            public string DbType { get; private set; }
            public string MinVersionText { get; private set; }
            public DatabaseVersion MinVersion { get; private set; }
            /// <summary>The database type the text is for (same as DbType).</summary>
            public string Database { get { return DbType; } }
            /// <summary>A sub-kind of the database type the text is for (e.g. an ODBC source type).</summary>
            public string Category { get; set; }
            public override string ToString() { return Sql; }
        }
    }
}
