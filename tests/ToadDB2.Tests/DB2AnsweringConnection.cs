using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using IBM.Data.DB2;
using Quest.Toad.Db;
using Quest.Toad.DB2;

namespace ToadDB2.Tests
{
    /// <summary>
    /// DB2 connections with no server, for the tests of the DB2 plug-in's nodes: the program's start (its loader on
    /// plugins.txt) registers the nodes; a connection's session answers each query with the rows the test gives for it
    /// and keeps the queries it was sent.
    /// </summary>
    internal static class DB2AnsweringConnection
    {
        private static DesktopStart.PluginLoader loader;

        /// <summary>The program's start, once a run: a second load of the plug-ins in one process fails.</summary>
        public static DesktopStart.PluginLoader Start()
        {
            if (loader == null)
            {
                loader = new DesktopStart.PluginLoader();
                loader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins.txt"));
            }
            return loader;
        }

        /// <summary>A connection of the given type ("DB2" or "DB2ZOS") and server version whose session answers queries.</summary>
        public static DB2ToadConnection Connect(string type, string version, Func<IDbCommand, DataTable> answer, List<IDbCommand> sent = null)
        {
            var conn = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "DSNA", UserName = "APP" });
            typeof(DB2ToadConnection).GetField("type", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, type);
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion(version));
            // The server level as the connection has already read it (its first check).
            typeof(DB2ToadConnection).GetField("db2Version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion(version));
            ((bool[])typeof(DB2ToadConnection).GetField("DB2Checked", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(conn))[0] = true;
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new Session(answer, sent ?? new List<IDbCommand>()));
            return conn;
        }

        public static DataTable Rows(string[] columns, params object[][] rows)
        {
            var table = new DataTable();
            foreach (string c in columns) table.Columns.Add(c);
            foreach (object[] r in rows) table.Rows.Add(r);
            return table;
        }

        /// <summary>The session: its commands and parameters are the DB2 client's kinds, as the connection's binding expects.</summary>
        private sealed class Session : IDbConnection
        {
            private readonly Func<IDbCommand, DataTable> answer;
            private readonly List<IDbCommand> sent;
            public Session(Func<IDbCommand, DataTable> answer, List<IDbCommand> sent) { this.answer = answer; this.sent = sent; }
            public string ConnectionString { get; set; }
            public int ConnectionTimeout { get { return 0; } }
            public string Database { get { return string.Empty; } }
            public ConnectionState State { get { return ConnectionState.Open; } }
            public IDbTransaction BeginTransaction() { throw new NotSupportedException(); }
            public IDbTransaction BeginTransaction(IsolationLevel il) { throw new NotSupportedException(); }
            public void ChangeDatabase(string databaseName) { }
            public void Close() { }
            public void Open() { }
            public void Dispose() { }
            public IDbCommand CreateCommand() { return new Command(this); }
            public DbDataReader Run(Command command) { sent.Add(command); return answer(command).CreateDataReader(); }
        }

        private sealed class Command : DbCommand
        {
            private readonly Session session;
            private readonly DB2ParameterCollection parameters = new DB2ParameterCollection();
            public Command(Session session) { this.session = session; }
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { return new DB2Parameter(); }
            public override int ExecuteNonQuery() { return 0; }
            public override object ExecuteScalar() { return null; }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return session.Run(this); }
        }
    }
}
