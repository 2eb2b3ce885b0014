/*
 * Provides a PostgreSQL connection on top of the native ODBC connection base. It creates native
 * connections, tags each with a numeric id and, after connecting, checks that the user can read
 * pg_catalog. A connect without that access fails; with it, the PostgreSQL scheme definition is
 * loaded, and Scheme, SchemeDefinition and OdbcDBType depend on it. It converts between PostgreSQL
 * type names, ODBC parameter types and a size/precision/scale string, builds adapters and command
 * builders under a per-connection sync object, and renders row values as SQL literals for INSERT
 * text. It also configures the SQL parser, masks or reveals ODBC passwords inside statements,
 * gathers diagnostic text and passes explain-plan data through an OdbcExplain helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.LocalStorage;
using Quest.Toad.Notification;
using Quest.Toad.Odbc;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.SchemaList;
using Quest.Toad.Parser;
using Quest.Toad.Postgres.Trl;
using Quest.Toad.Postgres.Trl.Schema;
using Quest.Toad.Processing;
using Quest.Toad.SupportBundle;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Lock=Quest.Toad.Processing.Lock;
using Quest.Toad.NativeOdbc;
using Quest.Toad.NativeOdbc.OdbcTypes;
using OdbcParameter = Quest.Toad.NativeOdbc.OdbcParameter;
using OdbcCommand = Quest.Toad.NativeOdbc.OdbcCommand;
using OdbcDataAdapter = Quest.Toad.NativeOdbc.OdbcDataAdapter;
using OdbcCommandBuilder = Quest.Toad.NativeOdbc.OdbcCommandBuilder;

namespace Quest.Toad.Postgres
{
    public sealed class PostgresToadConnection : OdbcToadConnection, IDataTypeList
    {
        #region Fields

        internal XmlDocument doc;
        internal XmlDocument docHeterogeneous;
        /// <summary>
        /// Last id handed out by CreateConnection; it is incremented under the connectionID lock,
        /// so the first connection gets 1, the second 2, and so on.
        /// </summary>
        private int idSeed;
        /// <summary>
        /// Maps each connection built by CreateConnection to its id; ConnectionIdentifier reads it,
        /// and both sides lock on the dictionary itself.
        /// </summary>
        private readonly Dictionary<IDbConnection, Int32> connectionID = new Dictionary<IDbConnection, int>();
        private string _extraConnectionInfo = string.Empty;
        private string _extraColumnInfo = string.Empty;
        /// <summary>
        /// Explain-plan helper behind the explain properties; created in the constructor and set to
        /// null by Dispose, so those properties are usable only before disposal.
        /// </summary>
        private OdbcExplain odbcExplain;
        /// <summary>
        /// Filled on the first GetDataTypeNames call and then reused; every later caller gets the
        /// same array instance.
        /// </summary>
        private string[] _dataTypeNames;
        /// <summary>
        /// Starts true and is recomputed in DoAfterConnect; it selects the scheme, the scheme
        /// definition and OdbcDBType, and a false result makes DoAfterConnect throw.
        /// </summary>
        private bool hasPgCatalogAccess = true;

        /// <summary>
        /// Caches, per Type, its public static Parse(string) method or else its string constructor,
        /// including null when neither exists; filled by GetCustomParseSupport.
        /// </summary>
        private	readonly Hashtable parseSupport = new Hashtable(50);

        /// <summary>
        /// Assigned only in DoAfterConnect; SchemeDefinition returns it while hasPgCatalogAccess is
        /// true, so it is null until a connect has completed.
        /// </summary>
        private PostgresSchemeDefinition postgresSchemeDefinition;
        private SchemeDefinition limitedUserSchemeDefinition;
        //PostgreSQL allow user to access certain system catalog views e.g pg_class, so use the Scheme.
        private const string checkRight = "select has_table_privilege ('pg_catalog.pg_class'  ,'select') ";

        #endregion

        #region Constructor and Destructor

        public PostgresToadConnection(PostgresProvider connectionProvider, PostgresConnectMediator mediator)
            : base(connectionProvider, mediator)
        {
            odbcExplain = new OdbcExplain();
        }

        protected override void Dispose(bool inDispose)
        {
            // Base disposal runs first. odbcExplain is disposed only for an explicit dispose, but
            // the finally drops the reference on both dispose paths, even if disposing it throws.
            base.Dispose(inDispose);
            try
            {
                if (inDispose && odbcExplain != null)
                    odbcExplain.Dispose();
            }
            finally
            {
                odbcExplain = null;
            }
        }

        #endregion

        public override string DefaultSchema
        {
            get
            {
                OdbcConnectMediator conMediator = ConnectOptions as OdbcConnectMediator;//for PostgreSQL, Don't override the default ConnectionString when "Schema" is specified.
                // An explicitly configured schema on the ODBC mediator takes precedence over
                // anything the live connection reports.
                if (conMediator != null && !string.IsNullOrEmpty(conMediator.Schema))
                    return conMediator.Schema;
                // Otherwise a permanent connection is borrowed and released in the finally; its
                // Database name is preferred, and its CurrentSchema is used when that name is
                // empty.
                NativeOdbcConnection c = (NativeOdbcConnection) Db(ConnectionType.Perm);
                try
                {
                    if (!string.IsNullOrEmpty(c.Database))
                        return c.Database;
                    return c.CurrentSchema;
                }
                finally
                {
                    Release(c);
                }
            }
        }


        public override TrlScheme Scheme
        {
            get
            {
                // A new PostgresScheme is created on every access while catalog access is
                // confirmed; otherwise the base ODBC scheme is returned.
                if (hasPgCatalogAccess)
                    return new PostgresScheme();
                return base.Scheme;
            }
        }

        public override SchemeDefinition SchemeDefinition
        {
            get
            {
                if (hasPgCatalogAccess)
                    return postgresSchemeDefinition;
                return limitedUserSchemeDefinition;
            }
        }

        public override ITrl TypeTrl
        {
            // Delegates to whichever definition SchemeDefinition selects, so it relies on
            // DoAfterConnect having set that definition.
            get { return SchemeDefinition.CreateTypeTrl(this); }
        }

        public override ITrl SchemaTrl
        {
            get
            {
                TypeTrlDefinition schemaDef = SchemeDefinition.SchemaType;
                // The schema-list path is TypeTrlPath followed directly by the schema type's Id;
                // no separator is inserted here.
                ITrl trl = new PgSchemaListTrl(TypeTrlPath + schemaDef.Id, this);
                return trl;
            }
        }

        public override IParser Parser
        {
            get
            {
                // Every access initialises the shell statics and builds a fresh shell, so each
                // caller gets its own parser instance rather than a shared one.
                Quest.QP5.Shell.Init(0);
                ParserShell.SetQp5SystemMessage();

                Quest.QP5.Shell shell = new Quest.QP5.Shell(Quest.QP5.Language.PostgreSQL);
                shell.SetLanguageExtensions(Quest.QP5.LanguageExtensions.PostgreSQL_Native);
                shell.SetParseInfoVersion(Quest.QP5.ParseInfoVersion.HARDCODE_TABLEREF_LIST);
                // The shell treats as user batch lines those made of optional blanks, an optional
                // keyword matched letter by letter in either case, more blanks, and a colon
                // followed by any text.
                shell.UserBatchRegexp = @"^([ \t]*[tT][oO][aA][dD])?[ \t]*:.*$";
                // Bind variables are written with a leading colon, such as :name.
                shell.ParameterPrefix = ":";
                return new ParserShell(shell);
            }
        }

        public override string GetSimpleStringDatatype(int size)
        {
            NativeOdbcConnection c = Db(ConnectionType.Perm) as NativeOdbcConnection;
            try
            {
                // A size of -1 means no length and gives plain VARCHAR; any other size is
                // formatted in, so 50 gives VARCHAR(50) and 0 gives VARCHAR(0).
                if (size == -1)
                    return "VARCHAR";
                return string.Format("VARCHAR({0})", size);
            }
            finally
            {
                Release(c);
            }
        }

        /// <summary>
        /// Fixed PostgreSQL type names are returned for date-time, time, 32-bit integer and 64-bit
        /// integer columns.
        /// </summary>
        public override string GetDateTimeDatatype()
        {
            return "TIMESTAMP";
        }
        public override string GetTimeDatatype()
        {
            return "TIME";
        }

        public override string GetIntegerDatatype()
        {
            return "INT4";
        }

        public override string GetBigIntegerDatatype()
        {
            return "INT8";
        }

        public override string SupportBundleInfo
        {
            get
            {
                // Builds a plain-text diagnostic report. It starts with the extra connection text,
                // adds details from a borrowed permanent connection and the DBMS, driver, data
                // source, SQL support, limits and scalar function sections, and ends with the user
                // and machine ODBC registry keys.
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("********************************************************************************");
                sb.AppendLine("ODBC Extra Connection Information");
                sb.AppendLine("********************************************************************************");
                sb.AppendLine(_extraConnectionInfo);
                sb.AppendLine();

                NativeOdbcConnection c = (NativeOdbcConnection) Db(ConnectionType.Perm);
                try
                {
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("ODBC Connection Information");
                    sb.AppendLine("********************************************************************************");
                    sb.Append("Database: ");
                    sb.AppendLine(c.Database);
                    sb.Append("Data Source: ");
                    sb.AppendLine(c.DataSource);
                    sb.Append("Driver: ");
                    sb.AppendLine(c.DriverInformation.DriverName);
                    sb.Append("Version: ");
                    sb.AppendLine(c.ServerVersion);
                    sb.Append("ODBC Driver: ");
                    // The connection string is parsed only for its DSN, which looks up the driver
                    // name, and for the user name; no other part of it is written to the report.
                    ConnectionStringParser csp = new ConnectionStringParser(c.ConnectionString);
                    sb.AppendLine(OdbcUtils.GetODBCDriverForDSN(csp.Dsn));
                    sb.Append("ODBC Username: ");
                    sb.AppendLine(csp.Username);
                    sb.AppendLine();

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("ODBC DBMS Information");
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine(c.DBMSInformation.ToString());

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("ODBC Driver Information");
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine(c.DriverInformation.ToString());

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("ODBC Data Source Information");
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine(c.DataSourceInformation.ToString());

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("ODBC Supported SQL Information");
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine(c.SupportedSQLInformation.ToString());

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("ODBC SQL Limits Information");
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine(c.SqlLimitsInformation.ToString());

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("ODBC Scalar Function Information");
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine(c.ScalarFunctionInformation.ToString());

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("User ODBC.INI");
                    sb.AppendLine("********************************************************************************");
                    // OpenSubKey opens the key read-only and yields null when the key does not
                    // exist; GetRegistryInfo receives that value as it is.
                    sb.AppendLine(SupportBundle.SupportBundle.GetRegistryInfo(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI")));

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("System ODBC.INI");
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine(SupportBundle.SupportBundle.GetRegistryInfo(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI")));

                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine("System ODBCINST.INI");
                    sb.AppendLine("********************************************************************************");
                    sb.AppendLine(SupportBundle.SupportBundle.GetRegistryInfo(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI")));
                }
                finally
                {
                    // The permanent connection is released even if reading any of the information
                    // sections throws.
                    Release(c);
                }
                return sb.ToString();
            }
        }

        #region Overrides of OdbcDbConnection

        protected override object BeginTransaction(IDbConnection connection)
        {
            return base.BeginTransaction(connection);
        }

        public override void ChangeSchema(IDbConnection conn, string database)
        {
            // Returns without doing anything when DoNotChangeCurrentSchema says so. Otherwise the
            // name is wrapped in double quotes so PostgreSQL keeps its case; for example, MySchema
            // becomes "MySchema".
            if (DoNotChangeCurrentSchema(database))
                return;
            database = string.Format("\"{0}\"", database);

            // The connection's sync object serialises this call with other users of the same
            // connection; it is released in the finally, even when the retry also fails.
            object l = SyncObject(conn);
            Lock.Acquire(l);
            try
            {
                // The connection is opened if needed before ChangeDatabase is issued on it.
                EnsureOpenConnection(conn, false);

                NativeOdbcConnection nativeConn = (NativeOdbcConnection) conn;
                try
                {
                    nativeConn.ChangeDatabase(database);
                }
                catch (Exception e)
                {
                    // Retries once, only when the exception is recognised as a lost connection
                    // that was restarted. Any other exception is rethrown.
                    if (CheckRestartConnectionException(false, e, conn))
                    {
                        nativeConn.ChangeDatabase(database);
                    }
                    else
                        throw;
                }
            }
            finally
            {
                Lock.Release(l);
            }
        }

        public override string CurrentSchema(IDbConnection connection)
        {
            EnsureOpenConnection(connection, false);
            // Runs current_schema() on the given connection and returns the first cell as text; a
            // null result table or a table with zero rows gives null.
            FastTable table = ((NativeOdbcConnection) connection).ExecuteSQL("select current_schema()");

            if (table != null && table.Rows.Count > 0)
            {
                string schema = table.Rows[0][0].ToString();
                return schema;
            }
            return null;
        }

        private ConnectionCapabilities _capabilities;

        public override ConnectionCapabilities Capabilities
        {
            get
            {
                // Built once on first access and cached, so DefaultReadOnly() is evaluated only at
                // that moment and later calls return the same object.
                return (_capabilities = _capabilities ?? new ConnectionCapabilities(true, false, true, true, true, false, false, false, true, false, false, true,
                                                                                     DefaultReadOnly(), false, false, false, CommandBehavior.SchemaOnly, CommandBehavior.SchemaOnly, false, false));
            }
        }

        private void CheckIsolationLevel(IDbConnection connection)
        {
            NativeOdbcConnection odbcConnection = (NativeOdbcConnection) connection;
            // A configured level of 0 keeps the DSN's isolation level. Any other value replaces
            // it, but only when it differs from what the data source reports.
            uint dsn = (uint) odbcConnection.DataSourceInformation.TransactionIsolationOption;
            uint config = ((OdbcConnectMediator) ConnectOptions).IsolationLevel;

            if (config != 0 && config != dsn)
                odbcConnection.SetIsolationOption((OdbcAPI.TXN_ISOLATION_OPTION) config);
        }

        protected override void OpenConnection(IDbConnection connection)
        {
            // Keepalive is set only after the base has opened the connection, and only when the
            // options are a PostgresConnectMediator with IsEnabledKeepAlive on.
            base.OpenConnection(connection);

            PostgresConnectMediator mediator = ConnectOptions as PostgresConnectMediator;
            if (mediator == null || !mediator.IsEnabledKeepAlive)
                return;

            NativeOdbcConnection connect = connection as NativeOdbcConnection;
            if (connect == null)
                return;

            try
            {
                using (DbCommand cmd = connect.CreateCommand())
                {
                    int interval = mediator.KeepAliveIdle;
                    // With KeepAliveIdle 300, the text is BEGIN; SET tcp_keepalives_idle = 300;
                    // COMMIT;, which runs the SET inside its own short transaction on the new
                    // session.
                    cmd.CommandText = string.Format("BEGIN; SET tcp_keepalives_idle = {0}; COMMIT;", interval);
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                //don't fail on this one.
            }
        }

        private void OdbcToadConnection_ConnectionLost(object sender, ConnectionLostArgs args)
        {
            // Subscribed in CreateConnection. A reconnect request reopens only that connection
            // with the current AutoCommit setting; otherwise this whole connection object is
            // closed.
            if (args.Reconnect)
            {
                EnsureOpenConnection(args.Connection, AutoCommit);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Commits only when the connection is not in autocommit and a real IDbTransaction exists.
        /// Driver or state errors during commit are logged and rethrown.
        /// </summary>
        protected override void CommitTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
        {
            try
            {
                if (!AutoCommitEnabled(connection) && transaction is IDbTransaction)
                    base.CommitTransaction(connection, transaction, explicitOrigin);
            }
            catch (InvalidOperationException e)
            {
                Debug.WriteLine("Commit Transaction failed or not supported - " + e.Message);
                throw;
            }
            catch (NativeOdbcException e)
            {
                Debug.WriteLine("Commit Transaction failed or not supported - " + e.Message);
                throw;
            }
        }

        protected override void RollbackTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
        {

            base.RollbackTransaction(connection, transaction, explicitOrigin);
        }

        public override void AssignParameterType(IDataParameter par, string datatype, string other)
        {
            // Starts as VarChar/String, so a null datatype, or a name that fails to parse, leaves
            // the parameter as a string parameter.
            OdbcParameter p = (OdbcParameter) par;
            p.DbType = System.Data.DbType.String;
            p.OdbcType = OdbcAPI.OdbcType.VarChar;

            if (datatype != null)
            {
                try
                {
                    // The PostgreSQL name is first mapped to an ODBC enum name and then parsed
                    // case-insensitively; for example, varchar maps to VarChar, giving
                    // OdbcType.VarChar and DbType.String.
                    datatype = DatabaseDataTypeToODBCtype(datatype);
                    p.OdbcType = (OdbcAPI.OdbcType) Enum.Parse(typeof (OdbcAPI.OdbcType), datatype, true);

                    switch (p.OdbcType)
                    {
                        case OdbcAPI.OdbcType.Binary:
                        case OdbcAPI.OdbcType.LongVarBinary:
                            p.DbType = System.Data.DbType.Binary;
                            break;

                        case OdbcAPI.OdbcType.Date:
                            p.DbType = System.Data.DbType.Date;
                            break;

                        case OdbcAPI.OdbcType.Bit:
                            p.DbType = System.Data.DbType.Boolean;
                            break;

                        case OdbcAPI.OdbcType.Char:
                        case OdbcAPI.OdbcType.LongVarChar:
                        case OdbcAPI.OdbcType.VarChar:
                        case OdbcAPI.OdbcType.WChar:
                        case OdbcAPI.OdbcType.WVarChar:
                        case OdbcAPI.OdbcType.Guid:
                            p.DbType = System.Data.DbType.String;
                            break;

                        // Decimal becomes Double only when ProviderType equals EXCEL in any case;
                        // for every other provider it stays Decimal.
                        case OdbcAPI.OdbcType.Decimal:
                            if (ConnectOptions != null && ConnectOptions.ProviderType != null && ConnectOptions.ProviderType.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase))
                            {
                                p.DbType = System.Data.DbType.Double;
                            }
                            else
                                p.DbType = System.Data.DbType.Decimal;
                            break;

                        case OdbcAPI.OdbcType.Numeric:
                            // Numeric, which the name mapping produces for NUMERIC, REAL and
                            // FLOAT4 among others, is bound as a double.
                            p.DbType = System.Data.DbType.Double;
                            break;

                        case OdbcAPI.OdbcType.SmallInt:
                            p.DbType = System.Data.DbType.Int16;
                            break;

                        case OdbcAPI.OdbcType.Integer:
                            p.DbType = System.Data.DbType.Int32;
                            break;

                        case OdbcAPI.OdbcType.BigInt:
                            p.DbType = System.Data.DbType.Int64;
                            break;

                        default:
                            // Other ODBC types assume a DbType member with the same name. If none
                            // exists, the ArgumentException is caught below and this switch
                            // assigns no DbType.
                            p.DbType = (DbType) Enum.Parse(typeof (DbType), p.OdbcType.ToString(), true);
                            break;
                    }
                }
                catch (ArgumentException)
                {
                }
            }

            if (other != null)
            {
                // other carries size, precision and scale separated by the invariant list
                // separator, a comma, in the layout GetOtherInformation writes. For example,
                // 20,10,2 sets Size 20, Precision 10 and Scale 2.
                string[] sizedata = other.Split(new string[]{CultureInfo.InvariantCulture.TextInfo.ListSeparator}, StringSplitOptions.None);
                int size;
                // Each part is optional: an empty or unparsable part is skipped. A precision or
                // scale above 255 fails Byte.TryParse and is ignored.
                if (sizedata.Length > 0 && sizedata[0].Length > 0 && Int32.TryParse(sizedata[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out size))
                {
                    p.Size = size;
                }

                byte suggestedBytePrecision;
                if (sizedata.Length > 1 && sizedata[1].Length > 0 && Byte.TryParse(sizedata[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out suggestedBytePrecision))
                {
                    p.Precision = suggestedBytePrecision;
                }

                byte suggestedByteScale;
                if ((sizedata.Length > 2) && (sizedata[2].Length > 0) && Byte.TryParse(sizedata[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out suggestedByteScale))
                {
                    p.Scale = suggestedByteScale;
                }
            }
        }

        public override IDataParameter CreateParameter(string datatype, string other)
        {
            // Creates a native OdbcParameter and applies the same type and size rules as
            // AssignParameterType.
            IDataParameter p = new OdbcParameter();
            AssignParameterType(p, datatype, other);
            return p;
        }

        public override string[] GetDataTypeNames()
        {
            if (_dataTypeNames == null)
            {
                _dataTypeNames = OdbcMetaData.GetDataTypeNames(this);
            }
            return _dataTypeNames;
        }

        protected override string GetDataTypeNameExt(IDataParameter parameter)
        {
            OdbcParameter o = (OdbcParameter) parameter;
            string result = o.OdbcType.ToString();

            // The enum name is kept as it is, except for connections flagged IsClouderaImpala or
            // IsNetezza, where it is upper-cased. A History connection is borrowed only to read
            // those flags and is released in the finally.
            NativeOdbcConnection conn = Db(ConnectionType.History) as NativeOdbcConnection;
            try
            {
                if (conn != null)
                {
                    if (conn.IsClouderaImpala || conn.IsNetezza)
                    {
                        result = result.ToUpper();
                    }
                }
            }
                
            finally
            {
                Release(conn);
            }

            return result;
        }

        public override string GetOtherInformation(IDataParameter parameter)
        {
            OdbcParameter odbc = (OdbcParameter) parameter;

            StringBuilder other = new StringBuilder();
            // Writes Size, Precision and Scale joined by the invariant list separator, for example
            // 20,10,2; AssignParameterType splits that text back in the same order.
            other.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}{2}{0}{3}", CultureInfo.InvariantCulture.TextInfo.ListSeparator, odbc.Size, odbc.Precision, odbc.Scale);

            return other.ToString();
        }

        protected override IDbDataAdapter Adapter()
        {
            return new OdbcDataAdapter();
        }

        public override ToadDataAdapter Adapter(IDbConnection connection, ITrlParser parser, string sql)
        {
            // NumSchemaArgs gives the number of name parts that qualify an object. A value of 1
            // passes only the object, 2 adds the schema, and 3 adds the schema and the parser's
            // first Extra part. Any other count leaves the adapter null, and null is returned.
            int argc = OdbcScheme.NumSchemaArgs(this, "", null);
            ToadDataAdapter adapter = null;
            switch (argc)
            {
                case 1:
                    adapter = Adapter(connection, sql, parser.DatabaseObject);
                    break;
                case 2:
                    adapter = Adapter(connection, sql, parser.Schema, parser.DatabaseObject);
                    break;
                case 3:
                    adapter = Adapter(connection, sql, parser.Schema, parser.Extra[0], parser.DatabaseObject);
                    break;
            }

            if (adapter != null && adapter.DbDataAdapter != null)
            {
                // A connection flagged IsRecital sets the shared DefaultBlockCursorSize on the
                // connect options to 1, which also applies to later adapters built on these
                // options. The select command then fetches that many rows per block through
                // RowSize.
                if (connection is NativeOdbcConnection && ((NativeOdbcConnection) connection).IsRecital)
                    ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize = 1;

                ((OdbcCommand) adapter.DbDataAdapter.SelectCommand).RowSize = ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize;
            }

            return adapter;
        }

        public override ToadDataAdapter Adapter(IDbConnection connection, string sql, params object[] parameter)
        {
            // Applies the same block-size rule as the parser-based overload to whatever adapter
            // the base builds.
            ToadDataAdapter tda = base.Adapter(connection, sql, parameter);
            if (tda != null && tda.DbDataAdapter != null)
            {
                if (connection is NativeOdbcConnection && ((NativeOdbcConnection) connection).IsRecital)
                    ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize = 1;

                ((OdbcCommand) tda.DbDataAdapter.SelectCommand).RowSize = ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize;
            }
            return tda;
        }

        protected override object CommandBuilder(IDbDataAdapter adapter)
        {
            // Fails fast with a DatabaseException, before any lock is taken, for a connection
            // flagged IsUniVerse or a select command with no text.
            if (((NativeOdbcConnection) adapter.SelectCommand.Connection).IsUniVerse)
                throw new DatabaseException(Global.GetString("Not supported in UniVerse"), (IConnection)null);

            if (string.IsNullOrEmpty(adapter.SelectCommand.CommandText))
                throw new DatabaseException(Global.GetString("Command text is missing."), (IConnection)null);

            // Building the builder and requesting its update command happen under the connection's
            // sync object, the same one PrepareCommandBuilder locks for RefreshSchema.
            lock (SyncObject(adapter.SelectCommand.Connection))
            {
                OdbcCommandBuilder commandBuilder = new OdbcCommandBuilder((DbDataAdapter) adapter);
                commandBuilder.SetAllValues = false;
                commandBuilder.ConflictOption = ConflictOption.OverwriteChanges;
                commandBuilder.GetUpdateCommand(false);
                return commandBuilder;
            }
        }

        public override void PrepareCommandBuilder(object commandBuilder)
        {
            // Anything that is not an OdbcCommandBuilder, or a builder without a select command,
            // is ignored; otherwise its schema is refreshed under the connection's sync object.
            OdbcCommandBuilder cb = commandBuilder as OdbcCommandBuilder;
            if (cb != null && cb.DataAdapter.SelectCommand != null)
                lock (SyncObject(cb.DataAdapter.SelectCommand.Connection))
                    cb.RefreshSchema();
        }

        protected override DatabaseVersion DatabaseVersion()
        {
            // Parses the version string found in the DBMS information of a borrowed permanent
            // connection, which is released afterwards.
            NativeOdbcConnection odbc = (NativeOdbcConnection) Db(ConnectionType.Perm);
            try
            {
                return new DatabaseVersion(odbc.DBMSInformation.DBMSVersion);
            }
            finally
            {
                Release(odbc);
            }
        }

        public override string ServerDescription
        {
            get
            {
                // While open, the DBMS name is put in front of the base description, and any error
                // while reading it is swallowed so the base description is returned. While closed,
                // the configured ODBC driver name replaces the description when it is set.
                string descr = base.ServerDescription;
                if (Open)
                {
                    NativeOdbcConnection c = (NativeOdbcConnection) Db(ConnectionType.Perm);
                    try
                    {
                        return Global.GetString("{0} {1}", c.DBMSInformation.DBMSName, descr);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        Release(c);
                    }
                }
                else
                {
                    try
                    {
                        string driver = ((OdbcConnectMediator) ConnectOptions).Driver;
                        if (!string.IsNullOrEmpty(driver))
                            return driver;
                    }
                    catch
                    {
                    }
                }
                return descr;
            }
        }

        #endregion

        #region Overrides of OdbcPermConnection

        public override string ConnectionIdentifier(IDbConnection dbConnection)
        {
            // Returns the id as an invariant-culture number, for example "3" for the third
            // connection created, or null for a connection this object did not create.
            lock (connectionID)
            {
                if (connectionID.ContainsKey(dbConnection))
                {
                    int id = connectionID[dbConnection];
                    return id.ToString(CultureInfo.InvariantCulture);
                }
            }
            return null;
        }

        protected override IDbConnection CreateConnection()
        {
            // Each new native connection gets the lost-connection and info-message handlers and
            // the next id before it is returned. IsCsvText is set to false on it no matter what
            // the IsCsvText property below reports.
            NativeOdbcConnection connection = new NativeOdbcPostgresConnection(ConnectString, ReturnExtraResultSetInfo, IsMultithreadingEnabled);
            connection.ConnectionLost += OdbcToadConnection_ConnectionLost;
            connection.InfoMessage += conn_InfoMessage;

            lock (connectionID)
            {
                connectionID[connection] = ++idSeed;
            }
            connection.IsCsvText = false;

            return connection;
        }

        internal bool IsCsvText
        {
            // True only when SubProviderType is exactly TextCsv, compared case-sensitively.
            get { return ConnectOptions.SubProviderType.Equals("TextCsv"); }
        }

        protected override void DoBeforeConnect()
        {
            // Only writes entry and exit debug messages; nothing runs between them.
            DebugLogging.Debug("PostgresToadConnection", "Entering PostgresToadConnection.DoBeforeConnect with {0}", ConnectOptions.Name);
            try
            {
            }
            finally
            {
                DebugLogging.Debug("ODBC", "Leaving OdbcToadConnection.DoBeforeConnect with {0}", ConnectOptions.Name);
            }
        }

        protected override void DoAfterConnect()
        {
            // Checks, on a permanent connection, whether the user may select from
            // pg_catalog.pg_class, using the checkRight query.
            NativeOdbcConnection connection = (NativeOdbcConnection) Db(ConnectionType.Perm);

            try
            {
                DbCommand c = connection.CreateCommand();

                c.CommandText = checkRight;
                DbDataReader dataReader = c.ExecuteReader();
                try
                {
                    try
                    {
                        if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                // The first row decides: "1" means granted and any other text
                                // denies. An empty value stops the loop and leaves the flag at its
                                // previous value.
                                string rightVarString = dataReader.GetString(0);
                                if (String.IsNullOrEmpty(rightVarString))
                                    break;
                                hasPgCatalogAccess = rightVarString.Equals("1"); // the result = 1 means true

                                break;
                            }
                        }
                        else
                        {
                            // A query that returns no rows counts as no access.
                            hasPgCatalogAccess = false;
                        }
                    }
                    catch
                    {
                        hasPgCatalogAccess = false;
                    }
                }
                finally
                {
                    dataReader.Close();
                }
            }
            catch
            {
                // A failure to create or run the query also counts as no access; the connection is
                // released in every case.
                hasPgCatalogAccess = false;
            }
            finally
            {
                Release(connection);
            }

            // Without catalog access the connect fails with a DatabaseException whose inner
            // NativeOdbcException names the SELECT privilege needed on pg_catalog.
            if (!hasPgCatalogAccess)
            {
                String exceptionMessage = Global.GetString("User’s privileges are insufficient to connect using Toad.");
                string innerMessage = Global.GetString("User must have SELECT privilege in pg_catalog schema.");
                throw new DatabaseException(exceptionMessage, null, new NativeOdbcException(innerMessage));
            }

            // With access confirmed, the PostgreSQL scheme definition is loaded here; Scheme,
            // SchemeDefinition, TypeTrl and SchemaTrl rely on it afterwards.
            if (hasPgCatalogAccess)
                postgresSchemeDefinition = PostgresSchemeDefinition.GetPostgresDefinition(this);
            else
                limitedUserSchemeDefinition = GetCopySchemeDefinition();
        }

        public override string OdbcDBType
        {
            get
            {
                // Reports PostgreSQL_Native while catalog access holds; the insert-literal code
                // below branches on this string.
                if (hasPgCatalogAccess)
                    return "PostgreSQL_Native";
                return base.OdbcDBType;
            }
        }

        public override string StatementTerminator
        {
            // Fixed at a semicolon; assignments are ignored, as they are for BatchTerminator.
            get { return ";"; }
            set { }
        }

        public override bool BatchSupported
        {
            // Batches are reported as unsupported, which matches BatchTerminator returning null.
            get { return false; }
        }

        public override string BatchTerminator
        {
            get { return null; }
            set { }
        }


        public override void Cancel(IDbCommand command)
        {
            // The command text is read only when debug logging is on.
            if (DebugLogging.Logging)
            {
                string sql = command.CommandText;
                DebugLogging.Debug("CANCELINGEXECUTION", "OdbcToadCancel.Cancel(IDbCommand command): entering with Command {0}  ", sql);
            }

            OdbcCommand odbcCommand = (OdbcCommand) command;

            try
            {
                // The driver cancel is sent only when the command has a connection that is not
                // Closed; a NotImplementedException from the driver is logged and swallowed.
                if (command.Connection != null && command.Connection.State != ConnectionState.Closed)
                {
                    if (DebugLogging.Logging)
                    {
                        DebugLogging.Debug("CANCELINGEXECUTION", "OdbcToadCancel.Cancel(IDbCommand command): before odbcCommand.Cancel().  ", string.Empty);
                    }
                    odbcCommand.Cancel();
                }
                if (DebugLogging.Logging)
                {
                    DebugLogging.Debug("CANCELINGEXECUTION", "OdbcToadCancel.Cancel(IDbCommand command): leaving.", string.Empty);
                }
            }
            catch (NotImplementedException nie)
            {
                Debug.WriteLine("OdbcCommand.Cancel - Not Implemented.");
                if (DebugLogging.Logging)
                {
                    DebugLogging.Debug("CANCELINGEXECUTION", "OdbcToadCancel.Cancel(IDbCommand command): exception {0} ", nie.Message);
                }
            }
            // The cancellation notification is sent even when no driver cancel was attempted; any
            // other exception from Cancel propagates and skips it.
            NotificationManager.ADOCommandCancelled(this, this, command);
        }


        #endregion

        #region EXPLAIN PLAN

        public override string ExplainPlanColDefs
        {
            // The explain properties only read what odbcExplain holds; GenerateExplainPlan below
            // returns an empty string and fills nothing.
            get { return odbcExplain.ColumnDefinitionsXml; }
        }

        public override string ExplainPlanMetaData
        {
            get { return odbcExplain.MetaDataXml; }
        }

        public override DataTable ExplainPlanDataSet
        {
            get { return odbcExplain.RawDataTable; }
        }

        public override string ExplainPlan
        {
            get { return odbcExplain.PlanXml; }
        }

        public override string GenerateExplainPlan(string aSql, string currentSchema, object[] parameters)
        {
            return string.Empty;
        }

        public override string Type
        {
            get { return "PostgreSQL"; }
        }

        public override string DbType
        {
            get { return "Odbc"; }
        }

        public override void SaveExplainPlan(string FileName)
        {
            // Writes a Save document whose root first takes the options XML of the current global
            // connection, followed by appended Sql, Provider, MetaData, ColDefs and XPLAN
            // elements.
            XmlDocument save = new XmlDocument();
            XmlElement base_node = save.CreateElement("Save");
            save.AppendChild(base_node);

            // InnerXml is assigned before any element is appended, because assigning it later
            // would replace those elements. The options come from Global.CurrentConnection, which
            // need not be this connection.
            if (Global.CurrentConnection != null)
                save.DocumentElement.InnerXml = Global.CurrentConnection.ConnectOptions.Xml;

            XmlElement sql = save.CreateElement("Sql");
            base_node.AppendChild(sql);
            // Each text value is placed in a CDATA section so markup characters in it are kept
            // verbatim.
            XmlCDataSection cdata = save.CreateCDataSection(odbcExplain.Sql);
            sql.AppendChild(cdata);

            XmlElement provider = save.CreateElement("Provider");
            base_node.AppendChild(provider);
            cdata = save.CreateCDataSection(Type);
            provider.AppendChild(cdata);

            XmlElement metadata = save.CreateElement("MetaData");
            base_node.AppendChild(metadata);
            cdata = save.CreateCDataSection(ExplainPlanMetaData);
            metadata.AppendChild(cdata);

            XmlElement columndefs = save.CreateElement("ColDefs");
            base_node.AppendChild(columndefs);
            cdata = save.CreateCDataSection(ExplainPlanColDefs);
            columndefs.AppendChild(cdata);

            XmlElement xplan = save.CreateElement("XPLAN");
            XmlDocument xplanDoc = new XmlDocument();
            // The plan XML is parsed into its own document first, so malformed text throws an
            // XmlException before the file is written.
            xplanDoc.InnerXml = odbcExplain.DataSetAsExplainXML;
            xplan.InnerXml = xplanDoc.OuterXml;
            base_node.AppendChild(xplan);

            save.Save(FileName);
        }

        /// <summary>
        /// Loading a saved plan does nothing for this connection.
        /// </summary>
        public override void LoadExplainPlan(string plan)
        {
        }

        public override bool CanExplain()
        {
            // Whether explain is available is decided entirely by OdbcExplain for this connection.
            return OdbcExplain.CanExplain(this);
        }

        #endregion

        #region Overrides of OdbcToadConnection

        protected override MethodBase GetCustomParseSupport(Type type)
        {
            // Cached lookups return without reflection. ContainsKey is used so that a cached null
            // still counts as found.
            if (parseSupport.ContainsKey(type))
                return parseSupport[type] as MethodBase;

            //sometimes we need to solely rely on the Parse() and skip invoking the constructor!
            //Take OdbcDate for example, when we try to invoke the constructor it's going to validate the date and whatever value was passed!
            //Via invoking Parse all the data integrity checks are skipped!
            MethodBase result = type.GetMethod("Parse", BindingFlags.Static | BindingFlags.Public, null, new Type[]{typeof (string)}, null);

            // The finally stores the result on both return paths, so a type with neither
            // Parse(string) nor a string constructor is cached as null and not searched again.
            try
            {
                if (result != null)
                    return result;
                //or try to use the constructor
                result = type.GetConstructor(new Type[]{typeof (string)});
                return result;
            }
            finally
            {
                parseSupport[type] = result;
            }
        }

        protected override FastColumn CreateTableColumn(IDataReader reader, DataRow schemaRow, int columnIndex, FastReadOptions options)
        {
            // The .NET type comes from the DataType column when the schema table has one,
            // otherwise from ProviderType. A value that is not a Type gives null and takes the
            // base path.
            Type dotNetType = schemaRow.Table.Columns.Contains("DataType") ? schemaRow["DataType"] as Type : schemaRow["ProviderType"] as Type;
            FastColumn column = null;
            string nativeDataTypeInfo = string.Empty;

            // OdbcDate, OdbcTime and DateTime columns are built directly with their own type and
            // tagged ODBCDATE, ODBCTIME or DATETIME.
            if (dotNetType == typeof (OdbcDate))
            {
                column = new FastColumn((string) schemaRow["ColumnName"], typeof (OdbcDate));
                nativeDataTypeInfo = "ODBCDATE";
            }
            else if (dotNetType == typeof (OdbcTime))
            {
                column = new FastColumn((string) schemaRow["ColumnName"], typeof (OdbcTime));
                nativeDataTypeInfo = "ODBCTIME";
            }
            else if (dotNetType == typeof (DateTime))
            {
                column = new FastColumn((string) schemaRow["ColumnName"], typeof (DateTime));
                nativeDataTypeInfo = "DATETIME";
            }

            // For other columns the native type name is read from the reader and upper-cased, for
            // example int4 becomes INT4; an OdbcDataReader supplies its native type name for this.
            if (string.IsNullOrEmpty(nativeDataTypeInfo))
                nativeDataTypeInfo = reader is OdbcDataReader ? ((OdbcDataReader) reader).GetNativeDataTypeName(columnIndex).ToUpper() : reader.GetDataTypeName(columnIndex).ToUpper();

            if (column == null)
                column = base.CreateTableColumn(reader, schemaRow, columnIndex, options);

            // The tag is stored as the NativeDataType extended property on whichever column was
            // built.
            if (!string.IsNullOrEmpty(nativeDataTypeInfo))
                column.ExtendedProperties["NativeDataType"] = nativeDataTypeInfo;
            return column;
        }

        #endregion

        /// <summary>
        /// Wraps the base reference generation with logging: errors are logged and rethrown, and a
        /// leaving message is written on every exit.
        /// </summary>
        private class AccessCrossQuery : CrossQueryMapping
        {
            public AccessCrossQuery(Connection connection)
                : base(connection)
            {
            }

            public override string GenerateReference(StatementTableReference reference, out Connection newConnection, object context)
            {
                try
                {
                    return base.GenerateReference(reference, out newConnection, context);
                }
                catch (Exception e)
                {
                    DebugLogging.Error("CROSSQUERYMAPPING", "error: {0}", e.Message);
                    throw e;
                }
                finally
                {
                    DebugLogging.Debug("CROSSQUERYMAPPING", "leaving: AccessCrossQuery.GenerateReference()");
                }
            }
        }

        protected override bool CheckConnectionLost(IDbConnection conn, Exception exc)
        {
            // For a connection flagged IsNetezza, an exception message containing session timeout
            // exceeded, in any case, counts as a lost connection; every other case is decided by
            // the base.
            NativeOdbcConnection odbcConn = conn as NativeOdbcConnection;
            if (odbcConn != null && odbcConn.IsNetezza)
            {
                if (exc != null && exc.Message.ToLower().Contains("session timeout exceeded"))
                    return true;
            }
            return base.CheckConnectionLost(conn, exc);
        }

        public override ITrl GetTableDatabaseListTrl()
        {
            // A database-level list is offered only when IsNetezza is set and the version is 7.0.3
            // or later; otherwise null is returned.
            if (!IsNetezza || Version < new DatabaseVersion("7.0.3"))
                return null;
            return SchemaTrl;
        }

        public override ITrl GetSchemaListForDatabase(string database)
        {
            // Outside that case the plain schema list is used. Inside it, trailing slashes are
            // trimmed from TypeTrlPath, so root/ with database sales gives root/DATABASE/sales.
            if (!IsNetezza || Version < new DatabaseVersion("7.0.3"))
                return SchemaTrl;
            string trlPath = TypeTrlPath.TrimEnd('/');
            trlPath = string.Format("{0}/DATABASE/{1}", trlPath, database);
            return new SchemaListTrl(trlPath, this, database);
        }

        protected override void CloseConnection(IDbConnection connection, EnumDbConnectionCloseBehaviour enumDbConnectionCloseBehaviour = EnumDbConnectionCloseBehaviour.INCLUDE_VIP_TIMEOUT)
        {
            base.CloseConnection(connection, enumDbConnectionCloseBehaviour);
        }

        #region Methods copied from OdbcDbConnection

        public override IDataParameter CloneParameter(IDataParameter parameter)
        {
            OdbcParameter p = (OdbcParameter) parameter;
            // Copies the name, type, size, direction, nullability, precision, scale, source
            // column, source version and current value into a new parameter.
            return new OdbcParameter(p.ParameterName, p.OdbcType, p.Size, p.Direction, p.IsNullable, p.Precision, p.Scale, p.SourceColumn, p.SourceVersion, p.Value);
        }

        public override bool IsODBCDriverInstalled()
        {
            // Reports the driver as installed without any check.
            return true;
        }

        public override string GetODBCString(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            return base.GetODBCString(schema, includePassword, out is64BitDriver);
        }

        public override bool IsPostgreSql
        {
            get { return true; }
        }

        public override string GetODBCStringForTeamServer(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword,
            out bool is64BitDriver)
        {
            return base.GetODBCStringForTeamServer(availableOdbcDrivers, teamServerConMed, schema, includePassword, out is64BitDriver);
        }

        public override IDbCommand GetInsertCommand(IDbDataAdapter adapter, object commandBuilder, DataRow row, string[] fields)
        {
            // When the adapter's insert command can be cloned, the clone takes each parameter's
            // value from the row column named by its SourceColumn. A command that cannot be
            // cloned, or a missing insert command, falls back to the base.
            if (adapter != null && adapter.InsertCommand != null)
            {
                IDbCommand cmd;
                var scloneable = adapter.InsertCommand as ICloneable;
                if (scloneable != null)
                    cmd = (IDbCommand) scloneable.Clone();
                else
                {
                    // The old way: get the proper insert command and reset parameter values from row
                    cmd = base.GetInsertCommand(adapter, commandBuilder, row, fields);
                    return cmd;
                }

                for (int i = 0; i < cmd.Parameters.Count; i++)
                {
                    IDataParameter param = (IDataParameter) cmd.Parameters[i];
                    // The DataRow indexer throws when a parameter's SourceColumn is not a column
                    // of the row's table.
                    AssignParameterValue(param, row[param.SourceColumn]);
                }

                return cmd;
            }

            return base.GetInsertCommand(adapter, commandBuilder, row, fields);
        }

        protected override IDbCommand GetFullInsertCommand(object commandBuilder)
        {
            OdbcCommandBuilder cb = (OdbcCommandBuilder) commandBuilder;
            return cb.GetInsertCommand();
        }

        public override IDbCommand GetDeleteCommand(DataTable changes, object commandBuilder)
        {
            OdbcCommandBuilder cb = (OdbcCommandBuilder) commandBuilder;
            return cb.GetDeleteCommand();
        }

        public override IDbCommand GetUpdateCommand(DataTable changes, object commandBuilder)
        {
            OdbcCommandBuilder cb = (OdbcCommandBuilder) commandBuilder;
            try
            {
                //HACK: Calling into the protected method OdbcCommandBuilder.GetUpdateCommand - but these are 
                //the only indentifiers that look promising to specify that the values are not to come from selected data
                MethodInfo methodInfo = typeof (OdbcCommandBuilder).GetMethod("GetUpdateCommand", BindingFlags.Instance | BindingFlags.NonPublic);
                // The non-public overload is called with the first changed row and false only when
                // it is found and changes has rows. An empty table, or any reflection error such
                // as an AmbiguousMatchException, falls back to the public GetUpdateCommand().
                if (methodInfo != null && changes.Rows.Count > 0)
                {
                    return (IDbCommand) methodInfo.Invoke(cb, new object[]{changes.Rows[0], false});
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("Error calling private GetUpdateCommand");
                Debug.WriteLine(e.Message);
            }

            return cb.GetUpdateCommand();
        }

        protected override void AssignParameterValueExt(IDataParameter param, object val)
        {
            // A value counts as null when it is a null reference, DBNull, or an INullable
            // reporting IsNull.
            INullable nullable = val as INullable;
            bool isNull = val == null ||
                          val is DBNull ||
                          nullable != null && nullable.IsNull;
            OdbcParameter o = (OdbcParameter) param;

            // A null-mapping parameter is switched to Int32 and gets 1 for a null source value and
            // DBNull otherwise; nothing else is assigned to it.
            if (o.SourceColumnNullMapping)
            {
                o.DbType = System.Data.DbType.Int32;
                if (!isNull)
                {
                    o.Value = DBNull.Value;
                }
                else
                {
                    o.Value = 1;
                }
                return;
            }

            if (isNull)
            {
                o.Value = DBNull.Value;
                return;
            }

            /* This condition must come before the following one because Date is an OdbcDate too */
            if (val is OdbcDate || val is OdbcTime)
            {
                o.DbType = System.Data.DbType.Object;
                o.Value = val;
                return;
            }
            // A DbType value of 0 is DbType.AnsiString. Only that case uses the base conversion;
            // any other DbType takes the value unchanged.
            if (param.DbType == 0)
                base.AssignParameterValueExt(param, val);
            else
                param.Value = val;
        }

        public override string GetCommandDisplayText(string commandText, bool maskPassword)
        {
            // The pattern splits an embedded ODBC connection string into the text up to PWD=
            // (group odbc) and the following word characters (group pwd); for example,
            // ODBC;DSN=x;UID=u;PWD=abc123 gives pwd abc123.
            Regex odbcPwdRe = new Regex("(?<odbc>ODBC;(DRIVER|DSN).*?PWD=)(?<pwd>[^\\W]*)");
            StringBuilder resultBuilder = new StringBuilder();
            // Null or empty text returns an empty string without being parsed.
            if (commandText != null && commandText.Length > 0)
            {
                Quest.QP5.Shell.Init(0);
                ParserShell.SetQp5SystemMessage();

                Quest.QP5.Shell shell = new Quest.QP5.Shell(Quest.QP5.Language.PostgreSQL);
                shell.SetParseInfoVersion(Quest.QP5.ParseInfoVersion.HARDCODE_TABLEREF_LIST);
                shell.SetLanguageExtensions(Quest.QP5.LanguageExtensions.PostgreSQL_Native);
                shell.MySqlAnsiQuotes = true;

                resultBuilder.Append(commandText);
                // Only SQL chunks that can be parsed are inspected. Table references in SELECT
                // expressions have the password part of their QNAME value rewritten.
                foreach (var chunk in shell.Chunks(commandText))
                {
                    if (chunk.ChunkType == Quest.QP5.ChunkType.SQL_CHUNK && chunk.CanBeParsed)
                    {
                        XmlDocument xmlDocument = chunk.ParseInfo(Quest.QP5.ParseInfoFlag.MARK_WORD | Quest.QP5.ParseInfoFlag.XREF);
                        XmlNodeList xmlList = xmlDocument.SelectNodes("/PARSEINFO/CHUNK/SELECT/EXPR//TABLE_REF_LIST//TABLE_REF");
                        foreach (XmlElement xmlElement in xmlList)
                        {
                            foreach (XmlElement xmlNode in xmlElement.ChildNodes)
                            {
                                if (xmlNode.Name == "QNAME")
                                {
                                    string value = xmlNode.GetAttribute("value");
                                    MatchEvaluator me;
                                    if (maskPassword)
                                        me = MaskPassword;
                                    else
                                        me = DecryptPassword;
                                    string newValue = odbcPwdRe.Replace(value, me);
                                    // StringBuilder.Replace changes every occurrence of the
                                    // original value in the whole text, not only the one in this
                                    // chunk.
                                    resultBuilder.Replace(value, newValue);
                                }
                            }
                        }
                    }
                    // Each chunk is disposed after use, whether it was parsed or not.
                    chunk.Dispose();
                }
            }
            return resultBuilder.ToString();
        }

        /// <summary>
        /// The mask length follows the decrypted password when Decrypt succeeds, otherwise the raw
        /// matched text; an undecryptable abc123 becomes six ● characters after PWD=.
        /// </summary>
        private string MaskPassword(Match match)
        {
            string pwd = match.Groups["pwd"].Value;
            string pwdDecrypted;
            try
            {
                pwdDecrypted = Encryption.Decrypt(pwd);
            }
            catch (FormatException)
            {
                pwdDecrypted = pwd;
            }
            if (pwdDecrypted == null)
                pwdDecrypted = pwd;

            return match.Groups["odbc"].Value + string.Empty.PadRight(pwdDecrypted.Length, '●');
        }

        /// <summary>
        /// Uses the same fallback rules as MaskPassword, but writes the decrypted text back in
        /// clear after the odbc prefix.
        /// </summary>
        private string DecryptPassword(Match match)
        {
            string pwd = match.Groups["pwd"].Value;
            string pwdDecrypted;
            try
            {
                pwdDecrypted = Encryption.Decrypt(pwd);
            }
            catch (FormatException)
            {
                pwdDecrypted = pwd;
            }
            if (pwdDecrypted == null)
                pwdDecrypted = pwd;
            return match.Groups["odbc"].Value + pwdDecrypted;
        }

        protected override bool AcceptParameter(DataRowVersion version)
        {
            // Adds DataRowVersion.Default to whatever row versions the base accepts.
            bool accepted = base.AcceptParameter(version) || version == DataRowVersion.Default;
            return accepted;
        }


        public override bool SupportColumnConstraints
        {
            get
            {
                // Column constraints are always reported as supported.
                return true;
            }
        }

        

        public override bool GenerateInsertValues(object row, StringBuilder builder, TrlCollection trlColumns)
        {
            // Builds a comma-separated value list for one DataRow or FastRow in a private buffer
            // and appends it to builder only on success, so a failure returns false and leaves
            // builder untouched.
            var values = new StringBuilder(2000);
            var first = true;

            var dr = row as DataRow;
            var fr = row as FastRow;

            var delimiter = ",";

            // Quote is asked for a format around {0}. When that format is longer than four
            // characters, its fifth character is doubled inside string values; for '{0}' that is
            // the closing quote.
            string singleQuotes = Scheme.Quote(this, "{0}", false);
            string doubleThese = singleQuotes.Length > 4 ? singleQuotes[4].ToString() : null;

            try
            {
                // A row that is neither a DataRow nor a FastRow fails here, and the catch turns
                // that into false.
                var ic = dr != null ? dr.Table.Columns.Count : fr.Table.Columns.Count;
                for (var i = 0; i < ic; i++)
                {
                    var col = dr != null
                                      ? new FastColumn(dr.Table.Columns[i])
                                      : fr.Table.Columns[i];

                    // Columns tagged Exclude or skip produce no value and no comma. trlColumns is
                    // still indexed by table position, so its entries line up with table columns
                    // rather than with emitted values.
                    if (col.ExtendedProperties.ContainsKey("Exclude") || col.ExtendedProperties.ContainsKey("skip"))
                        continue;

                    object cellValue = dr != null ? dr[i] : fr[i];
                    ITrlDatatype columnTrl = trlColumns != null && i < trlColumns.Count ? trlColumns[i] as ITrlDatatype : null;

                    if (first)
                        first = false;
                    else
                        values.Append(delimiter);

                    string decimalNum;
                    // Values that TryDecimalNumber accepts are written with en-US formatting, so
                    // 1234.5 keeps a dot as the decimal separator whatever the current culture is;
                    // every other value goes through GenerateColumnInsertValue.
                    if (TryDecimalNumber(cellValue, out decimalNum, new CultureInfo("en-US").NumberFormat))
                        values.Append(decimalNum);
                    else
                        GenerateColumnInsertValue(cellValue, values, columnTrl, singleQuotes, doubleThese);
                }
            }
            catch (Exception e)
            {
                return false;
            }

            builder.Append(values.ToString());

            return true;
        }

        private void GenerateColumnInsertValue(object cellValue, StringBuilder builder, ITrlDatatype columnTrl, string quotes, string doubleThese)
        {
            // A null reference, DBNull and a null INullable all become the SQL keyword null.
            if (cellValue is DBNull || cellValue == null || (cellValue is INullable && ((INullable) cellValue).IsNull))
            {
                builder.Append("null");
                return;
            }

            // A TimeSpan, or any value in a TIME column, is written as a time string. One hour
            // thirty minutes gives '01:30:00', a DateTime uses its TimeOfDay, and any other value
            // falls back to 00:00:00.
            if (cellValue is TimeSpan || (columnTrl != null && columnTrl.Datatype.Equals("TIME", StringComparison.InvariantCultureIgnoreCase)))
            {
                string strTime = TimeSpan.Zero.ToString();

                if (cellValue is TimeSpan)
                    strTime = ((TimeSpan) cellValue).ToString();
                else if (cellValue is DateTime)
                    strTime = ((DateTime) cellValue).TimeOfDay.ToString();

                // While hasPgCatalogAccess holds, OdbcDBType is PostgreSQL_Native, so the default
                // quoting here and the plain yyyy-MM-dd and u branches below are the ones taken.
                switch (OdbcDBType)
                {
                    case "Teradata":
                        builder.AppendFormat("CAST('{0}' as TIME(0))", strTime);
                        break;
                    default:
                        builder.AppendFormat("'{0}'", strTime);
                        break;
                }
            }
            else if (cellValue is DateTime || (columnTrl != null && columnTrl.Datatype.Equals("DATE", StringComparison.InvariantCultureIgnoreCase)))
            {
                // A value that is not a DateTime but sits in a DATE column is parsed from its
                // text; when parsing fails, TryParse sets the date to DateTime.MinValue.
                DateTime date = DateTime.Now;
                if (cellValue is DateTime)
                    date = (DateTime) cellValue;
                else
                    DateTime.TryParse(cellValue.ToString(), out date);

                if (columnTrl != null)
                {
                    /* User Optioned case*/
                    switch (columnTrl.Datatype.ToUpper())
                    {
                        case "DATETIME YEAR TO DAY":
                        case "DATE":
                            if (OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0)
                                builder.AppendFormat("CAST('{0}' as DATE)", date.ToString("yyyy-MM-dd"));
                            else if (OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0)
                                builder.AppendFormat(quotes, date.ToString("MM/dd/yyyy"));
                            else
                                builder.AppendFormat(quotes, date.ToString("yyyy-MM-dd"));
                            break;
                        case "DATETIME":
                        case "DATETIME YEAR TO SECOND":
                        // Timestamp-like types use the universal sortable u format with the
                        // trailing Z removed, giving yyyy-MM-dd HH:mm:ss inside the quote format.
                        case "TIMESTAMP":
                            if (OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0)
                                builder.AppendFormat("CAST('{0}' as TIMESTAMP(0))", date.ToString("u").TrimEnd('z', 'Z'));
                            else
                                builder.AppendFormat(quotes, ((DateTime) cellValue).ToString("u").TrimEnd('z', 'Z'));
                            break;
                        case "DATETIME HOUR TO SECOND":
                            builder.AppendFormat(quotes, ((DateTime) cellValue).TimeOfDay.ToString());
                            break;
                        default:
                            builder.AppendFormat(quotes, ((DateTime) cellValue).ToString("u").TrimEnd('z', 'Z'));
                            break;
                    }
                }
                else
                {
                    builder.AppendFormat(quotes, ((DateTime) cellValue).ToString("u").TrimEnd('z', 'Z'));
                }
            }
            else if (cellValue is string)
            {
                string val = cellValue.ToString();
                // Each character of doubleThese found in the value is doubled; for example, it's
                // becomes it''s when the quote is a single quote.
                if (doubleThese != null && val.IndexOfAny(doubleThese.ToCharArray()) != -1)
                {
                    foreach (var c in doubleThese)
                    {
                        string doubled = c.ToString() + c;
                        val = val.Replace(c.ToString(), doubled);
                    }
                }
                builder.AppendFormat(quotes, val);
            }
            else if (cellValue is byte[])
            {
                // Binary values are not rendered and are written as null.
                builder.Append("null");
            }
            else
            {
                bool isStr;
                string strValue;
                // Remaining types use ValueToSQLLiteral. A string-like literal is wrapped in
                // single quotes, and a failed conversion falls back to ToString().
                if (ValueToSQLLiteral(cellValue, out isStr, out strValue, false))
                {
                    if (isStr)
                        builder.AppendFormat("'{0}'", strValue);
                    else
                        builder.Append(strValue);
                }
                else
                    builder.Append(cellValue.ToString());
            }
        }

        public override bool TryDateTimeColumnValue(object value, out string dateTimeString, ITrlDatatype columnTrl, string dataType, string formatString, bool useCurrentCulture)
        {
            // A null or DBNull value returns true with a null string. An INullable reporting
            // IsNull reaches the later check and returns false, as does any value that is neither
            // a time nor a date.
            dateTimeString = null;

            if (value == null || value.GetType() == typeof (System.DBNull) || value == System.DBNull.Value)
                return true;

            // An empty format defaults to u, and a column definition's datatype replaces the
            // dataType argument.
            if (string.IsNullOrEmpty(formatString))
                formatString = "u";

            if (columnTrl != null)
                dataType = columnTrl.Datatype;

            if (value == null || value is DBNull || (value is System.Data.SqlTypes.INullable && ((System.Data.SqlTypes.INullable) value).IsNull))
                return false;

            // Times follow the same rules as insert values, except that OdbcTime is also accepted
            // and rendered by its ToString().
            if (value is TimeSpan || value is OdbcTime || (!string.IsNullOrEmpty(dataType) && dataType.Equals("TIME", StringComparison.InvariantCultureIgnoreCase)))
            {
                string strTime = TimeSpan.Zero.ToString();
                if (value is TimeSpan)
                    strTime = ((TimeSpan) value).ToString();
                else if (value is DateTime)
                    strTime = ((DateTime) value).TimeOfDay.ToString();
                else
                    strTime = value.ToString();
                dateTimeString = strTime;

                return true;
            }
            else if (value is DateTime || value is OdbcDate || (!string.IsNullOrEmpty(dataType) && dataType.Equals("DATE", StringComparison.InvariantCultureIgnoreCase)))
            {
                DateTime date = DateTime.Now;
                if (value is DateTime)
                    date = (DateTime) value;
                else if (value is OdbcDate)
                    date = ((OdbcDate) value).Value;
                else
                    DateTime.TryParse(value.ToString(), out date);

                // Without useCurrentCulture, DATE types give yyyy-MM-dd and timestamps use the
                // format string minus a trailing Z. With it, the base formats the value using the
                // grid's date or date-time format.
                if (!string.IsNullOrEmpty(dataType))
                {
                    /* User Optioned case*/
                    switch (dataType.ToUpperInvariant())
                    {
                        case "DATETIME YEAR TO DAY":
                        case "DATE":
                            if (useCurrentCulture)
                                base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType, GridSettings.Instance.DateFormat, useCurrentCulture);
                            else
                                dateTimeString = date.ToString("yyyy-MM-dd");
                            break;
                        case "DATETIME":
                        case "DATETIME YEAR TO SECOND":
                        case "TIMESTAMP":
                            if (useCurrentCulture)
                                base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType, GridSettings.Instance.DateTimeFormat, useCurrentCulture);
                            else
                                dateTimeString = date.ToString(formatString).TrimEnd('z', 'Z');
                            break;
                        case "DATETIME HOUR TO SECOND":
                            // HOUR TO SECOND always formats the time of day with the grid's time
                            // format, whatever useCurrentCulture says.
                            dateTimeString = date.TimeOfDay.ToString(GridSettings.Instance.TimeFormat);
                            break;
                        default:
                            if (useCurrentCulture)
                                base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType, formatString, useCurrentCulture);
                            else
                                dateTimeString = date.ToString(formatString).TrimEnd('z', 'Z');
                            break;
                    }
                }
                else
                {
                    if (useCurrentCulture)
                        base.TryDateTimeColumnValue(date, out dateTimeString, columnTrl, dataType, formatString, useCurrentCulture);
                    else
                        dateTimeString = date.ToString(formatString).TrimEnd('z', 'Z');
                }

                return true;
            }
            else
                return false;
        }

        #endregion

        private void conn_InfoMessage(object sender, OdbcInfoMessageEventArgs e)
        {
            // Driver info messages from any connection built by CreateConnection are sent to the
            // output under a Connection category tied to the sending connection.
            OutputEventArgs.OutputCategory category = new OutputEventArgs.OutputCategory(Global.GetString("Connection"), this, (IDbConnection) sender);
            NotificationManager.SendOutput(this, category, e.Message);
        }

        public override void SpecialExecute(SpecialExecuteContext context)
        {
            base.SpecialExecute(context);
        }

        public override bool OdbcNeedCopyCurrent
        {
            get
            {
                // True once OdbcCreateCopy has produced a copy, or whenever NeedCopy is false.
                return current || !NeedCopy;
            }
        }

        private string CopyFilename
        {
            get
            {
                // The temp folder under the local application data is created when missing. The
                // file name is EncodedHash of DefaultSchema plus that name's extension, so a name
                // ending in .db keeps .db and a name without an extension gets none.
                string tempDir = Path.Combine(Global.ApplicationLocalData, "temp");
                if (!Directory.Exists(tempDir))
                    Directory.CreateDirectory(tempDir);
                // Reading DefaultSchema may borrow a permanent connection when no schema is
                // configured.
                string db = DefaultSchema;
                return Path.Combine(tempDir, Global.EncodedHash(db) + Path.GetExtension(db));
            }
        }

        private bool current;

        public override string OdbcCreateCopy()
        {
            string copy = CopyFilename;
            // All connections are locked and closed so the database file is not held open while it
            // is copied.
            var connections = LockAllConnections();
            try
            {
                foreach (var connection in connections)
                {
                    connection.Close();
                }
                // An old copy is deleted first because File.Copy without an overwrite flag throws
                // when the target exists.
                if (File.Exists(copy))
                    File.Delete(copy);
                File.Copy(ConnectOptions.Database, copy);
                // current is set only after a successful copy, which makes OdbcNeedCopyCurrent
                // true.
                current = true;
            }
            finally
            {
                // Connections are reopened whether or not the copy succeeded, and the nested
                // finally unlocks them even if reopening throws.
                try
                {
                    foreach (var connection in connections)
                    {
                        connection.Open();
                    }
                }
                finally
                {
                    UnlockAllConnections(connections);
                }
            }
            return copy;
        }

        public override string GetPublishingName(string schema, bool isRALLEREXSupportNoSchema, out bool schemaSpecific)
        {
            // Without schema support the name is prefix_DescriptionShort. With it, the schema is
            // appended and schemaSpecific is set, so prefix P, description db and schema public
            // give P_db_public.
            schemaSpecific = false;

            string prefix = this.GetPublishingPrefix();
            string defValue = null;

            if (!Capabilities.HasSchema)
                defValue = ConnectOptions.DescriptionShort;
            else
            {
                defValue = ConnectOptions.DescriptionShort + "_" + schema;
                schemaSpecific = true;
            }


            return prefix + "_" + defValue;
        }

        public override DataRow LoadDataRow(DataTable table, FastTable fastTable, object[] originalRow, object[] newRow)
        {
            return base.LoadDataRow(table, fastTable, originalRow, newRow);
        }

        #region Implementation of IDataTypeList

        /// <summary>
        /// This method returns the PostgreSql data types.
        /// </summary>
        /// <returns>The array of PostgreSql data types.</returns>
        public string[] GetDataTypes()
        {
            // Each real type name is mapped and duplicates are dropped in first-seen order, so
            // INT4 and INT8 yield a single Int entry; names with no mapping pass through
            // unchanged.
            string[] realTypes = GetDataTypeNames();
            List<string> logicalTypes = new List<string>();
            foreach (string type in realTypes)
            {
                string logicalType = DatabaseDataTypeToODBCtype(type);
                if (!logicalTypes.Contains(logicalType))
                    logicalTypes.Add(logicalType);
            }
            return logicalTypes.ToArray();
        }

        private string DatabaseDataTypeToODBCtype(string datatype)
        {
            // Comparison uses the upper-cased name, but unmapped names are returned in their
            // original case, so bool stays bool. FLOAT8 maps to Double, while FLOAT4 and REAL map
            // to Numeric.
            string compType = datatype.ToUpper();
            if (compType== "SERIAL" || compType.Equals("INT8")  || compType.Equals("INT4") || compType.Equals("INT2") || compType.Equals("INTEGER"))
            {
                datatype = "Int";
            }
            else if (compType == "BIT" || compType == "VARBIT")
            {
                datatype = "Binary";
            }
            else if (compType == "BYTEA")
            {
                datatype = "Binary";
            }
            else if (compType == "CHAR")
            {
                datatype = "Char";
            }
            else if (compType == "DATE")
            {
                datatype = "Date";
            }
            else if (compType == "FLOAT8")
            {
                datatype = "Double";
            }
            else if (compType == "FLOAT4" || compType == "NUMERIC" || compType == "REAL")
            {
                datatype = "Numeric";
            }
            else if (compType == "TEXT")
            {
                datatype = "Text";
            }
            else if (compType == "TIME")
            {
                datatype = "Time";
            }
            else if (compType == "TIMESTAMPTZ")
            {
                datatype = "Timestamp";
            }
            else if (compType == "VARCHAR")
            {
                datatype = "VarChar";
            }
            else if (compType == "NUMBER" || compType == "CURRENCY")
            {
                datatype = "Numeric";
            }
            return datatype;
        }

        #endregion

        public static void Init()
        {
            // Registers SET SEARCH_PATH = {0} as the statement that changes the current schema for
            // the PostgreSQL provider type from its minimum version on, with the schema name
            // formatted into {0}.
            ChangeCurrentDatabase.Add("SET SEARCH_PATH = {0}", PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }
    }
}
