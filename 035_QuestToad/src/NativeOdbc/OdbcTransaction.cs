/*
 * Wraps an ODBC connection as an ADO.NET DbTransaction. Commit and Rollback end the transaction on
 * the connection's native handle and turn a reported driver failure into a DatabaseException. The
 * isolation level is only stored and returned here; it is not sent to the driver.
 */
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;

namespace Quest.Toad.NativeOdbc
{
	/// <summary>
	/// Summary description for OdbcTransaction.
	/// </summary>
	public class OdbcTransaction : DbTransaction
	{
		/// <summary>
		/// Its ConnectionHandle is what SQLEndTran acts on, and it is also returned through
		/// DbConnection.
		/// </summary>
		private readonly NativeOdbcConnection dbConnection;
		private readonly IsolationLevel isolationLevel;

		public OdbcTransaction(NativeOdbcConnection connection, IsolationLevel il)
		{
			dbConnection = connection;
			isolationLevel = il;
		}

		public override void Commit()
		{
			// SQLEndTran is given the connection handle, which under ODBC ends the transaction for
			// all statements on that connection. The return code is checked by
			// PrintDiagnosticInformation, and a NativeOdbcException from that check is written to
			// debug output. It is then replaced by a localized DatabaseException that carries no
			// connection and no inner exception.
			OdbcAPI.RETURNCODE retCode = OdbcAPI.SQLEndTran(OdbcAPI.HTYPE.SQL_HANDLE_DBC, dbConnection.ConnectionHandle, OdbcAPI.TRANSACTIONOPTION.SQL_COMMIT);
			try
			{
				OdbcDiagnostic.PrintDiagnosticInformation(dbConnection.ConnectionHandle, retCode);
			}
			catch (NativeOdbcException odbcEx)
			{
				Debug.WriteLine("Commit failed - " + odbcEx.Message);
				throw new DatabaseException(Global.GetString("Commit failed, please make sure transaction support is enabled."), (IConnection)null);
			}
		}

		public override void Rollback()
		{
			// Same flow as Commit, but with SQL_ROLLBACK.
			OdbcAPI.RETURNCODE retCode = OdbcAPI.SQLEndTran(OdbcAPI.HTYPE.SQL_HANDLE_DBC, dbConnection.ConnectionHandle, OdbcAPI.TRANSACTIONOPTION.SQL_ROLLBACK);
			try
			{
				OdbcDiagnostic.PrintDiagnosticInformation(dbConnection.ConnectionHandle, retCode);
			}
			catch (NativeOdbcException odbcEx)
			{
				Debug.WriteLine("Rollback failed - " + odbcEx.Message);
				throw new DatabaseException(Global.GetString("Rollback failed, please make sure transaction support is enabled."), (IConnection)null);
			}
		}

		// Summary:
		//     Specifies the System.Data.IDbConnection object to associate with the transaction.
		//
		// Returns:
		//     The NativeOdbcConnection object to associate with the transaction.
		protected override DbConnection DbConnection
		{
			get { return dbConnection; }
		}
		//
		// Summary:
		//     Specifies the System.Data.IsolationLevel for this transaction.
		//
		// Returns:
		//     The System.Data.IsolationLevel for this transaction.
		public override IsolationLevel IsolationLevel
		{
			get { return isolationLevel; }
		}
	}
}
