using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using DevExpress.Export;
using DevExpress.Printing.ExportHelpers;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using Microsoft.Win32;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Excel;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.LocalStorage;
using Quest.Toad.Logging;
using Quest.Toad.Notification;
using Quest.Toad.NativeOdbc;
using Quest.Toad.NativeOdbc.OdbcTypes;
using Quest.Toad.Odbc.ReadRow;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.SchemaList;
using Quest.Toad.Parser;
using Quest.Toad.Processing;
using Quest.Toad.SupportBundle;
using Quest.Toad.TextCsv;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using OdbcType = Quest.Toad.NativeOdbc.OdbcAPI.OdbcType;
using OdbcConnectionStringBuilder = System.Data.Odbc.OdbcConnectionStringBuilder;

namespace Quest.Toad.Odbc {
	public partial class OdbcToadConnection : Connection, IOdbcDbType {
		#region Private Members

		private readonly Dictionary<IDbConnection, int> connectionID = new Dictionary<IDbConnection, int>();
		private ConnectionCapabilities _connectionCapabilities;
		internal XmlDocument doc;
		internal XmlDocument docHeterogeneous;
		private string _extraConnectionInfo = string.Empty;
		private string _extraColumnInfo = string.Empty;
		private SchemeDefinition schemeDefinition;
		private int idSeed;
		private readonly Hashtable parseSupport = new Hashtable(50);
		private OdbcExplain odbcExplain;
		private string[] _dataTypeNames;
		private bool _ignoreWarning;
		private string _odbcdbtype;
		private string[] _odbcTableTypes;
		private bool current;

		#endregion Private Members

		#region Constructors

		public OdbcToadConnection(OdbcProvider connectionProvider, OdbcConnectMediator mediator)
			: base(connectionProvider, mediator, new OdbcRowReaderFactory(mediator)) {
			odbcExplain = new OdbcExplain();
			_odbcTableTypes = null;
		}

		#endregion Constructors

		#region Overridable Members

		/// <summary>
		/// Dispose of the connection.
		/// </summary>
		/// <param name="inDispose"></param>
		protected override void Dispose(bool inDispose) {
			base.Dispose(inDispose);

			try {
				if (inDispose && odbcExplain != null) odbcExplain.Dispose();
			}
			finally {
				odbcExplain = null;
			}
		}

		public string ExtraColumnInfoName {
			get {
				if (!string.IsNullOrEmpty(_extraColumnInfo)) return _extraColumnInfo;

				var conn = (NativeOdbcConnection) Db();
				try {
					_extraColumnInfo = conn.DataSourceInformation.SchemaTerm;
				}
				finally {
					Release(conn);
				}
				// An empty schema term is shown as "Owner" and is not cached, so the driver is
				// queried again on the next call.
				return string.IsNullOrEmpty(_extraColumnInfo) ? Global.GetString("Owner") : _extraColumnInfo;
			}
		}

		public bool SupportProcedureSource {
			get {
				if (OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
				    IsPostgreSql || IsRedShift ||
				    OdbcDBType.IndexOf("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
					return true;
				return false;
			}
		}

		public bool IsFileBasedDatabase {
			get {
				var conn = (NativeOdbcConnection) Db();
				try {
					// A catalog-capable driver with no schema term and exactly one schema is
					// treated as a single file.
					if (conn.HasCatalogSupport && string.IsNullOrEmpty(conn.DataSourceInformation.SchemaTerm)) {
						var schemas = conn.GetSchemaList();
						if (schemas.Count == 1) return true;
					}
				}
				finally {
					Release(conn);
				}

				return false;
			}
		}

		/// <summary>
		/// Gets the current default schema/database.
		/// </summary>
		public override string DefaultSchema {
			get {
				// An explicit database in the connect options always wins; AS/400 otherwise
				// returns the do-not-change marker instead of querying.
				if (!string.IsNullOrEmpty(ConnectOptions.Database)) return ConnectOptions.Database;

				var conn = (NativeOdbcConnection) Db();
				try {
					if (IsAS400) return Global.DoNotChangeDefaultSchemaString;

					return !string.IsNullOrEmpty(conn.Database) ? conn.Database : conn.CurrentSchema;
				}
				finally {
					Release(conn);
				}
			}
		}

		/// <summary>
		/// Gets the sytax for the connection.
		/// </summary>
		public override TrlScheme Scheme {
			get { return Capabilities.Heterogeneous ? new HeterogeneousOdbcScheme() : new OdbcScheme(); }
		}

		/// <summary>
		/// Gets the trl tree implementation for this connection.
		/// </summary>
		public override ITrl TypeTrl {
			get { return SchemeDefinition.CreateTypeTrl(this); }
		}

		public virtual SchemeDefinition SchemeDefinition {
			get { return schemeDefinition; }
		}

		/// <summary>
		/// Gets the schema tree node to be displayed.
		/// </summary>
		public override ITrl SchemaTrl {
			get {
				var schemaType = SchemeDefinition.SchemaType;
				return schemaType.BaseTrlImplementation.CreateTrl(this, TypeTrlPath + schemaType.Id, schemaType);
			}
		}

		/// <summary>
		/// Gets the shell for this connection.
		/// </summary>
		public override IParser Parser {
			get {
				Shell shell;
				Shell.Init(0);
				ParserShell.SetQp5SystemMessage();
				if (OdbcDBType.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0) {
					shell = new Shell(Language.Oracle);
					shell.SetLanguageExtensions(LanguageExtensions.Placeholders);
				}
				else if (OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0) {
					shell = new Shell(Language.Oracle);
					shell.SetLanguageExtensions(LanguageExtensions.Placeholders);
				}
				else if ((OdbcDBType.IndexOf("DB2", StringComparison.InvariantCultureIgnoreCase) >= 0) || OdbcDBType.StartsWith("AS", StringComparison.InvariantCultureIgnoreCase)) {
					shell = new Shell(Language.DB2);
					shell.SetLanguageExtensions(LanguageExtensions.Placeholders);
				}
				else if (OdbcDBType.IndexOf("SQL Server", StringComparison.InvariantCultureIgnoreCase) >= 0) {
					shell = new Shell(Language.SqlServer);
					shell.SetLanguageExtensions(LanguageExtensions.Placeholders);
				}
				else if (OdbcDBType.IndexOf("Access", StringComparison.InvariantCultureIgnoreCase) >= 0) {
					shell = new Shell(Language.JetSQL);
					if (Capabilities.Heterogeneous) {
						shell.SetLanguageExtensions(LanguageExtensions.Placeholders | LanguageExtensions.PIVOT);
					} else {
						shell.SetLanguageExtensions(LanguageExtensions.TableQuestionMarkColumn | LanguageExtensions.Placeholders);
					}
				}
				else if (OdbcDBType.IndexOf("Excel", StringComparison.InvariantCultureIgnoreCase) >= 0) {
					shell = new Shell(Language.JetSQL);
					shell.SetLanguageExtensions(LanguageExtensions.TableQuestionMarkColumn | LanguageExtensions.Placeholders);
				} else if (OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("RedShift", StringComparison.InvariantCultureIgnoreCase) >= 0) {
					shell = new Shell(Language.Netezza);
					shell.SetLanguageExtensions(LanguageExtensions.Placeholders);
				}
				else if (IsCsvText) {
					shell = new Shell(Language.TextCsv);
					shell.SetLanguageExtensions(LanguageExtensions.TableQuestionMarkColumn | LanguageExtensions.Placeholders);
				}
				else if (OdbcDBType.IndexOf("Impala", StringComparison.InvariantCultureIgnoreCase) >= 0) {
					shell = new Shell(Language.Impala);
					shell.SetLanguageExtensions(LanguageExtensions.TableQuestionMarkColumn | LanguageExtensions.Placeholders);
				}
				else {
					shell = new Shell(Language.Oracle);
					shell.SetLanguageExtensions(LanguageExtensions.TableQuestionMarkColumn | LanguageExtensions.Placeholders);
				}
				shell.SetParseInfoVersion(ParseInfoVersion.Version_3_1_2);
				shell.UserBatchRegexp = "^([ \t]*[tT][oO][aA][dD])?[ \t]*:.*$";
				shell.ParameterPrefix = ":";
				// ':' is the parameter prefix for every dialect; a line that starts with an
				// optional "toad" followed by ':' is treated as a user batch command.
				return UseUnChunkParser ? new UnchunkedParserShell(shell) : (IParser) new ParserShell(shell);
			}
		}

		/// <summary>
		/// Gets the simplest applicable string database type based on size
		/// </summary>
		/// <param name="size">The max length of the string field</param>
		/// <returns></returns>
		public override string GetSimpleStringDatatype(int size) {
			var conn = Db() as NativeOdbcConnection;
			try {
				if ((conn != null) && conn.IsClouderaImpala) return "STRING";
				// -1 means unbounded length and gives plain VARCHAR; Impala always uses STRING.
				return size == -1 ? "VARCHAR" : string.Format("VARCHAR({0})", size);
			}
			finally {
				Release(conn);
			}
		}

		/// <summary>
		/// Gets the simplest applicable DateTime database type
		/// </summary>
		/// <returns></returns>
		public override string GetDateTimeDatatype() {
			return (OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0) ? "DATETIME YEAR TO FRACTION(5)" : "TIMESTAMP"; // support for milliseconds/nanoseconds
		}

		/// <summary>
		/// Gets the simplest applicable Time database type
		/// </summary>
		/// <returns></returns>
		public override string GetTimeDatatype() {
			if (OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0)
				return "DATETIME HOUR TO SECOND";
			return OdbcDBType.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0 ? "NVARCHAR2(30)" : "TIME";
		}

		/// <summary>
		/// Gets the simplest applicable integer database type
		/// </summary>
		/// <returns></returns>
		public override string GetIntegerDatatype() {
			if (OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0)
				return "INTEGER";
			if (OdbcDBType.IndexOf("POSTGRES", StringComparison.InvariantCultureIgnoreCase) >= 0)
				return "INT4";
			return "INT";
		}

		/// <summary>
		/// Gets the simplest applicable bigint database type
		/// </summary>
		/// <returns></returns>
		public override string GetBigIntegerDatatype() {
			if (OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("POSTGRES", StringComparison.InvariantCultureIgnoreCase) >= 0)
				return "INT8";
			if (OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0)
				return "BIGINT";
			// Access has no 64-bit integer type, so DOUBLE stands in for big integers.
			if (OdbcDBType.IndexOf("ACCESS", StringComparison.InvariantCultureIgnoreCase) >= 0)
				return "DOUBLE";
			return "INT";
		}

		/// <summary>
		/// Gets all the necessary info for the support bundle.
		/// </summary>
		public override string SupportBundleInfo {
			get {
				var info = new StringBuilder();

				/* Add any extra connection info */
				info.AppendLine("********************************************************************************");
				info.AppendLine("ODBC Extra Connection Information");
				info.AppendLine("********************************************************************************");
				info.AppendLine(_extraConnectionInfo);
				info.AppendLine();

				var nconn = (NativeOdbcConnection) Db();
				try {
					info.AppendLine("********************************************************************************");
					info.AppendLine("ODBC Connection Information");
					info.AppendLine("********************************************************************************");
					info.Append("Database: ");
					info.AppendLine(nconn.Database);
					info.Append("Data Source: ");
					info.AppendLine(nconn.DataSource);
					info.Append("Driver: ");
					info.AppendLine(nconn.DriverInformation.DriverName);
					info.Append("Version: ");
					info.AppendLine(nconn.ServerVersion);
					info.Append("ODBC Driver: ");
					var parser = new ConnectionStringParser(nconn.ConnectionString);
					info.AppendLine(OdbcUtils.GetODBCDriverForDSN(parser.Dsn));
					info.Append("ODBC Username: ");
					info.AppendLine(parser.Username);
					info.AppendLine();

					/* Add all info obtained from SQLGetInfo */
					info.AppendLine("********************************************************************************");
					info.AppendLine("ODBC DBMS Information");
					info.AppendLine("********************************************************************************");
					info.AppendLine(nconn.DBMSInformation.ToString());

					info.AppendLine("********************************************************************************");
					info.AppendLine("ODBC Driver Information");
					info.AppendLine("********************************************************************************");
					info.AppendLine(nconn.DriverInformation.ToString());

					info.AppendLine("********************************************************************************");
					info.AppendLine("ODBC Data Source Information");
					info.AppendLine("********************************************************************************");
					info.AppendLine(nconn.DataSourceInformation.ToString());

					info.AppendLine("********************************************************************************");
					info.AppendLine("ODBC Supported SQL Information");
					info.AppendLine("********************************************************************************");
					info.AppendLine(nconn.SupportedSQLInformation.ToString());

					info.AppendLine("********************************************************************************");
					info.AppendLine("ODBC SQL Limits Information");
					info.AppendLine("********************************************************************************");
					info.AppendLine(nconn.SqlLimitsInformation.ToString());

					info.AppendLine("********************************************************************************");
					info.AppendLine("ODBC Scalar Function Information");
					info.AppendLine("********************************************************************************");
					info.AppendLine(nconn.ScalarFunctionInformation.ToString());

					info.AppendLine("********************************************************************************");
					info.AppendLine("User ODBC.INI");
					info.AppendLine("********************************************************************************");
					info.AppendLine(SupportBundle.SupportBundle.GetRegistryInfo(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI")));

					info.AppendLine("********************************************************************************");
					info.AppendLine("System ODBC.INI");
					info.AppendLine("********************************************************************************");
					info.AppendLine(SupportBundle.SupportBundle.GetRegistryInfo(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI")));

					info.AppendLine("********************************************************************************");
					info.AppendLine("System ODBCINST.INI");
					info.AppendLine("********************************************************************************");
					info.AppendLine(SupportBundle.SupportBundle.GetRegistryInfo(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI")));
				}
				finally {
					Release(nconn);
				}
				return info.ToString();
			}
		}

		/// <summary>
		/// Perform some preparation on the text of a chunk before passing it to the DB.
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="chunkType"></param>
		/// <returns></returns>
		public override string PrepareSqlText(string sql, ChunkTypes chunkType) {
			if (((OdbcConnectMediator) ConnectOptions).StripComments) {
				var sb = new StringBuilder();
				// Strips everything after the first "--" on each line, including a "--" inside a
				// quoted string literal, so a literal containing "--" is cut short.
				foreach (var line in sql.Split('\n')) {
					var cleanLine = line;
					if (line.Contains("--")) cleanLine = line.Substring(0, line.IndexOf("--"));
					sb.AppendLine(cleanLine.TrimEnd('\n', '\r'));
				}

				// line is commented if it contains the start of block comment
				// and then lines are commented until the end of block comment is found
				// lines after that are not commented until the next start of block
				// once you get into a block, lines within the block are removed
				var result = new StringBuilder();
				var inBlock = false;
				foreach (var line in sb.ToString().Split('\n')) {
					if (!inBlock && line.Contains("/*")) {
						inBlock = true;
						int start = line.IndexOf("/*", StringComparison.Ordinal);
						if (start > 0) result.AppendLine(line.Substring(0, start).TrimEnd('\n', '\r'));
						if (line.Contains("*/") && line.IndexOf("*/", start, StringComparison.Ordinal) < line.Length) { // for the case where the whole block is on one line
							start = line.IndexOf("*/", start, StringComparison.Ordinal) + 2;
							result.AppendLine(line.Substring(start, line.Length - start).TrimEnd('\n', '\r'));
							inBlock = false;
						}
					}
					else if (inBlock && line.Contains("*/")) {
						int start = line.IndexOf("*/") + 2;
						result.AppendLine(line.Substring(start, line.Length - start).TrimEnd('\n', '\r'));
						inBlock = false;
					}
					else if (!inBlock) {
						result.AppendLine(line.TrimEnd('\n', '\r'));
					}
				}
				// Trailing newlines are trimmed so the result does not grow by one line break per
				// pass through AppendLine.
				return result.ToString().TrimEnd('\n', '\r');
			}
			return base.PrepareSqlText(sql, chunkType);
		}

		/// <summary>
		/// Begin a transaction on the given connection.
		/// </summary>
		/// <param name="connection">Connection on which to place the transaction.</param>
		/// <returns>The native transaction object for this connection.</returns>
		protected override object BeginTransaction(IDbConnection connection) {
			var nativeConnection = (NativeOdbcConnection) connection;
			object SyncRoot = SyncObject(connection);
			Lock.Acquire(SyncRoot);
			try {
				// In auto-commit mode, true is returned instead of a transaction object, and
				// Commit and Rollback ignore it because it is not an IDbTransaction.
				if (AutoCommit == true) {
					nativeConnection.SetAutoCommit(true);
					return true;
				}

				nativeConnection.SetAutoCommit(false);
				return connection.BeginTransaction(IsolationLevel.ReadCommitted);
			}
			catch (NativeOdbcException ex) {
				NativeOdbc.Debug.WriteLine("Begin Transaction not supported. " + ex.Message);
			}
			finally {
				Lock.Release(SyncRoot);
			}
			// Null is returned when the driver rejects the auto-commit change, so no transaction
			// is tracked.
			return null;
		}

		/// <summary>
		/// Get the string representation of a parameter reference.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public override string ParameterName(string fieldName) {
			return ParameterMarker;
		}

		/// <summary>
		/// Get the string representation of a parameter reference.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public override string BindingString(string fieldName) {
			return ParameterMarker;
		}

		/// <summary>
		/// Get the string representation of a nonspecific parameter reference.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public override string UnnamedBinding(int index) {
			return ParameterMarker;
		}

		/// <summary>
		/// Gets the token to represent a parameter within SQL text.
		/// </summary>
		public override string ParameterMarker {
			get { return SchemeDefinition.ParameterMarker; }
		}

		/// <summary>
		/// Change the database to in use by this connection.  This should not
		/// cause the connection to move to a different database server.  The data
		/// must exist in the same repository.
		/// </summary>
		/// <param name="conn">The connection object whose database to change</param>
		/// <param name="database">The name of the database to switch to</param>
		public override void ChangeSchema(IDbConnection conn, string database) {
			if (DoNotChangeCurrentSchema(database)) return;

			object SyncRoot = SyncObject(conn);
			Lock.Acquire(SyncRoot);
			try {
				EnsureOpenConnection(conn, false);
				//so lets try to change and then check the error to see that the requested database does attempted to be changed
				var nconn = (NativeOdbcConnection) conn;
				try {
					nconn.ChangeDatabase(database);
				}
				catch (Exception e) {
					// The change is retried once, and only when the failure is recognized as a
					// lost connection that was restarted; any other error is rethrown.
					if (CheckRestartConnectionException(false, e, conn)) nconn.ChangeDatabase(database);
					else throw;
				}
			}
			finally {
				Lock.Release(SyncRoot);
			}
		}

		/// <summary>
		/// Gets the capabilities of the connection.
		/// </summary>
		public override ConnectionCapabilities Capabilities {
			get {
				// Before a connection is open, capabilities are computed on each call with the
				// owner flag defaulting to true and are not cached; they are cached only once
				// GenerateCapabilities runs with a real connection.
				if (_connectionCapabilities == null) return GenerateCapabilities(null);
				return _connectionCapabilities;
			}
		}

		private ConnectionCapabilities GenerateCapabilities(IDbConnection dbConnection) {
			var nConn = (NativeOdbcConnection) dbConnection;
			// The owner flag stays true whenever no connection is supplied.
			var nc = true; // This information is not readily available through ODBC, so we do the best we can with this flag.
			if (nConn != null) nc = nConn.HasOwner;

			ConnectionCapabilities retVal;
			// sub-providers don't have the same capabilities...
			if (Provider.Type == "Access" && ConnectOptions.Name == "Heterogeneous Query Connection")
				retVal = new ConnectionCapabilities(true, false, true, true, true, false, nc, false, true, false, true, false, DefaultReadOnly(), false, false, false, CommandBehavior.SchemaOnly, CommandBehavior.SchemaOnly, false, false);
			else if (IsExcel || IsAccess)
				retVal = new ConnectionCapabilities(true, false, true, true, true, false, nc, false, false, false, false, false, DefaultReadOnly(), false, false, false, CommandBehavior.SchemaOnly, CommandBehavior.SchemaOnly, false, false);
			else if (Provider.Type.Equals("TextCsv"))
				retVal = new ConnectionCapabilities(true, false, true, true, true, false, nc, false, false, false, false, false, true, false, false, false, CommandBehavior.SchemaOnly, CommandBehavior.SchemaOnly, false, false);
			else
				retVal = new ConnectionCapabilities(true, false, true, true, true, false, nc, false, true, false, false, true, DefaultReadOnly(), false, false, false, CommandBehavior.SchemaOnly, CommandBehavior.SchemaOnly, false, false);

			// Only a result built from a live connection is stored, so the cached value always
			// reflects the driver's owner support.
			if (nConn != null) _connectionCapabilities = retVal;
			return retVal;
		}

		private void SybaseStoredProcedureCheck(IDbConnection conn) {
			//if connection opens verify the sp_version procedure exists
			if (conn.State.Equals(ConnectionState.Open) && conn is NativeOdbcConnection && ((NativeOdbcConnection) conn).DriverInformation.DriverName.Equals("Adaptive Server Enterprise", StringComparison.InvariantCultureIgnoreCase)) {
				//validate version of sp_version
				var data = ((NativeOdbcConnection) conn).ExecuteSQL("exec sp_version");
				if (data != null) {
					foreach (FastRow row in data.Rows) {
						if (row["Script"] != null) {
							if (row["Script"].ToString().StartsWith("ODBC MDA", StringComparison.InvariantCultureIgnoreCase)) {
								return;
							}
						}
					}
				}
				//if we've reached here the procedure doesn't exist or its no the right one
				conn.Close();
				var tmessage = Global.GetString("The ODBC MDA procedures have not been installed on this database.  Please ask database administrator to install.");
				ConfirmationForm.Show(SystemIcons.Error, tmessage);
				_extraConnectionInfo = tmessage;
				throw new DatabaseException(Global.GetString("An error has occurred while establishing a connection to the server."), this);
			}
		}

		/// <summary>
		/// Verifies the ODBC isolation level and changes it if a non-default one has been specified.
		/// </summary>
		/// <param name="connection">Open NativeOdbcConnection for this connection.</param>
		private void CheckIsolationLevel(IDbConnection connection) {
			var nativeConnection = (NativeOdbcConnection) connection;
			var defaultIsoLevel = (uint) nativeConnection.DataSourceInformation.TransactionIsolationOption;
			var currentIsoLevel = ((OdbcConnectMediator) ConnectOptions).IsolationLevel;

			// If a non-driver-default isolation level has been defined, set it before continuing.
			if (currentIsoLevel != 0 && currentIsoLevel != defaultIsoLevel)
				nativeConnection.SetIsolationOption((OdbcAPI.TXN_ISOLATION_OPTION) currentIsoLevel);
		}

		/// <summary>
		/// Check the driver using the information in the *ODBCDRIVERS.ini file.
		/// </summary>
		/// <param name="connection">The connection to check</param>
		private void CheckDriver(IDbConnection connection) {
			// The driver dialog is shown at most once per instance; cancelling closes the
			// connection and aborts the open.
			if (!_ignoreWarning) {
				if (!OdbcDriverInfoDialog.ShowDialog(connection)) {
					connection.Close();
					throw new DatabaseException(Global.GetString("User canceled connection."), this);
				}
				_ignoreWarning = true;
			}
		}

		protected override void OpenConnection(IDbConnection connection) {
			// Excel and Access connections depend on COM, so opening is marshalled onto the UI
			// thread and the call returns once the invoked open has finished.
			if (IsExcel || IsAccess) {
				//let's open all excel/access connection on UI because of the com dependency
				if (Global.InvokeRequired) {
					Global.Invoke(() => OpenConnection(connection));
					return;
				}
			}
			try {
				//open the connection
				base.OpenConnection(connection);
			
				if (connection.State.Equals(ConnectionState.Open)) {
					//Check if we have already checked our driver
					CheckDriver(connection);
					// Sybase requires special handling, check
					SybaseStoredProcedureCheck(connection);
					// Check the isolation level
					CheckIsolationLevel(connection);
					// The DBMS name is captured once from the first open connection and drives
					// every OdbcDBType check afterwards; until then OdbcDBType is null.
					if (string.IsNullOrEmpty(_odbcdbtype)) {
						_odbcdbtype = ((NativeOdbcConnection) connection).DBMSInformation.DBMSName;
					}
					try {
						var tabtypes = ((NativeOdbcConnection) connection).GetTableTypes(false);
						// An empty table-type string leaves _odbcTableTypes as it was, null on a
						// fresh connection.
						if (tabtypes.Length > 0) _odbcTableTypes = tabtypes.Split(',');
					}
					catch (Exception ex) {
						NativeOdbc.Debug.WriteLine("Failed to obtain table types for connection.");
						NativeOdbc.Debug.WriteLine(ex.Message);
					}
					// Capabilities are generated only on the first successful open; later opens
					// reuse the cached value.
					if (_connectionCapabilities == null)
						GenerateCapabilities(connection);
					((NativeOdbcConnection) connection).Parser = Parser;
					if (ExtendedProperties.ContainsKey("OdbcDbType") == false) ExtendedProperties.Add("OdbcDbType", _odbcdbtype);
					// Flagging Impala here is best effort; any failure is swallowed so the open
					// still succeeds.
					try {
						if (((NativeOdbcConnection) connection).IsClouderaImpala) {
							if (!ConnectOptions.ExtraParameters.ContainsKey("ItIsImpala")) {
								ConnectOptions.ExtraParameters.Add("ItIsImpala", "true");
							} else {
								ConnectOptions.ExtraParameters["ItIsImpala"] = "true";
							}
						}
					} catch { }
				}
			}
			catch (NativeOdbcException oex) {
				throw new DatabaseException(Global.GetString("ODBC Database Error"), this, oex);
			}
		}

		private void OdbcToadConnection_ConnectionLost(object sender, ConnectionLostArgs args) {
			if (args.Reconnect) {
				EnsureOpenConnection(args.Connection, AutoCommit);
			}
			else {
				Close();
			}
		}

		/// <summary>
		/// Commit a transaction on the given connection
		/// </summary>
		/// <param name="connection">Connection on which to commit</param>
		/// <param name="transaction">Transaction object for the command being committed</param>
		/// <param name="explicitOrigin">Did the user order this to take place, or was it part of a broader, implicit operation</param>
		protected override void CommitTransaction(IDbConnection connection, object transaction, bool explicitOrigin) {
			try {
				if (!AutoCommitEnabled(connection))
					if (transaction is IDbTransaction)
						base.CommitTransaction(connection, transaction, explicitOrigin);
			}
			catch (InvalidOperationException ie) {
				// Logged and rethrown, so a failed commit is not taken for a committed one.
				NativeOdbc.Debug.WriteLine("Commit Transaction failed or not supported - " + ie.Message);
				throw;
			}
			catch (NativeOdbcException oe) {
				NativeOdbc.Debug.WriteLine("Commit Transaction failed or not supported - " + oe.Message);
				throw;
			}
		}

		/// <summary>
		/// Roll back a transaction on the given connection
		/// </summary>
		/// <param name="connection">Connection on which to rollback</param>
		/// <param name="transaction">Transaction object for the command being rolled back</param>
		/// <param name="explicitOrigin">Did the user order this to take place, or was it part of a broader, implicit operation</param>
		protected override void RollbackTransaction(IDbConnection connection, object transaction, bool explicitOrigin) {
			try {
				if (!AutoCommitEnabled(connection))
					if (transaction is IDbTransaction)
						base.RollbackTransaction(connection, transaction, explicitOrigin);
			}
			catch (InvalidOperationException) {
				// This is as designed. Not all drivers support transactions
			}
		}

		/// <summary>
		/// Set the datatype of the parameter to the appropriate value for the DBMS
		/// represented by this connection.
		/// </summary>
		/// <param name="par">Parameter to change</param>
		/// <param name="datatype">DBMS datatype to change the parameter to</param>
		/// <param name="other">Scale and Precision information</param>
		public override void AssignParameterType(IDataParameter par, string datatype, string other) {
			var parm = (OdbcParameter) par;
			parm.DbType = System.Data.DbType.String;
			parm.OdbcType = OdbcType.Char;

			if (datatype != null) {
				try {
					string lDataType = datatype.ToUpper();

					if (lDataType == "INTEGER" || lDataType == "COUNTER" || lDataType == "SERIAL"
					    || lDataType.Equals("INT16") || lDataType.Equals("INT32") || lDataType.Equals("INT8")
					    || lDataType.Equals("INT4") || lDataType.Equals("INT2")) {
						datatype = "Int";
					}

					if (lDataType == "NUMBER" || lDataType == "CURRENCY")
						datatype = "Numeric";

					// The type name is matched to the ODBC enum case-insensitively after
					// INTEGER-like names map to Int and NUMBER/CURRENCY to Numeric; an unknown
					// name throws ArgumentException and the parameter keeps its Char/String
					// defaults.
					parm.OdbcType = (OdbcType) Enum.Parse(typeof(OdbcType), datatype, true);

					switch (parm.OdbcType) {
						case OdbcType.Binary:
						case OdbcType.LongVarBinary:
							parm.DbType = System.Data.DbType.Binary;
							break;

						case OdbcType.Date:
							parm.DbType = System.Data.DbType.Date;
							break;

						case OdbcType.Bit:
							parm.DbType = System.Data.DbType.Boolean;
							break;

						case OdbcType.Char:
						case OdbcType.Decimal:
						case OdbcType.NChar:
						case OdbcType.NVarChar:
						case OdbcType.VarChar:
						case OdbcType.WChar:
							parm.DbType = System.Data.DbType.String;
							break;

						case OdbcType.Numeric:
							// Excel receives Numeric parameters as Double rather than Decimal.
							if (IsExcel)
								parm.DbType = System.Data.DbType.Double;
							else
								parm.DbType = System.Data.DbType.Decimal;
							break;

						case OdbcType.Double:
							parm.DbType = System.Data.DbType.Double;
							break;

						case OdbcType.SmallInt:
							parm.DbType = System.Data.DbType.Int16;
							break;

						case OdbcType.Int:
							parm.DbType = System.Data.DbType.Int32;
							break;

						case OdbcType.BigInt:
							parm.DbType = System.Data.DbType.Int64;
							break;

						default:
							// Other ODBC types are mapped to the DbType of the same name; when
							// none exists the exception leaves DbType as String while OdbcType
							// keeps its parsed value.
							parm.DbType = (System.Data.DbType)Enum.Parse(typeof(System.Data.DbType), parm.OdbcType.ToString(), true);
							break;
					}
				}
				catch (ArgumentException) { /* not a valid OdbxType */
				}
			}

			// assign size, scale and precision
			if (other != null) {
				// "other" holds size, precision and scale separated by the invariant list
				// separator, e.g. "50,10,2" gives Size 50, Precision 10 and Scale 2; empty or
				// non-numeric fields are skipped, and precision or scale above 255 is ignored.
				string[] temp = other.Split(new[] {CultureInfo.InvariantCulture.TextInfo.ListSeparator}, StringSplitOptions.None);

				int length;
				if (temp.Length > 0) {
					if (temp[0].Length > 0) {
						if (int.TryParse(temp[0], System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out length))
							parm.Size = length;
					}
				}

				byte precision;
				if (temp.Length > 1) {
					if (temp[1].Length > 0) {
						if (byte.TryParse(temp[1], System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out precision))
							parm.Precision = precision;
					}
				}

				byte scale;
				if (temp.Length > 2) {
					if (temp[2].Length > 0) {
						if (byte.TryParse(temp[2], System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out scale))
							parm.Scale = scale;
					}
				}
			}
		}

		/// <summary>
		/// Create a parameter from the type information provided.
		/// </summary>
		/// <param name="datatype">DBMS datatype to change the parameter to</param>
		/// <param name="other">Scale and Precision information</param>
		public override IDataParameter CreateParameter(string datatype, string other) {
			var retVal = new OdbcParameter();
			AssignParameterType(retVal, datatype, other);
			return retVal;
		}

		/// <summary>
		/// Gets the names of the data types supported by the connection.
		/// </summary>
		/// <returns></returns>
		public override string[] GetDataTypeNames() {
			return _dataTypeNames ?? (_dataTypeNames = OdbcMetaData.GetDataTypeNames(this));
		}

		/// <summary>
		/// Format the extended name of the datatype.
		/// </summary>
		/// <param name="parameter"></param>
		protected override string GetDataTypeNameExt(IDataParameter parameter) {
			var parm = (OdbcParameter) parameter;
			string retVal = parm.OdbcType.ToString();
			var conn = Db() as NativeOdbcConnection;
			try {
				if (conn != null) {
					if (conn.IsClouderaImpala || conn.IsNetezza) {
						retVal = retVal.ToUpper();
						//impala data types are case insensitive, but string differetiation is in place so lets just make it upper case							
					}
				}
			}
			finally {
				Release(conn);
			}
			return retVal;
		}

		/// <summary>
		/// Get all other information about this parameter.
		/// This should reperesent all information not used
		/// by AssignParameterType.
		/// </summary>
		/// <param name="parameter">Parameter to evaluate</param>
		/// <returns>Returns all other parameter information as a comma 
		/// deliniated string</returns>
		public override string GetOtherInformation(IDataParameter parameter) {
			var parm = (OdbcParameter) parameter;
			var retVal = new StringBuilder();
			// Writes size, precision and scale in the same order and separator that
			// AssignParameterType reads, so the two round-trip.
			retVal.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}{2}{0}{3}", CultureInfo.InvariantCulture.TextInfo.ListSeparator, parm.Size, parm.Precision, parm.Scale);
			return retVal.ToString();
		}

		/// <summary>
		/// Gets the adapter for this connection.
		/// </summary>
		/// <returns></returns>
		protected override IDbDataAdapter Adapter() {
			return new OdbcDataAdapter();
		}

		/// <summary>
		/// Gets the adapter for this connection.
		/// </summary>
		/// <param name="connection">Connection this adapter operates on.</param>
		/// <param name="parser">Trl parser that describes the object.</param>
		/// <param name="sql">Sql for the adapter.</param>
		/// <returns></returns>
		public override ToadDataAdapter Adapter(IDbConnection connection, ITrlParser parser, string sql) {
			// The number of schema name parts decides which overload is used; any other count
			// returns null.
			int args = OdbcScheme.NumSchemaArgs(this, string.Empty, null);
			ToadDataAdapter retval = null;
			switch (args) {
				case 1: // 1 argument to adapter selection
					retval = Adapter(connection, sql, parser.DatabaseObject);
					break;

				case 2: // 2 arguments to adapter selection
					retval = Adapter(connection, sql, parser.Schema, parser.DatabaseObject);
					break;

				case 3: // 3 arguments to adapter selection
					retval = Adapter(connection, sql, parser.Schema, parser.Extra[0], parser.DatabaseObject);
					break;
			}
			if ((retval != null) && (retval.DbDataAdapter != null)) {
				var conn = connection as NativeOdbcConnection;
				// Recital forces the shared block cursor size to 1; this changes the mediator
				// setting for every later adapter on this connection, not just this one.
				if ((conn != null) && conn.IsRecital) ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize = 1;
				((OdbcCommand) retval.DbDataAdapter.SelectCommand).RowSize = ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize;
			}
			return retval;
		}

		public ToadDataAdapter AdapterLimitted(IDbConnection connection, ITrlParser parser, int readRows, string sql) {
			int args = OdbcScheme.NumSchemaArgs(this, string.Empty, null);
			ToadDataAdapter retval = null;
			switch (args) {
				case 1: // 1 argument to adapter selection
					retval = Adapter(connection, sql, parser.DatabaseObject, readRows);
					break;

				case 2: // 2 arguments to adapter selection
					retval = Adapter(connection, sql, parser.Schema, parser.DatabaseObject, readRows);
					break;

				case 3: // 3 arguments to adapter selection
					retval = Adapter(connection, sql, parser.Schema, parser.Extra[0], parser.DatabaseObject, readRows);
					break;
			}
			if ((retval != null) && (retval.DbDataAdapter != null)) {
				var conn = connection as NativeOdbcConnection;
				if ((conn != null) && conn.IsRecital) ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize = 1;
				((OdbcCommand) retval.DbDataAdapter.SelectCommand).RowSize = ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize;
			}
			return retval;
		}

		/// <summary>
		/// Gets the adapter for this connection.
		/// </summary>
		/// <param name="connection">Connection this adapter operates on.</param>
		/// <param name="sql">Sql for the adapter.</param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public override ToadDataAdapter Adapter(IDbConnection connection, string sql, params object[] parameter) {
			ToadDataAdapter retval = base.Adapter(connection, sql, parameter);
			if ((retval != null) && (retval.DbDataAdapter != null)) {
				var conn = connection as NativeOdbcConnection;
				if ((conn != null) && conn.IsRecital) ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize = 1;
				((OdbcCommand) retval.DbDataAdapter.SelectCommand).RowSize = ((OdbcConnectMediator) ConnectOptions).DefaultBlockCursorSize;
			}
			return retval;
		}

		/// <summary>
		/// Constructs a command builder.
		/// </summary>
		/// <returns>Returns the constructed command builder.</returns>
		protected override object CommandBuilder(IDbDataAdapter adapter) {
			// UniVerse rejects building update commands, and an empty SELECT text would give the
			// builder nothing to derive keys from.
			if (((NativeOdbcConnection) adapter.SelectCommand.Connection).IsUniVerse)
				throw new DatabaseException(Global.GetString("Not supported in UniVerse"), (IConnection) null);

			if (String.IsNullOrEmpty(adapter.SelectCommand.CommandText))
				throw new DatabaseException(Global.GetString("Command text is missing."), (IConnection) null);

			// Building and refreshing the command reads schema over the shared native connection,
			// so it is done under that connection's lock.
			lock (SyncObject(adapter.SelectCommand.Connection)) {
				var builder = new OdbcCommandBuilder((DbDataAdapter) adapter) {
					SetAllValues = false,
					ConflictOption = ConflictOption.OverwriteChanges
				};
				// Calling GetUpdateCommand early forces the builder to load key metadata now,
				// inside the lock.
				builder.GetUpdateCommand(false);
				return builder;
			}
		}

		public override void PrepareCommandBuilder(object commandBuilder) {
			var cmdBuilder = commandBuilder as OdbcCommandBuilder;
			if (cmdBuilder?.DataAdapter.SelectCommand != null) {
				lock (SyncObject(cmdBuilder.DataAdapter.SelectCommand.Connection)) {
					cmdBuilder.RefreshSchema();
				}
			}
		}

		/// <summary>
		/// Calculates the database's version.
		/// </summary>
		/// <returns>Returns the database's version.</returns>
		protected override DatabaseVersion DatabaseVersion() {
			var conn = (NativeOdbcConnection) Db();
			try {
				return new DatabaseVersion(conn.DBMSInformation.DBMSVersion);
			}
			finally {
				Release(conn);
			}
		}

		/// <summary>
		/// Gets a the server description.
		/// </summary>
		public override string ServerDescription {
			get {
				var retval = base.ServerDescription;
				if (Open) {
					var conn = (NativeOdbcConnection) Db();
					try {
						return Global.GetString("{0} {1}", conn.DBMSInformation.DBMSName, retval);
					}
					catch {
						// Catch blank exceptions with older drivers where the above info is not available.
						return retval;
					}
					finally {
						Release(conn);
					}
				}

				try {
					var driver = ((OdbcConnectMediator) ConnectOptions).Driver;
					if (!string.IsNullOrEmpty(driver)) return driver;
				}
				catch {
				}
				return retval;
			}
		}

		public string VersionString {
			get {
				var conn = (NativeOdbcConnection) Db();
				try {
					return conn.DBMSInformation.DBMSVersion;
				}
				finally {
					Release(conn);
				}
			}
		}

		/// <summary>
		/// Get the connection ID from the ODBC API for this IDbConnection.
		/// </summary>
		/// <param name="dbConnection">The connection object</param>
		/// <returns>Returns the connection id for the NativeOdbcConnection</returns>
		public override string ConnectionIdentifier(IDbConnection dbConnection) {
			lock (connectionID) {
				if (connectionID.ContainsKey(dbConnection)) {
					int id = connectionID[dbConnection];
					return id.ToString(CultureInfo.InvariantCulture);
				}
			}
			// A connection that was never created here or has already been closed has no id, so
			// null is returned.
			return null;
		}

		/// <summary>
		/// Create a native connection, flesh out properties and set it up 
		/// for this system.
		/// </summary>
		/// <returns></returns>
		protected override IDbConnection CreateConnection() {
			var tConn = new NativeOdbcConnection(ConnectString, ReturnExtraResultSetInfo, IsMultithreadingEnabled);
			tConn.ConnectionLost += OdbcToadConnection_ConnectionLost;
			tConn.InfoMessage += conn_InfoMessage;
			lock (connectionID) {
				// Ids start at 1 and increase for every created native connection under the
				// dictionary lock; they are never reused within this instance.
				connectionID[tConn] = ++idSeed;
			}
			tConn.IsCsvText = ConnectOptions.SubProviderType.Equals("TextCsv");
			return tConn;
		}

		internal bool IsCsvText {
			get { return ConnectOptions.SubProviderType.Equals("TextCsv"); }
		}

		private static void LoadExcelDocument(Workbook xlsFile, FileInfo file) {
			if (file.Extension.ToLower() == ".csv") {
				try {
					// A .csv file is first loaded as XLS, which succeeds when it was rewritten as
					// XLS on an earlier connect; plain text falls back to format detection.
					xlsFile.LoadDocument(file.FullName, DocumentFormat.Xls);
				} catch {
					xlsFile.LoadDocument(file.FullName);
				}
			}
			else {
				xlsFile.LoadDocument(file.FullName);
			}
		}

		/// <summary>
		/// Does things that need to take place immediately before a connection
		/// is made
		/// </summary>
		protected override void DoBeforeConnect() {
			DebugLogging.Debug("ODBC", "Entering OdbcToadConnection.DoBeforeConnect with {0}", ConnectOptions.Name);
			try {
				if (IsExcel) {
					// Excel has a habit of trying to lock a file shortly after a user saves it.
					var start = DateTime.Now;
					// Retries opening the workbook for reading every 500 ms for up to 30 seconds,
					// since Excel may hold a lock right after a save; after that the IOException
					// is rethrown as an information message.
					bool success = false;
					do {
						try {
							using (var valid = File.Open(ConnectOptions.Database, FileMode.Open, FileAccess.Read, FileShare.Read)) {
								valid.Close();
							}
							success = true;
						}
						catch (IOException e) {
							if (DateTime.Now.Subtract(start).TotalSeconds >= 30) throw new InformationException(SystemIcons.Warning, Global.GetString("Failed to connect. {0}", e.Message));
							Thread.Sleep(500);
						}
					} while (!success);
					
					if (!string.IsNullOrEmpty(ConnectOptions.Database)) {
						if (ConnectOptions is ExcelConnectMediator && ((ExcelConnectMediator)ConnectOptions).AutoCreateRanges) {
							var datasourceFile = new FileInfo(ConnectOptions.Database);
							if (datasourceFile.Exists) {
								var rangesnAdded = false;
								try {
									using (var xlsFile = new Workbook()) {
										xlsFile.Options.Import.ThrowExceptionOnInvalidDocument = true;
										try {
											OdbcToadConnection.LoadExcelDocument(xlsFile, datasourceFile);
											foreach (var worksheet in xlsFile.Worksheets) {
												// Range names replace spaces, '&' and '#' with '_',
												// so two sheets whose names differ only in those
												// characters share one defined name and the later
												// sheet wins.
												var worksheetRangeName = "AutoRange_" + worksheet.Name.Replace(' ', '_').Replace('&', '_').Replace('#', '_');
												Range range;
												try {
													range = worksheet.GetDataRange();
												} catch (ArgumentException) {
													// ignore worksheets where there are no cells nor data
													continue;
												}
												// An existing AutoRange name is re-pointed at the
												// current data range; a new one is created
												// otherwise.
												if (range.RowCount > 0) {
													var definedName = xlsFile.DefinedNames.Contains(worksheetRangeName)
														? xlsFile.DefinedNames.GetDefinedName(worksheetRangeName)
														: xlsFile.DefinedNames.Add(worksheetRangeName, range.Name);
													definedName.Range = range;
													rangesnAdded = true;
												}
											}
											// The workbook is written back only when at least one
											// range was added or updated; CSV sources are saved in
											// XLS format, so the file keeps its .csv extension but
											// holds binary content.
											if (rangesnAdded) {
												if (datasourceFile.Extension.ToLower() == ".csv") {
													xlsFile.SaveDocument(datasourceFile.FullName, DocumentFormat.Xls);
												}
												else {
													xlsFile.SaveDocument(datasourceFile.FullName);
												}
											}
										}
										catch {
											/* ignore, what else can we do ? */
										}
									}
								}
								catch (Exception) {
								}
							}
						}
					}
				}

				if (ConnectOptions is TextCsvConnectMediator tccm) {
					tccm.CreateSchemaFile();
				}
			}
			finally {
				DebugLogging.Debug("ODBC", "Leaving OdbcToadConnection.DoBeforeConnect with {0}", ConnectOptions.Name);
			}
		}

		protected SchemeDefinition GetCopySchemeDefinition() {
			// get the current scheme definition
			var current = SchemeDefinition.GetDefinition(this);
			// copy it
			var copy = current.Clone() as SchemeDefinition;
			// and use the copy for this connection
			return copy;
		}

		private void DefineScheme() {
			schemeDefinition = SchemeDefinition.GetDefinition(this);
		}

		/// <summary>
		/// Take any actions that are appropriate immediately after connecting.
		/// </summary>
		protected override void DoAfterConnect() {
			// Here we define the scheme. It is important that we do it before getting the parser
			// because the parser may use parameters from the scheme definition. For example,
			// when checking if use QM_COLUMN extensions.
			DefineScheme();

			if (OdbcDBType.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0) {
				var conn = Db();
				try {
					checkOracleVersion(conn);
				}
				finally {
					Release(conn);
				}
			}
			else if (OdbcDBType.IndexOf("DB2", StringComparison.InvariantCultureIgnoreCase) >= 0) {
				var conn = Db();
				try {
					// SET CURRENT SCHEMA DEFAULT is only issued for DB2 versions 8.x; a failure
					// whose message contains "4700" is reported as compatibility mode and any
					// other failure is ignored.
					if ((Version >= new DatabaseVersion("8.0")) && (Version < new DatabaseVersion("9.0"))) {
						var stmt = conn.CreateCommand();
						stmt.CommandText = "SET CURRENT SCHEMA DEFAULT";
						stmt.ExecuteNonQuery();
					}
				}
				catch (Exception e) {
					if (e.Message.Contains("4700")) {
						string message = Global.GetString("DB2 is running in compatibility mode.  Some features may be disabled.");
						ConfirmationForm.Show(Confirmations.Information_Dont_Show_This_Again, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, message);
						_extraConnectionInfo = message;
					}
				}
				finally {
					Release(conn);
				}
			}
			else if (IsExcel) {
				var conn = (NativeOdbcConnection) Db();
				try {
					var tabs = conn.GetTables(conn.Database, NativeOdbcConnection.TableTypes.Tables);
					// An Excel source with no user tables only produces a notice; the connection
					// is kept open.
					if (tabs.Rows.Count < 1) {
						var workbookFile = new FileInfo(conn.Database);
						var msg = Global.GetString("No user tables could be found in {0}.\n\n" +
						                           "This is usually because the document does not have named regions defined.\n" +
						                           "The Excel ODBC driver displays named regions as user tables. Worksheets are\n" +
						                           "displayed as system tables with a '$' appended to the end of the name.\n\n" +
						                           "To create a named region in Excel, select the data you want to see in the table,\n" +
						                           "including the column headers. For Excel 2003, select Insert | Name | Define... from\n" +
						                           "the Excel menu and enter a name for the region. For Excel 2007, you may right-click\n" +
						                           "on the data and choose 'Name a range...' .", workbookFile.Name);
						ConfirmationForm.Show(Confirmations.Information_Excel_No_User_Tables, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, msg);
						_extraConnectionInfo = msg;
					}
				}
				finally {
					Release(conn);
				}
			}
			else {
				var conn = (NativeOdbcConnection)Db();
				try {
					if (conn.IsClouderaImpala) {
						if (!ConnectOptions.ExtraParameters.ContainsKey("ItIsImpala")) {
							ConnectOptions.ExtraParameters.Add("ItIsImpala", "true");
						} else {
							ConnectOptions.ExtraParameters["ItIsImpala"] = "true";
						}
						// IsImpalaString32767 probes with SHOW TABLES; the warning appears only
						// for a string column wider than 32766 and never in batch mode.
						var warn = IsImpalaString32767();
						if (warn && !Global.BatchMode) {
							var message = Environment.Is64BitProcess ? Global.GetString(
								"Default size for string column length is 32767. This could cause an Out of Memory exception.\r\n" +
								"We suggest that you change this setting. To do so, please open the 64-bit ODBC Data Source\r\n" +
								" Administrator (C:\\Windows\\System32\\odbcad32.exe), select the Impala driver, click Configure,\r\n" +
								"click Advanced Options, and then decrease the String Column Length and the Rows fetched per block values.")
								: Global.GetString(
								"Default size for string column length is 32767. This could cause an Out of Memory exception.\r\n" +
								"We suggest that you change this setting. To do so, please open the 32-bit ODBC Data Source\r\n" +
								" Administrator (C:\\Windows\\SysWOW64\\odbcad32.exe), select the Impala driver, click Configure,\r\n" +
								"click Advanced Options, and then decrease the String Column Length and the Rows fetched per block values.");
							ConfirmationForm.Show(Confirmations.Information_Impala_String_Column_Length, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, message);
						}
					}
					else {
						// The Impala marker is cleared so a reused options object does not keep a
						// stale flag from an earlier connection.
						if (ConnectOptions.ExtraParameters.ContainsKey("ItIsImpala")) ConnectOptions.ExtraParameters.Remove("ItIsImpala");
					}
				}
				finally {
					Release(conn);
				}
			}
		}

		/// <summary>
		/// Gets the string the represents the actual database type
		/// </summary>
		public virtual string OdbcDBType {
			get { return _odbcdbtype; }
		}

		public string[] OdbcTableTypes { get { return _odbcTableTypes; } }

		public bool EnableSynonyms {
			get {
				if (_odbcTableTypes != null) {
					foreach (var tabletype in _odbcTableTypes) {
						if ((tabletype.Trim().Equals("SYNONYM", StringComparison.InvariantCultureIgnoreCase) && !_odbcdbtype.Equals("ACCESS", StringComparison.InvariantCultureIgnoreCase))
						    || (_odbcdbtype.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0 || _odbcdbtype.IndexOf("DB2", StringComparison.InvariantCultureIgnoreCase) >= 0)) {
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Gets/Sets statement terminator for this connection
		/// </summary>
		public override string StatementTerminator {
			get { return SchemeDefinition.StatementTerminator; }
			set { }
		}

		/// <summary>
		/// Gets whether batches are supported for this connection
		/// </summary>
		public override bool BatchSupported {
			get { return SchemeDefinition.BatchTerminator != null; }
		}

		/// <summary>
		/// Gets/Sets batch terminator for this connection
		/// </summary>
		public override string BatchTerminator {
			get { return SchemeDefinition.BatchTerminator; }
			set { }
		}

		/// <summary>
		/// Cancels command execution
		/// </summary>
		/// <param name="command">The command that is executing</param>
		public override void Cancel(IDbCommand command) {
			if (DebugLogging.Logging) {
				var command_text = command.CommandText;
				DebugLogging.Debug("CANCELINGEXECUTION",
				                    "OdbcToadCancel.Cancel(IDbCommand command): entering with Command {0}  ", command_text);
			}
			var odbcCommand = (OdbcCommand) command;
			try {
				if (command.Connection != null && command.Connection.State != ConnectionState.Closed) {
					if (DebugLogging.Logging)
						DebugLogging.Debug("CANCELINGEXECUTION",
						                    "OdbcToadCancel.Cancel(IDbCommand command): before odbcCommand.Cancel().  ",
						                    string.Empty);
					odbcCommand.Cancel();
				}
				if (DebugLogging.Logging)
					DebugLogging.Debug("CANCELINGEXECUTION", "OdbcToadCancel.Cancel(IDbCommand command): leaving.",
					                    string.Empty);
			}
			catch (NotImplementedException nim) {
				NativeOdbc.Debug.WriteLine("OdbcCommand.Cancel - Not Implemented.");
				if (DebugLogging.Logging)
					DebugLogging.Debug("CANCELINGEXECUTION", "OdbcToadCancel.Cancel(IDbCommand command): exception {0} ",
					                    nim.Message);
			}

			NotificationManager.ADOCommandCancelled(this, this, command);
		}

		/// <summary>
		/// Gets the explain plan column defs
		/// </summary>
		public override string ExplainPlanColDefs {
			get { return odbcExplain.ColumnDefinitionsXml; }
		}

		/// <summary>
		/// Gets the explain plan metadata
		/// </summary>
		public override string ExplainPlanMetaData {
			get { return odbcExplain.MetaDataXml; }
		}

		/// <summary>
		/// Gets the explain plan table
		/// </summary>
		public override DataTable ExplainPlanDataSet {
			get { return odbcExplain.RawDataTable; }
		}

		/// <summary>
		/// Gets the current explain plan
		/// </summary>
		public override string ExplainPlan {
			get { return odbcExplain.PlanXml; }
		}

		public override string GenerateExplainPlan(string aSql, string currentSchema, object[] parameters) {
			return string.Empty; // Not currently supported
		}

		/// <summary>
		/// Gets the type of the connection
		/// </summary>
		public override string Type {
			get { return "Odbc"; }
		}

		/// <summary>
		/// Verifies if extra result set information should be pulled from the
		/// statement handle after opening a result set.
		/// </summary>
		public bool ReturnExtraResultSetInfo {
			get { return ((OdbcConnectMediator) ConnectOptions).ReturnExtraResultSetInfo; }
		}

		/// <summary>
		/// Determines if it is safe to run this driver in multithreaded mode.
		/// </summary>
		public bool IsMultithreadingEnabled {
			get { return ((OdbcConnectMediator) ConnectOptions).IsMultithreadingEnabled; }
		}

		#endregion
			
		#region IDbType Members

		/// <summary>
		/// Gets the type of the IDbType
		/// </summary>
		public override string DbType {
			get { return "Odbc"; }
		}

		/// <summary>
		/// Saves the current explain plan to a file
		/// </summary>
		/// <param name="fileName">The name of the file to save</param>
		public override void SaveExplainPlan(string fileName) {
			var doc = new XmlDocument();
			XmlElement saveRootElement = doc.CreateElement("Save");
			doc.AppendChild(saveRootElement);
			if (Global.CurrentConnection != null) {
				doc.DocumentElement.InnerXml = Global.CurrentConnection.ConnectOptions.Xml;
			}

			var sqlElement = doc.CreateElement("Sql");
			saveRootElement.AppendChild(sqlElement);
			var cDataSection = doc.CreateCDataSection(odbcExplain.Sql);
			sqlElement.AppendChild(cDataSection);
			var providerElement = doc.CreateElement("Provider");
			saveRootElement.AppendChild(providerElement);
			cDataSection = doc.CreateCDataSection(Type);
			providerElement.AppendChild(cDataSection);
			var metaDataElement = doc.CreateElement("MetaData");
			saveRootElement.AppendChild(metaDataElement);
			cDataSection = doc.CreateCDataSection(ExplainPlanMetaData);
			metaDataElement.AppendChild(cDataSection);
			var columnDefinitionsElement = doc.CreateElement("ColDefs");
			saveRootElement.AppendChild(columnDefinitionsElement);
			cDataSection = doc.CreateCDataSection(ExplainPlanColDefs);
			columnDefinitionsElement.AppendChild(cDataSection);
			var xplanElement = doc.CreateElement("XPLAN");
			var subDoc = new XmlDocument();
			subDoc.InnerXml = odbcExplain.DataSetAsExplainXML;
			xplanElement.InnerXml = subDoc.OuterXml;
			saveRootElement.AppendChild(xplanElement);

			doc.Save(fileName);
		}

		/// <summary>
		/// Loads and displays an explain plan file
		/// </summary>
		/// <param name="plan">the plan to load</param>
		public override void LoadExplainPlan(string plan) { }

		public override bool CanExplain() {
			return OdbcExplain.CanExplain(this);
		}

		/// <summary>
		/// This routine is overridden to implement assistance for custom filtered
		/// grids. It will execute a string parser or a conversion from string for 
		/// the types we support in the filtering grid. Since OdbcRowValueEditors.OdbcDate and 
		/// OdbcTime require different formats from DateTimes, we use these constructors
		/// to convert from string to these types.
		/// </summary>
		protected override MethodBase GetCustomParseSupport(Type type) {
			// Both hits and misses are cached per type; a type with neither a static Parse(string)
			// nor a string constructor caches null and keeps returning null.
			if (parseSupport.ContainsKey(type)) return parseSupport[type] as MethodBase;

			MethodBase methodInfo = type.GetMethod("Parse",
			                                       BindingFlags.Static | BindingFlags.Public, null,
			                                       new Type[] { typeof(string) }, null);

			try {
				if (methodInfo != null) return methodInfo; // Built in support for parse method in class

				// native type: constructors are the way

				methodInfo = type.GetConstructor(new Type[] { typeof(string) });
				return methodInfo;
			}
			finally {
				// Runs for both return paths, so the method found, or null, is recorded.
				parseSupport[type] = methodInfo; // Save what we learned
			}
		}

		/// <summary>
		/// Get the correct type of repository item for the current row/parameter pair.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="parameter"></param>
		/// <param name="repository">Repository, if caller doesn't have one frozen yet</param>
		/// <returns></returns>
		public override RepositoryItem GetRepositoryItem(DataRow row, IDataParameter parameter, PersistentRepository repository) {
			RepositoryItem retval = null;
			if (!IsMultiParam(row)) {
				if (parameter.DbType.Equals(System.Data.DbType.DateTime)) {
					retval = GetRepositoryItemForType(typeof(DateTime)); // use our custom formats
				}
			}
			return retval ?? (base.GetRepositoryItem(row, parameter, repository));
		}

		/// <summary>
		/// Gets a repository item for this type if one exists.
		/// </summary>
		/// <param name="type">Name of the type in the connection's syntax</param>
		/// <param name="repository">Repository, if caller doesn't have one frozen yet</param>
		/// <returns>RepositoryItem</returns>
		public override RepositoryItem GetRepositoryItem(FastColumn type, PersistentRepository repository) {
			var retval = GetRepositoryItemForType(type.DataType);
			return retval ?? (base.GetRepositoryItem(type, repository));
		}

		private RepositoryItem GetRepositoryItemForType(Type type) {
			if (type == typeof(DateTime)) {
				var item = new RepositoryItemDateEdit();
				GridSettings.Instance.SetDateTimeRepository(item);
				item.VistaDisplayMode = DefaultBoolean.True;
				item.VistaEditTime = DefaultBoolean.True;
				return item;
			}
			if (type == typeof(OdbcDate)) {
				var item = new RepositoryItemDateEdit();
				item.ParseEditValue += dateEdit_ParseEditValue;
				item.DisplayFormat.FormatString = GridSettings.Instance.DateFormat;
				item.EditFormat.FormatString = GridSettings.Instance.DateFormat;
				GridSettings.Instance.SetDateTimeFormat(item.EditFormat);
				GridSettings.Instance.SetDateTimeFormat(item.DisplayFormat);
				return item;
			}
			if (type == typeof(OdbcTime)) {
				var item = new RepositoryItemTimeEdit();
				item.ParseEditValue += timeEdit_ParseEditValue;
				item.DisplayFormat.FormatType = FormatType.DateTime;
				item.DisplayFormat.FormatString = GridSettings.Instance.TimeFormat;
				item.EditFormat.FormatString = GridSettings.Instance.TimeFormat;
				GridSettings.Instance.SetDateTimeFormat(item.EditFormat);
				GridSettings.Instance.SetDateTimeFormat(item.DisplayFormat);
				return item;
			}
			return null;
		}

		private void dateEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e) {
			// ODBC conventions don't include a time in their dates, but this editor always does and they don't like having DateTime objects in their DataTable
			if (e.Value is DateTime) {
				e.Value = new OdbcDate((DateTime) e.Value);
				e.Handled = true;
			}
		}

		protected override FastColumn CreateTableColumn(IDataReader reader, DataRow schemaRow, int columnIndex,
			FastReadOptions options) {
			// The provider-specific type is preferred, since it is the only place OdbcDate and
			// OdbcTime appear; DataType and then ProviderType are fallbacks.
			var clrType = schemaRow.Table.Columns.Contains(@"ProviderSpecificDataType")
				              ? schemaRow[@"ProviderSpecificDataType"] as Type
				              : (schemaRow.Table.Columns.Contains(@"DataType") ? schemaRow[@"DataType"] as Type : schemaRow[@"ProviderType"] as Type);
			FastColumn retval = null;
			var nativeDataType = string.Empty;
			if (clrType == typeof(OdbcDate)) {
				retval = new FastColumn((string) schemaRow[@"ColumnName"], typeof(OdbcDate));
				nativeDataType = "ODBCDATE";
			}
			else if (clrType == typeof(OdbcTime)) {
				retval = new FastColumn((string) schemaRow[@"ColumnName"], typeof(OdbcTime));
				nativeDataType = "ODBCTIME";
			}
			else if (clrType == typeof(DateTime)) {
				retval = new FastColumn((string) schemaRow[@"ColumnName"], typeof(DateTime));
				nativeDataType = "DATETIME";
			}
			if (retval == null) {
				retval = base.CreateTableColumn(reader, schemaRow, columnIndex, options);
			}
			// Binary columns are kept out of the adapter when LOBs are not being read.
			if (!options.ReadLobs && retval.DataType == typeof(byte[])) {
				retval.ExcludeAdapter = ExcludeAdapterStates.Always;
			}
			//This method doesn't mean type name, but column name for Type database.
			//In this case, the type name and column name coincide
			if (string.IsNullOrEmpty(nativeDataType)) nativeDataType=reader is OdbcDataReader ? ((OdbcDataReader)reader).GetNativeDataTypeName(columnIndex).ToUpper() : reader.GetDataTypeName(columnIndex).ToUpper();
			retval.ExtendedProperties[@"NativeDataType"] = nativeDataType;
			return retval;
		}

		protected override bool CheckConnectionLost(IDbConnection conn, Exception exc) {
			var nconn = conn as NativeOdbcConnection;
			// Netezza reports an expired session only through this message text, so it is treated
			// as a lost connection.
			if ((nconn != null) && nconn.IsNetezza && (exc != null) && exc.Message.ToLower().Contains("session timeout exceeded")) return true;
			return base.CheckConnectionLost(conn, exc);
		}

		public override ITrl GetTableDatabaseListTrl() {
			// Only Netezza are suppporting a command which gets the list of databases.
			if (!IsNetezza || Version < new DatabaseVersion("7.0.3")) return null;

			return SchemaTrl;
		}

		public override ITrl GetSchemaListForDatabase(string database) {
			// Only Netezza supports the database concept.
			if (!IsNetezza || Version < new DatabaseVersion("7.0.3")) {
				return SchemaTrl;
			}

			var rootTrl = TypeTrlPath.TrimEnd('/');
			rootTrl = $"{rootTrl}/DATABASE/{database}";
			return new SchemaListTrl(rootTrl, this, database);
		}

		protected override void CloseConnection(IDbConnection connection, EnumDbConnectionCloseBehaviour enumDbConnectionCloseBehaviour = EnumDbConnectionCloseBehaviour.CloseNormal) {
			// Closing is marshalled the same way as opening for the COM-based Excel and Access
			// drivers.
			if (IsExcel || IsAccess) {
				//let's close all excel/access connection on UI because of the com dependency
				if (Global.InvokeRequired) {
					Global.Invoke(() => CloseConnection(connection, enumDbConnectionCloseBehaviour));
					return;
				}
			}
			base.CloseConnection(connection, enumDbConnectionCloseBehaviour);
			// The id entry is removed only after the base close so ConnectionIdentifier still
			// answers during the close.
			lock (connectionID) {
				if (connectionID.ContainsKey(connection))
					connectionID.Remove(connection);
			}
		}

		public override IDataParameter CloneParameter(IDataParameter parameter) {
			var p = (OdbcParameter) parameter;
			return new OdbcParameter(p.ParameterName, p.OdbcType, p.Size, p.Direction, p.IsNullable, p.Precision, p.Scale, p.SourceColumn, p.SourceVersion, p.Value);
		}

		public OdbcParameterCollection ObtainParameters(string schema, string procedureName) {
			var pc = new OdbcParameterCollection();
			FastTable ft;
			var conn = (NativeOdbcConnection) Db();
			try {
				ft = conn.GetProcedureColumns(schema, procedureName);
			}
			finally {
				// The procedure-column query may start an implicit transaction, which is rolled
				// back before the connection goes back to the pool.
				RollbackConnection(conn);
				Release(conn);
			}
			var i = 0;
			foreach (FastRow r in ft.Rows) {
				if (r["COLUMN_TYPE_NAME"] != null && r["COLUMN_TYPE_NAME"].ToString().Equals("Input", StringComparison.InvariantCultureIgnoreCase)) {
					OdbcParameter op;
					if (r["TYPE_NAME"] != null) {
						op = (OdbcParameter) CreateParameter(r["TYPE_NAME"].ToString(), null);
					}
					else {
						op = (OdbcParameter) CreateParameter("VARCHAR", null);
					}
					var param_name = r["COLUMN_NAME"].ToString();
					// Drivers may return an empty or NUL-only parameter name; such inputs are
					// named Parameter0, Parameter1, and so on, counting input parameters only.
					if (string.IsNullOrEmpty(param_name) || param_name.Equals("\0")) {
						param_name = @"Parameter" + i;
					}
					op.ParameterName = param_name;
					op.Direction = ParameterDirection.Input;
					pc.Add(op);
					i++;
				}
			}
			return pc;
		}

		public override bool IsODBCDriverInstalled() {
			return true;
		}

		public override string GetODBCString(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver) {
			is64BitDriver = Environment.Is64BitProcess;
			// An Excel source that needs a copy is referenced through the copied file so cross
			// queries do not lock the user's workbook.
			if (NeedCopy) {
				var odbcString = GetCopyOdbcString(schema, includePassword);
				if (includePassword == IncludePasswordEnum.IncludePasswordFormatted) {
					var retval = new StringBuilder("{{Odbc(\"");
					retval.Append(odbcString);
					retval.Append(",");
					retval.Append(ConnectOptions.Password);
					retval.Append("\")}}");
					odbcString = retval.ToString();
				}
				return odbcString;
			}
			
			// Only SQL Server and Netezza connection strings get the schema written into their
			// Database key.
			var setDbintoContronectionString = OdbcDBType.IndexOf("SQL Server", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0;
			string retEd;
			switch (includePassword) {
				case IncludePasswordEnum.IncludePasswordMask: // I don't think this concept makes a lot of sense, but for parity...
					var mediatorMask = ConnectMediator.CreateInstance(ConnectOptions);
					if (!string.IsNullOrEmpty(mediatorMask.Password)) mediatorMask.Password = "XXX";
					var connectionStringMask = new OdbcConnectionStringBuilder(Provider.ConnectString(mediatorMask));
					if (setDbintoContronectionString) connectionStringMask["Database"] = schema;
					retEd = connectionStringMask.ToString();
					break;
				case IncludePasswordEnum.IncludePassword:
					// The stored connect string is used directly because building a new one
					// through the provider would prompt for a password.
					var connectionStringEncrypt = new OdbcConnectionStringBuilder(ConnectString); // can't use provider.ConnectString because it prompts for password
					if (setDbintoContronectionString) connectionStringEncrypt["Database"] = schema;
					retEd = connectionStringEncrypt.ToString();
					break;
				default:
					var mediator = ConnectMediator.CreateInstance(ConnectOptions);
					mediator.Password = null;
					var connectionString = new OdbcConnectionStringBuilder(Provider.ConnectString(mediator));
					if (setDbintoContronectionString) connectionString["Database"] = schema;
					retEd = connectionString.ToString();
					break;
				case IncludePasswordEnum.IncludePasswordFormatted:
					// This version prepares a string that can go right into a cross query connection
					var mediator2 = ConnectMediator.CreateInstance(ConnectOptions);
					// The password slot becomes "{0}", and the string is wrapped as
					// {{Odbc("connstr,password")}} for the cross query engine to fill in.
					mediator2.Password = "{0}";
					var connectionString2 = new OdbcConnectionStringBuilder(Provider.ConnectString(mediator2));
					if (setDbintoContronectionString) connectionString2["Database"] = schema;
					var retval2 = new StringBuilder("{{Odbc(\"");
					retval2.Append(connectionString2);
					retval2.Append(",");
					retval2.Append(ConnectOptions.Password);
					retval2.Append("\")}}");
					retEd = retval2.ToString();
					break;
			}
			return retEd;
		}

		public override string GetODBCStringForTeamServer(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword, out bool is64BitDriver) {
			is64BitDriver = Environment.Is64BitProcess;
			var setDbintoContronectionString = OdbcDBType.IndexOf("SQL Server", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0;
			string retEd;
			switch (includePassword) {
				case IncludePasswordEnum.IncludePasswordMask: // I don't think this concept makes a lot of sense, but for parity...
					var mediatorMask = ConnectMediator.CreateInstance(ConnectOptions);
					if (!string.IsNullOrEmpty(mediatorMask.Password)) mediatorMask.Password = "XXX";
					var connectionStringMask = new OdbcConnectionStringBuilder(Provider.ConnectString(mediatorMask));
					if (setDbintoContronectionString) connectionStringMask["Database"] = schema;
					retEd = connectionStringMask.ToString();
					break;
				case IncludePasswordEnum.IncludePassword:
					var connectionStringEncrypt = new OdbcConnectionStringBuilder(ConnectString); // can't use provider.ConnectString because it prompts for password
					if (setDbintoContronectionString) connectionStringEncrypt["Database"] = schema;
					retEd = connectionStringEncrypt.ToString();
					break;
				default:
					var mediator = ConnectMediator.CreateInstance(ConnectOptions);
					mediator.Password = null;
					var connectionString = new OdbcConnectionStringBuilder(Provider.ConnectString(mediator));
					if (setDbintoContronectionString) connectionString["Database"] = schema;
					retEd = connectionString.ToString();
					break;
				case IncludePasswordEnum.IncludePasswordFormatted:
					// This version prepares a string that can go right into a cross query connection
					var mediator2 = ConnectMediator.CreateInstance(ConnectOptions);
					mediator2.Password = "{0}";
					var connectionString2 = new OdbcConnectionStringBuilder(Provider.ConnectString(mediator2));
					if (setDbintoContronectionString) connectionString2["Database"] = schema;
					var retval2 = new StringBuilder("{{Odbc(\"");
					retval2.Append(connectionString2);
					retval2.Append(",");
					retval2.Append(ConnectOptions.Password);
					retval2.Append("\")}}");
					retEd = retval2.ToString();
					break;
			}
			retEd = "odbc:" + retEd;
			// Strings that carry the real password are never written to the debug log.
			if (includePassword != IncludePasswordEnum.IncludePassword && includePassword != IncludePasswordEnum.IncludePasswordFormatted)
				DebugLogging.Debug("ODBCSTRING", "Odbc ODBC string: {0}", retEd);
			return retEd;
		}


		/// <summary>
		/// This routine checks the version number of an oracle database and 
		/// warns the user accordingly.
		/// </summary>
		private static void checkOracleVersion(IDbConnection connection) {
			try {
				var oraVersion = getOracleVersion(connection);
				if (!string.IsNullOrEmpty(oraVersion)) {
					var version = new DatabaseVersion(oraVersion);
					checkOracleVersionAndWarn(version);
				}
			}
			catch (Exception e) {
				NativeOdbc.Debug.WriteLine(e.Message);
			}
		}

		private static string getOracleVersion(IDbConnection connection) {
			try {
				var command = connection.CreateCommand();
				command.CommandText = "CALL DBMS_UTILITY.DB_VERSION(?, ?)";
				command.CommandType = CommandType.StoredProcedure;

				var version1 = command.CreateParameter();
				version1.DbType = System.Data.DbType.AnsiString;
				version1.Size = 1000;
				version1.Direction = ParameterDirection.Output;
				command.Parameters.Add(version1);

				var version2 = command.CreateParameter();
				version2.DbType = System.Data.DbType.AnsiString;
				version2.Size = 1000;
				version2.Direction = ParameterDirection.Output;
				command.Parameters.Add(version2);

				command.ExecuteNonQuery();

				return version1.Value.ToString();
			}
			catch (Exception ex) {
				// An ORA-00900 error means DBMS_UTILITY.DB_VERSION could not be run, and the
				// server is treated as version 7.3.4 so the old-version warning still appears.
				if (ex.Message.Contains("ORA-00900")) return "7.3.4";

				return string.Empty;
			}
		}

		/// <summary>
		/// This routine checks the version number of an oracle database and 
		/// warns the user accordingly.
		/// </summary>
		/// <param name="version">The version to check</param>
		private static void checkOracleVersionAndWarn(DatabaseVersion version) {
			var warnMsg = Global.GetString("Toad supports Oracle version 9i or later. You are " +
			                               "connecting to Oracle version {0}. Some features may not function " +
			                               "properly or may result in errors.");

			// Warns only for major versions below 9; a parse failure is logged by
			// checkOracleVersion and shows nothing.
			if (version.Major < 9) {
				ConfirmationForm.Show(Confirmations.Warning_Dont_Show_This_Again, ConfirmationButtons.OK,
				                      Global.ApplicationTitle, string.Format(warnMsg, version), Global.GetString("Don't show dialog in future"));
			}
		}

		/// <summary>
		/// Gets the insert command for this instance
		/// </summary>
		/// <param name="adapter">The data adapter that will execute the statement</param>
		/// <param name="commandBuilder">The command builder that should be associated with the command (if applicable)</param>
		/// <param name="row">The row that is being inserted</param>
		/// <param name="fields">The list of fields in the generated SQL</param>
		/// <returns></returns>
		public override IDbCommand GetInsertCommand(IDbDataAdapter adapter, object commandBuilder, DataRow row, string[] fields) {
			var clonable = adapter?.InsertCommand as ICloneable;
			if (clonable != null){
				var insertCmd = (IDbCommand)clonable.Clone();
				// The cloned insert command keeps the adapter's parameter layout; each parameter
				// is refilled from the row column named by its SourceColumn, so a parameter whose
				// SourceColumn is missing from the row makes the indexer throw.
				for (var i = 0; i < insertCmd.Parameters.Count; i++){
					var param = (IDataParameter)((IList)insertCmd.Parameters)[i];
					this.AssignParameterValue(param, row[param.SourceColumn]);
				}
				return insertCmd;
			}

			return base.GetInsertCommand(adapter, commandBuilder, row, fields);
		}

		protected override IDbCommand GetFullInsertCommand(object commandBuilder) {
			var cb = (OdbcCommandBuilder) commandBuilder;
			return cb.GetInsertCommand();
		}

		/// <summary>
		/// Gets the delete command for this instance, given the deleted rows and the commandbuilder
		/// </summary>
		/// <param name="changes">The changes made in the DataTable</param>
		/// <param name="commandBuilder">The commandbuilder to accompany the SQL</param>
		/// <returns></returns>
		public override IDbCommand GetDeleteCommand(DataTable changes, object commandBuilder) {
			var cb = (OdbcCommandBuilder) commandBuilder;
			return cb.GetDeleteCommand();
		}

		/// <summary>
		/// Gets the update command for this instance, given the updated rows and the commandbuilder
		/// </summary>
		/// <param name="changes">The changes made in the DataTable</param>
		/// <param name="commandBuilder">The commandbuilder to accompany the SQL</param>
		/// <returns></returns>
		public override IDbCommand GetUpdateCommand(DataTable changes, object commandBuilder) {
			var cb = (OdbcCommandBuilder) commandBuilder;
			// In order to process all columns, including NULL fields so that rownumber->rowid mapping
			// can occur correctly, we need to use this method (included a workaround to detect primary keys)
			try {
				var odbcClass = typeof(OdbcCommandBuilder);
				var getUpdMethod = odbcClass.GetMethod("GetUpdateCommand", BindingFlags.Instance | BindingFlags.NonPublic);
				// The non-public GetUpdateCommand(DataRow, bool) is reached through reflection so
				// that every column, including NULL ones, takes part in the statement; it is only
				// tried when at least one changed row exists, because that first row is what it is
				// passed.
				if ((getUpdMethod != null) && (changes.Rows.Count > 0)) {
					return (IDbCommand) getUpdMethod.Invoke(cb, new object[] {changes.Rows[0], false});
				}
			}
			catch (Exception e) {
				NativeOdbc.Debug.WriteLine("Error calling private GetUpdateCommand");
				NativeOdbc.Debug.WriteLine(e.Message);
			}

			// Fallback to the old method in case the undifferentiated GetUpdateCommand fails
			return cb.GetUpdateCommand();
		}

		/// <summary>
		/// Is this a Netezza connection?
		/// </summary>
		public bool IsNetezza {
			get { return (OdbcDBType != null) && (OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0); }
		}

		/// <summary>
		/// Is this an AS/400 connection?
		/// </summary>
		public bool IsAS400
		{
			get { return (OdbcDBType != null) && (OdbcDBType.Equals("AS", StringComparison.InvariantCultureIgnoreCase) || OdbcDBType.Equals("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase)); }
		}

		/// <summary>
		/// Assign the value to a parameter object.
		/// </summary>
		/// <param name="param"></param>
		/// <param name="val"></param>
		protected override void AssignParameterValueExt(IDataParameter param, object val) {
			var sn = val as INullable;
			var valIsNull = (val == null) || (val is DBNull) || (sn != null) && sn.IsNull;
			var odbcParameter = (OdbcParameter) param;
			// For a null-mapping parameter the value is an Int32 flag: 1 when the source value is
			// null, otherwise DBNull, matching the "IS NULL" branch the command builder emits.
			if (odbcParameter.SourceColumnNullMapping) {
				odbcParameter.DbType = System.Data.DbType.Int32;
				if (!valIsNull) {
					odbcParameter.Value = DBNull.Value;
					return;
				}
				odbcParameter.Value = 1;
				return;
			}
			if (valIsNull) {
				odbcParameter.Value = DBNull.Value;
				return;
			}
			if ((val is OdbcDate) || (val is OdbcTime)) {
				// Vertica has no ODBC time type, so only OdbcDate is rewritten, as a midnight
				// DateTime with DbType.Date; every other OdbcDate or OdbcTime is passed as an
				// object.
				if (IsVertica && val is OdbcDate) { // odbc date is the only issue, there's no odbctime type in vertica
					// and vertica doesn't mind that info we have is the date-only part w.r.t. time when we pass it in
					odbcParameter.DbType = System.Data.DbType.Date;
					var originalDate = (OdbcDate) val;
					odbcParameter.Value = new DateTime(originalDate.Year, originalDate.Month, originalDate.Day);
					return;
				}
				odbcParameter.DbType = System.Data.DbType.Object;
				odbcParameter.Value = val;
				return;
			}
			// AnsiString parameters go through the base conversion; all other types keep the value
			// unchanged.
			if (param.DbType == System.Data.DbType.AnsiString) {
				base.AssignParameterValueExt(param, val);
				return;
			}
			param.Value = val;
		}

		/// <summary>
		/// Gets the command text to display in the message window
		/// </summary>
		/// <param name="commandText"></param>
		/// <param name="maskPassword"></param>
		/// <returns></returns>
		public override string GetCommandDisplayText(string commandText, bool maskPassword) {
			// Captures everything up to "PWD=" as "odbc" and the following word characters as
			// "pwd", so the password in an embedded ODBC table reference can be masked or
			// decrypted.
			var reg = new Regex("(?<odbc>ODBC;(DRIVER|DSN).*?PWD=)(?<pwd>[^\\W]*)");

			var parsed = new StringBuilder();
			if (!string.IsNullOrEmpty(commandText)) {
				Shell.Init(0);
				ParserShell.SetQp5SystemMessage();
				var shell = new Shell(Language.JetSQL);
				shell.SetParseInfoVersion(ParseInfoVersion.Version_3_1_2);
				shell.SetLanguageExtensions(LanguageExtensions.Placeholders);
				shell.MySqlAnsiQuotes = true;
				parsed.Append(commandText);
				foreach (Chunk chunk in shell.Chunks(commandText)) {
					if (chunk.ChunkType == ChunkTypes.Select && chunk.CanBeParsed) {
						var xmlDoc = chunk.ParseInfo();
						var nodeList = xmlDoc.SelectNodes("/PARSEINFO/CHUNK/SELECT/EXPR//TABLE_REF_LIST//TABLE_REF");
						if (nodeList != null)
							foreach (XmlElement xmlElement in nodeList) {
								foreach (XmlElement childNode in xmlElement.ChildNodes) {
									if (childNode.Name == "QNAME") {
										var connString = childNode.GetAttribute("value");
										MatchEvaluator matchEvaluator;
										if (maskPassword) {
											matchEvaluator = MaskPassword;
										}
										else {
											matchEvaluator = DecryptPassword;
										}
										var replace = reg.Replace(connString, matchEvaluator);
										parsed.Replace(connString, replace);
									}
								}
							}
					}
					chunk.Dispose();
				}
			}
			return parsed.ToString();
		}

		private string MaskPassword(Match match) {
			var password = match.Groups["pwd"].Value;
			string decrypted;
			try {
				decrypted = Encryption.Decrypt(password);
			}
			catch (FormatException) {
				decrypted = password;
			}
			if (decrypted == null) decrypted = password;
			// The mask has one ● per character of the decrypted password, or of the raw value when
			// decryption fails.
			return match.Groups["odbc"].Value + string.Empty.PadRight(decrypted.Length, '●');
		}

		private string DecryptPassword(Match match) {
			var password = match.Groups["pwd"].Value;
			string decrypted;
			try {
				decrypted = Encryption.Decrypt(password);
			}
			catch (FormatException) {
				decrypted = password;
			}
			if (decrypted == null) decrypted = password;
			return match.Groups["odbc"].Value + decrypted;
		}

		protected override bool AcceptParameter(DataRowVersion version) {
			// Vertica, Ingres and PostgreSQL also accept Default row versions in addition to what
			// the base accepts.
			var ret = base.AcceptParameter(version) || (version == DataRowVersion.Default && (IsVertica || IsIngres || IsPostgreSql));
			return ret;
		}

		private bool IsVertica {
			get {
				var db = OdbcDBType;
				return db != null && db.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0;
			}
		}

		private bool IsIngres {
			get {
				var db = OdbcDBType;
				return (db?.IndexOf("INGRES", StringComparison.InvariantCultureIgnoreCase) >= 0);
			}
		}

		/// <summary>
		/// Is this a ODBC Excel connection?
		/// </summary>
		private bool IsExcel {
			get { return (ConnectOptions?.ProviderType != null) && (ConnectOptions.ProviderType.IndexOf("EXCEL", StringComparison.InvariantCultureIgnoreCase) >= 0); }
		}

		/// <summary>
		/// Is this a ODBC Access connection?
		/// </summary>
		private bool IsAccess {
			get { return (ConnectOptions?.ProviderType != null) && (ConnectOptions.ProviderType.IndexOf("ACCESS", StringComparison.InvariantCultureIgnoreCase) >= 0); }
		}

		protected override bool ImportDataAllowedInternal {
			get {
				if (IsNetezza) {
					return true;
				}
				return false;
			}
		}

		protected override void ImportDataInternal(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported) {
			if (!IsNetezza) return;

			var tempExpFile = string.Empty;
			try {
				//So first copy the content to the new file
				tempExpFile = Path.GetTempFileName(); // we don't preserve extensions here cause we're gonna overwrite

				ExportToCsv(tempExpFile, fastTable);

				var conn = dbConnection as NativeOdbcConnection;

				if (conn != null) {
					// Column names are double-quoted with embedded quotes doubled, e.g. a"b
					// becomes "a""b".
					var cols = string.Join(", ", fastTable.Columns.Select(s => $"\"{s.ColumnName.Replace("\"", "\"\"")}\""));
					// Single quotes in the temp path are doubled because the path is placed inside
					// a SQL string literal.
					var quotedFile = tempExpFile.Replace("'", "''");

					// The external-table options match ExportToCsv: ';' delimiter, one header row
					// skipped, double-quoted values and the current culture's decimal separator.
					var sql = $"INSERT INTO {tableName} ({cols}) SELECT * FROM EXTERNAL '{quotedFile}' USING (remotesource 'odbc' delimiter ';' skiprows 1 quotedValue DOUBLE DecimalDelim '{NumberFormatInfo.CurrentInfo.NumberDecimalSeparator}')";

					var command = conn.CreateCommand();
					command.CommandText = sql;

					imported += command.ExecuteNonQuery();
				}
			}
			catch (DatabaseException exc) {
				// When Netezza stops at its bad-row limit, its .nzlog and .nzbad files are
				// appended to the inner message for the user.
				if (IsNetezza && (exc.InnerException != null) && exc.InnerException.Message.Contains("count of bad input rows reached maxerrors limit")) {
					var netezzaLog = ReadNetezzaLog(tableName, tempExpFile);

					throw new DatabaseException(exc.Message, (IConnection) null, new NativeOdbcException(string.Join(Environment.NewLine, exc.InnerException.Message, netezzaLog)));
				}
				throw;
			}
			finally {
				try {
					// The temp file is deleted even when the load fails; a failed delete is
					// ignored.
					File.Delete(tempExpFile);
				}
				catch {
				}
			}
		}
		private string ReadNetezzaLog(string tableName, string tempFilePath) {
			var regPath = @"SOFTWARE\ODBC\ODBCINST.INI\NetezzaSQL";

			var baseKey = Environment.Is64BitProcess
				              ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
				              : RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

			var key = baseKey.OpenSubKey(regPath);

			if (key == null)
				return null;

			var logPath = key.GetValue("LogPath");

			if (logPath == null || !(logPath is string))
				return null;

			logPath = ((string)logPath).TrimEnd('\\');

			var tableParts = tableName.Split('.');

			for (var i = 0; i < tableParts.Length; i++)
			{
				tableParts[i] = tableParts[i].Trim(new[] { '\"', '\'' });
			}

			// The log name uses the table name parts in reverse order with quotes stripped, e.g.
			// "db"."tbl" becomes tbl.db.nzlog.
			var mainTable = String.Join(".", System.Linq.Enumerable.Reverse(tableParts));
			var logFileName = $@"{logPath}\{mainTable}.nzlog";
			var sb = new StringBuilder();

			if (File.Exists(logFileName))
			{
				sb.AppendFormat("Netezza log file '{0}':{1}", logFileName, Environment.NewLine);
				sb.AppendLine(ReadNetezzaLogFile(logFileName, tempFilePath));
				sb.AppendLine();
			}

			var badEntryFilePath = $@"{logPath}\{mainTable}.nzbad";

			if (File.Exists(badEntryFilePath))
			{
				sb.AppendFormat("Netezza bad entry '{0}':{1}", badEntryFilePath, Environment.NewLine);
				sb.AppendLine(ReadNetezzaLogFile(badEntryFilePath, null));
				sb.AppendLine();
			}

			return sb.ToString();
		}

		private string ReadNetezzaLogFile(string filepath, string datafileName = null)
		{
			string fileContent;

			using (var file = new StreamReader(filepath))
			{
				try
				{
					if (datafileName == null)
					{
						fileContent = file.ReadToEnd();
					}
					else
					{
						string line;
						var sb = new StringBuilder();
						var foundLoad = false;

						while ((line = file.ReadLine()) != null)
						{
							// Each "Load started at" resets the buffer, so only the last load
							// section, or the first one that mentions the data file, is returned.
							if (line.Contains("Load started at"))
							{
								foundLoad = true;
								sb.Clear();
							}

							if (foundLoad)
							{
								sb.AppendLine(line);
							}

							if (line.Contains("Load completed at"))
							{
								foundLoad = false;

								// Reading stops at the first completed load block that names our
								// temp file; if none does, the last block read is returned.
								if (sb.ToString().Contains(datafileName))
								{
									break;
								}
							}
						}

						fileContent = sb.ToString();
					}
				}
				catch
				{
					return null;
				}
			}

			return fileContent;
		}

		private static bool IsNetezzaDate(FastColumn fastColumn) {
			var retVal = false;
			if (fastColumn.DataType == typeof(OdbcDate)) {
				// this is dotnet side type property situation
				retVal = true;
			}
			else if ((fastColumn.ExtendedProperties != null) && (fastColumn.ExtendedProperties.ContainsKey(@"NativeDataType"))) {
				// this is provider side type property this problem.
				retVal = (string.Compare(fastColumn.ExtendedProperties[@"NativeDataType"].ToString(), typeof(OdbcDate).FullName, true) == 0);
			}

			return retVal;
		}

		private void ExportToCsv(string tempExpFile, FastTable fastTable) {
			// fill grid for export
			using (var gridControl = new GridControl()) {
				using (var view = new GridView()) {
					gridControl.MainView = view;
					view.GridControl = gridControl;
					gridControl.BindingContext = new System.Windows.Forms.BindingContext();

					// convert to system table for grid for help
					gridControl.DataSource = fastTable.GetDataTable(this);

					// first grid normalization
					// Netezza was failing when something is imported to different format, so let's correct it here
					int i, iMax = view.Columns.Count;
					for (i = 0; i < iMax; i++) {
						var column = view.Columns[i];
						// Netezza rejects other date layouts, so dates are written as yyyy-MM-dd
						// and timestamps with six fractional digits using the current decimal
						// separator, matching DecimalDelim in the load SQL.
						if (IsNetezzaDate(fastTable.Columns[i])) {
							column.DisplayFormat.FormatType = FormatType.DateTime;
							column.DisplayFormat.FormatString = "yyyy-MM-dd";
						}
						else if (column.ColumnType == typeof(DateTime)) {
							column.DisplayFormat.FormatType = FormatType.DateTime;
							column.DisplayFormat.FormatString = $"yyyy-MM-dd HH:mm:ss{NumberFormatInfo.CurrentInfo.NumberDecimalSeparator}ffffff";
						}
					}

					// setup csv export
					var csvExportOptions = new CsvExportOptionsEx {
						QuoteStringsWithSeparators = true,
						Separator = ";",
						ExportType = ExportType.WYSIWYG,
						TextExportMode = TextExportMode.Text
					};

					// Export loaded data
					view.ExportToCsv(tempExpFile, csvExportOptions);
					gridControl.DataSource = null; // Help GC
				}
			}
		}

		public override bool SupportInsertUsingBindings {
			get {
				// Informix ODBC driver do not support VALUES (?,?...) clause
				if (OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0 || OdbcDBType.StartsWith("AS", StringComparison.InvariantCultureIgnoreCase) || 
					OdbcDBType.IndexOf("TERADATA", StringComparison.InvariantCultureIgnoreCase) >= 0) return false;

				return true;
			}
		}

		public override bool SupportColumnConstraints {
			get {
				var conn = Db() as NativeOdbcConnection;
				try {
					if ((conn != null) && conn.IsClouderaImpala) return false;

					return true;
				}
				finally {
					Release(conn);
				}
			}
		}

		public override bool GenerateInsertValues(object row, StringBuilder builder, TrlCollection trlColumns) {
			var wk = new StringBuilder(2000); // a good guess
			var first = true;
			var tRow = row as DataRow;
			var fRow = row as FastRow;
			var separator = @",";
			var quotes = Scheme.Quote(this, "{0}", false);
			// The fifth character of the quote pattern, when present, is the one that must be
			// doubled inside string literals.
			var double_these = (quotes.Length > 4) ? quotes[4].ToString() : null;
			try {
				var total = tRow != null ? tRow.Table.Columns.Count : fRow.Table.Columns.Count;
				for (var j = 0; j < total; j++) {
					var col_def = tRow != null ? new FastColumn(tRow.Table.Columns[j]) : fRow.Table.Columns[j];
					if (!col_def.ExtendedProperties.ContainsKey("Exclude") && !col_def.ExtendedProperties.ContainsKey("skip")) {
						var col_val = (tRow != null) ? tRow[j] : fRow[j];
						var columnTrl = ((trlColumns != null) && (j < trlColumns.Count)) ? trlColumns[j] as ITrlDatatype : null;
						if (first) {
							first = false;
						}
						else {
							wk.Append(separator);
						}
						// Numbers are always written with en-US formatting so the decimal point
						// never follows the user's culture.
						if (TryDecimalNumber(col_val, out var decimalRepresentation, CultureInfo.GetCultureInfo("en-US").NumberFormat)) {
							wk.Append(decimalRepresentation);
						}
						else {
							GenerateColumnInsertValue(col_val, wk, columnTrl, quotes, double_these);
						}
					}
				}
			}
			catch (Exception) {
				// Any failure makes the whole row unusable; the builder is left untouched and the
				// caller receives false.
				return false;
			}
			builder.Append(wk.ToString());
			return true;
		}

		private void GenerateColumnInsertValue(object obj, StringBuilder builder, ITrlDatatype columnTrl, string quotes, string doubleThese) {
			if ((obj is DBNull) || (obj == null) || ((obj is INullable) && ((INullable) obj).IsNull)) {
				builder.Append("null");
				return;
			}
			string edited;
			// A TIME column value that is neither TimeSpan nor DateTime is written as 00:00:00.
			if (obj is TimeSpan || (columnTrl != null && columnTrl.Datatype.Equals("TIME", StringComparison.InvariantCultureIgnoreCase))) {
				var timeSpan = TimeSpan.Zero;
				edited = timeSpan.ToString();
				if (obj is TimeSpan) {
					timeSpan = (TimeSpan) obj;
					edited = timeSpan.ToString();
				}
				else if (obj is DateTime) {
					var dateTime = (DateTime) obj;
					timeSpan = dateTime.TimeOfDay;
					edited = timeSpan.ToString();
				}

				// Teradata TIME literals need a cast to TIME(0); every other database gets a
				// quoted string.
				switch (OdbcDBType) {
					case "Teradata":
						builder.AppendFormat("CAST('{0}' as TIME(0))", edited); // Teradata format without miliseconds
						return;
				}
				builder.AppendFormat("'{0}'", edited);
				return;
			}
			if ((obj is DateTime) || ((columnTrl != null) && columnTrl.Datatype.Equals("DATE", StringComparison.InvariantCultureIgnoreCase))) {
				// A DATE column value that does not parse becomes DateTime.MinValue rather than
				// the current time, because TryParse overwrites the out value.
				var edit = DateTime.Now;
				if (obj is DateTime)
					edit = (DateTime) obj;
				else
					DateTime.TryParse(obj.ToString(), out edit);
				if (columnTrl != null) {
					switch (columnTrl.Datatype.ToUpper()) {
						case "DATETIME YEAR TO DAY":
						case "DATE":
							if (OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0)
								builder.AppendFormat(quotes, edit.ToString("MM/dd/yyyy"));
							else if (OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0) {
								builder.AppendFormat("CAST('{0}' as DATE)", edit.ToString("yyyy-MM-dd"));
							}
							else
								builder.AppendFormat(quotes, edit.ToString("yyyy-MM-dd"));
							return;
						case "DATETIME":
						case "DATETIME YEAR TO SECOND":
						case "TIMESTAMP":
							if (OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0) // Teradata format don't allow trailing Z
								builder.AppendFormat("CAST('{0}' as TIMESTAMP(0))", ((DateTime)obj).ToString("u").TrimEnd('z', 'Z')); // milliseconds
							else
								builder.AppendFormat(quotes, ((DateTime)obj).ToString("u").TrimEnd('z', 'Z')); // milliseconds
							return;
						case "DATETIME HOUR TO SECOND":
							builder.AppendFormat(quotes, ((DateTime)obj).TimeOfDay);
							return;
					}
					builder.AppendFormat(quotes, ((DateTime)obj).ToString("u").TrimEnd('z', 'Z')); // milliseconds
					return;
				}
				builder.AppendFormat(quotes, ((DateTime)obj).ToString("u").TrimEnd('z', 'Z')); // milliseconds
				return;
			}
			if (obj is string) {
				var str = obj.ToString();
				if ((doubleThese != null) && (str.IndexOfAny(doubleThese.ToCharArray()) != -1))
					foreach (var ch in doubleThese) {
						var dblch = ch.ToString() + ch;
						str = str.Replace(ch.ToString(), dblch);
					}
				builder.AppendFormat(quotes, str);
				return;
			}
			// Binary values are never inlined and are always written as null.
			if (obj is byte[]) {
				builder.Append("null");
				return;
			}
			if (ValueToSQLLiteral(obj, out var hasQuotes, out var literal, false)) {
				if (hasQuotes) {
					builder.AppendFormat("'{0}'", literal);
				} else
					builder.Append(literal);
				return;
			}
			builder.Append(obj.ToString());
		}


		public override bool TryDateTimeColumnValue(object value, out string dateTimeString, ITrlDatatype columnTrl, string dataType, string formatString, bool useCurrentCulture) {
			dateTimeString = null;
			// A null or DBNull value succeeds with a null string.
			if ((value == null) || (value.GetType() == typeof(DBNull)) || (value == DBNull.Value)) {
				return true;
			}

			if (string.IsNullOrEmpty(formatString)) {
				formatString = "u";
			}

			if (columnTrl != null) dataType = columnTrl.Datatype;

			if ((value is DBNull) || (value == null) || ((value is INullable) && ((INullable)value).IsNull)) {
				return false;
			}
			if ((value is TimeSpan) || (value is OdbcTime) || (!string.IsNullOrEmpty(dataType) && dataType.Equals("TIME", StringComparison.InvariantCultureIgnoreCase))) {
				var edited = TimeSpan.Zero.ToString();
				if (value is TimeSpan) {
					edited = ((TimeSpan) value).ToString();
				}
				else if (value is DateTime) {
					edited = ((DateTime) value).TimeOfDay.ToString();
				}
				else {
					// time-only type to DateTime, DateTime, but string is fine too
					edited = value.ToString();
				}
				dateTimeString = edited;
				return true;
			}
			if ((value is DateTime) || (value is OdbcDate) || (!string.IsNullOrEmpty(dataType) && dataType.Equals("DATE", StringComparison.InvariantCultureIgnoreCase))) {
				var edited = DateTime.Now;
				if (value is DateTime) {
					edited = (DateTime) value;
				}
				else if (value is OdbcDate) {
					edited = ((OdbcDate) value).Value;
				}
				else {
					// An unparsable value turns into DateTime.MinValue, as TryParse sets the out
					// value on failure.
					DateTime.TryParse(value.ToString(), out edited);
				}
				if (!string.IsNullOrEmpty(dataType)) {
					switch (dataType.ToUpperInvariant()) {
						case "DATETIME YEAR TO DAY":
						case "DATE":
							if (useCurrentCulture) {
								base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType,
								                       GridSettings.Instance.DateFormat, useCurrentCulture);
							}
							else {
								dateTimeString = edited.ToString("yyyy-MM-dd");
							}
							break;
						case "DATETIME":
						case "DATETIME YEAR TO SECOND":
						case "TIMESTAMP":
							if (useCurrentCulture) {
								base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType,
								                       GridSettings.Instance.DateTimeFormat, useCurrentCulture);
							}
							else {
								dateTimeString = edited.ToString(formatString).TrimEnd('z', 'Z');
							}
							break;
						case "DATETIME HOUR TO SECOND":
							dateTimeString = edited.TimeOfDay.ToString(GridSettings.Instance.TimeFormat);
							break;
						default:
							if (useCurrentCulture) {
								base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType,
								                       formatString, useCurrentCulture);
							}
							else {
								dateTimeString = edited.ToString(formatString).TrimEnd('z', 'Z');
							}
							break;
					}
				}
				else {
					if (useCurrentCulture) {
						base.TryDateTimeColumnValue(edited, out dateTimeString, columnTrl, dataType, formatString,
						                       useCurrentCulture);
					}
					else {
						dateTimeString = edited.ToString(formatString).TrimEnd('z', 'Z');
					}
				}
				return true;
			}
			return false;
		}

		private void conn_InfoMessage(object sender, OdbcInfoMessageEventArgs e) {
			var cat =
				new OutputEventArgs.OutputCategory(Global.GetString("Connection"), this, (IDbConnection) sender);
			NotificationManager.SendOutput(this, cat, e.Message);
		}

		/// <summary>
		/// If the statement is a crossquery with access, map access tables to cross query syntax
		/// </summary>
		public override void SpecialExecute(SpecialExecuteContext context) {
			if (Capabilities.Heterogeneous) {
				switch (context.Chunk.ChunkType) {
					#region unsupported inserts and deletes

					case ChunkTypes.Insert:
					case ChunkTypes.Update:
					case ChunkTypes.Delete:
						// Cross-query connections are read-only, so any insert, update or delete
						// is rejected before it reaches the base execution.
						throw new DatabaseException(Global.GetString("Insert, delete & insert statement not supported on cross query connection"), null, this, context.DbConnection, null);
					#endregion unsupported inserts and deletes
					#region cross query connection selects

					case ChunkTypes.Select:
						Connection connection;
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.NonBlocking;
						context.SetSql(new AccessCrossQuery(this).MapStatement(context.Chunk, context.Connection.CurrentSchema(context.DbConnection), out connection));
						if (connection != null) context.Connection = connection;
						break;
					#endregion cross query connection selects
				}
				base.SpecialExecute(context);
				return;
			}

			switch (context.Chunk.ChunkType) {
				case ChunkTypes.Empty:
				case ChunkTypes.Comment:
				case ChunkTypes.Blank:
				case ChunkTypes.Select: // If there will be a copy, it already is current
					break;
				default:
					// Any statement that may change data marks the Excel copy as stale, so the
					// next cross query copies the file again.
					current = false;
					break;
			}
			base.SpecialExecute(context);
		}

		private class AccessCrossQuery : CrossQueryMapping {
			public AccessCrossQuery(Connection connection) : base(connection) {
			}

			public override string GenerateReference(StatementTableReference reference, out Connection newConnection, object context) {
				try {
					base.GenerateReference(reference, out newConnection, context);

					newConnection = null;
					var dataTrl = reference.GetObjectTrl(this, context);
					var targetConnection = (dataTrl.Connection);
					// Access and Excel tables are addressed natively by switching the execution
					// connection instead of embedding a connection string.
					if ((targetConnection.ConnectOptions.ProviderType == "Access") || (targetConnection.ConnectOptions.ProviderType == "Excel")) {
						newConnection = (Connection) targetConnection;
						return TrlScheme.ObjectName(dataTrl);
					}

					var parts = UnquotedIdentifiers(reference); // Object name may consist of parts.
					var referenceConnection = reference.GetConnection(this, context);
					switch (referenceConnection.Type) {
						case "IQ":
						case "SQLAnywhere":
						case "Teradata":
						case "DB2":
						case "DB2ZOS":
							throw new DatabaseException(Global.GetString("Can not use {0} natively in Cross Query without using the professional edition; You can create an ODBC connection to this server, and use that.", referenceConnection.Description), TargetConnection);
					}
					var schema = parts[1];
					var odbc = referenceConnection as OdbcToadConnection;
					if ((odbc != null) && (!odbc.OdbcNeedCopyCurrent)) {
						// The source's file copy is refreshed before its connection string, which
						// may point at that copy, is used.
						odbc.OdbcCreateCopy();
					}

					bool ignored;
					var connectionString = referenceConnection.GetODBCString(schema, IncludePasswordEnum.IncludePasswordFormatted, out ignored);
					string connectionObject;

					var targetScheme = TargetConnection.Scheme;

					// Leading name parts are dropped one at a time until the connection-qualified
					// name can actually be queried; an error is raised when only one part remains.
					do {
						// remove the first element in the array.  This should always be 
						// the connection database name.
						if (parts.Count > 1) {
							parts.RemoveAt(0);
						}
						else {
							throw new DatabaseException(Global.GetString("Can't address object {0} from cross query engine", string.Join(".", UnquotedIdentifiers(reference).ToArray())), TargetConnection);
						}

						if (parts.Count > 1) {
							// if there are still owner qualifications, then try to field without the owner.
							var relationName = new StringBuilder();
							foreach (var part in parts) {
								if (relationName.Length > 0) {
									relationName.Append(".");
								}

								relationName.Append(part);
							}
							connectionObject = $"{connectionString}.{targetScheme.Quote(referenceConnection, relationName.ToString(), true)}";
							if (ValidIdentifier(connectionObject)) {
								break;
							}
						}

						var sb = new StringBuilder();
						foreach (var part in parts) {
							if (sb.Length > 0) {
								sb.Append(".");
							}
							if (targetScheme.NeedsQuoteInSql(TargetConnection, part)) {
								sb.Append(targetScheme.Quote(TargetConnection, part, true));
							}
							else {
								sb.Append(part);
							}
						}
						connectionObject = $"{connectionString}.{sb}";
					} while (!ValidIdentifier(connectionObject));

					DebugLogging.Debug("CROSSQUERYMAPPING", "mapping: {0}", connectionObject);

					// return the sql fragment
					return connectionObject;
				}
				catch (Exception e) {
					DebugLogging.Error("CROSSQUERYMAPPING", "error: {0}", e.Message);
					throw e;
				}
				finally {
					DebugLogging.Debug("CROSSQUERYMAPPING", "leaving: AccessCrossQuery.GenerateReference()");
				}
			}

			private bool ValidIdentifier(string identifier) {
				// See if the prepared string is actually valid
				try {
					var sql = $"SELECT TOP 1 * FROM {identifier}";
					// Reading the first row proves the identifier resolves; any exception means
					// the candidate is invalid.
					using (var reader = TargetConnection.Query(sql)) do {
					} while (reader.Read()); // we don't need to read anything, just see that everything goes well
					return true;
				}
				catch (Exception) {
					return false;
				}
			}
		}

		#endregion

		#region OdbcToad internals

		/// <summary>
		/// Sources that never need a copy always count as current.
		/// </summary>
		public override bool OdbcNeedCopyCurrent { get { return current || !NeedCopy; } }

		public bool NeedCopy {
			get {
				if (!(ConnectOptions is ExcelConnectMediator excelMed)) return false;
				if (DefaultSchema.EndsWith(".xlsx", StringComparison.CurrentCultureIgnoreCase)) return true;

				// .xlsx files always need a copy; other workbooks need one unless they are opened
				// read-only.
				return !excelMed.ReadOnly;
			}
		}

		private string CopyFilename {
			get {
				var dir = Path.Combine(Global.ApplicationLocalData, "temp");
				if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
				var md5 = DefaultSchema;
				// Each source gets a stable temp file name made of the encoded hash of its path
				// plus its original extension, so repeated copies overwrite the same file.
				return Path.Combine(dir, Global.EncodedHash(md5) + Path.GetExtension(md5));
			}
		}

		public override string OdbcCreateCopy() {
			if (IsExcel || IsAccess) {
				//let's do it on UI because of the com dependency
				if (Global.InvokeRequired) return Global.Invoke(OdbcCreateCopy);
			}
			var retval = CopyFilename;
			// All pooled connections are closed while the file is copied and reopened afterwards,
			// even when the copy fails, and are unlocked last.
			var conns = LockAllConnections();
			try {
				foreach (var connection in conns) {
					connection.Close();
				}
				if (File.Exists(retval)) File.Delete(retval);
				File.Copy(ConnectOptions.Database, retval);
				current = true;
			}
			finally {
				try {
					foreach (var connection in conns) {
						connection.Open();
					}
				}
				finally {
					UnlockAllConnections(conns);
				}
			}
			return retval;
		}

		public string GetCopyOdbcString(string schema, IncludePasswordEnum includePassword) {
			var copyName = CopyFilename;
			if (File.Exists(copyName)) {
				var xbm = new ExcelConnectMediator();
				xbm.Database = copyName;
				xbm.DataSourceName = copyName;

				return Provider.ConnectString(xbm);
			}
			// Reaching here means OdbcCreateCopy has not produced the copy file yet.
			throw new BaseException("Internal exception");
		}
		#endregion
		private bool IsNeedSchema(bool isRALLEREXSupportNoSchema) {
			if (ConnectOptions is OdbcConnectMediator) {
				var tdname = this.ConnectOptions.GetDriverName().ToLower();

				// MySQL can skip the schema only when the caller reports that no schema is
				// supported; SQL Server, Oracle and DB2 drivers never get one.
				if (tdname.Contains("mysql") && isRALLEREXSupportNoSchema == true) {
					return false;
				}
				if (tdname.Contains("sql server") || tdname.Contains("oracle") || (tdname.Contains("db2"))) {
					return false;
				}
			}
			return true;
		}

		 public override string GetPublishingName(string schema, bool isRALLEREXSupportNoSchema, out bool schemaSpecific) {
			schemaSpecific = false;
			string teraIP = GetPublishingPrefix();
			string bdName = null;

			if (!Capabilities.HasSchema) {
				bdName = this.ConnectOptions.DescriptionShort;

			}
			else if (IsNeedSchema(isRALLEREXSupportNoSchema)) {
				bdName = ConnectOptions.DescriptionShort + "_" + schema;
				schemaSpecific = true;
			}
			else {
				bdName = ConnectOptions.DescriptionShort;
			}

			return teraIP + "_" + bdName;
		}

		private bool IsImpalaString32767() {
			var conn = Db();
			var warn = false;
			try {
				var da = Adapter(conn, "SHOW TABLES");
				var ft = da.FillSchemaSingle();
				var col = ft?.Columns[0];
				if (col?.ExtendedProperties != null) {
					if (col.ExtendedProperties.Contains(@"NativeDataType") && col.ExtendedProperties.Contains(@"ColumnSize")) {
						if (int.TryParse(col.ExtendedProperties[@"ColumnSize"].ToString(), out var len)) {
							warn = col.ExtendedProperties[@"NativeDataType"].Equals(@"SYSTEM.STRING") && (len > 32766);
						}
					}
				}
			}
			catch (Exception) {
				/*no harm done*/
			}
			finally {
				Release(conn);
			}
			return warn;
		}

		public override DataRow LoadDataRow(DataTable table, FastTable fastTable, object[] originalRow, object[] newRow)
		{
			if (IsNetezza && originalRow != null)
			{
				var length = originalRow.Length;
				for (var idx = 0; idx < length; idx++)
				{
					var cellValue = originalRow[idx];
					var colType = fastTable.Columns[idx].DataType;
					var cellToSet = (object) cellValue;

					if (colType == typeof(OdbcDate))
					{
						// Netezza returns original date cells as text, so they are turned back
						// into OdbcDate before the base comparison; an empty or invalid value
						// makes Parse throw.
						cellToSet = new OdbcDate(DateTime.Parse(cellValue.ToString()));
					}
					originalRow[idx] = cellToSet;
				}
			}
			return base.LoadDataRow(table, fastTable, originalRow, newRow);
		}

		public virtual bool IsPostgreSql {
			get {
				var s = OdbcDBType;
				bool ret = (s != null && s.IndexOf("PostgreSQL", StringComparison.InvariantCultureIgnoreCase) >= 0);
				return ret;
			}
		}

		internal bool IsRedShift {
			get {
				var s = OdbcDBType;
				bool ret = (s != null && s.IndexOf("RedShift", StringComparison.InvariantCultureIgnoreCase) >= 0);
				return ret;
			}
		}

		public override string CurrentSchema(IDbConnection connection) {
			// Only Netezza reports a current schema, taken from the connection's database; every
			// other source returns null.
			if (!IsNetezza) {
				return null;
			}

			return connection.Database;
		}
	}
}
