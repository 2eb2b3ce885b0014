// Stand-in for the SAP HANA ADO.NET client (Sap.Data.Hana, not served): the client objects work as ADO.NET
// objects; opening a connection fails as the real client fails when no HANA server answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Sap.Data.Hana
{
    public enum HanaDbType
    {
        AlphaNum, BigInt, Blob, Boolean, Clob, Date, Decimal, Double, Integer, NClob, NVarChar, Real, SecondDate,
        ShortText, SmallDecimal, SmallInt, Text, Time, TimeStamp, TinyInt, VarBinary, VarChar
    }

    public enum HanaBulkCopyOptions { Default = 0, KeepIdentity = 1, TableLock = 2, UseInternalTransaction = 4 }

    public sealed class HanaConnection : DbConnection
    {
        private string connectionString = string.Empty;
        private ConnectionState state = ConnectionState.Closed;
        private string database = string.Empty;

        public HanaConnection() { }
        public HanaConnection(string connectionString) { ConnectionString = connectionString; }

        public event HanaInfoMessageEventHandler InfoMessage;

        public override string ConnectionString { get { return connectionString; } set { connectionString = value ?? string.Empty; } }
        public override string Database { get { return database; } }
        public override string DataSource { get { return Server; } }
        private string Server
        {
            get
            {
                var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
                object v;
                return b.TryGetValue("Server", out v) ? Convert.ToString(v) : string.Empty;
            }
        }

        /// <summary>Changes a user's password on the server named by the connect string (needs the server).</summary>
        public static void ChangePassword(string connectionString, string newPassword)
        {
            new HanaConnection(connectionString).Open();
        }
        public override string ServerVersion { get { return string.Empty; } }
        public override int ConnectionTimeout { get { return 15; } }
        public override ConnectionState State { get { return state; } }
        public int NamedParameters { get; set; }

        public override void Open()
        {
            // No HANA server can be reached: the client reports the network failure it reports for a host that does not answer.
            throw new HanaException("Connection failed (RTE:[89006] System call 'connect' failed): no HANA server answers at " + Server + ".", -10709);
        }

        public override void Close() { state = ConnectionState.Closed; }
        public override void ChangeDatabase(string databaseName) { database = databaseName; }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new InvalidOperationException("The connection is not open."); }
        protected override DbCommand CreateDbCommand() { return new HanaCommand(string.Empty, this); }
        public new HanaCommand CreateCommand() { return new HanaCommand(string.Empty, this); }

        internal void OnInfoMessage(HanaInfoMessageEventArgs e) { InfoMessage?.Invoke(this, e); }
    }

    public sealed class HanaCommand : DbCommand
    {
        private readonly HanaParameterCollection parameters = new HanaParameterCollection();
        public HanaCommand() { CommandText = string.Empty; }
        public HanaCommand(string commandText) { CommandText = commandText; }
        public HanaCommand(string commandText, HanaConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new HanaConnection Connection { get; set; }
        public new HanaParameterCollection Parameters { get { return parameters; } }
        public new HanaTransaction Transaction { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (HanaConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (HanaTransaction)value; } }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new HanaParameter(); }
        public new HanaParameter CreateParameter() { return new HanaParameter(); }

        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
        }

        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { EnsureOpen(); return null; }
        public new HanaDataReader ExecuteReader() { EnsureOpen(); return null; }
        public new HanaDataReader ExecuteReader(CommandBehavior behavior) { EnsureOpen(); return null; }
    }

    public sealed class HanaTransaction : DbTransaction
    {
        private readonly HanaConnection connection;
        private readonly IsolationLevel level;
        internal HanaTransaction(HanaConnection connection, IsolationLevel level) { this.connection = connection; this.level = level; }
        public override IsolationLevel IsolationLevel { get { return level; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override void Commit() { }
        public override void Rollback() { }
    }

    public sealed class HanaParameter : DbParameter
    {
        public HanaParameter() { }
        public HanaParameter(string name, object value) { ParameterName = name; Value = value; }
        public HanaParameter(string name, HanaDbType type) { ParameterName = name; HanaDbType = type; }
        public HanaParameter(string name, HanaDbType type, int size) { ParameterName = name; HanaDbType = type; Size = size; }
        public HanaParameter(string name, HanaDbType type, int size, string sourceColumn) { ParameterName = name; HanaDbType = type; Size = size; SourceColumn = sourceColumn; }
        public HanaParameter(string name, HanaDbType type, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            ParameterName = name; HanaDbType = type; Size = size; Direction = direction; IsNullable = isNullable; Precision = precision; Scale = scale;
            SourceColumn = sourceColumn; SourceVersion = sourceVersion; Value = value;
        }

        public HanaDbType HanaDbType { get; set; }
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

    public sealed class HanaParameterCollection : DbParameterCollection
    {
        private readonly List<HanaParameter> items = new List<HanaParameter>();
        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public new HanaParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
        public new HanaParameter this[string name] { get { return items[IndexOf(name)]; } set { items[IndexOf(name)] = value; } }
        public HanaParameter Add(HanaParameter p) { items.Add(p); return p; }
        public HanaParameter Add(string name, object value) { return Add(new HanaParameter(name, value)); }
        public HanaParameter Add(string name, HanaDbType type) { return Add(new HanaParameter(name, type)); }
        public HanaParameter Add(string name, HanaDbType type, int size) { return Add(new HanaParameter(name, type, size)); }
        public HanaParameter AddWithValue(string name, object value) { return Add(new HanaParameter(name, value)); }
        public override int Add(object value) { items.Add((HanaParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((HanaParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((HanaParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (HanaParameter)value); }
        public override void Remove(object value) { items.Remove((HanaParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (HanaParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (HanaParameter)value; }
    }

    /// <summary>A reader over a DataTable (the stand-in never reads from a server).</summary>
    public sealed class HanaDataReader : DbDataReader
    {
        private readonly DataTableReader reader;
        public HanaDataReader(DataTable table) { reader = table.CreateDataReader(); }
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
        public HanaDecimal GetHanaDecimal(int i) { return new HanaDecimal(reader.GetDecimal(i)); }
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

    public sealed class HanaDataAdapter : DbDataAdapter
    {
        public HanaDataAdapter() { }
        public HanaDataAdapter(HanaCommand selectCommand) { SelectCommand = selectCommand; }
        public HanaDataAdapter(string sql, HanaConnection connection) { SelectCommand = new HanaCommand(sql, connection); }
        public new HanaCommand SelectCommand { get { return (HanaCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
        public new HanaCommand InsertCommand { get { return (HanaCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
        public new HanaCommand UpdateCommand { get { return (HanaCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
        public new HanaCommand DeleteCommand { get { return (HanaCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
    }

    public sealed class HanaCommandBuilder : DbCommandBuilder
    {
        public HanaCommandBuilder() { }
        public HanaCommandBuilder(HanaDataAdapter adapter) { DataAdapter = adapter; }
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
        public new HanaCommand GetInsertCommand() { return (HanaCommand)base.GetInsertCommand(); }
        public new HanaCommand GetUpdateCommand() { return (HanaCommand)base.GetUpdateCommand(); }
        public new HanaCommand GetDeleteCommand() { return (HanaCommand)base.GetDeleteCommand(); }
    }

    public sealed class HanaError
    {
        public HanaError(string message, int messageNumber) { Message = message; MessageNumber = messageNumber; }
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

    public sealed class HanaErrorCollection : IEnumerable
    {
        private readonly List<HanaError> items = new List<HanaError>();
        internal void Add(HanaError e) { items.Add(e); }
        public int Count { get { return items.Count; } }
        public HanaError this[int index] { get { return items[index]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    [Serializable]
    public sealed class HanaException : DbException
    {
        private readonly HanaErrorCollection errors = new HanaErrorCollection();
        public HanaException(string message, int number) : base(message) { errors.Add(new HanaError(message, number) { Severity = 16 }); }
        public HanaErrorCollection Errors { get { return errors; } }
        public int NativeError { get { return errors.Count > 0 ? errors[0].NativeError : 0; } }
    }

    public sealed class HanaInfoMessageEventArgs : EventArgs
    {
        private readonly HanaErrorCollection errors = new HanaErrorCollection();
        public HanaInfoMessageEventArgs(string message) { Message = message; errors.Add(new HanaError(message, 0)); }
        public HanaErrorCollection Errors { get { return errors; } }
        public string Message { get; private set; }
    }

    public delegate void HanaInfoMessageEventHandler(object sender, HanaInfoMessageEventArgs e);

    /// <summary>Bulk copy into a table of an open connection.</summary>
    public sealed class HanaBulkCopy : IDisposable
    {
        private readonly HanaConnection connection;
        public HanaBulkCopy(HanaConnection connection) { this.connection = connection; }
        public HanaBulkCopy(HanaConnection connection, HanaBulkCopyOptions options, HanaTransaction transaction) { this.connection = connection; }
        public HanaBulkCopyColumnMappingCollection ColumnMappings { get; } = new HanaBulkCopyColumnMappingCollection();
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

    public sealed class HanaBulkCopyColumnMappingCollection : List<KeyValuePair<int, int>>
    {
        public void Add(int sourceColumn, int destinationColumn) { Add(new KeyValuePair<int, int>(sourceColumn, destinationColumn)); }
    }

    /// <summary>An exact numeric of ASE (HANA DECIMAL, up to 38 digits; decimal holds what the parts read).</summary>
    public struct HanaDecimal : IComparable
    {
        private readonly decimal value;
        private readonly bool notNull;
        public static readonly HanaDecimal Zero = new HanaDecimal(0m);
        public static readonly HanaDecimal Null = new HanaDecimal();

        public HanaDecimal(decimal value) { this.value = value; notNull = true; }
        public HanaDecimal(int precision, int scale) { value = 0m; notNull = true; Precision = precision; Scale = scale; }
        public int Precision { get; private set; }
        public int Scale { get; private set; }
        public bool IsNull { get { return !notNull; } }
        public decimal ToDecimal() { return value; }
        public double ToDouble() { return (double)value; }
        public static HanaDecimal Parse(string s) { return new HanaDecimal(decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture)); }
        public static bool TryParse(string s, out HanaDecimal result)
        {
            decimal d;
            bool ok = decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            result = ok ? new HanaDecimal(d) : Null;
            return ok;
        }
        public int CompareTo(object obj) { return obj is HanaDecimal ? value.CompareTo(((HanaDecimal)obj).value) : 1; }
        public override string ToString() { return IsNull ? string.Empty : value.ToString(CultureInfo.InvariantCulture); }
    }
}
