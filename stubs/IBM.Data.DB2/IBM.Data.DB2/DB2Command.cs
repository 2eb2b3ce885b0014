// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    public class DB2Command : DbCommand
    {
        private readonly DB2ParameterCollection _parameters = new DB2ParameterCollection();
        public DB2Command() { }
        public DB2Command(string commandText) { CommandText = commandText; }
        public DB2Command(string commandText, DB2Connection connection) { CommandText = commandText; Connection = connection; }
        public DB2Command(string commandText, DB2Connection connection, DB2Transaction transaction) : this(commandText, connection) { Transaction = transaction; }
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public new DB2Connection Connection { get; set; }
        public new DB2Transaction Transaction { get; set; }
        public new DB2ParameterCollection Parameters { get { return _parameters; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (DB2Connection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (DB2Transaction)value; } }
        public override void Cancel() { }
        public override void Prepare() { EnsureOpen(); }
        protected override DbParameter CreateDbParameter() { return new DB2Parameter(); }
        /// <summary>
        /// Once the open check passes, this stub runs nothing. ExecuteNonQuery returns 0, and
        /// ExecuteScalar and ExecuteReader return null. The IBM client instead sends the statement
        /// to the server and returns its row count, value or reader.
        /// </summary>
        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        public new DB2DataReader ExecuteReader() { EnsureOpen(); return null; }
        public new DB2DataReader ExecuteReader(CommandBehavior behavior) { return ExecuteReader(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(); }
        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new DB2Exception("SQL1024N  A database connection does not exist.");
        }
    }
}
