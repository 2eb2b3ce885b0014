/*
 * Holds one non-null provider connection and forwards the standard connection members to it.
 * Command creation and the Oracle-specific members are left to subclasses. Transactions come back
 * wrapped together with this wrapper, and equality and hashing follow the wrapped connection
 * rather than the wrapper instance.
 */
using System;
using System.Data;

namespace Quest.Toad.Oracle.Proxy
{
	internal abstract class OraConnection<TConn> : OraConnection
		where TConn : class, IDbConnection
	{
		public abstract override IDbCommand CreateCommand();

		/// <summary>
		/// Unwraps to the provider connection; a null wrapper throws here because Conn is read from
		/// it.
		/// </summary>
		public static implicit operator TConn(OraConnection<TConn> conn) => conn.Conn;

		protected OraConnection(TConn conn)
		{
			if (conn == null)
			{
				throw new ArgumentNullException(nameof(conn));
			}

			Conn = conn;
		}
		
		internal TConn Conn { get; }

		public override void Dispose()
		{
			Conn.Dispose();
		}

		public override IDbTransaction BeginTransaction()
		{
			return new OraTransaction(this, Conn.BeginTransaction());
		}

		public override IDbTransaction BeginTransaction(IsolationLevel il)
		{
			return new OraTransaction(this, Conn.BeginTransaction(il));
		}

		public override void Close()
		{
			Conn.Close();
		}

		public override void ChangeDatabase(string databaseName)
		{
			Conn.ChangeDatabase(databaseName);
		}

		public override void Open()
		{
			Conn.Open();
		}

		public override string ConnectionString
		{
			get => Conn.ConnectionString;
			set => Conn.ConnectionString = value;
		}

		public override int ConnectionTimeout => Conn.ConnectionTimeout;
		public override string Database => Conn.Database;
		public override ConnectionState State => Conn.State;

		public override string ToString()
		{
			return Conn.ToString();
		}

		public override bool Equals(object obj)
		{
			// Two wrappers around the same provider connection compare equal, and GetHashCode
			// reads the same connection, so hashing agrees with equality.
			return obj is OraConnection<TConn> oraConn && Conn.Equals(oraConn.Conn);
		}

		public override int GetHashCode()
		{
			return Conn.GetHashCode();
		}
	}
}
