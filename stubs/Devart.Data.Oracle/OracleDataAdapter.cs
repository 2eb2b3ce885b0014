// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.Oracle
{
    /// <summary>
    /// DbDataAdapter.Fill runs SelectCommand and first opens a closed connection. Here that Open
    /// always throws an ORA- error, where Devart fills from the server.
    /// </summary>
    public class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }

        public OracleDataAdapter(OracleCommand selectCommand) { SelectCommand = selectCommand; }

        public OracleDataAdapter(string selectCommandText, OracleConnection connection)
        {
            SelectCommand = new OracleCommand(selectCommandText, connection);
        }

        public new OracleCommand SelectCommand { get => (OracleCommand)base.SelectCommand; set => base.SelectCommand = value; }
        public new OracleCommand InsertCommand { get => (OracleCommand)base.InsertCommand; set => base.InsertCommand = value; }
        public new OracleCommand UpdateCommand { get => (OracleCommand)base.UpdateCommand; set => base.UpdateCommand = value; }
        public new OracleCommand DeleteCommand { get => (OracleCommand)base.DeleteCommand; set => base.DeleteCommand = value; }
    }

    /// <summary>Builds INSERT/UPDATE/DELETE for a single-table select, with :p parameters.</summary>
    public class OracleCommandBuilder : Devart.Common.DbCommandBuilder
    {
        public OracleCommandBuilder() { QuotePrefix = "\""; QuoteSuffix = "\""; }

        public OracleCommandBuilder(OracleDataAdapter adapter) : this() { DataAdapter = adapter; }

        public new OracleDataAdapter DataAdapter { get => (OracleDataAdapter)base.DataAdapter; set => base.DataAdapter = value; }

        /// <summary>
        /// The fields argument is ignored in this overload and in GetInsertCommand; Devart limits
        /// the statement to those columns.
        /// </summary>
        public OracleCommand GetUpdateCommand(string[] fields, bool useColumnsForParameterNames) => (OracleCommand)base.GetUpdateCommand(useColumnsForParameterNames);
        public OracleCommand GetInsertCommand(string[] fields, bool useColumnsForParameterNames) => (OracleCommand)base.GetInsertCommand(useColumnsForParameterNames);
        public new OracleCommand GetUpdateCommand() => (OracleCommand)base.GetUpdateCommand();
        public new OracleCommand GetUpdateCommand(bool useColumnsForParameterNames) => (OracleCommand)base.GetUpdateCommand(useColumnsForParameterNames);
        public new OracleCommand GetInsertCommand() => (OracleCommand)base.GetInsertCommand();
        public new OracleCommand GetInsertCommand(bool useColumnsForParameterNames) => (OracleCommand)base.GetInsertCommand(useColumnsForParameterNames);
        public new OracleCommand GetDeleteCommand() => (OracleCommand)base.GetDeleteCommand();
        public new OracleCommand GetDeleteCommand(bool useColumnsForParameterNames) => (OracleCommand)base.GetDeleteCommand(useColumnsForParameterNames);

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) => ":p" + parameterOrdinal;
        protected override string GetParameterName(string parameterName) => ":" + parameterName;
        protected override string GetParameterPlaceholder(int parameterOrdinal) => ":p" + parameterOrdinal;

        /// <summary>
        /// No RowUpdating handler is attached here, so the adapter's Update does not pick up
        /// generated commands from this builder automatically, unlike Devart.
        /// </summary>
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
    }
}
