// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Quest.Toad.Db
{
    /// <summary>Runs a script on a connection's session, statement by statement (split at ';' outside quotes).</summary>
    public partial class ScriptEngine : IDisposable
    {
        public ScriptEngine(Connection connection, IDbConnection dbConnection)
        {
            Connection = connection;
            DbConnection = dbConnection;
        }

        public ScriptEngine(IConnection connection, IDbConnection dbConnection) : this((Connection)connection, dbConnection) { }

        public Connection Connection { get; private set; }
        public IDbConnection DbConnection { get; private set; }
        public bool StopOnError { get; set; } = true;

        public CommandResultCollection ExecuteScript(string script)
        {
            var results = new CommandResultCollection();
            foreach (string statement in Split(script))
            {
                try
                {
                    using (IDbCommand cmd = DbConnection.CreateCommand())
                    {
                        cmd.CommandText = statement;
                        using (IDataReader reader = cmd.ExecuteReader())
                        {
                            var result = new CommandResult(statement, reader.RecordsAffected, null);
                            if (reader.FieldCount > 0)
                            {
                                var table = new Quest.FastData.FastTable();
                                for (int i = 0; i < reader.FieldCount; i++)
                                    table.Columns.Add(reader.GetName(i), reader.GetFieldType(i) ?? typeof(object));
                                while (reader.Read())
                                {
                                    var values = new object[reader.FieldCount];
                                    reader.GetValues(values);
                                    for (int i = 0; i < values.Length; i++) if (values[i] is DBNull) values[i] = null;
                                    table.AddRowAccepted(values);
                                }
                                result.Result = table;
                            }
                            results.Add(result);
                        }
                    }
                }
                catch (Exception ex)
                {
                    results.Add(new CommandResult(statement, -1, ex));
                    if (StopOnError) break;
                }
            }
            return results;
        }

        /// <summary>The statements of a script: split at ';' that are outside quotes and comments; empty ones dropped.</summary>
        public static List<string> Split(string script)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            char quote = '\0';
            for (int i = 0; i < (script ?? string.Empty).Length; i++)
            {
                char c = script[i];
                if (quote != '\0') { sb.Append(c); if (c == quote) quote = '\0'; continue; }
                if (c == '\'' || c == '"') { quote = c; sb.Append(c); continue; }
                if (c == '-' && i + 1 < script.Length && script[i + 1] == '-')
                {
                    while (i < script.Length && script[i] != '\n') i++;
                    sb.Append('\n');
                    continue;
                }
                if (c == ';') { Add(list, sb); continue; }
                sb.Append(c);
            }
            Add(list, sb);
            return list;
        }

        private static void Add(List<string> list, StringBuilder sb)
        {
            string s = sb.ToString().Trim();
            if (s.Length > 0) list.Add(s);
            sb.Clear();
        }

        public void Dispose() { if (Connection != null && DbConnection != null) Connection.Release(DbConnection); }
    }
}
