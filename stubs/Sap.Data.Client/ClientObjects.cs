// Shared by the stand-ins for the SAP HANA, ASE and SQL Anywhere / IQ ADO.NET clients (not served): the ADO.NET objects
// the three have in common. Each client names its own types (HanaCommand, AseCommand, SACommand, ...), deriving from these;
// opening a connection fails as the real client fails when no server answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Sap.Data.Client
{
    /// <summary>A connection whose server is named by one key of the connect string.</summary>
    public abstract class ClientConnection<TCommand> : DbConnection where TCommand : DbCommand, new()
    {
        private readonly string serverKey;
        private string connectionString = string.Empty;
        private ConnectionState state = ConnectionState.Closed;
        private string database = string.Empty;

        protected ClientConnection(string serverKey, string connectionString)
        {
            this.serverKey = serverKey;
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value ?? string.Empty; } }
        public override string Database { get { return database; } }
        public override string DataSource
        {
            get
            {
                var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
                object v;
                return b.TryGetValue(serverKey, out v) ? Convert.ToString(v) : string.Empty;
            }
        }
        /// <summary>
        /// This is always empty here, whereas the real clients report the version of the server
        /// they are connected to.
        /// </summary>
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return state; } }
        public int NamedParameters { get; set; }

        public override void Close() { state = ConnectionState.Closed; }
        /// <summary>
        /// Only the name is recorded here, with no state check and no server call, whereas the real
        /// clients switch the database of the session on the server.
        /// </summary>
        public override void ChangeDatabase(string databaseName) { database = databaseName; }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new InvalidOperationException("The connection is not open."); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
        public new TCommand CreateCommand() { return new TCommand { CommandText = string.Empty, Connection = this }; }
    }

    public abstract class ClientCommand<TConnection, TParameter, TTransaction, TReader> : DbCommand
        where TConnection : DbConnection
        where TParameter : DbParameter, new()
        where TTransaction : DbTransaction
        where TReader : DbDataReader
    {
        private readonly ClientParameterCollection<TParameter> parameters = new ClientParameterCollection<TParameter>();

        protected ClientCommand(string commandText, TConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new TConnection Connection { get; set; }
        public new ClientParameterCollection<TParameter> Parameters { get { return parameters; } }
        public new TTransaction Transaction { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (TConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (TTransaction)value; } }

        /// <summary>
        /// Cancel and Prepare do nothing in this stub, whereas the real clients send the cancel or
        /// the prepare to the server.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new TParameter(); }
        public new TParameter CreateParameter() { return new TParameter(); }

        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
        }

        /// <summary>
        /// After the open check these return 0, null or no reader without running the statement,
        /// whereas the real clients return the rows affected, the first value or a reader over the
        /// results.
        /// </summary>
        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { EnsureOpen(); return null; }
        public new TReader ExecuteReader() { EnsureOpen(); return null; }
        public new TReader ExecuteReader(CommandBehavior behavior) { EnsureOpen(); return null; }
    }

    public abstract class ClientTransaction : DbTransaction
    {
        private readonly DbConnection connection;
        private readonly IsolationLevel level;
        protected ClientTransaction(DbConnection connection, IsolationLevel level) { this.connection = connection; this.level = level; }
        public override IsolationLevel IsolationLevel { get { return level; } }
        protected override DbConnection DbConnection { get { return connection; } }
        /// <summary>
        /// Commit and Rollback do nothing in this stub, whereas the real clients end the
        /// transaction on the server.
        /// </summary>
        public override void Commit() { }
        public override void Rollback() { }
    }

    public abstract class ClientParameter : DbParameter
    {
        protected ClientParameter() { }
        protected ClientParameter(string name, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            ParameterName = name; Size = size; Direction = direction; IsNullable = isNullable; Precision = precision; Scale = scale;
            SourceColumn = sourceColumn; SourceVersion = sourceVersion; Value = value;
        }

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public new byte Precision { get; set; }
        public new byte Scale { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public sealed class ClientParameterCollection<TParameter> : DbParameterCollection where TParameter : DbParameter, new()
    {
        private readonly List<TParameter> items = new List<TParameter>();
        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public new TParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
        public new TParameter this[string name] { get { return items[IndexOf(name)]; } set { items[IndexOf(name)] = value; } }
        public TParameter Add(TParameter p) { items.Add(p); return p; }
        public TParameter AddWithValue(string name, object value) { var p = new TParameter(); p.ParameterName = name; p.Value = value; return Add(p); }
        public override int Add(object value) { items.Add((TParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((TParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((TParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (TParameter)value); }
        public override void Remove(object value) { items.Remove((TParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (TParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (TParameter)value; }
    }

    /// <summary>A reader over a DataTable (the stand-ins never read from a server).</summary>
    public abstract class ClientDataReader : DbDataReader
    {
        private readonly DataTableReader reader;
        protected ClientDataReader(DataTable table) { reader = table.CreateDataReader(); }
        public override object this[int ordinal] { get { return reader[ordinal]; } }
        public override object this[string name] { get { return reader[name]; } }
        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return reader.FieldCount; } }
        public override bool HasRows { get { return reader.HasRows; } }
        public override bool IsClosed { get { return reader.IsClosed; } }
        public override int RecordsAffected { get { return -1; } }
        public override bool GetBoolean(int i) { return reader.GetBoolean(i); }
        public override byte GetByte(int i) { return reader.GetByte(i); }
        public override long GetBytes(int i, long o, byte[] b, int bo, int l) { return reader.GetBytes(i, o, b, bo, l); }
        public override char GetChar(int i) { return reader.GetChar(i); }
        public override long GetChars(int i, long o, char[] b, int bo, int l) { return reader.GetChars(i, o, b, bo, l); }
        public override string GetDataTypeName(int i) { return reader.GetDataTypeName(i); }
        public override DateTime GetDateTime(int i) { return reader.GetDateTime(i); }
        public override decimal GetDecimal(int i) { return reader.GetDecimal(i); }
        public override double GetDouble(int i) { return reader.GetDouble(i); }
        public override IEnumerator GetEnumerator() { return ((IEnumerable)reader).GetEnumerator(); }
        public override Type GetFieldType(int i) { return reader.GetFieldType(i); }
        public override float GetFloat(int i) { return reader.GetFloat(i); }
        public override Guid GetGuid(int i) { return reader.GetGuid(i); }
        public override short GetInt16(int i) { return reader.GetInt16(i); }
        public override int GetInt32(int i) { return reader.GetInt32(i); }
        public override long GetInt64(int i) { return reader.GetInt64(i); }
        public override string GetName(int i) { return reader.GetName(i); }
        public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public override string GetString(int i) { return reader.GetString(i); }
        public override object GetValue(int i) { return reader.GetValue(i); }
        public override int GetValues(object[] values) { return reader.GetValues(values); }
        public override bool IsDBNull(int i) { return reader.IsDBNull(i); }
        public override bool NextResult() { return reader.NextResult(); }
        public override bool Read() { return reader.Read(); }
        public override DataTable GetSchemaTable() { return reader.GetSchemaTable(); }
    }

    public abstract class ClientDataAdapter<TCommand> : DbDataAdapter where TCommand : DbCommand
    {
        public new TCommand SelectCommand { get { return (TCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
        public new TCommand InsertCommand { get { return (TCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
        public new TCommand UpdateCommand { get { return (TCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
        public new TCommand DeleteCommand { get { return (TCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
    }

    public abstract class ClientCommandBuilder<TCommand> : DbCommandBuilder where TCommand : DbCommand
    {
        /// <summary>Reads a procedure's parameters from the server (the command's connection must be open).</summary>
        public static void DeriveParameters(TCommand command)
        {
            // The stub only checks the connection and adds no parameters, whereas the real clients
            // fill the command's Parameters from the procedure's definition on the server.
            if (command.Connection == null || command.Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("DeriveParameters requires an open connection.");
        }
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        /// <summary>
        /// This is left empty, so an adapter's Update does not pick up the generated commands,
        /// whereas the real builders hook the adapter's row-updating event here for that.
        /// </summary>
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
        public new TCommand GetInsertCommand() { return (TCommand)base.GetInsertCommand(); }
        public new TCommand GetUpdateCommand() { return (TCommand)base.GetUpdateCommand(); }
        public new TCommand GetDeleteCommand() { return (TCommand)base.GetDeleteCommand(); }
    }

    /// <summary>A message of the server or the client: an error above severity 10, else information.</summary>
    public abstract class ClientError
    {
        protected ClientError(string message, int messageNumber) { Message = message; MessageNumber = messageNumber; }
        public string Message { get; private set; }
        public int MessageNumber { get; private set; }
        public int Severity { get; set; }
        public int State { get; set; }
        public int LineNum { get; set; }
        public string ProcName { get; set; }
        public string ServerName { get; set; }
        public string SqlState { get; set; }
        public bool IsError { get { return Severity > 10; } }
        public bool IsInformation { get { return Severity <= 10; } }
        public bool IsWarning { get { return false; } }
        public override string ToString() { return Message; }
    }

    public sealed class ClientErrorCollection<TError> : IEnumerable where TError : ClientError
    {
        private readonly List<TError> items = new List<TError>();
        internal void Add(TError e) { items.Add(e); }
        public int Count { get { return items.Count; } }
        public TError this[int index] { get { return items[index]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A failed call: its message as the collection's one error (severity 16).</summary>
    [Serializable]
    public abstract class ClientException<TError> : DbException where TError : ClientError
    {
        private readonly ClientErrorCollection<TError> errors = new ClientErrorCollection<TError>();
        protected ClientException(TError error) : base(error.Message) { error.Severity = 16; errors.Add(error); }
        public ClientErrorCollection<TError> Errors { get { return errors; } }
    }

    public abstract class ClientInfoMessageEventArgs<TError> : EventArgs where TError : ClientError
    {
        private readonly ClientErrorCollection<TError> errors = new ClientErrorCollection<TError>();
        protected ClientInfoMessageEventArgs(TError error) { Message = error.Message; errors.Add(error); }
        public ClientErrorCollection<TError> Errors { get { return errors; } }
        public string Message { get; protected set; }
    }

    /// <summary>Bulk copy into a table of an open connection.</summary>
    public abstract class ClientBulkCopy : IDisposable
    {
        private readonly DbConnection connection;
        protected ClientBulkCopy(DbConnection connection) { this.connection = connection; }
        public string DestinationTableName { get; set; }
        public int BatchSize { get; set; }
        public int BulkCopyTimeout { get; set; }
        public void WriteToServer(DataTable table)
        {
            // Both overloads check the connection and copy no rows, whereas the real clients send
            // the rows to DestinationTableName on the server.
            if (connection.State != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
        }
        public void WriteToServer(IDataReader reader)
        {
            if (connection.State != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
        }
        public void Close() { }
        public void Dispose() { }
    }
}
