// Stand-in for the SAP SQL Anywhere / IQ ADO.NET client (iAnywhere.Data.SQLAnywhere, not served): the client objects work as ADO.NET
// objects; opening a connection fails as the real client fails when no SQL Anywhere server answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace iAnywhere.Data.SQLAnywhere
{
    public enum SADbType
    {
        BigInt, Binary, Bit, Char, Date, DateTime, Decimal, Double, Image, Integer, Money, NChar, NVarChar, Numeric,
        Real, SmallDateTime, SmallInt, SmallMoney, Text, Time, TimeStamp, TinyInt, UniqueIdentifier, UnsignedBigInt,
        UnsignedInt, UnsignedSmallInt, VarBinary, VarChar, Xml
    }

    public enum SAMessageType { Action, Info, Status, Warning, Error }

    public enum SABulkCopyOptions { Default = 0, KeepIdentity = 1, TableLock = 2, UseInternalTransaction = 4 }

    public sealed class SAConnection : DbConnection
    {
        private string connectionString = string.Empty;
        private ConnectionState state = ConnectionState.Closed;
        private string database = string.Empty;

        public SAConnection() { }
        public SAConnection(string connectionString) { ConnectionString = connectionString; }

        public event SAInfoMessageEventHandler InfoMessage;

        public override string ConnectionString { get { return connectionString; } set { connectionString = value ?? string.Empty; } }
        public override string Database { get { return database; } }
        public override string DataSource { get { return Server; } }
        private string Server
        {
            get
            {
                var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
                object v;
                return b.TryGetValue("ENG", out v) ? Convert.ToString(v) : string.Empty;
            }
        }

        /// <summary>Changes a user's password on the server named by the connect string (needs the server).</summary>
        public static void ChangePassword(string connectionString, string newPassword)
        {
            new SAConnection(connectionString).Open();
        }
        public override string ServerVersion { get { return string.Empty; } }
        public override int ConnectionTimeout { get { return 15; } }
        public override ConnectionState State { get { return state; } }
        public int NamedParameters { get; set; }

        public override void Open()
        {
            // No SQL Anywhere server can be reached: the client reports the network failure it reports for a host that does not answer.
            throw new SAException("Database server not found: no SQL Anywhere server \"" + Server + "\" answers.", -100);
        }

        public override void Close() { state = ConnectionState.Closed; }
        public override void ChangeDatabase(string databaseName) { database = databaseName; }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new InvalidOperationException("The connection is not open."); }
        protected override DbCommand CreateDbCommand() { return new SACommand(string.Empty, this); }
        public new SACommand CreateCommand() { return new SACommand(string.Empty, this); }

        internal void OnInfoMessage(SAInfoMessageEventArgs e) { InfoMessage?.Invoke(this, e); }
    }

    public sealed class SACommand : DbCommand
    {
        private readonly SAParameterCollection parameters = new SAParameterCollection();
        public SACommand() { CommandText = string.Empty; }
        public SACommand(string commandText) { CommandText = commandText; }
        public SACommand(string commandText, SAConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new SAConnection Connection { get; set; }
        public new SAParameterCollection Parameters { get { return parameters; } }
        public new SATransaction Transaction { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (SAConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (SATransaction)value; } }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SAParameter(); }
        public new SAParameter CreateParameter() { return new SAParameter(); }

        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
        }

        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { EnsureOpen(); return null; }
        public new SADataReader ExecuteReader() { EnsureOpen(); return null; }
        public new SADataReader ExecuteReader(CommandBehavior behavior) { EnsureOpen(); return null; }
    }

    public sealed class SATransaction : DbTransaction
    {
        private readonly SAConnection connection;
        private readonly IsolationLevel level;
        internal SATransaction(SAConnection connection, IsolationLevel level) { this.connection = connection; this.level = level; }
        public override IsolationLevel IsolationLevel { get { return level; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override void Commit() { }
        public override void Rollback() { }
    }

    public sealed class SAParameter : DbParameter
    {
        public SAParameter() { }
        public SAParameter(string name, object value) { ParameterName = name; Value = value; }
        public SAParameter(string name, SADbType type) { ParameterName = name; SADbType = type; }
        public SAParameter(string name, SADbType type, int size) { ParameterName = name; SADbType = type; Size = size; }
        public SAParameter(string name, SADbType type, int size, string sourceColumn) { ParameterName = name; SADbType = type; Size = size; SourceColumn = sourceColumn; }
        public SAParameter(string name, SADbType type, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            ParameterName = name; SADbType = type; Size = size; Direction = direction; IsNullable = isNullable; Precision = precision; Scale = scale;
            SourceColumn = sourceColumn; SourceVersion = sourceVersion; Value = value;
        }

        public SADbType SADbType { get; set; }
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

    public sealed class SAParameterCollection : DbParameterCollection
    {
        private readonly List<SAParameter> items = new List<SAParameter>();
        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public new SAParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
        public new SAParameter this[string name] { get { return items[IndexOf(name)]; } set { items[IndexOf(name)] = value; } }
        public SAParameter Add(SAParameter p) { items.Add(p); return p; }
        public SAParameter Add(string name, object value) { return Add(new SAParameter(name, value)); }
        public SAParameter Add(string name, SADbType type) { return Add(new SAParameter(name, type)); }
        public SAParameter Add(string name, SADbType type, int size) { return Add(new SAParameter(name, type, size)); }
        public SAParameter AddWithValue(string name, object value) { return Add(new SAParameter(name, value)); }
        public override int Add(object value) { items.Add((SAParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((SAParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((SAParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (SAParameter)value); }
        public override void Remove(object value) { items.Remove((SAParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (SAParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (SAParameter)value; }
    }

    /// <summary>A reader over a DataTable (the stand-in never reads from a server).</summary>
    public sealed class SADataReader : DbDataReader
    {
        private readonly DataTableReader reader;
        public SADataReader(DataTable table) { reader = table.CreateDataReader(); }
        public DateTimeOffset GetDateTimeOffset(int i) { object v = reader.GetValue(i); return v is DateTimeOffset ? (DateTimeOffset)v : new DateTimeOffset(Convert.ToDateTime(v)); }
        public TimeSpan GetTimeSpan(int i) { object v = reader.GetValue(i); return v is TimeSpan ? (TimeSpan)v : TimeSpan.Parse(Convert.ToString(v)); }
        public ushort GetUInt16(int i) { return Convert.ToUInt16(reader.GetValue(i)); }
        public uint GetUInt32(int i) { return Convert.ToUInt32(reader.GetValue(i)); }
        public ulong GetUInt64(int i) { return Convert.ToUInt64(reader.GetValue(i)); }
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
        public SADecimal GetSADecimal(int i) { return new SADecimal(reader.GetDecimal(i)); }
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

    public sealed class SADataAdapter : DbDataAdapter
    {
        public SADataAdapter() { }
        public SADataAdapter(SACommand selectCommand) { SelectCommand = selectCommand; }
        public SADataAdapter(string sql, SAConnection connection) { SelectCommand = new SACommand(sql, connection); }
        public new SACommand SelectCommand { get { return (SACommand)base.SelectCommand; } set { base.SelectCommand = value; } }
        public new SACommand InsertCommand { get { return (SACommand)base.InsertCommand; } set { base.InsertCommand = value; } }
        public new SACommand UpdateCommand { get { return (SACommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
        public new SACommand DeleteCommand { get { return (SACommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
    }

    public sealed class SACommandBuilder : DbCommandBuilder
    {
        public SACommandBuilder() { }
        public SACommandBuilder(SADataAdapter adapter) { DataAdapter = adapter; }
        /// <summary>Reads a procedure's parameters from the server (the command's connection must be open).</summary>
        public static void DeriveParameters(SACommand command)
        {
            if (command.Connection == null || command.Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("DeriveParameters requires an open connection.");
        }
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
        public new SACommand GetInsertCommand() { return (SACommand)base.GetInsertCommand(); }
        public new SACommand GetUpdateCommand() { return (SACommand)base.GetUpdateCommand(); }
        public new SACommand GetDeleteCommand() { return (SACommand)base.GetDeleteCommand(); }
    }

    public sealed class SAError
    {
        public SAError(string message, int messageNumber) { Message = message; MessageNumber = messageNumber; }
        public string Message { get; private set; }
        public int MessageNumber { get; private set; }
        public int NativeError { get { return MessageNumber; } }
        public int Severity { get; set; }
        public int State { get; set; }
        public int LineNum { get; set; }
        public string ProcName { get; set; }
        public string ServerName { get; set; }
        public string Source { get; set; }
        public string SqlState { get; set; }
        public bool IsError { get { return Severity > 10; } }
        public bool IsInformation { get { return Severity <= 10; } }
        public bool IsWarning { get { return false; } }
        public override string ToString() { return Message; }
    }

    public sealed class SAErrorCollection : IEnumerable
    {
        private readonly List<SAError> items = new List<SAError>();
        internal void Add(SAError e) { items.Add(e); }
        public int Count { get { return items.Count; } }
        public SAError this[int index] { get { return items[index]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    [Serializable]
    public sealed class SAException : DbException
    {
        private readonly SAErrorCollection errors = new SAErrorCollection();
        public SAException(string message, int number) : base(message) { errors.Add(new SAError(message, number) { Severity = 16 }); }
        public SAErrorCollection Errors { get { return errors; } }
        public int NativeError { get { return errors.Count > 0 ? errors[0].NativeError : 0; } }
    }

    public sealed class SAInfoMessageEventArgs : EventArgs
    {
        private readonly SAErrorCollection errors = new SAErrorCollection();
        public SAInfoMessageEventArgs(string message) { Message = message; errors.Add(new SAError(message, 0)); }
        public SAInfoMessageEventArgs(SAMessageType type, string message) { MessageType = type; Message = message; }
        public SAMessageType MessageType { get; private set; }
        public SAErrorCollection Errors { get { return errors; } }
        public string Message { get; private set; }
    }

    public delegate void SAInfoMessageEventHandler(object sender, SAInfoMessageEventArgs e);

    /// <summary>Bulk copy into a table of an open connection.</summary>
    public sealed class SABulkCopy : IDisposable
    {
        private readonly SAConnection connection;
        public SABulkCopy(SAConnection connection) { this.connection = connection; }
        public SABulkCopy(SAConnection connection, SABulkCopyOptions options, SATransaction transaction) { this.connection = connection; }
        public SABulkCopyColumnMappingCollection ColumnMappings { get; } = new SABulkCopyColumnMappingCollection();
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

    public sealed class SABulkCopyColumnMappingCollection : List<KeyValuePair<int, int>>
    {
        public void Add(int sourceColumn, int destinationColumn) { Add(new KeyValuePair<int, int>(sourceColumn, destinationColumn)); }
    }

    /// <summary>An exact numeric of ASE (SQL Anywhere NUMERIC, up to 38 digits; decimal holds what the parts read).</summary>
    public struct SADecimal : IComparable
    {
        private readonly decimal value;
        private readonly bool notNull;
        public static readonly SADecimal Zero = new SADecimal(0m);
        public static readonly SADecimal Null = new SADecimal();

        public SADecimal(decimal value) { this.value = value; notNull = true; }
        public SADecimal(int precision, int scale) { value = 0m; notNull = true; Precision = precision; Scale = scale; }
        public int Precision { get; private set; }
        public int Scale { get; private set; }
        public bool IsNull { get { return !notNull; } }
        public decimal ToDecimal() { return value; }
        public double ToDouble() { return (double)value; }
        public static SADecimal Parse(string s) { return new SADecimal(decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture)); }
        public static bool TryParse(string s, out SADecimal result)
        {
            decimal d;
            bool ok = decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            result = ok ? new SADecimal(d) : Null;
            return ok;
        }
        public int CompareTo(object obj) { return obj is SADecimal ? value.CompareTo(((SADecimal)obj).value) : 1; }
        public override string ToString() { return IsNull ? string.Empty : value.ToString(CultureInfo.InvariantCulture); }
    }
}
