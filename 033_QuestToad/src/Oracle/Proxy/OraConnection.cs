/*
 * Defines the connection contract shared by the plain and proxy Oracle wrappers, so callers work
 * with one type whichever provider connection sits underneath. Every instance member is abstract;
 * the two static members read straight from OracleConnection, whatever kind of connection a
 * subclass wraps.
 */
using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	public abstract class OraConnection : IOraConnection
	{
		public abstract void Dispose();
		public abstract IDbTransaction BeginTransaction();
		public abstract IDbTransaction BeginTransaction(IsolationLevel il);
		public abstract void Close();
		public abstract void ChangeDatabase(string databaseName);
		public abstract IDbCommand CreateCommand();
		public abstract void Open();

		public abstract string ConnectionString { get; set; }
		public abstract int ConnectionTimeout { get; }
		public abstract string Database { get; }
		public abstract ConnectionState State { get; }
		public abstract string Name { get; set; }
		public abstract string Server { get; }
		public abstract string ClientVersion { get; }
		public abstract string ServerVersion { get; }
		public abstract OracleConnectMode ConnectMode { get; }
		public abstract bool Direct { get; }
		public abstract bool Unicode { get; set; }
		public abstract bool AutoCommit { get; set; }
		/// <summary>
		/// Factory code reads this flag to pair matching wrapper types, for example when
		/// OraCommand.CreateParameter picks a parameter wrapper.
		/// </summary>
		public abstract bool IsProxy { get; }

		public abstract OracleConnection ToOracleConnection();
		/// <summary>
		/// The plain-connection subclass returns null here, so a non-null result depends on which
		/// kind of connection is wrapped.
		/// </summary>
		public abstract OracleProxyConnection ToOracleProxyConnection();

		public abstract void ChangePassword(string newPassword);
		public abstract void Commit();
		public abstract void Rollback();
		public abstract bool Ping();

		public static OracleHomeCollection Homes => OracleConnection.Homes;

		// ReSharper disable once InconsistentNaming
		public static string[] GetServerList(string homeName) => OracleConnection.GetServerList(homeName);
	}
}
