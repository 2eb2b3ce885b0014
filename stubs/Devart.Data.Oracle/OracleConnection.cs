// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Net.Sockets;

namespace Devart.Data.Oracle
{
    /// <summary>
    /// A connection that resolves its server as the Oracle client does (TNS alias through the home's
    /// tnsnames.ora, or host/port with a SID or service name when Direct) and then reaches it. No
    /// Oracle server speaks to this stand-in, so Open fails with the ORA- error a client without a
    /// server gets: 12154 for an alias it cannot resolve, 12541 when nothing listens, 12537 otherwise.
    /// </summary>
    public class OracleConnection : DbConnection, ICloneable
    {
        private string connectionString = "";
        private ConnectionState state = ConnectionState.Closed;

        public OracleConnection() { }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public static OracleHomeCollection Homes => new OracleHomeCollection();

        /// <summary>The aliases of the home's tnsnames.ora (the default home when homeName is empty).</summary>
        public static string[] GetServerList(string homeName)
        {
            OracleHomeCollection homes = Homes;
            OracleHome home = string.IsNullOrEmpty(homeName) ? homes.DefaultHome : homes[homeName];
            if (home == null)
                return new string[0];
            return new System.Collections.Generic.List<string>(TnsNames.Load(home.TnsNamesFile).Aliases).ToArray();
        }

        public event OracleInfoMessageEventHandler InfoMessage;

        internal void OnInfoMessage(OracleInfoMessageEventArgs e) => InfoMessage?.Invoke(this, e);

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                DbConnectionStringBuilder b = new DbConnectionStringBuilder { ConnectionString = connectionString };
                UserId = Get(b, "User Id", "User ID", "UID", "User");
                Password = Get(b, "Password", "PWD");
                Server = Get(b, "Server", "Data Source", "Host");
                Sid = Get(b, "SID");
                ServiceName = Get(b, "Service Name", "ServiceName");
                Home = Get(b, "Home");
                Direct = string.Equals(Get(b, "Direct"), "true", StringComparison.OrdinalIgnoreCase);
                int port;
                Port = int.TryParse(Get(b, "Port"), NumberStyles.Integer, CultureInfo.InvariantCulture, out port) ? port : 1521;
                string mode = Get(b, "Connect Mode", "ConnectMode");
                OracleConnectMode cm;
                ConnectMode = mode != null && Enum.TryParse(mode, true, out cm) ? cm : OracleConnectMode.Default;
                string unicode = Get(b, "Unicode");
                if (unicode != null)
                    Unicode = string.Equals(unicode, "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        private static string Get(DbConnectionStringBuilder b, params string[] keys)
        {
            foreach (string key in keys)
            {
                object value;
                if (b.TryGetValue(key, out value) && value != null)
                    return value.ToString();
            }
            return null;
        }

        public string UserId { get; set; }
        public string Password { get; set; }
        public string Server { get; set; }
        public string Sid { get; set; }
        public string ServiceName { get; set; }
        public string Home { get; set; }
        public bool Direct { get; set; }
        public int Port { get; set; } = 1521;
        public bool Unicode { get; set; } = true;
        public bool AutoCommit { get; set; } = true;
        public OracleConnectMode ConnectMode { get; set; }
        public string ProxyUserId { get; set; }
        public string ProxyPassword { get; set; }
        public int ConnectionTimeoutSeconds { get; set; } = 15;

        public override int ConnectionTimeout => ConnectionTimeoutSeconds;

        public override string Database => UserId ?? "";

        public override string DataSource => Server ?? "";

        public override string ServerVersion
        {
            get { throw new InvalidOperationException("Connection must be opened."); }
        }

        /// <summary>
        /// These are fixed values here; Devart reports the real server and client versions.
        /// </summary>
        public int ServerVersionNumber => 0;

        public string ClientVersion => "0.0.0.0";

        public override ConnectionState State => state;

        /// <summary>
        /// Every path ends in an OracleException and state is never set to Open, so
        /// BeginTransaction, Commit and Rollback on this stub always throw. Devart logs on here and
        /// opens a session. In Direct mode the stub does not look at Sid or ServiceName; it only
        /// tries host and Port.
        /// </summary>
        public override void Open()
        {
            string host;
            int port;
            if (Direct)
            {
                host = Server;
                port = Port;
            }
            else
            {
                string descriptor = ResolveDescriptor(Server);
                if (descriptor == null)
                    throw new OracleException(12154, "ORA-12154: TNS:could not resolve the connect identifier specified");
                host = TnsNames.GetParameter(descriptor, "HOST");
                string p = TnsNames.GetParameter(descriptor, "PORT");
                if (!int.TryParse(p, NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
                    port = 1521;
            }
            if (string.IsNullOrEmpty(host))
                throw new OracleException(12154, "ORA-12154: TNS:could not resolve the connect identifier specified");

            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult ar = client.BeginConnect(host, port, null, null);
                    if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Math.Max(1, ConnectionTimeoutSeconds))))
                        throw new OracleException(12170, "ORA-12170: TNS:Connect timeout occurred");
                    // A TCP connection that succeeds still falls through to ORA-12537 below.
                    client.EndConnect(ar);
                }
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.HostNotFound || ex.SocketErrorCode == SocketError.NoData || ex.SocketErrorCode == SocketError.TryAgain)
            {
                throw new OracleException(12545, "ORA-12545: Network Transport: Unable to resolve connect hostname");
            }
            catch (SocketException)
            {
                throw new OracleException(12541, "ORA-12541: TNS:no listener");
            }
            // Something listens there, but this client speaks no Oracle Net.
            throw new OracleException(12537, "ORA-12537: TNS:connection closed");
        }

        /// <summary>A TNS alias from the home's tnsnames.ora, or an EZConnect "host[:port][/service]".</summary>
        private string ResolveDescriptor(string server)
        {
            if (string.IsNullOrEmpty(server))
                return null;
            if (server.TrimStart().StartsWith("(", StringComparison.Ordinal))
                return server;
            OracleHomeCollection homes = Homes;
            OracleHome home = string.IsNullOrEmpty(Home) ? homes.DefaultHome : homes[Home];
            if (home != null)
            {
                string descriptor = TnsNames.Load(home.TnsNamesFile).Find(server);
                if (descriptor != null)
                    return descriptor;
            }
            int slash = server.IndexOf('/');
            if (slash > 0 || server.Contains(":"))
            {
                string hostPort = slash > 0 ? server.Substring(0, slash) : server;
                int colon = hostPort.LastIndexOf(':');
                string h = colon > 0 ? hostPort.Substring(0, colon) : hostPort;
                string p = colon > 0 ? hostPort.Substring(colon + 1) : "1521";
                return "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + h + ")(PORT=" + p + ")))";
            }
            return null;
        }

        public override void Close()
        {
            state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction(isolationLevel);
        }

        public new OracleTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public new OracleTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            if (state != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be opened.");
            return new OracleTransaction(this, isolationLevel);
        }

        public new OracleCommand CreateCommand()
        {
            return new OracleCommand { Connection = this };
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        /// <summary>Checks that the session is still alive.</summary>
        public bool Ping()
        {
            // This stub only reads the local state; Devart makes a round trip to the server.
            return state == ConnectionState.Open;
        }

        public void Commit()
        {
            if (state != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be opened.");
        }

        public void Rollback()
        {
            if (state != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be opened.");
        }

        /// <summary>Logs on with the old password and sets the new one (an expired password is changed this way).</summary>
        public void ChangePassword(string newPassword)
        {
            // This stub ignores newPassword and only calls Open, which throws; Devart logs on and
            // sets the new password.
            Open();
        }

        public object Clone()
        {
            return new OracleConnection(connectionString);
        }
    }

    public class OracleTransaction : DbTransaction
    {
        private readonly OracleConnection connection;
        private readonly IsolationLevel isolationLevel;

        internal OracleTransaction(OracleConnection connection, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            this.isolationLevel = isolationLevel;
        }

        public new OracleConnection Connection => connection;

        protected override DbConnection DbConnection => connection;

        public override IsolationLevel IsolationLevel => isolationLevel;

        /// <summary>
        /// These are empty in this stub; Devart commits, rolls back or sets savepoints on the
        /// server.
        /// </summary>
        public override void Commit() { }

        public override void Rollback() { }

        public void Rollback(string savepointName) { }

        public void Save(string savepointName) { }
    }
}
