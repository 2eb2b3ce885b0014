/*
 * Wraps a plain OracleConnection. Oracle-specific members forward to the raw connection, commands
 * come back as OraOracleCommand wrappers, and info messages raised by the raw connection are
 * raised again from this wrapper.
 */
using System;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	internal sealed class OraOracleConnection : OraConnection<OracleConnection>
	{
		public event EventHandler<OracleInfoMessageEventArgs> InfoMessage;

		private void OnInfoMessage(OracleInfoMessageEventArgs e)
		{
			InfoMessage?.Invoke(this, e);
		}

		public OraOracleConnection(OracleConnection conn) : base(conn)
		{
			// Subscribers to InfoMessage receive this wrapper as the sender rather than the raw
			// connection.
			conn.InfoMessage += (s, e) => OnInfoMessage(e);
		}

		/// <summary>
		/// Name lives only on the wrapper and is never passed to the raw connection.
		/// </summary>
		public override string Name { get; set; }
		public override string Server => Conn.Server;
		public override string ClientVersion => Conn.ClientVersion;
		public override string ServerVersion => Conn.ServerVersion;
		public override OracleConnectMode ConnectMode => Conn.ConnectMode;
		public override bool Direct => Conn.Direct;

		public override bool Unicode
		{
			get => Conn.Unicode;
			set => Conn.Unicode = value;
		}

		public override bool AutoCommit
		{
			get => Conn.AutoCommit;
			set => Conn.AutoCommit = value;
		}

		public override bool IsProxy => false;
		public override System.Data.IDbCommand CreateCommand()
		{
			return new OraOracleCommand(this, Conn.CreateCommand());
		}

		// ReSharper disable once InconsistentNaming
		public override OracleConnection ToOracleConnection()
		{
			return Conn;
		}

		// ReSharper disable once InconsistentNaming
		public override OracleProxyConnection ToOracleProxyConnection()
		{
			// A plain connection has no proxy form, so this returns null.
			return null;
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
