/*
 * Adapts the proxy command builder to the IOraCommandBuilder interface. The constructor takes an
 * adapter wrapper and asks its underlying proxy adapter for a command builder. Each Get*Command
 * call wraps the resulting proxy command in an OraOracleProxyCommand, bound to a connection
 * wrapper taken from that same adapter. The four option properties pass straight through to the
 * proxy builder, which reads and writes them through GetProperty and SetProperty.
 */
using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
    internal sealed class OraOracleProxyCommandBuilder : IOraCommandBuilder
    {
        private readonly OracleProxyCommandBuilder _builder;
        private readonly OraDbAdapter<OracleProxyAdapter> _adapter;

        public OraOracleProxyCommandBuilder(IOraDbAdapter adapter)
        {
            // The cast throws InvalidCastException unless the adapter is an
            // OraDbAdapter<OracleProxyAdapter>, so adapters for other providers cannot be used
            // with this builder.
            _adapter = (OraDbAdapter<OracleProxyAdapter>) adapter;
            // For an OracleProxyAdapter, CreateCommandBuilder returns an
            // OracleProxyCommandBuilder, so this cast succeeds.
            _builder = (OracleProxyCommandBuilder) _adapter.Adapter.CreateCommandBuilder();
        }

        public ConflictOption ConflictOption
        {
            get { return _builder.ConflictOption; }
            set { _builder.ConflictOption = value; }
        }

        public bool Quoted
        {
            get { return _builder.Quoted; }
            set { _builder.Quoted = value; }
        }

        public bool SetAllValues
        {
            get { return _builder.SetAllValues; }
            set { _builder.SetAllValues = value; }
        }

        public string UpdatingFields
        {
            get { return _builder.UpdatingFields; }
            set { _builder.UpdatingFields = value; }
        }

        public IOraDbCommand GetInsertCommand()
        {
            // The connection comes from the adapter's existing InsertCommand, or from its
            // SelectCommand when that is not set.
            return new OraOracleProxyCommand(ConnectionFor(_adapter.InsertCommand), (OracleProxyCommand) _builder.GetInsertCommand());
        }

        public IOraDbCommand GetInsertCommand(string[] fields, bool useColumnsForParameterNames)
        {
            // The two elements, fields first and then the flag, match the length-2 branch of
            // OracleProxyCommandBuilder.ActualGetInsertCommand, which calls the (string[], bool)
            // overload.
            return new OraOracleProxyCommand(ConnectionFor(_adapter.InsertCommand), (OracleProxyCommand) _builder.GetInsertCommand(new object[] { fields, useColumnsForParameterNames }));
        }

        public IOraDbCommand GetUpdateCommand()
        {
            return new OraOracleProxyCommand(ConnectionFor(_adapter.UpdateCommand), (OracleProxyCommand) _builder.GetUpdateCommand());
        }

        public IOraDbCommand GetDeleteCommand()
        {
            return new OraOracleProxyCommand(ConnectionFor(_adapter.DeleteCommand), (OracleProxyCommand) _builder.GetDeleteCommand());
        }

        /// <summary>
        /// The connection of the adapter's matching command, or of its select command when that
        /// command is not set.
        /// </summary>
        private OraConnection<OracleProxyConnection> ConnectionFor(IOraDbCommand command)
        {
            // If both the matching command and the select command are null, this returns null. A
            // connection wrapped in any other type makes the cast throw.
            return (OraConnection<OracleProxyConnection>)(command?.Connection ?? _adapter.SelectCommand?.Connection);
        }
    }
}
