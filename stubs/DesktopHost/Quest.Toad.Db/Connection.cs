// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Trl;
using Quest.Toad.Parser;
using Quest.Toad.Util;
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad.Db
{
    /// <summary>
    /// An open connection of the desktop application. The provider's subclass creates and opens the
    /// ADO.NET/ODBC session (CreateConnection/OpenConnection) and says how its database is browsed (Scheme);
    /// this base keeps that session, runs SQL for the browser and editors, and hands back FastTables.
    /// </summary>
    public abstract partial class Connection : IConnection, IDisposable
    {
        private readonly object _sync = new object();
        private IDbConnection _db;
        private DatabaseVersion _version;
        private object _transaction;

        protected Connection(Provider provider, ConnectMediator mediator) : this(provider, mediator, null) { }

        protected Connection(Provider provider, ConnectMediator mediator, IRowReaderFactory rowReaderFactory)
        {
            Provider = provider;
            ConnectOptions = mediator;
            RowReaderFactory = rowReaderFactory;
            if (mediator != null && mediator.Provider == null) mediator.Provider = provider;
        }

        #region Identity

        public Provider Provider { get; private set; }
        public ConnectMediator ConnectOptions { get; private set; }
        public IRowReaderFactory RowReaderFactory { get; private set; }
        private string _connectString;
        public string ConnectString { get { return _connectString ?? Provider.ConnectString(ConnectOptions); } protected set { _connectString = value; } }
        public virtual string Name { get { return ConnectOptions == null ? GetType().Name : ConnectOptions.DescriptionShort; } }
        public virtual string Type { get { return Provider == null ? null : Provider.Type; } }
        public virtual string DbType { get { return Type; } }
        public string TrlBase { get { return Provider.Trl(ConnectOptions); } }
        public virtual string ServerDescription { get { return Name; } }
        public virtual string Description { get { return ConnectOptions == null ? Name : ConnectOptions.DescriptionLong; } }
        /// <summary>Values the connection keeps about itself (e.g. the ODBC database type).</summary>
        public Dictionary<string, object> ExtendedProperties { get; } = new Dictionary<string, object>();
        /// <summary>Whether the editor parses scripts without splitting them into statements.</summary>
        public virtual bool UseUnChunkParser { get { return false; } }
        protected virtual string GetPublishingPrefix() { return ConnectOptions == null ? string.Empty : (ConnectOptions.Host ?? string.Empty); }
        public virtual string SupportBundleInfo { get { return string.Empty; } }
        public virtual string DefaultSchema { get { return ConnectOptions == null ? null : ConnectOptions.Schema; } }
        public string LastSchema { get; set; }
        public bool AutoConnect { get { return ConnectOptions != null && ConnectOptions.AutoConnect; } }
        public DatabaseVersion Version { get { return _version ?? (_version = DatabaseVersion()); } }
        public virtual ConnectionCapabilities Capabilities { get { return new ConnectionCapabilities(); } }
        /// <summary>True while the session is open.</summary>
        public bool Open { get { return IsOpen; } }
        public bool IsOpen { get { return _db != null && _db.State == ConnectionState.Open; } }

        public override string ToString() { return Name; }

        #endregion

        #region Browser (TRL) support

        /// <summary>The TRL scheme registered for the provider's scheme name (TrlScheme.RegisterSchemeHandler).</summary>
        public virtual TrlScheme Scheme { get { return TrlScheme.SchemeHandler(Provider == null ? null : Provider.Scheme); } }
        public virtual ITrl TypeTrl { get { return Scheme.ImplementTrl(TypeTrlPath, this); } }
        /// <summary>The connection's TRL base with a closing "/" (type nodes are appended to it).</summary>
        public virtual string TypeTrlPath { get { string b = TrlBase ?? string.Empty; return b.EndsWith("/") ? b : b + "/"; } }
        public virtual ITrl SchemaTrl { get { return null; } }
        public virtual IParser Parser { get { return null; } }
        public virtual ITrl GetTableDatabaseListTrl() { return null; }
        public virtual ITrl GetSchemaListForDatabase(string database) { return null; }

        #endregion

        #region Session

        /// <summary>Opens the session: the provider's hooks run before, while and after connecting.</summary>
        public virtual void Connect()
        {
            lock (_sync)
            {
                if (IsOpen) return;
                DoBeforeConnect();
                IDbConnection db = CreateConnection();
                OpenConnection(db);
                _db = db;
            }
            DoAfterConnect();
            if (!string.IsNullOrEmpty(DefaultSchema))
            {
                try { ChangeSchema(_db, DefaultSchema); } catch (Exception) { }
            }
        }

        /// <summary>Closes the session; true when it is closed.</summary>
        public virtual bool Close()
        {
            lock (_sync)
            {
                if (_db == null) return true;
                try { CloseConnection(_db); } finally { _db = null; }
                return true;
            }
        }

        /// <summary>The database session for this kind of use (the one shared session here).</summary>
        public IDbConnection Db() { return Db(ConnectionType.Default); }

        public virtual IDbConnection Db(ConnectionType type)
        {
            if (_db == null) Connect();
            return _db;
        }

        /// <summary>Hands a session back after Db(); the shared session stays open.</summary>
        public virtual void Release(IDbConnection connection) { }

        public virtual object SyncObject(IDbConnection connection) { return connection ?? _sync; }

        /// <summary>Locks every session of the connection (the one shared session here) and hands them back.</summary>
        protected List<IDbConnection> LockAllConnections()
        {
            var list = new List<IDbConnection>();
            if (_db != null) { System.Threading.Monitor.Enter(SyncObject(_db)); list.Add(_db); }
            return list;
        }

        protected void UnlockAllConnections(List<IDbConnection> connections)
        {
            foreach (var c in connections) System.Threading.Monitor.Exit(SyncObject(c));
        }

        /// <summary>Opens the session again when it was closed (lost connection).</summary>
        protected virtual void EnsureOpenConnection(IDbConnection connection, bool autoCommit)
        {
            if (connection != null && connection.State != ConnectionState.Open) OpenConnection(connection);
        }

        /// <summary>Whether an error means the session must be opened again (then it reopens it when asked).</summary>
        protected virtual bool CheckRestartConnectionException(bool restart, Exception exception, IDbConnection connection)
        {
            if (connection == null || connection.State == ConnectionState.Open) return false;
            EnsureOpenConnection(connection, AutoCommit);
            return true;
        }

        /// <summary>The host's marker meaning "leave the current schema alone".</summary>
        protected virtual bool DoNotChangeCurrentSchema(string schema)
        {
            return string.IsNullOrEmpty(schema) || schema == Quest.Toad.Util.Global.DoNotChangeDefaultSchemaString || schema == ConnectMediator.DatabaseDefault;
        }

        protected virtual bool DefaultReadOnly() { return false; }

        public ConnectionState State { get { return _db == null ? ConnectionState.Closed : _db.State; } }

        protected abstract IDbConnection CreateConnection();
        protected virtual void DoBeforeConnect() { }
        protected virtual void DoAfterConnect() { }
        protected virtual void OpenConnection(IDbConnection connection) { connection.Open(); }
        protected virtual void CloseConnection(IDbConnection connection, EnumDbConnectionCloseBehaviour enumDbConnectionCloseBehaviour = EnumDbConnectionCloseBehaviour.CloseNormal)
        {
            connection.Close();
        }
        protected virtual bool CheckConnectionLost(IDbConnection conn, Exception exc) { return false; }
        protected virtual DatabaseVersion DatabaseVersion() { return new DatabaseVersion(0, 0); }
        public virtual string ConnectionIdentifier(IDbConnection dbConnection) { return string.Empty; }
        public virtual void ChangeSchema(IDbConnection conn, string database) { }
        public virtual string CurrentSchema(IDbConnection connection) { return LastSchema; }
        public virtual void Cancel(IDbCommand command) { command.Cancel(); }
        /// <summary>Cancels what runs on the connection (nothing runs in the background here).</summary>
        public virtual void Cancel() { }
        /// <summary>Commits what a session did outside an explicit transaction.</summary>
        public virtual void CommitConnection(IDbConnection connection) { if (_transaction != null) Commit(); }
        /// <summary>Rolls back what a failed read left open on the session (nothing when no transaction is open).</summary>
        public virtual void RollbackConnection(IDbConnection connection) { if (_transaction != null) Rollback(); }

        #endregion

        #region Transactions

        protected virtual object BeginTransaction(IDbConnection connection) { return connection.BeginTransaction(); }
        protected virtual void CommitTransaction(IDbConnection connection, object transaction, bool explicitOrigin) { ((IDbTransaction)transaction).Commit(); }
        protected virtual void RollbackTransaction(IDbConnection connection, object transaction, bool explicitOrigin) { ((IDbTransaction)transaction).Rollback(); }

        public void BeginTransaction() { _transaction = BeginTransaction(Db()); }
        public void Commit() { if (_transaction != null) { CommitTransaction(Db(), _transaction, true); _transaction = null; } }
        public void Rollback() { if (_transaction != null) { RollbackTransaction(Db(), _transaction, true); _transaction = null; } }
        public bool InTransaction { get { return _transaction != null; } }
        /// <summary>Whether work is waiting to be committed.</summary>
        public virtual bool CheckForTransactions() { return _transaction != null; }
        /// <summary>Whether statements are committed as they run (no transaction begun).</summary>
        public virtual bool AutoCommit { get { return _transaction == null; } set { } }
        protected virtual bool AutoCommitEnabled(IDbConnection connection) { return AutoCommit; }

        #endregion

        #region Running SQL

        public virtual string PrepareSqlText(string sql, Quest.QP5.ChunkTypes chunkType) { return sql; }
        public virtual string StatementTerminator { get { return _statementTerminator; } set { _statementTerminator = value; } }
        private string _statementTerminator = ";";
        public virtual bool BatchSupported { get { return false; } }
        public virtual string BatchTerminator { get { return _batchTerminator; } set { _batchTerminator = value; } }
        private string _batchTerminator;
        public virtual string ParameterMarker { get { return "?"; } }
        public virtual string ParameterName(string fieldName) { return fieldName; }
        public virtual string BindingString(string fieldName) { return ParameterMarker; }
        public virtual string UnnamedBinding(int index) { return ParameterMarker; }

        /// <summary>Creates a command on the session with positional parameters.</summary>
        public IDbCommand CreateCommand(IDbConnection connection, string sql, params object[] parameters)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = PrepareSqlText(SqlFunction.Expand(this, sql, parameters, out parameters), Quest.QP5.ChunkTypes.Command);
            if (parameters != null)
            {
                foreach (object value in parameters)
                {
                    IDataParameter p = value as IDataParameter;
                    if (p == null)
                    {
                        p = cmd.CreateParameter();
                        AssignParameterValue(p, value);
                    }
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        public void AssignParameterValue(IDataParameter param, object value)
        {
            if (value == null) { param.Value = DBNull.Value; return; }
            AssignParameterValueExt(param, value);
        }

        protected virtual void AssignParameterValueExt(IDataParameter param, object val)
        {
            param.Value = val ?? DBNull.Value;
            if (val is string) param.DbType = System.Data.DbType.String;
            else if (val is int) param.DbType = System.Data.DbType.Int32;
            else if (val is long) param.DbType = System.Data.DbType.Int64;
            else if (val is decimal) param.DbType = System.Data.DbType.Decimal;
            else if (val is double) param.DbType = System.Data.DbType.Double;
            else if (val is DateTime) param.DbType = System.Data.DbType.DateTime;
            else if (val is bool) param.DbType = System.Data.DbType.Boolean;
        }

        /// <summary>Runs a query on the shared session; the caller disposes the reader.</summary>
        public virtual ProxyDataReader Query(string sql, params object[] parameters)
        {
            return Query(Db(ConnectionType.Trl), sql, parameters);
        }

        public virtual ProxyDataReader Query(IDbConnection db, string sql, params object[] parameters)
        {
            IDbCommand cmd = CreateCommand(db, sql, parameters);
            return new ProxyDataReader(cmd.ExecuteReader(CommandBehavior.Default));
        }

        IDataReader IConnection.Query(string sql, params object[] parameters) { return Query(sql, parameters); }
        IDataReader IConnection.Query(IDbConnection db, string sql, params object[] parameters) { return Query(db, sql, parameters); }

        /// <summary>Runs a query and hands back all its rows.</summary>
        public ToadDataAdapter Adapter(string sql, params object[] parameter) { return Adapter(Db(ConnectionType.Data), sql, parameter); }

        public virtual FastTable QueryTable(string sql, params object[] parameters)
        {
            IDbConnection db = Db(ConnectionType.Trl);
            try
            {
                lock (SyncObject(db))
                {
                    using (IDataReader reader = Query(db, sql, parameters))
                    {
                        var table = new FastTable();
                        table.Load(reader);
                        return table;
                    }
                }
            }
            finally { Release(db); }
        }

        public object QueryScalar(string sql, params object[] parameters)
        {
            FastTable t = QueryTable(sql, parameters);
            return t.Rows.Count > 0 && t.Columns.Count > 0 ? t.Rows[0][0] : null;
        }

        /// <summary>Runs a statement and returns the rows it changed.</summary>
        public virtual int Execute(string sql, params object[] parameters)
        {
            IDbConnection db = Db(ConnectionType.Execute);
            try
            {
                lock (SyncObject(db))
                {
                    using (IDbCommand cmd = CreateCommand(db, sql, parameters))
                        return cmd.ExecuteNonQuery();
                }
            }
            finally { Release(db); }
        }

        public int ExecuteSQL(string sql) { return Execute(sql); }

        #endregion

        #region Adapters, parameters, data types

        protected virtual IDbDataAdapter Adapter() { return null; }

        public virtual ToadDataAdapter Adapter(IDbConnection connection, string sql, params object[] parameter)
        {
            IDbDataAdapter adapter = Adapter();
            if (adapter == null) return null;
            adapter.SelectCommand = CreateCommand(connection, sql, parameter);
            return new ToadDataAdapter(adapter, this);
        }

        public virtual ToadDataAdapter Adapter(IDbConnection connection, ITrlParser parser, string sql)
        {
            return Adapter(connection, sql, parser.Schema, parser.DatabaseObject);
        }

        protected virtual object CommandBuilder(IDbDataAdapter adapter) { return null; }
        public object GetCommandBuilder(IDbDataAdapter adapter) { return CommandBuilder(adapter); }
        public virtual void PrepareCommandBuilder(object commandBuilder) { }
        public virtual IDbCommand GetInsertCommand(IDbDataAdapter adapter, object commandBuilder, DataRow row, string[] fields) { return adapter.InsertCommand; }
        protected virtual IDbCommand GetFullInsertCommand(object commandBuilder) { return null; }
        public virtual IDbCommand GetDeleteCommand(DataTable changes, object commandBuilder) { return null; }
        public virtual IDbCommand GetUpdateCommand(DataTable changes, object commandBuilder) { return null; }
        protected virtual bool AcceptParameter(DataRowVersion version) { return version == DataRowVersion.Current || version == DataRowVersion.Original; }

        public virtual void AssignParameterType(IDataParameter par, string datatype, string other) { }
        public virtual IDataParameter CreateParameter(string datatype, string other) { return null; }
        public virtual IDataParameter CloneParameter(IDataParameter parameter) { return (IDataParameter)((ICloneable)parameter).Clone(); }
        public virtual string[] GetDataTypeNames() { return new string[0]; }
        protected virtual string GetDataTypeNameExt(IDataParameter parameter) { return parameter.DbType.ToString(); }
        public string GetDataTypeName(IDataParameter parameter) { return GetDataTypeNameExt(parameter); }
        public virtual string GetOtherInformation(IDataParameter parameter) { return null; }
        protected virtual MethodBase GetCustomParseSupport(System.Type type) { return null; }
        public virtual string GetSimpleStringDatatype(int size) { return "VARCHAR(" + size + ")"; }
        public virtual string GetDateTimeDatatype() { return "TIMESTAMP"; }
        public virtual string GetTimeDatatype() { return "TIME"; }
        public virtual string GetIntegerDatatype() { return "INTEGER"; }
        public virtual string GetBigIntegerDatatype() { return "BIGINT"; }
        public virtual RepositoryItem GetRepositoryItem(DataRow row, IDataParameter parameter, PersistentRepository repository) { return null; }
        public virtual RepositoryItem GetRepositoryItem(FastColumn type, PersistentRepository repository) { return null; }
        protected virtual FastColumn CreateTableColumn(IDataReader reader, DataRow schemaRow, int columnIndex, FastReadOptions options)
        {
            return new FastColumn(reader.GetName(columnIndex), reader.GetFieldType(columnIndex));
        }
        public virtual DataRow LoadDataRow(DataTable table, FastTable fastTable, object[] originalRow, object[] newRow) { return table.LoadDataRow(newRow, false); }
        public virtual string GetCommandDisplayText(string commandText, bool maskPassword) { return commandText; }
        /// <summary>Whether a parameter row of a routine takes several values.</summary>
        protected virtual bool IsMultiParam(DataRow row) { return false; }
        /// <summary>A value as a decimal number when it is one (in the given format).</summary>
        /// <summary>A value as a decimal number written in the given format, when it is a number.</summary>
        public virtual bool TryDecimalNumber(object value, out string text, System.Globalization.NumberFormatInfo format)
        {
            decimal number;
            bool ok = TryDecimalValue(value, out number, format);
            text = ok ? number.ToString(format) : null;
            return ok;
        }

        protected static bool TryDecimalValue(object value, out decimal number, System.Globalization.NumberFormatInfo format)
        {
            number = 0;
            if (value == null || value == DBNull.Value) return false;
            if (value is decimal) { number = (decimal)value; return true; }
            if (value is IConvertible && !(value is string) && !(value is DateTime) && !(value is bool) && !(value is char))
            {
                try { number = Convert.ToDecimal(value, format); return true; } catch (Exception) { return false; }
            }
            return decimal.TryParse(Convert.ToString(value, format), System.Globalization.NumberStyles.Number, format, out number);
        }
        /// <summary>A value as an SQL literal: numbers and booleans bare, text and dates quoted (quotes doubled).</summary>
        public virtual bool ValueToSQLLiteral(object value, out bool hasQuotes, out string literal, bool unicode = false)
        {
            hasQuotes = false;
            literal = null;
            if (value == null || value == DBNull.Value) { literal = "NULL"; return true; }
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            if (value is bool) { literal = (bool)value ? "1" : "0"; return true; }
            if (value is DateTime) { hasQuotes = true; literal = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", inv); return true; }
            if (value is string || value is char || value is Guid) { hasQuotes = true; literal = Convert.ToString(value, inv).Replace("'", "''"); return true; }
            if (value is IConvertible) { literal = Convert.ToString(value, inv); return true; }
            return false;
        }

        #endregion

        #region Import, export, explain, publishing

        protected virtual bool ImportDataAllowedInternal { get { return false; } }
        public bool ImportDataAllowed { get { return ImportDataAllowedInternal; } }
        protected virtual void ImportDataInternal(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported) { }
        public virtual bool SupportInsertUsingBindings { get { return true; } }
        public virtual bool SupportColumnConstraints { get { return true; } }
        public virtual bool GenerateInsertValues(object row, StringBuilder builder, TrlCollection trlColumns) { return false; }
        public virtual bool TryDateTimeColumnValue(object value, out string dateTimeString, ITrlDatatype columnTrl, string dataType, string formatString, bool useCurrentCulture)
        {
            dateTimeString = null;
            return false;
        }

        public virtual string ExplainPlanColDefs { get { return null; } }
        public virtual string ExplainPlanMetaData { get { return null; } }
        public virtual DataTable ExplainPlanDataSet { get { return null; } }
        public virtual string ExplainPlan { get { return null; } }
        public virtual string GenerateExplainPlan(string aSql, string currentSchema, object[] parameters) { return string.Empty; }
        public virtual void SaveExplainPlan(string fileName) { }
        public virtual void LoadExplainPlan(string plan) { }
        public virtual bool CanExplain() { return false; }

        public virtual void SpecialExecute(SpecialExecuteContext context) { }
        public virtual bool IsODBCDriverInstalled() { return false; }
        public virtual string GetODBCString(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            is64BitDriver = Environment.Is64BitProcess;
            return null;
        }
        public virtual string GetODBCStringForTeamServer(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            is64BitDriver = Environment.Is64BitProcess;
            return null;
        }
        public virtual bool OdbcNeedCopyCurrent { get { return false; } }
        public virtual string OdbcCreateCopy() { return null; }
        public virtual string GetPublishingName(string schema, bool isRALLEREXSupportNoSchema, out bool schemaSpecific)
        {
            schemaSpecific = false;
            return Name;
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool inDispose)
        {
            if (inDispose) Close();
        }

        #endregion
    }
}
