/*
 * Adapts a provider command to the IOraDbCommand interface. Execution, preparation, cancellation
 * and the plain command properties go straight to the raw command held in Command. Parameters,
 * ParameterCheck, FetchSize and ExecuteArray are left to the provider-specific subclasses. The
 * wrapper connection is kept beside the raw command, so Connection hands back the wrapper and
 * CreateParameter can ask it which parameter wrapper to build. IOraRawDbCommand exposes the raw
 * command to code, such as the adapter wrapper, that must pass it on to the provider.
 */
using System.Data;

namespace Quest.Toad.Oracle.Proxy
{
	internal abstract class OraCommand<TConn, TDbCommand> : IOraDbCommand,
		IOraRawDbCommand
		where TConn : class, IDbConnection
		where TDbCommand : class, IDbCommand
	{
		private OraConnection<TConn> _oraConnection;

		public void Dispose()
		{
			Command.Dispose();
		}

		public abstract IOraDataParameterCollection Parameters { get; }
		public abstract bool ParameterCheck { get; set; }
		public abstract int FetchSize { get; set; }
		public abstract int ExecuteArray(int iters);

		// ReSharper disable once InconsistentNaming
		private protected TDbCommand Command { get; private set; }

		protected OraCommand(OraConnection<TConn> oraConnection, TDbCommand command)
		{
			_oraConnection = oraConnection;
			Command = command;
		}

		public void Prepare()
		{
			Command.Prepare();
		}

		public void Cancel()
		{
			Command.Cancel();
		}

		public IDbDataParameter CreateParameter()
		{
			// Needs a wrapper connection: its IsProxy flag decides whether the raw parameter is
			// wrapped as proxy or plain, and with no wrapper connection set, reading IsProxy
			// throws.
			return OraFactory.CreateParameter(_oraConnection.IsProxy, Command.CreateParameter());
		}

		public int ExecuteNonQuery()
		{
			return Command.ExecuteNonQuery();
		}

		public IDataReader ExecuteReader()
		{
			return Command.ExecuteReader();
		}

		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			return Command.ExecuteReader(behavior);
		}

		public object ExecuteScalar()
		{
			return Command.ExecuteScalar();
		}

		public IDbConnection Connection
		{
			// With no wrapper connection set, this returns the raw command's own connection, which
			// is not an OraConnection.
			get => _oraConnection ?? Command.Connection;
			set
			{
				// Any connection other than an OraConnection<TConn> fails this cast, and null
				// clears both the wrapper and the raw command's connection.
				_oraConnection = (OraConnection<TConn>)value;
				((IDbCommand)Command).Connection = _oraConnection?.Conn;
			}
		}

		public IDbTransaction Transaction
		{
			get => Command.Transaction;
			set => Command.Transaction = value;
		}

		public string CommandText
		{
			get => Command.CommandText;
			set => Command.CommandText = value;
		}

		public int CommandTimeout
		{
			get => Command.CommandTimeout;
			set => Command.CommandTimeout = value;
		}

		public CommandType CommandType
		{
			get => Command.CommandType;
			set => Command.CommandType = value;
		}

		IDataParameterCollection IDbCommand.Parameters => Parameters;

		public UpdateRowSource UpdatedRowSource
		{
			get => Command.UpdatedRowSource;
			set => Command.UpdatedRowSource = value;
		}

		// ReSharper disable once InconsistentNaming
		IDbCommand IOraRawDbCommand.Command => Command;
	}
}
