// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    public partial class DB2Connection : DbConnection
    {
        private ConnectionState _state = ConnectionState.Closed;
        public DB2Connection() { }
        public DB2Connection(string connectionString) { ConnectionString = connectionString; }
        public override string ConnectionString { get; set; }
        public override string Database { get { return new DB2ConnectionStringBuilder(ConnectionString ?? "").Database; } }
        public override string DataSource { get { return new DB2ConnectionStringBuilder(ConnectionString ?? "").Server; } }
        public override string ServerVersion { get { throw new InvalidOperationException("Connection is not open."); } }
        public override ConnectionState State { get { return _state; } }
        /// <summary>
        /// Fixed at 0 here, as are the minor and build numbers, where the IBM client reports the
        /// connected server's version.
        /// </summary>
        public int ServerMajorVersion { get { return 0; } }
        public int ServerMinorVersion { get { return 0; } }
        public int ServerBuildVersion { get { return 0; } }
        public string ServerType { get { return null; } }
        public string UserId { get { return new DB2ConnectionStringBuilder(ConnectionString ?? "").UserID; } }
        public IntPtr InternalConnectionHandle { get { return IntPtr.Zero; } }
        public event DB2InfoMessageEventHandler InfoMessage;
        /// <summary>There is no DB2 server or native client here: opening fails as a client that cannot reach its server.</summary>
        public override void Open()
        {
            throw new DB2Exception("SQL30081N  A communication error has been detected. No DB2 server is reachable from this client.");
        }
        public override void Close() { _state = ConnectionState.Closed; }
        public override void ChangeDatabase(string databaseName) { throw new DB2Exception("SQL1024N  A database connection does not exist."); }
        /// <summary>
        /// Always throws here, whatever the state, whereas the IBM client begins a transaction on
        /// an open connection.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new DB2Exception("SQL1024N  A database connection does not exist."); }
        public new DB2Command CreateCommand() { return new DB2Command(null, this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
    }
}
