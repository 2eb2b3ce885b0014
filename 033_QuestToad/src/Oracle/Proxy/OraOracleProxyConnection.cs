/*
 * Wraps an OracleProxyConnection as an OraConnection. Every property and operation is passed
 * straight to the wrapped proxy connection (Conn), and the wrapper reports itself as a proxy.
 */
using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
    internal sealed class OraOracleProxyConnection : OraConnection<OracleProxyConnection>
    {
        public OraOracleProxyConnection(OracleProxyConnection conn) : base(conn)
        {
        }

        public override string Name
        {
            // Name is a plain auto-property on OracleProxyConnection. The other settings here go
            // through GetProperty and SetProperty instead.
            get { return Conn.Name; }
            set { Conn.Name = value; }
        }

        public override string Server => Conn.Server;

        public override string ClientVersion => Conn.ClientVersion;

        public override string ServerVersion => Conn.ServerVersion;

        public override OracleConnectMode ConnectMode => Conn.ConnectMode;

        public override bool Direct => Conn.Direct;

        public override bool Unicode
        {
            get { return Conn.Unicode; }
            set { Conn.Unicode = value; }
        }

        public override bool AutoCommit
        {
            get { return Conn.AutoCommit; }
            set { Conn.AutoCommit = value; }
        }

        /// <summary>
        /// This is paired with ToOracleConnection returning null. This wrapper holds no in-process
        /// OracleConnection, only the proxy one returned by ToOracleProxyConnection.
        /// </summary>
        public override bool IsProxy => true;

        public override IDbCommand CreateCommand()
        {
            // Pairs the new proxy command with this wrapper, in the same way
            // OraOracleProxyCommandBuilder pairs builder commands with the adapter's connection
            // wrapper.
            return new OraOracleProxyCommand(this, Conn.CreateCommand());
        }

        public override OracleConnection ToOracleConnection()
        {
            return null;
        }

        public override OracleProxyConnection ToOracleProxyConnection()
        {
            return Conn;
        }

        public override void ChangePassword(string newPassword)
        {
            Conn.ChangePassword(newPassword);
        }

        public override void Commit()
        {
            Conn.Commit();
        }

        public override void Rollback()
        {
            Conn.Rollback();
        }

        public override bool Ping()
        {
            return Conn.Ping();
        }
    }
}
