using System.Data;
using Devart.Common;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	/// <summary>
	/// Builds commands from a direct adapter; the builder reads the raw adapter's SelectCommand to
	/// make its statements.
	/// </summary>
	internal sealed class OraOracleCommandBuilder : IOraCommandBuilder
	{
		private readonly OracleCommandBuilder _builder;
		private readonly OraDbAdapter<OracleDataAdapter> _adapter;

		public OraOracleCommandBuilder(IOraDbAdapter adapter)
		{
			// Throws InvalidCastException for a proxy adapter.
			_adapter = (OraDbAdapter<OracleDataAdapter>)adapter;
			_builder = new OracleCommandBuilder(_adapter.Adapter);
		}

		public ConflictOption ConflictOption
		{
			get => _builder.ConflictOption;
			set => _builder.ConflictOption = value;
		}

		public bool Quoted
		{
			get => _builder.Quoted;
			set => _builder.Quoted = value;
		}

		public bool SetAllValues
		{
			get => _builder.SetAllValues;
			set => _builder.SetAllValues = value;
		}

		public string UpdatingFields
		{
			get => _builder.UpdatingFields;
			set => _builder.UpdatingFields = value;
		}

		public IOraDbCommand GetInsertCommand()
		{
			// The new command takes its connection from the adapter's matching command, or from
			// the adapter's select command if that command is not set.
			return new OraOracleCommand(ConnectionFor(_adapter.InsertCommand), 
				_builder.GetInsertCommand());
		}

		public IOraDbCommand GetInsertCommand(string[] fields, bool useColumnsForParameterNames)
		{
			return new OraOracleCommand(ConnectionFor(_adapter.InsertCommand), 
				_builder.GetInsertCommand(fields, useColumnsForParameterNames));
		}

		public IOraDbCommand GetUpdateCommand()
		{
			return new OraOracleCommand(ConnectionFor(_adapter.UpdateCommand), 
				_builder.GetUpdateCommand());
		}

		public IOraDbCommand GetDeleteCommand()
		{
			return new OraOracleCommand(ConnectionFor(_adapter.DeleteCommand), 
				_builder.GetDeleteCommand());
		}

		/// <summary>
		/// The connection of the adapter's matching command, or of its select command when that
		/// command is not set.
		/// </summary>
		private OraConnection<OracleConnection> ConnectionFor(IOraDbCommand command)
		{
			return (OraConnection<OracleConnection>)(command?.Connection ?? _adapter.SelectCommand?.Connection);
		}
	}
}
