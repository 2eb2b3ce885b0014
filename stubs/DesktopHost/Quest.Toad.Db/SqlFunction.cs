// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Quest.Toad.Db
{
    /// <summary>
    /// A function the host's SQL evaluator expands in SQL texts: "{{Name(?)}}" takes the next parameter and is
    /// replaced by what ImplementCall returns. Creating one registers it; Quote, Unquote and StringQuote are built in.
    /// </summary>
    public abstract partial class SqlFunction
    {
        private static readonly Dictionary<string, SqlFunction> _functions = new Dictionary<string, SqlFunction>(StringComparer.OrdinalIgnoreCase);

        static SqlFunction()
        {
            new BuiltIn("Quote", (c, p) => c.Scheme.Quote(c, p, true));
            new BuiltIn("Unquote", (c, p) => c.Scheme.Unquote(c, p, true));
            new BuiltIn("StringQuote", (c, p) => "'" + (p ?? string.Empty).Replace("'", "''") + "'");
        }

        protected SqlFunction(string name)
        {
            Name = name;
            lock (_functions)
                if (!_functions.ContainsKey(name)) _functions[name] = this;
        }

        public string Name { get; private set; }
        public abstract string ImplementCall(Connection conn, string function, string par);
        public virtual string DescribeCall(string function) { return Name; }

        /// <summary>Expands the function calls of an SQL text with the given values; the values still to bind are handed back.</summary>
        public static string EvaluateSql(Connection conn, string sql, object[] values, out object[] parameters)
        {
            return Expand(conn, sql, values, out parameters);
        }

        /// <summary>As EvaluateSql, with the values still to bind made into command parameters of the connection's driver.</summary>
        public static string EvaluateSql(Connection conn, string sql, object[] values, out IDataParameter[] parameters)
        {
            object[] rest;
            string result = Expand(conn, sql, values, out rest);
            var list = new List<IDataParameter>();
            IDbConnection db = conn.Db();
            using (IDbCommand cmd = db.CreateCommand())
                foreach (object v in rest ?? new object[0])
                {
                    IDataParameter p = cmd.CreateParameter();
                    p.Value = v ?? DBNull.Value;
                    list.Add(p);
                }
            parameters = list.ToArray();
            return result;
        }

        public static SqlFunction Get(string name)
        {
            SqlFunction f;
            lock (_functions) return _functions.TryGetValue(name, out f) ? f : null;
        }

        /// <summary>
        /// Expands "{{Name(?)}}" calls with the parameters they consume and keeps plain "?" markers with theirs;
        /// returns the SQL and the parameters still to bind, in order.
        /// </summary>
        public static string Expand(Connection conn, string sql, object[] parameters, out object[] remaining)
        {
            var rest = new List<object>();
            if (sql == null || sql.IndexOf('?') < 0 || parameters == null)
            {
                remaining = parameters;
                return sql;
            }
            var sb = new StringBuilder();
            int next = 0;
            int i = 0;
            while (i < sql.Length)
            {
                char ch = sql[i];
                if (ch == '\'')
                {
                    int end = sql.IndexOf('\'', i + 1);
                    while (end > 0 && end + 1 < sql.Length && sql[end + 1] == '\'') end = sql.IndexOf('\'', end + 2);
                    if (end < 0) end = sql.Length - 1;
                    sb.Append(sql, i, end - i + 1);
                    i = end + 1;
                    continue;
                }
                if (ch == '{' && i + 1 < sql.Length && sql[i + 1] == '{')
                {
                    int close = sql.IndexOf("}}", i + 2, StringComparison.Ordinal);
                    int open = close < 0 ? -1 : sql.IndexOf('(', i + 2);
                    if (close > 0 && open > 0 && open < close)
                    {
                        string name = sql.Substring(i + 2, open - i - 2).Trim();
                        string args = sql.Substring(open + 1, sql.LastIndexOf(')', close) - open - 1).Trim();
                        string value = args;
                        if (args == "?")
                        {
                            object p = next < parameters.Length ? parameters[next] : null;
                            next++;
                            value = p == null || p == DBNull.Value ? null : Convert.ToString(p, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        SqlFunction f = Get(name);
                        sb.Append(f == null ? value : f.ImplementCall(conn, name, value));
                        i = close + 2;
                        continue;
                    }
                }
                if (ch == '?')
                {
                    if (next < parameters.Length) rest.Add(parameters[next]);
                    next++;
                }
                sb.Append(ch);
                i++;
            }
            remaining = rest.ToArray();
            return sb.ToString();
        }

        private sealed class BuiltIn : SqlFunction
        {
            private readonly Func<Connection, string, string> _impl;
            public BuiltIn(string name, Func<Connection, string, string> impl) : base(name) { _impl = impl; }
            public override string ImplementCall(Connection conn, string function, string par) { return _impl(conn, par); }
        }
    }
}
