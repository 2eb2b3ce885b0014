// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
using System;
using System.Data;
using MySql.Data.MySqlClient;
using Quest.FastData.RowRead;
using Quest.Toad.Db;
using Quest.Toad.Parser;
using Quest.Toad.Trl;

namespace Quest.Toad.MySQL
{
    /// <summary>A MySQL session: opens a MySql.Data connection with the provider's connect string.</summary>
    public partial class MySQLConnection : Connection
    {
        protected bool _executionReadOnly;

        public MySQLConnection(MySQLProvider provider, MySqlConnectMediator mediator) : this(provider, mediator, null) { }

        public MySQLConnection(MySQLProvider provider, MySqlConnectMediator mediator, IRowReaderFactory rowReaderFactory)
            : base(provider, mediator, rowReaderFactory) { }

        public new MySQLProvider Provider { get { return (MySQLProvider)base.Provider; } }

        protected override IDbConnection CreateConnection()
        {
            return new MySqlConnection(((MySQLProvider)base.Provider).ConnectString(ConnectOptions));
        }

        /// <summary>
        /// Runs a query on the shared session, which holds one open reader: the session's lock is held until the reader is
        /// closed, so another thread's query waits for it instead of being refused.
        /// </summary>
        public override ProxyDataReader Query(string sql, params object[] parameters)
        {
            IDbConnection db = Db(ConnectionType.Trl);
            object sync = SyncObject(db);
            System.Threading.Monitor.Enter(sync);
            try { return new ProxyDataReader(Query(db, sql, parameters).DataReader, () => System.Threading.Monitor.Exit(sync)); }
            catch { System.Threading.Monitor.Exit(sync); throw; }
        }

        /// <summary>A session opened only to test the settings (closed by the caller).</summary>
        protected virtual IDbConnection OpenInitialTestConnection()
        {
            IDbConnection conn = CreateConnection();
            conn.Open();
            return conn;
        }

        public override void ChangeSchema(IDbConnection conn, string database)
        {
            if (string.IsNullOrEmpty(database) || database == Quest.Toad.ConnectionManager.ConnectMediator.DatabaseDefault) return;
            var my = conn as MySqlConnection;
            if (my != null) my.ChangeDatabase(database);
            LastSchema = database;
        }

        public override string CurrentSchema(IDbConnection connection)
        {
            var my = connection as MySqlConnection;
            if (my != null && my.State == ConnectionState.Open && !string.IsNullOrEmpty(my.Database)) return my.Database;
            return base.CurrentSchema(connection);
        }

        protected override DatabaseVersion DatabaseVersion()
        {
            var my = Db() as MySqlConnection;
            if (my == null) return base.DatabaseVersion();
            string v = my.ServerVersion ?? string.Empty;
            string[] p = v.Split('.', '-');
            int major, minor;
            int.TryParse(p.Length > 0 ? p[0] : "0", out major);
            int.TryParse(p.Length > 1 ? p[1] : "0", out minor);
            return new DatabaseVersion(major, minor);
        }

        public virtual string SqlType { get { return "MySQL"; } }
        protected virtual string getImportDataHint() { return string.Empty; }
        protected virtual bool ExecutionReadOnly { get { return _executionReadOnly; } }

        public virtual QueryResultType ReturnsResultSet(IParserChunk chunk) { return QueryResultType.Query; }


        /// <summary>The notifications the server holds for the user (none for plain MySQL).</summary>
        protected int notificationsCount;
        public virtual int NotificationsCount { get { return notificationsCount; } set { notificationsCount = value; } }

        protected virtual string ExceptionConnectionTypeName() { return "MySQL"; }
        public virtual bool NeedsHashedTranslation() { return false; }
        public virtual string RemoveHashes(string message) { return message; }
        public virtual Exception PreProcessException(Exception exc) { return exc; }
        public virtual Exception PreProcessException(Exception exception, IDbConnection iconn) { return PreProcessException(exception); }
        public virtual Exception ProcessHubException(Exception exc, IDbConnection dbconn, CommandResult result) { return exc; }
        protected virtual string TranslateExceptionMessage(string message) { return message; }

        /// <summary>The exception with its message as the user should read it (TranslateExceptionMessage).</summary>
        protected virtual Exception TranslateExceptionMessages(Quest.Toad.Exceptions.DatabaseException exception)
        {
            string message = TranslateExceptionMessage(exception.InnerException != null ? exception.InnerException.Message : exception.Message);
            return new Quest.Toad.Exceptions.DatabaseException(message, this, exception.InnerException);
        }

        /// <summary>A column of a row read from a MySQL catalog as text (binary values decoded as UTF-8).</summary>
        public static string DecodeRaw(IConnection connection, Quest.FastData.FastRow row, int index)
        {
            object value = row[index];
            if (value == null || value == DBNull.Value) return null;
            var bytes = value as byte[];
            return bytes != null ? System.Text.Encoding.UTF8.GetString(bytes) : value.ToString();
        }
        public virtual ITrl[] GetTypeTrlAlternatives() { return new ITrl[] { TypeTrl }; }
        public virtual string GetMaterializationEngine() { return "InnoDB"; }
        public virtual string GetDisplayDateRange(string dateRange) { return dateRange; }
        protected virtual string GetPortAttributeForODBCString(MySqlConnectMediator mediator) { return "PORT=" + mediator.Port + ";"; }
        public virtual object[] StatementParameters(string sql, SpecialExecuteContext context, IParserChunk chunk) { return null; }
    }
}
