// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;

namespace Devart.Data.Oracle
{
    /// <summary>A command; running it needs an open connection, which this stand-in never has.</summary>
    public class OracleCommand : DbCommand, ICloneable
    {
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();

        public OracleCommand() { }

        public OracleCommand(string commandText) { CommandText = commandText; }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public bool PassParametersByName { get; set; }
        public bool ParameterCheck { get; set; }
        public int FetchSize { get; set; }
        public int ArrayBindCount { get; set; }
        public bool DescribeStoredProcedure { get; set; }

        public new OracleConnection Connection { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OracleConnection)value; }
        }

        public new OracleTransaction Transaction { get; set; }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (OracleTransaction)value; }
        }

        public new OracleParameterCollection Parameters => parameters;

        protected override DbParameterCollection DbParameterCollection => parameters;

        public new OracleParameter CreateParameter() => new OracleParameter();

        protected override DbParameter CreateDbParameter() => CreateParameter();

        public override void Cancel() { }

        public override void Prepare() => EnsureOpen();

        /// <summary>
        /// Checks the connection and returns 0 without running anything; Devart sends the statement
        /// to the server and returns the number of affected rows.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            EnsureOpen();
            return 0;
        }

        public override object ExecuteScalar()
        {
            EnsureOpen();
            return null;
        }

        public new OracleDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);

        /// <summary>
        /// Returns null after the check; Devart returns a reader over the server's result. Because
        /// the stub connection never opens, the check throws first.
        /// </summary>
        public new OracleDataReader ExecuteReader(CommandBehavior behavior)
        {
            EnsureOpen();
            return null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        public int ExecuteArray(int iters)
        {
            EnsureOpen();
            return 0;
        }

        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be opened.");
        }

        public object Clone()
        {
            OracleCommand copy = new OracleCommand(CommandText, Connection) { CommandType = CommandType, CommandTimeout = CommandTimeout };
            foreach (OracleParameter p in parameters)
                copy.Parameters.Add(p.Clone());
            return copy;
        }
    }
}
