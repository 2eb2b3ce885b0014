// Stand-in for the SAP ASE ADO.NET client (Sybase.Data.AseClient, not served): the client objects work as ADO.NET
// objects; opening a connection fails as the real client fails when no ASE server answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Sybase.Data.AseClient
{
    public enum AseDbType
    {
        BigInt, Binary, Bit, Char, Date, DateTime, Decimal, Double, Image, Integer, Money, NChar, NVarChar, Numeric,
        Real, SmallDateTime, SmallInt, SmallMoney, Text, Time, TimeStamp, TinyInt, UnsignedBigInt, UnsignedInt,
        UnsignedSmallInt, VarBinary, VarChar, UniChar, UniVarChar, Unitext, BigDateTime
    }

    public sealed class AseConnection : DbConnection
    {
        private string connectionString = string.Empty;
        private ConnectionState state = ConnectionState.Closed;
        private string database = string.Empty;

        public AseConnection() { }
        public AseConnection(string connectionString) { ConnectionString = connectionString; }

        public event AseInfoMessageEventHandler InfoMessage;
        /// <summary>Raised around each client call when tracing is on (method entered / left).</summary>
        public event TraceEnterEventHandler TraceEnter;
        public event TraceExitEventHandler TraceExit;

        /// <summary>Changes a login's password on the server named by the connect string (needs the server).</summary>
        public static void ChangePassword(string connectionString, string newPassword)
        {
            new AseConnection(connectionString).Open();
        }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value ?? string.Empty; } }
        public override string Database { get { return database; } }
        public override string DataSource
        {
            get
            {
                var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
                object v;
                return b.TryGetValue("Data Source", out v) ? Convert.ToString(v) : string.Empty;
            }
        }
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return state; } }
        public int NamedParameters { get; set; }

        public override void Open()
        {
            // No ASE server can be reached: the client reports the network failure it reports for a host that does not answer.
            throw new AseException("Client unable to establish a connection: no ASE server answers at " + DataSource + ".", 30012);
        }

        public override void Close() { state = ConnectionState.Closed; }
        public override void ChangeDatabase(string databaseName) { database = databaseName; }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new InvalidOperationException("The connection is not open."); }
        protected override DbCommand CreateDbCommand() { return new AseCommand(string.Empty, this); }
        public new AseCommand CreateCommand() { return new AseCommand(string.Empty, this); }

        internal void OnInfoMessage(AseInfoMessageEventArgs e) { InfoMessage?.Invoke(this, e); }
    }

    public sealed class AseCommand : DbCommand
    {
        private readonly AseParameterCollection parameters = new AseParameterCollection();
        public AseCommand() { CommandText = string.Empty; }
        public AseCommand(string commandText) { CommandText = commandText; }
        public AseCommand(string commandText, AseConnection connection) { CommandText = commandText; Connection = connection; }
        /// <summary>Whether parameters are bound by name (true) or by position.</summary>
        public bool NamedParameters { get; set; } = true;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new AseConnection Connection { get; set; }
        public new AseParameterCollection Parameters { get { return parameters; } }
        public new AseTransaction Transaction { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (AseConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (AseTransaction)value; } }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new AseParameter(); }
        public new AseParameter CreateParameter() { return new AseParameter(); }

        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
        }

        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { EnsureOpen(); return null; }
        public new AseDataReader ExecuteReader() { EnsureOpen(); return null; }
        public new AseDataReader ExecuteReader(CommandBehavior behavior) { EnsureOpen(); return null; }
    }

    public sealed class AseTransaction : DbTransaction
    {
        private readonly AseConnection connection;
        private readonly IsolationLevel level;
        internal AseTransaction(AseConnection connection, IsolationLevel level) { this.connection = connection; this.level = level; }
        public override IsolationLevel IsolationLevel { get { return level; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override void Commit() { }
        public override void Rollback() { }
    }

    public sealed class AseParameter : DbParameter
    {
        public AseParameter() { }
        public AseParameter(string name, object value) { ParameterName = name; Value = value; }
        public AseParameter(string name, AseDbType type) { ParameterName = name; AseDbType = type; }
        public AseParameter(string name, AseDbType type, int size) { ParameterName = name; AseDbType = type; Size = size; }
        public AseParameter(string name, AseDbType type, int size, string sourceColumn) { ParameterName = name; AseDbType = type; Size = size; SourceColumn = sourceColumn; }
        public AseParameter(string name, AseDbType type, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            ParameterName = name; AseDbType = type; Size = size; Direction = direction; IsNullable = isNullable; Precision = precision; Scale = scale;
            SourceColumn = sourceColumn; SourceVersion = sourceVersion; Value = value;
        }

        public AseDbType AseDbType { get; set; }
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

    public sealed class AseParameterCollection : DbParameterCollection
    {
        private readonly List<AseParameter> items = new List<AseParameter>();
        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public new AseParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
        public new AseParameter this[string name] { get { return items[IndexOf(name)]; } set { items[IndexOf(name)] = value; } }
        public AseParameter Add(AseParameter p) { items.Add(p); return p; }
        public AseParameter Add(string name, object value) { return Add(new AseParameter(name, value)); }
        public AseParameter Add(string name, AseDbType type) { return Add(new AseParameter(name, type)); }
        public AseParameter Add(string name, AseDbType type, int size) { return Add(new AseParameter(name, type, size)); }
        public AseParameter AddWithValue(string name, object value) { return Add(new AseParameter(name, value)); }
        public override int Add(object value) { items.Add((AseParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((AseParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((AseParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (AseParameter)value); }
        public override void Remove(object value) { items.Remove((AseParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (AseParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (AseParameter)value; }
    }

    /// <summary>A reader over a DataTable (the stand-in never reads from a server).</summary>
    public sealed class AseDataReader : DbDataReader
    {
        private readonly DataTableReader reader;
        public AseDataReader(DataTable table) { reader = table.CreateDataReader(); }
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
        public AseDecimal GetAseDecimal(int i) { return new AseDecimal(reader.GetDecimal(i)); }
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

    public sealed class AseDataAdapter : DbDataAdapter
    {
        public AseDataAdapter() { }
        public AseDataAdapter(AseCommand selectCommand) { SelectCommand = selectCommand; }
        public AseDataAdapter(string sql, AseConnection connection) { SelectCommand = new AseCommand(sql, connection); }
        public new AseCommand SelectCommand { get { return (AseCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
        public new AseCommand InsertCommand { get { return (AseCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
        public new AseCommand UpdateCommand { get { return (AseCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
        public new AseCommand DeleteCommand { get { return (AseCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
    }

    public sealed class AseCommandBuilder : DbCommandBuilder
    {
        public AseCommandBuilder() { }
        public AseCommandBuilder(AseDataAdapter adapter) { DataAdapter = adapter; }
        /// <summary>Reads a stored procedure's parameters from the server (the command's connection must be open).</summary>
        public static void DeriveParameters(AseCommand command)
        {
            if (command.Connection == null || command.Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("DeriveParameters requires an open connection.");
        }
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
        public new AseCommand GetInsertCommand() { return (AseCommand)base.GetInsertCommand(); }
        public new AseCommand GetUpdateCommand() { return (AseCommand)base.GetUpdateCommand(); }
        public new AseCommand GetDeleteCommand() { return (AseCommand)base.GetDeleteCommand(); }
    }

    public sealed class AseError
    {
        public AseError(string message, int messageNumber) { Message = message; MessageNumber = messageNumber; }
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
        /// <summary>Whether the message came from the server (not from the client library).</summary>
        public bool IsFromServer { get; set; } = true;
        public override string ToString() { return Message; }
    }

    public sealed class AseErrorCollection : IEnumerable
    {
        private readonly List<AseError> items = new List<AseError>();
        internal void Add(AseError e) { items.Add(e); }
        public int Count { get { return items.Count; } }
        public AseError this[int index] { get { return items[index]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    [Serializable]
    public sealed class AseException : DbException
    {
        private readonly AseErrorCollection errors = new AseErrorCollection();
        public AseException(string message, int number) : base(message) { errors.Add(new AseError(message, number) { Severity = 16 }); }
        public AseErrorCollection Errors { get { return errors; } }
    }

    public sealed class AseInfoMessageEventArgs : EventArgs
    {
        private readonly AseErrorCollection errors = new AseErrorCollection();
        public AseInfoMessageEventArgs(string message) { Message = message; errors.Add(new AseError(message, 0)); }
        public AseErrorCollection Errors { get { return errors; } }
        public string Message { get; private set; }
    }

    public delegate void AseInfoMessageEventHandler(object sender, AseInfoMessageEventArgs e);

    /// <summary>Bulk copy into a table of an open connection.</summary>
    public sealed class AseBulkCopy : IDisposable
    {
        private readonly AseConnection connection;
        public AseBulkCopy(AseConnection connection) { this.connection = connection; }
        public string DestinationTableName { get; set; }
        public int BatchSize { get; set; }
        public int BulkCopyTimeout { get; set; }
        public void WriteToServer(DataTable table)
        {
            if (connection.State != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
        }
        public void WriteToServer(IDataReader reader)
        {
            if (connection.State != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
        }
        public void Close() { }
        public void Dispose() { }
    }

    /// <summary>An exact numeric of ASE (up to 38 digits; decimal holds what the parts read).</summary>
    public struct AseDecimal : IComparable
    {
        private readonly decimal value;
        private readonly bool notNull;
        public static readonly AseDecimal Zero = new AseDecimal(0m);
        public static readonly AseDecimal Null = new AseDecimal();

        public AseDecimal(decimal value) { this.value = value; notNull = true; }
        public AseDecimal(int precision, int scale) { value = 0m; notNull = true; Precision = precision; Scale = scale; }
        /// <summary>A value kept as its precision, scale and the 16 bytes of the decimal.</summary>
        public AseDecimal(int precision, int scale, byte[] bytes) : this(precision, scale)
        {
            if (bytes != null && bytes.Length == 16)
                value = new decimal(new[] { BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4), BitConverter.ToInt32(bytes, 8), BitConverter.ToInt32(bytes, 12) });
        }
        public int Precision { get; private set; }
        public int Scale { get; private set; }
        public bool IsNull { get { return !notNull; } }
        public decimal ToDecimal() { return value; }
        public double ToDouble() { return (double)value; }
        public static AseDecimal Parse(string s) { return new AseDecimal(decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture)); }
        public static bool TryParse(string s, out AseDecimal result)
        {
            decimal d;
            bool ok = decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            result = ok ? new AseDecimal(d) : Null;
            return ok;
        }
        public int CompareTo(object obj) { return obj is AseDecimal ? value.CompareTo(((AseDecimal)obj).value) : 1; }
        public override string ToString() { return IsNull ? string.Empty : value.ToString(CultureInfo.InvariantCulture); }
    }

    public delegate void TraceEnterEventHandler(AseConnection connection, object source, string method, object[] parameters);
    public delegate void TraceExitEventHandler(AseConnection connection, object source, string method, object returnValue);
}
