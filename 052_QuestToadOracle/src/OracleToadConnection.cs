/*
 * Connects the application to Oracle through the Devart provider, either directly over TCP or
 * through a client home, using a proxy connection when the client's bitness differs from the
 * process. Opening a connection unwraps provider errors, handles expired passwords, names the
 * session by its SID, applies the default schema and pushes the auto-commit setting, which commit
 * and rollback later read back from implicitTransactions. DoAfterConnect then probes roles and
 * privileges into isDba and the DBA or NONDBA category. Other members map provider values to grid
 * editors, SQL literals and parsed cells, and build run blocks, ODBC strings and batched array
 * inserts. Init must create the static Sql objects before they are used.
 */
using Quest.Toad.VersionControl;
using Quest.Toad.Debugger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Db.ConnectionProxy;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Help;
using Quest.Toad.ImportExport;
using Quest.Toad.Notification;
using static Quest.Toad.Notification.OutputEventArgs;
using Quest.Toad.Oracle.Doe.Synonyms;
using Quest.Toad.Oracle.Editors;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Oracle.ReadRow;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Tablespace;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Parser;
using Quest.Toad.SupportBundle;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraEditors.Controls;
using OracleDbType = Devart.Data.Oracle.OracleDbType;
using OracleHome = Devart.Data.Oracle.OracleHome;
using OracleAttribute = Devart.Data.Oracle.OracleAttribute;
using OracleType = Devart.Data.Oracle.OracleType;
using OracleUtils = Devart.Data.Oracle.OracleUtils;

namespace Quest.Toad.Oracle
{
	/// <summary>
	/// Sealed, so these overrides are the final Oracle behavior. One instance hands out several
	/// IDbConnection objects through Db and Release, which is why per-session state is keyed by
	/// connection.
	/// </summary>
	public sealed class OracleToadConnection : Connection
	{
		/// <summary>
		/// Module tag for debug logging. FindOracleDriver also reuses it as the substring that
		/// identifies Oracle ODBC drivers.
		/// </summary>
		private const string LOG_MODULE = "ORACLE";
		/// <summary>
		/// Upper bound on the rows bound per array insert in ImportDataInternal, applied after the
		/// size-based estimate.
		/// </summary>
		private const int DML_ARRAY_LIMIT = 65534;
		/// <summary>
		/// Looked for, lowercased, in links clicked inside the direct-connect notice; a link that
		/// contains it opens a help topic instead of an external program.
		/// </summary>
		private const string helpTag = "HELPTOPICKPATH";

		// Lets cache DBA privs
		private bool isDba;
		/// <summary>
		/// Set by GetConnectionPrivs from session_privs and reset to false at the start of each
		/// probe.
		/// </summary>
		private bool hasSelectAnyTable;
		private bool hasGrantAnyObjectPrivilege;
		/// <summary>
		/// Message used when DoAfterConnect rewraps the provider's not-open errors as a
		/// DatabaseException.
		/// </summary>
		private string DATABASE_NOT_OPEN = Global.GetString("The database is not open.");

		// For tracking implicit transactions
		private Dictionary<IDbConnection, bool> implicitTransactions = new Dictionary<IDbConnection, bool>();
		/// <summary>
		/// Format used by setDefaultSchema, which substitutes the schema text as is, so callers
		/// must pass it already quoted when quoting is needed.
		/// </summary>
		private string set_Default_Schema = "alter session set current_schema = {0}";

		/// <summary>
		/// Anonymous PL/SQL block that only parses, never executes, a 'select null from' query for
		/// each listed dictionary view or table through DBMS_SQL. A parse fails when the session
		/// cannot see the object; the handler then closes the cursor and re-raises.
		/// ConnectionHasDBARole therefore treats normal completion as proof of access to every
		/// listed object.
		/// </summary>
		private string DBA_CHECK_SQL =
			"declare \n" +
			"   type obj_tab is table of varchar2 (30) index by binary_integer ; \n" +
			"   objs obj_tab ; \n" +
			"   c_dynsql pls_integer ; \n" +
			"begin \n" +
			"   -- VIEW LIST STARTS HERE \n" +
			"   objs(objs.count + 1) := 'DBA_TABLES' ; \n" +
			"   objs(objs.count + 1) := 'DBA_INDEXES' ; \n" +
			"   objs(objs.count + 1) := 'DBA_TAB_COLUMNS' ; \n" +
			"   objs(objs.count + 1) := 'DBA_IND_COLUMNS' ; \n" +
			"\t objs(objs.count + 1) := 'DBA_CONS_COLUMNS' ; \n" +
			"\t objs(objs.count + 1) := 'DBA_CONSTRAINTS' ; \n" +
			"\t objs(objs.count + 1) := 'sys.obj$' ; \n" +
			"\t objs(objs.count + 1) := 'sys.user$' ; \n" +
			"  -- for DBADMONI role CR 227732 \n" +
			"   objs(objs.count + 1) := 'sys.con$' ; \n" +
			"   objs(objs.count + 1) := 'sys.CDEF$' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_ALL_TABLES' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_USERS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_COL_COMMENTS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_OBJECTS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_PROCEDURES' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_STORED_SETTINGS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_SYNONYMS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_SOURCE' ;  \n" +
			"   objs(objs.count + 1) := 'V$PWFILE_USERS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_TAB_COMMENTS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_TAB_PRIVS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_COL_PRIVS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_SEGMENTS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_VIEWS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_EXTERNAL_TABLES' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_QUEUE_TABLES' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_PROFILES' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_ROLES' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_ROLE_PRIVS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_SYS_PRIVS' ;  \n" +
			"   objs(objs.count + 1) := 'V$ENABLEDPRIVS' ;  \n" +
			"   objs(objs.count + 1) := 'SYS.OBJAUTH$' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_TABLESPACES' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_TS_QUOTAS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_RSRC_CONSUMER_GROUPS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_RSRC_CONSUMER_GROUP_PRIVS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_MVIEWS' ;  \n" +
			"   objs(objs.count + 1) := 'DBA_SNAPSHOTS' ;  \n" +
			"   -- VIEW LIST ENDS HERE \n" +
			"   c_dynsql := dbms_sql.open_cursor ; \n" +
			"   for i in 1..objs.count loop \n" +
			"      dbms_sql.parse (c_dynsql, 'select null from ' || objs(i), dbms_sql.native)  ; \n" +
			"   end loop ; \n" +
			"   dbms_sql.close_cursor (c_dynsql) ; \n" +
			"exception \n" +
			"   when others then \n" +
			"      if dbms_sql.is_open (c_dynsql) then dbms_sql.close_cursor (c_dynsql) ; end if ; \n" +
			"      raise ; \n" +
			"end ; \n";

		// Start of static SQL initialization
		private static Sql ServerVersionSql;

		/// <summary>
		/// Static Sql definitions filled once by Init. Instance code reads them through
		/// String(this) to get the text for this connection.
		/// </summary>
		private static Sql GrantedRoleSql;
		private static Sql SessionSelectAnySql;
		private static Sql SelectCatalogRole;

		/// <summary>
		/// Read by getDefaultUserSchema, which spins until Init has assigned it.
		/// </summary>
		private static Sql UserDatabaseNameSql;

		/// <summary>
		/// Holds the state of the most recent explain. The ExplainPlan properties and
		/// SaveExplainPlan read whatever the last GenerateExplainPlan or GetCachedExplain call left
		/// here.
		/// </summary>
		private OracleExplain oracleExplain;

		/// <summary>
		/// Handler for server info messages, hooked up only for non-proxy connections in
		/// CreateConnection. Nothing is output unless the connection output setting is on. When the
		/// sender casts to an Oracle connection, the category carries that connection, so the
		/// output can be tied to its session.
		/// </summary>
		private void InfoMessage(object sender, Devart.Data.Oracle.OracleInfoMessageEventArgs eventArgs)
		{
			if (Global.Settings.OutputShowConnection == true)
			{
				OutputEventArgs.OutputCategory category;

				IOraConnection connection = sender as IOraConnection;
				if (connection == null)
				{
					category = new OutputEventArgs.OutputCategory(Global.GetString("Connection"));
				}
				else
				{
					category = new OutputEventArgs.OutputCategory(Global.GetString("Connection"), this, connection);
				}
				// A message that carries provider errors sends one output line per error.
				// Otherwise only a non-empty message text is sent, so empty notices are dropped.
				if (eventArgs.Errors != null && eventArgs.Errors.Count > 0)
				{
					foreach (Devart.Data.Oracle.OracleError error in eventArgs.Errors)
					{
						NotificationManager.SendOutput(this, category, error.Message);
					}
				}
				else
				{
					if (eventArgs.Message.Length > 0)
					{
						NotificationManager.SendOutput(this, category, eventArgs.Message);
					}
				}
			}
		}

		/// <summary>
		/// Passes an Oracle row reader factory to the base, then tags that factory's fetch-error
		/// category with this connection. When the setting is enabled, the new-connection script is
		/// registered through AddStartupScript.
		/// </summary>
		public OracleToadConnection(OracleProvider connectionProvider, OracleConnectMediator mediator)
			: base(connectionProvider, mediator, new OracleRowReaderFactory())
		{
			// Register the text we use for the category. Note that we are passing the connection we are
			// connected to. This lets us change some stuff around if the user changed schema for example
			((OracleRowReaderFactory)RowReaderFactory).Category = new OutputEventArgs.OutputCategory(Global.GetString("Oracle Fetch Error"), this, null);
			if (OracleSettings.Instance.NewConnectionScriptEnabled)
			{
				AddStartupScript(OracleSettings.Instance.NewConnectionScript);
			}

			// Each connection owns its own explain helper, so plans from different connections do
			// not overwrite each other.
			oracleExplain = new OracleExplain();
		}

		/// <summary>
		/// Win32 LoadLibrary import. It returns the module handle, or IntPtr.Zero when the library
		/// cannot be loaded.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern IntPtr LoadLibrary(string dllToLoad);

		/// <summary>
		/// Registers the Oracle SQL text used by this class and by shared CommonSql entries, each
		/// tagged with the provider name and the minimum server version it applies to. It must run
		/// before DatabaseVersion and getDefaultUserSchema, which wait in loops until the static
		/// fields set here are non-null.
		/// </summary>
		public static void Init()
		{
			// The schema name is wrapped in double quotes, so Oracle takes it as an exact-case
			// identifier.
			CommonSql.ChangeCurrentDatabase.Add("ALTER SESSION SET CURRENT_SCHEMA = \"{0}\"", "Oracle", "8.1");

			// DatabaseVersion parses the first row of this query into the server version.
			ServerVersionSql =
				new Sql(typeof(OracleToadConnection), "ServerVersion", "List user table privileges",
						   "select version from SYS.PRODUCT_COMPONENT_VERSION where upper(product) like '%ORACLE%'",
						   "Oracle", "7.3");
			// Matches only a DBA role that is granted as a default role.
			GrantedRoleSql = new Sql(typeof(OracleToadConnection), "GrantedRole",
						  "Get the granted role of the connected user",
						  "select GRANTED_ROLE from user_role_privs where GRANTED_ROLE = 'DBA' and DEFAULT_ROLE = 'YES'",
						  "Oracle", "7.3");
			UserDatabaseNameSql = new Sql(typeof(OracleToadConnection), "UserDatabaseName", "Get the user name and database for the current connection", "SELECT USER, sys_context('USERENV', 'CURRENT_SCHEMA') FROM DUAL", "Oracle", "7.3");
			// Read by GetConnectionPrivs; it returns at most the two privilege names it checks
			// for.
			SessionSelectAnySql = new Sql(typeof(OracleToadConnection), "SessionSelectAny", "Check to see if user has Select Any table privilege",
										   "Select PRIVILEGE from session_privs where privilege IN ('SELECT ANY TABLE', 'GRANT ANY OBJECT PRIVILEGE') ", "Oracle", "7.3");
			// Read by CheckRoles, which scans every default role for DBA or SELECT_CATALOG_ROLE.
			SelectCatalogRole = new Sql(typeof(OracleToadConnection), "SelectCatalogRole", "Check to see if user has Select_Catalog_Role",
										 "select granted_role from USER_ROLE_PRIVS where DEFAULT_ROLE = 'YES'", "Oracle", "7.3");

			// ROWID Support for Oracle 8.1 or higher
			CommonSql.PostCompileDebugMode.Add("ALTER {0} {1} COMPILE DEBUG", "Oracle", "8.1");

			// HISTOGRAM Support for Oracle 8.1 or higher
			CommonSql.ColumnHistogramTop.Add("SELECT * FROM (SELECT count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC) WHERE ROWNUM <= {0}", "Oracle", "8.1");
			// Histogram templates: {0} is the row limit, {1} the column and {2} the table. Counts
			// are grouped per value and ordered descending for the top list and ascending here,
			// and ROWNUM keeps the first {0} rows of the ordered inline view. With {0}=5, this
			// query returns the five least frequent values.
			CommonSql.ColumnHistogramBottom.Add("SELECT * FROM (SELECT count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1) WHERE ROWNUM <= {0}", "Oracle", "8.1");
		}

		/// <summary>
		/// Capabilities cached for a connected session. The field is filled on the first connected
		/// read and is not cleared anywhere in this class.
		/// </summary>
		private ConnectionCapabilities _capabilities;

		/// <summary>
		/// While disconnected or without a known version, a fresh default object is built on each
		/// read and nothing is cached. Once connected, the first read builds and caches the object.
		/// Servers of major version 10 or higher get supportsInlineViews true and older servers
		/// false; every other flag is the same in both branches.
		/// </summary>
		public override ConnectionCapabilities Capabilities
		{
			get
			{
				DatabaseVersion version;
				// Version is read once into a local, so the null check and the major-version
				// branch below see the same value.
				if (Connected == false || (version = Version) == null)
				{
					return new ConnectionCapabilities(
						isHtmlCapable: false
						, supportsInlineViews: true
						, supportsDBMSOutput: false
						, directConnection: DirectConnection
						, canSetTransaction: false
						, hasIndexes: true
						, canHaveConstraints: false
						, canSelectForUpdate: false
						, hasDateTime: true
						, hasObjectPrivileges: false
						, hasComments: false
						, hasTablesOrViewsOwnedByMyCredentials: true
						, isReadOnly: DefaultReadOnly()
						, hasRowCount: false
						, isDoeSupported: false
						, isFunctionBasedIndexSupported: true
						, basicSqlCommandBehavior: CommandBehavior.SchemaOnly
						, fullSqlCommandBehavior: CommandBehavior.SchemaOnly
						, isDDLComittedOnExecute: false
						, canSupportFileOpenSave: false);
				}
				if (_capabilities == null && Connected)
				{
					if (version.Major >= 10)
					{
						_capabilities = new ConnectionCapabilities(
							isHtmlCapable: false
							, supportsInlineViews: true
							, supportsDBMSOutput: false
							, directConnection: DirectConnection
							, canSetTransaction: false
							, hasIndexes: true
							, canHaveConstraints: false
							, canSelectForUpdate: false
							, hasDateTime: true
							, hasObjectPrivileges: false
							, hasComments: false
							, hasTablesOrViewsOwnedByMyCredentials: true
							, isReadOnly: DefaultReadOnly()
							, hasRowCount: false
							, isDoeSupported: false
							, isFunctionBasedIndexSupported: true
							, basicSqlCommandBehavior: CommandBehavior.SchemaOnly
							, fullSqlCommandBehavior: CommandBehavior.SchemaOnly
							, isDDLComittedOnExecute: false
							, canSupportFileOpenSave: false);
					}
					else
					{
						_capabilities = new ConnectionCapabilities(
							isHtmlCapable: false
							, supportsInlineViews: false
							, supportsDBMSOutput: false
							, directConnection: DirectConnection
							, canSetTransaction: false
							, hasIndexes: true
							, canHaveConstraints: false
							, canSelectForUpdate: false
							, hasDateTime: true
							, hasObjectPrivileges: false
							, hasComments: false
							, hasTablesOrViewsOwnedByMyCredentials: true
							, isReadOnly: DefaultReadOnly()
							, hasRowCount: false
							, isDoeSupported: false
							, isFunctionBasedIndexSupported: true
							, basicSqlCommandBehavior: CommandBehavior.SchemaOnly
							, fullSqlCommandBehavior: CommandBehavior.SchemaOnly
							, isDDLComittedOnExecute: false
							, canSupportFileOpenSave: false);
					}
				}
				return _capabilities;
			}
		}

		/// <summary>
		/// Builds a plain-text diagnostic report for the support bundle: server version, NLS
		/// settings, OS culture, connect mode, client version, Oracle homes and the registry
		/// subtree. Any failure ends the report early with the sections written so far, and the
		/// borrowed connection is released in the finally block on every path.
		/// </summary>
		public override string SupportBundleInfo
		{
			get
			{
				var supportBundleInfo = new StringBuilder();

				// Obtained through Db and handed back through Release in the finally block.
				IOraConnection oraConnection = Db(ConnectionType.Database).ToOraConnection();
				try
				{
					supportBundleInfo.AppendLine("Server version:");
					supportBundleInfo.AppendLine("  " + oraConnection.ServerVersion);

					supportBundleInfo.AppendLine("Database NLS settings:");
					supportBundleInfo.AppendLine(DatabaseNLS(oraConnection));

					supportBundleInfo.AppendLine("Instance NLS settings:");
					supportBundleInfo.AppendLine(InstanceNLS(oraConnection));

					supportBundleInfo.AppendLine("OS current culture info:");
					supportBundleInfo.AppendLine("  " + OSCultureInfo());

					supportBundleInfo.AppendLine("Connection mode:");
					supportBundleInfo.AppendLine(oraConnection.Direct ? "  Direct connect." : "  OCI connect.");
					supportBundleInfo.AppendLine("Client version: " + oraConnection.ClientVersion);

					supportBundleInfo.AppendLine("Oracle Homes: ");
					supportBundleInfo.AppendLine(OracleHomeList());

					supportBundleInfo.AppendLine("Oracle Default Home:");
					supportBundleInfo.AppendLine(OracleDefaultHome());

					supportBundleInfo.AppendLine("Registry Structure:");
					// OpenSubKey returns null when the machine-wide ORACLE key does not exist, and
					// that null is passed on as is.
					supportBundleInfo.AppendLine(SupportBundle.SupportBundle.GetRegistryInfo(Registry.LocalMachine.OpenSubKey("SOFTWARE\\ORACLE")));
				}
				catch
				{
					//Not worried about any errors at this point.
				}
				finally
				{
					Release(oraConnection);
				}

				return supportBundleInfo.ToString();
			}
		}

		/// <summary>
		/// Returns the client library version of a borrowed database connection. It is null when
		/// ToOraConnection(true) yields no Oracle connection, and the connection is released either
		/// way.
		/// </summary>
		public override string ClientVersion
		{
			get
			{
				IDbConnection db = Db(ConnectionType.Database);
				try
				{
					IOraConnection sqlConn = db.ToOraConnection(true);
					return sqlConn?.ClientVersion;
				}
				finally
				{
					Release(db);
				}
			}
		}

		/// <summary>
		/// Reads three NLS rows and labels them by row position, so each label follows the order in
		/// which the server returns the rows. Any error stops reading and returns the lines
		/// appended so far.
		/// </summary>
		private static string DatabaseNLS(IDbConnection conn)
		{
			StringBuilder sb = new StringBuilder();

			try
			{
				using (IDbCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = "SELECT PARAMETER, VALUE FROM SYS.NLS_DATABASE_PARAMETERS where PARAMETER in ('NLS_LANGUAGE', 'NLS_TERRITORY','NLS_CHARACTERSET')";

					using (IDataReader reader = cmd.ExecuteReader())
					{
						reader.Read();
						sb.AppendLine("  NLS_Language =" + reader.GetString(1));
						reader.Read();
						sb.AppendLine("  NLS_Territory =" + reader.GetString(1));
						reader.Read();
						sb.AppendLine("  NLS_CharacterSet =" + reader.GetString(1));
					}
				}
			}
			catch
			{
				//Not worried about any errors at this point.
			}

			return sb.ToString();
		}

		/// <summary>
		/// Same pattern as DatabaseNLS: reads two rows from the same NLS view, labels them by
		/// position and returns whatever was appended if a failure occurs.
		/// </summary>
		private static string InstanceNLS(IDbConnection conn)
		{
			StringBuilder sb = new StringBuilder();

			try
			{
				using (IDbCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = "SELECT PARAMETER, VALUE FROM SYS.NLS_DATABASE_PARAMETERS where PARAMETER in ('NLS_LANGUAGE', 'NLS_TERRITORY')";

					using (IDataReader reader = cmd.ExecuteReader())
					{
						reader.Read();
						sb.AppendLine("  NLS_Language =" + reader.GetString(1));
						reader.Read();
						sb.AppendLine("  NLS_Territory =" + reader.GetString(1));
					}
				}
			}
			catch
			{
				//Not worried about any errors at this point.
			}

			return sb.ToString();
		}

		/// <summary>
		/// Lists each Oracle home known to the provider on one tab-separated line, or returns a
		/// fixed message when the list is null.
		/// </summary>
		private static string OracleHomeList()
		{
			StringBuilder result = new StringBuilder();

			if (OraConnection.Homes == null)
			{
				return "No Oracle Homes.";
			}

			foreach (Devart.Data.Oracle.OracleHome home in OraConnection.Homes)
			{
				result.AppendLine("  " + home.Name + "\t Path=" + home.Path + "\t NLS_LANG=" + home.NlsLang);
			}

			return result.ToString();
		}

		/// <summary>
		/// Describes the provider's default home in three lines, or returns a fixed message when
		/// there is none.
		/// </summary>
		private static string OracleDefaultHome()
		{
			StringBuilder result = new StringBuilder();

			Devart.Data.Oracle.OracleHome home = OraConnection.Homes.DefaultHome;
			if (home == null)
			{
				return "No default home";
			}

			result.AppendLine("  Default Home: " + home.Name);
			result.AppendLine("  Path = " + home.Path);
			result.AppendLine("  NLS_LANG = " + home.NlsLang);

			return result.ToString();
		}

		/// <summary>
		/// Picks the schema in priority order: the Database option, then the user name. Only when
		/// both are empty does it use the Server value of a borrowed connection, which is released
		/// afterwards.
		/// </summary>
		public override string DefaultSchema
		{
			get
			{
				if (!string.IsNullOrEmpty(ConnectOptions.Database))
				{
					return ConnectOptions.Database;
				}
				else if (!string.IsNullOrEmpty(ConnectOptions.UserName))
				{
					return ConnectOptions.UserName;
				}
                var connection = Db(ConnectionType.Database);
                try
                {
                    var s = connection.ToOraConnection();
                    return s.Server;
                }
                finally
                {
                    Release(connection);
                }
			}
		}

		/// <summary>
		/// Builds a new type list node on every read, rooted at TypeTrlPath.
		/// </summary>
		public override ITrl TypeTrl
		{
			get
			{
				return new TypeListTrl(TypeTrlPath, this);
			}
		}

		/// <summary>
		/// Builds a new schema list node on every read, at TypeTrlPath plus SCHEMA.
		/// </summary>
		public override ITrl SchemaTrl
		{
			get
			{
				return new SchemaListTrl(TypeTrlPath + "SCHEMA", this);
			}
		}

		/// <summary>
		/// Creates a fresh Oracle parser shell on every read, after the global QP5 initialisation.
		/// The user batch pattern marks whole lines that start, after optional blanks, with an
		/// optional fixed four-letter word and then a colon, such as ':setting value'.
		/// </summary>
		public override IParser Parser
		{
			get
			{
				QP5.Shell.Init();
				ParserShell.SetQp5SystemMessage();
				QP5.Shell shell = new QP5.Shell(QP5.Language.ORACLE);
				shell.SetParseInfoVersion(QP5.ParseInfoVersion.NEW);
				shell.SetLanguageExtensions(QP5.LanguageExtensions.QPO);
				shell.UserBatchRegexp = @"^([ \t]*[tT][oO][aA][dD])?[ \t]*:.*$";
				return new ParserShell(shell);
			}
		}

		/// <summary>
		/// True for any connection type other than Client; CreateConnection opens those in the
		/// provider's Direct TCP mode. False when the options are not Oracle options.
		/// </summary>
		public bool DirectConnection
		{
            get
            {
                OracleConnectMediator om = ConnectOptions as OracleConnectMediator;

                if (om == null)
                    return false;

                return (om.ConnectionType != OracleConnectionType.Client);
            }
		}

		/// <summary>
		/// Raw server version string from a borrowed connection, which is released afterwards.
		/// </summary>
		public string VersionString
		{
			get
			{
				var v = Db(ConnectionType.Database);
				try
				{
					var s = v.ToOraConnection();
					return s.ServerVersion;
				}
				finally
				{
					Release(v);
				}
			}
		}

		/// <summary>
		/// Puts the version first and the SQL category second. With category CAT and a version that
		/// prints as 19.3, the format '{1} ({0}{2})' gives '19.3 (CAT, 64 bit client)' for a 64-bit
		/// client and '19.3 (CAT)' otherwise. When the connection is not open, it returns the
		/// localized Unknown.
		/// </summary>
		public override string ServerDescription
		{
			get
			{
				if (Open)
				{
					return Global.GetString("{1} ({0}{2})", SqlCategory[0], Version, (((OracleConnectMediator)ConnectOptions).Is64Bit) ? Global.GetString(", 64 bit client") : "");
				}
				else
				{
					return Global.GetString("Unknown");
				}
			}
		}

		/// <summary>
		/// Fixed as ';'. Assignments are ignored.
		/// </summary>
		public override string StatementTerminator
		{
			get
			{
				return ";";
			}
			set
			{ }
		}

		/// <summary>
		/// Batches are not supported, which is why BatchTerminator is null.
		/// </summary>
		public override bool BatchSupported
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Result of the DBA probes in DoAfterConnect; false until they run.
		/// </summary>
		public bool IsDba
		{
			get
			{
				return isDba;
			}
		}

		public override string BatchTerminator
		{
			get
			{
				return null;
			}
			set
			{ }
		}

		/// <summary>
		/// External execution uses the command caption, program and parameters configured in the
		/// Oracle settings.
		/// </summary>
		public override string ExternalExecutionCaption
		{
			get
			{
				return OracleSettings.Instance.SqlPlusCommandCaption;
			}
		}

		public override string ExternalExecutionCommand
		{
			get
			{
				return OracleSettings.Instance.SqlPlusCommand;
			}
		}

		public override string ExternalExecutionCommandParameters
		{
			get
			{
				return OracleSettings.Instance.SqlPlusCommandParameters;
			}
		}

		/// <summary>
		/// -1 means no length: -1 gives NVARCHAR2 and 40 gives NVARCHAR2(40).
		/// </summary>
		public override string GetSimpleStringDatatype(int size)
		{
			if (size == -1)
			{
				return "NVARCHAR2";
			}
			else
			{
				return "NVARCHAR2(" + size + ")";
			}
		}

		/// <summary>
		/// Generic type names for portable DDL. Big integers map to INTEGER, and both date and
		/// date-time map to DATE.
		/// </summary>
		public override string GetBigIntegerDatatype()
		{
			return "INTEGER";
		}

		public override string GetDateTimeDatatype()
		{
			return "DATE";
		}

		public override string GetDateDatatype()
		{
			return "DATE";
		}

		/// <summary>
		/// Time-of-day values get no native type here and are stored as text of up to 30
		/// characters.
		/// </summary>
		public override string GetTimeDatatype()
		{
			return "NVARCHAR2(30)";
		}

		/// <summary>
		/// The explain-plan properties return what the last explain left in oracleExplain; they
		/// never run a new explain.
		/// </summary>
		public override string ExplainPlanColDefs
		{
			get
			{
				return oracleExplain.ColumnDefinitionsXml;
			}
		}

		public override string ExplainPlanMetaData
		{
			get
			{
				return oracleExplain.MetaDataXml;
			}
		}

		public override DataTable ExplainPlanDataSet
		{
			get
			{
				return oracleExplain.RawDataTable;
			}
		}

		public override string ExplainPlan
		{
			get
			{
				return oracleExplain.PlanXml;
			}
		}

		/// <summary>
		/// Loads a plan already cached on the server for the given hash and address into
		/// oracleExplain, then returns its XML.
		/// </summary>
		public string GetCachedExplain(Db.Connection conn, string hash, string address)
		{
			oracleExplain.GetCachedExplain(conn, hash, address);
			return oracleExplain.PlanXml;
		}

		/// <summary>
		/// Runs an explain for the statement in the given schema with the bind values and returns
		/// the plan XML. After this call the other explain properties describe this statement.
		/// </summary>
		public override string GenerateExplainPlan(string aSql, string currentSchema, object[] parameters)
		{
			oracleExplain.Explain(this, aSql, currentSchema, parameters);
			return oracleExplain.PlanXml;
		}

		/// <summary>
		/// Writes an XML file whose Save root first holds the connect options of the current global
		/// connection. After that come Sql, Provider, MetaData and ColDefs as CDATA, and an XPLAN
		/// element with the plan data set. The options XML replaces the root's content, so it must
		/// be set before the other children are appended.
		/// </summary>
		public override void SaveExplainPlan(string fileName)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("Save");
			document.AppendChild(root);

			if (Global.CurrentConnection != null)
			{
				// This is needed for support bundle to figure out what kind of connection this is
				document.DocumentElement.InnerXml = Global.CurrentConnection.ConnectOptions.Xml;
			}

			XmlElement node = document.CreateElement("Sql");
			root.AppendChild(node);
			XmlCDataSection data = document.CreateCDataSection(oracleExplain.Sql);
			node.AppendChild(data);

			XmlElement providerNode = document.CreateElement("Provider");
			root.AppendChild(providerNode);
			data = document.CreateCDataSection(Type);
			providerNode.AppendChild(data);

			XmlElement metaData = document.CreateElement("MetaData");
			root.AppendChild(metaData);
			data = document.CreateCDataSection(ExplainPlanMetaData);
			metaData.AppendChild(data);

			XmlElement colDefs = document.CreateElement("ColDefs");
			root.AppendChild(colDefs);
			data = document.CreateCDataSection(ExplainPlanColDefs);
			colDefs.AppendChild(data);

			XmlElement dataSetNode = document.CreateElement("XPLAN");

			// Loading the plan text into an XmlDocument checks that it is well-formed; malformed
			// text throws here instead of being embedded.
			XmlDocument confDocument = new XmlDocument();
			confDocument.InnerXml = oracleExplain.DataSetAsExplainXML;
			dataSetNode.InnerXml = confDocument.OuterXml;

			root.AppendChild(dataSetNode);

			document.Save(fileName);
		}

		public override void LoadExplainPlan(string plan)
		{
		}

		/// <summary>
		/// Delegates to OracleExplain's static check for this connection.
		/// </summary>
		public override bool CanExplain()
		{
			return OracleExplain.CanExplain(this);
		}

		/// <summary>
		/// Total cost from the last explain.
		/// </summary>
		public override double TotalCost
		{
			get
			{
				return oracleExplain.TotalCost;
			}
		}

		public override string IncludeActualExecutionPlan(string sql)
		{
			return oracleExplain.IncludeActualExecutionPlan(this, sql);
		}

		/// <summary>
		/// Delegates to oracleExplain and passes checkOnly through unchanged.
		/// </summary>
		public override bool AddActualExecutionPlan(CommandResult result, bool checkOnly)
		{
			return oracleExplain.AddActualExecutionPlan(result, checkOnly);
		}

		/// <summary>
		/// Adds no Oracle-specific result tabs; an empty array is returned.
		/// </summary>
		public override IScriptResultControl[] GetExtraScriptResultControls()
		{
			List<IScriptResultControl> controls = new List<IScriptResultControl>();
			return controls.ToArray();
		}

		/// <summary>
		/// Counts a connection as lost when the base check says so, or when the error is a provider
		/// exception whose code is in the fixed list below. Any other exception type or code
		/// returns false.
		/// </summary>
		protected override bool CheckConnectionLost(IDbConnection conn, Exception exc)
		{
			if (base.CheckConnectionLost(conn, exc)) return true;

			// Provider errors may arrive wrapped in TargetInvocationException; only one level of
			// wrapping is removed.
			TargetInvocationException tiExc = exc as TargetInvocationException;
			if (tiExc != null)
			{
				exc = tiExc.InnerException;
			}
			Devart.Data.Oracle.OracleException odacExc = exc as Devart.Data.Oracle.OracleException;
			return (odacExc != null &&
				   (odacExc.Code == 3113 || odacExc.Code == 3135 || odacExc.Code == 3114 ||
					odacExc.Code == 12571 || odacExc.Code == 1012 || odacExc.Code == 200 ||
                    odacExc.Code == 2396 || odacExc.Code == 2399));
		}

		/// <summary>
		/// Returns a placeholder token without contacting the server. Commit and rollback here act
		/// on the session itself, guided by the recorded auto-commit state.
		/// </summary>
		protected override object BeginTransaction(IDbConnection connection)
		{
			return true;
		}

		/// <summary>
		/// Asks the server only when the base reports a transaction, using
		/// DBMS_TRANSACTION.local_transaction_id, which is null when the session has no open
		/// transaction. The per-connection lock is tried for 2 seconds; if it cannot be taken, or
		/// the query returns no row, the answer stays true. A failing query returns false, whether
		/// or not the connection was lost.
		/// </summary>
		public override bool HasExistingTransaction(IDbConnection connection)
		{
			if (base.HasExistingTransaction(connection))
			{
				object connLocker = this.SyncObject(connection);
				DebugLogging.Debug(LOG_MODULE, "EHasExistingTransaction: HasExistingTransaction is true.");
				// The bounded wait keeps this check from blocking for more than two seconds on a
				// connection that another operation holds.
				if (Monitor.TryEnter(connLocker, 2000))
				{
					try
					{
						DebugLogging.Debug(LOG_MODULE, "HasExistingTransaction:  acquired the lock.");
						using (var cmd = connection.CreateCommand())
						{
							cmd.CommandText = "SELECT DBMS_TRANSACTION.local_transaction_id FROM DUAL";
							using (IDataReader reader = cmd.ExecuteReader())
							{
								DebugLogging.Debug(LOG_MODULE, "HasExistingTransaction: executed reader.");
								if (reader.Read())
								{
									bool hasTransact = !reader.IsDBNull(0);
									DebugLogging.Debug(LOG_MODULE, "HasExistingTransaction: hasTransact = " + hasTransact.ToString());
									return hasTransact;
								}
							}
						}
					}
					catch (Exception e)
					{
						DebugLogging.Debug(LOG_MODULE, "HasExistingTransaction: SELECT DBMS_TRANSACTION.local_transaction_id FROM DUAL raises - " + e.Message);
						// Non TNS connection lost to Oracle causes a sql exception what we need to allow here
						if (CheckConnectionLost(connection, e))
						{
							DebugLogging.Debug(LOG_MODULE, "Connection is lost. No transaction to commit or rollback - " + e.Message);
							return false;
						}
						//Something else is wrong and cannot execute transaction SQL. Cannot commit or rollback
						DebugLogging.Debug(LOG_MODULE, "Something else is wrong and cannot execute transaction SQL. Cannot commit or rollback - " + e.Message);
						return false;
					}
					finally
					{
						// Released on every path, including the early returns inside the try.
						Monitor.Exit(connLocker);
					}
				}
				DebugLogging.Debug(LOG_MODULE, "HasExistingTransaction: return defult true.");
				return true;
			}
			DebugLogging.Debug(LOG_MODULE, "HasExistingTransaction: return false.");
			return false;
		}

		/// <summary>
		/// Explicit commits always go to the server. For implicit ones, the value recorded in
		/// implicitTransactions decides: it is the value SetupImplicitTransaction pushed to the
		/// driver's AutoCommit. A recorded true means the driver already commits each statement, so
		/// nothing is sent, and a recorded false leads to a commit. Without a recorded value, the
		/// commit happens when AutoCommitEnabled(connection) returns true.
		/// </summary>
		protected override void CommitTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
		{
			bool autoCommitEnabled;
			if (!explicitOrigin)
			{
				autoCommitEnabled = AutoCommitEnabled(connection);

				lock (implicitTransactions)
				{
					if (implicitTransactions.ContainsKey(connection))
					{
						autoCommitEnabled = !implicitTransactions[connection];
					}
				}
			}
			else
			{
				autoCommitEnabled = true;
			}

			if (autoCommitEnabled)
			{
				object connLocker = this.SyncObject(connection);
				// The commit runs under the same per-connection lock as rollback, close and the
				// transaction check, so these calls do not interleave on one session.
				lock (connLocker)
				{
					IOraConnection orConn = connection.ToOraConnection();
					orConn.Commit();
				}
			}
		}

		/// <summary>
		/// Decides whether to roll back exactly as CommitTransaction decides whether to commit. It
		/// first pings the server, which closes a dead connection, and rolls back only if the
		/// connection is still open, so a dropped session raises no error here.
		/// </summary>
		protected override void RollbackTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
		{
			bool autoCommitEnabled;
			if (!explicitOrigin)
			{
				autoCommitEnabled = AutoCommitEnabled(connection);

				lock (implicitTransactions)
				{
					if (implicitTransactions.ContainsKey(connection))
					{
						autoCommitEnabled = !implicitTransactions[connection];
					}
				}
			}
			else
			{
				autoCommitEnabled = true;
			}

			if (autoCommitEnabled)
			{
				object connLocker = this.SyncObject(connection);
				lock (connLocker)
				{
					PingServer(connection);
					IOraConnection orConn = connection.ToOraConnection();
					if (orConn.State == ConnectionState.Open)
					{
						orConn.Rollback();
					}
				}
			}
		}

		/// <summary>
		/// Oracle bind variables take a colon prefix, as in :name.
		/// </summary>
		public override string ParameterMarker
		{
			get
			{
				return ":";
			}
		}

		/// <summary>
		/// Positional binds are named by index: index 3 gives ':f3'.
		/// </summary>
		public override string UnnamedBinding(int index)
		{
			return ":f" + index.ToString();
		}

		/// <summary>
		/// Turns a field name into a colon bind name when it looks like a bind, substitution or
		/// other special token, and otherwise returns it unchanged. The regex only decides whether
		/// to rewrite. On a match, every '&amp;', quote and colon is stripped from the whole name
		/// and one colon is prepended, so ':emp' and '&amp;emp' both give ':emp' while plain 'emp'
		/// stays 'emp'. Any failure returns the input.
		/// </summary>
		public override string ParameterName(string fieldName)
		{
			const string pattern = @""
+ @"((?<![\:a-zA-Z0-9_])\:[a-zA-Z_][a-zA-Z_0-9]*" // :name -- conensive assume without leading spaces starting with : is binding var, not valide in pl/sql unless assignment
+ @"(?:(?=[^\.a-zA-Z0-9])|$))"                    // positive lookahead
+ @"|((?:'&(?:[^'])*')"                           // &whole_string
+ @"|(?:\[[^\]]*\])"                              // or [whole identifier]
+ @"|(?:\/\*.*?\*\/)"                             // or /* stuff */	
+ @"|(?:(?:--[^\n]*)"                             // or -- comment
+ @"|(?:\/\/[^\n]*)"                              // or // comment
+ @"|&[&a-zA-Z_][a-zA-Z_0-9]*))";                 // or &bind
			string val = string.Empty;

			Regex expr = new Regex(pattern);

			try
			{
				Match m = expr.Match(fieldName);

				if (!m.Success)
				{
					return fieldName;
				}

				val = fieldName.Replace("&", "");
				val = val.Replace("'", "");
				val = val.Replace(":", "");

				return ParameterMarker + val;
			}
			catch
			{
				return fieldName;
			}
		}

		/// <summary>
		/// A lone '?' has no name to bind, so it gives null; everything else goes through
		/// ParameterName.
		/// </summary>
		public override string BindingString(string fieldName)
		{
			if (fieldName == "?")
				return null;

			return ParameterName(fieldName);
		}

		/// <summary>
		/// Starts every parameter as a string and, when a type name is given, parses it
		/// case-insensitively into an OracleDbType. The 'other' text holds size, precision, scale,
		/// object type name and array length, separated by the invariant list separator in the
		/// layout GetOtherInformation writes. So '100,10,2,,5' sets size 100, precision 10, scale 2
		/// and array length 5. Parts that do not parse are skipped and leave the earlier values.
		/// </summary>
		public override void AssignParameterType(IDataParameter inpar, string datatype, string other)
		{
			IOraDataParameter param = (IOraDataParameter)inpar;
			param.DbType = System.Data.DbType.String;
			if (datatype != null)
			{
				// TrimEnd removes every trailing '2', so VARCHAR2 and NVARCHAR2 become VARCHAR and
				// NVARCHAR for the enum parse below.
				if (datatype.ToUpper().Contains("VARCHAR2"))
				{
					datatype = datatype.TrimEnd(new char[]{'2'});
				}
				
				//When using the can be shared feature, the real type is changed to NUMBER. We need to replace it with REAL here.
				if (datatype.Equals("real", StringComparison.InvariantCultureIgnoreCase))
				{
					datatype = "NUMBER";
				}

				try
				{
					param.OracleDbType = (Devart.Data.Oracle.OracleDbType)Enum.Parse(typeof(Devart.Data.Oracle.OracleDbType), datatype, true);
				}
				catch (ArgumentException)
				{
					// When the whole name is not an enum member, the text after the first six
					// characters is tried. If that also fails, the parameter keeps its earlier
					// string setting.
					try
					{
						if (datatype.Length > 6)
						{
							param.OracleDbType = (Devart.Data.Oracle.OracleDbType)Enum.Parse(typeof(Devart.Data.Oracle.OracleDbType), datatype.Substring(6), true);
						}
					}
					catch (ArgumentException)
					{
						//suppress value is not part of enum error
					}
				}

				// Reading DbType back can throw NotSupportedException for Oracle types with no
				// DbType equivalent; such parameters have their DbType reset to String.
				try
				{
					DbType checkdbType = param.DbType;
				}
				catch (NotSupportedException)
				{
					param.DbType = System.Data.DbType.String;
					// suppress, not supporting
				}
			}
			if (other != null)
			{
				string[] split = other.Split(new string[] { CultureInfo.InvariantCulture.TextInfo.ListSeparator }, StringSplitOptions.None);

				if (split.Length > 0 && split[0].Length > 0)
				{
					int sizeValue = 0;
					if (int.TryParse(split[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out sizeValue))
					{
						param.Size = sizeValue;
					}
				}
				if (split.Length > 1 && split[1].Length > 0)
				{
					byte precision = 0;
					if (byte.TryParse(split[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out precision))
					{
						param.Precision = precision;
					}
				}
				if (split.Length > 2 && split[2].Length > 0)
				{
					byte scale = 0;
					if (byte.TryParse(split[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out scale))
					{
						param.Scale = scale;
					}
				}
				// An object type name is applied only when the parsed type is Object.
				if (split.Length > 3 && split[3].Length > 0 && param.OracleDbType == OracleDbType.Object)
				{
					param.ObjectTypeName = split[3];
				}
				if (split.Length > 4 && split[4].Length > 0)
				{
					int CollLength;
					if (int.TryParse(split[4], NumberStyles.Integer, CultureInfo.InvariantCulture, out CollLength))
					{
						param.ArrayLength = CollLength;
					}
				}
			}
		}

		/// <summary>
		/// Creates a provider parameter that matches the connection's proxy mode, makes it nullable
		/// and types it through AssignParameterType.
		/// </summary>
		public override IDataParameter CreateParameter(string datatype, string other)
		{
			var conn = OraFactory.CreateParameter(UseProxy());
			conn.IsNullable = true;
			AssignParameterType(conn, datatype, other);
			return conn;
		}

		/// <summary>
		/// The type name shown for a parameter is its OracleDbType name in upper case, such as
		/// VARCHAR.
		/// </summary>
		protected override string GetDataTypeNameExt(IDataParameter parameter)
		{
			return ((IOraDataParameter)parameter).OracleDbType.ToString().ToUpper();
		}

		/// <summary>
		/// Lists every OracleDbType name in upper case. AssignParameterType parses these names back
		/// case-insensitively.
		/// </summary>
		public override string[] GetDataTypeNames()
		{
			string[] names = Enum.GetNames(typeof(Devart.Data.Oracle.OracleDbType));
			List<string> list = new List<string>();
			for (int i = 0; i < names.Length; i++)
			{
				list.Add(names[i].ToUpper());
			}
			return list.ToArray();
		}

		/// <summary>
		/// Joins size, precision, scale, object type name and array length with the invariant list
		/// separator, the format AssignParameterType reads back. A parameter of size 20 with no
		/// object type and all other values zero gives '20,0,0,,0'. A null parameter gives null.
		/// </summary>
		public override string GetOtherInformation(IDataParameter parameter)
		{
			if (parameter == null)
			{
				return null;
			}
			IOraDataParameter param = (IOraDataParameter)parameter;
			return string.Format(CultureInfo.InvariantCulture,
								 "{1}{0}{2}{0}{3}{0}{4}{0}{5}",
								 CultureInfo.InvariantCulture.TextInfo.ListSeparator,
								 param.Size,
								 param.Precision,
								 param.Scale,
								 param.ObjectTypeName,
								 param.ArrayLength);
		}

		/// <summary>
		/// Creates an adapter that matches the connection's proxy mode.
		/// </summary>
		protected override IDbDataAdapter Adapter()
		{
			return OraFactory.CreateAdapter(UseProxy());
		}

		/// <summary>
		/// Sets the builder to overwrite on conflict, quote identifiers and leave SetAllValues off.
		/// It then builds the update command once so unsupported parameter types are found up
		/// front: any Array, Object or Xml parameter throws NotSupportedException, and the result
		/// cannot be edited.
		/// </summary>
		protected override object CommandBuilder(IDbDataAdapter adapter)
		{
			IOraDbAdapter oraAdapter = (IOraDbAdapter) adapter;
			var builder = OraFactory.CreateCommandBuilder(oraAdapter);
			builder.ConflictOption = ConflictOption.OverwriteChanges;
			builder.Quoted = true;
			builder.SetAllValues = false;
			IOraDbCommand cmd = builder.GetUpdateCommand();
			foreach (IOraDataParameter p in cmd.Parameters)
			{
                if (p.OracleDbType == OracleDbType.Array || p.OracleDbType == OracleDbType.Object || p.OracleDbType == OracleDbType.Xml)
                {
                    throw new NotSupportedException(Global.GetString("Query returns a data type that does not support updating."));								
                }
			}

			return builder;
		}

		/// <summary>
		/// Closes under the per-connection lock, so a commit, rollback or transaction check on the
		/// same connection cannot run at the same time.
		/// </summary>
		protected override void CloseConnection(IDbConnection connection, EnumDbConnectionCloseBehaviour enumDbConnectionCloseBehaviour = EnumDbConnectionCloseBehaviour.ForceClosed)
		{
			lock (SyncObject(connection))
			{
				base.CloseConnection(connection, enumDbConnectionCloseBehaviour);
			}
		}

		/// <summary>
		/// Sleeps in 25 ms steps until Init has created ServerVersionSql, then runs it and parses
		/// only the first row's text. An empty result or an empty first value gives null.
		/// </summary>
		protected override DatabaseVersion DatabaseVersion()
		{
			DatabaseVersion version = null;
			while (ServerVersionSql == null) Thread.Sleep(25);
			string v = "";
			IDataReader reader = Query(ServerVersionSql.String(this));
			try
			{
				while (reader.Read())
				{
					v = reader.GetString(0);
					break;
				}
			}
			finally
			{
				// Closed in finally, so the reader does not stay open when GetString throws.
				reader.Close();
			}
			if (v.Length > 0)
			{
				version = new DatabaseVersion(v);
			}
			return version;
		}

		/// <summary>
		/// Maps the application's connect mode to the provider's. SysDba and SysOper map directly;
		/// anything else becomes Default.
		/// </summary>
		private static Devart.Data.Oracle.OracleConnectMode ToConnectMode(OracleConnectionMode mode)
		{
			Devart.Data.Oracle.OracleConnectMode oMode = Devart.Data.Oracle.OracleConnectMode.Default;
			switch (mode)
			{
				case OracleConnectionMode.SysDba:
					oMode = Devart.Data.Oracle.OracleConnectMode.SysDba;
					break;

				case OracleConnectionMode.SysOper:
					oMode = Devart.Data.Oracle.OracleConnectMode.SysOper;
					break;
			}
			return oMode;
		}

		/// <summary>
		/// Builds the provider connection from ConnectString and the Oracle options, or returns
		/// null when the options are not Oracle options. When UseProxy reports a bitness mismatch,
		/// a proxy connection carries the same settings. Otherwise a Devart connection uses the
		/// client home for Client connections. Other types use TCP Direct mode with the configured
		/// port, and the Sid value serves as the SID for Direct and as the service name for the
		/// remaining type.
		/// </summary>
		protected override IDbConnection CreateConnection()
		{
            OracleConnectMediator om = ConnectOptions as OracleConnectMediator;

			if (om == null)
				return null;

			string home = om.Home;
			if (UseProxy(om))
			{
				OracleProxyConnection proxyConnection 
					= new OracleProxyConnection(ConnectString);
				proxyConnection.Unicode = true;
				proxyConnection.ConnectMode = ToConnectMode(om.ConnectionMode);
				proxyConnection.Home = home;
				return OraFactory.CreateConnection(proxyConnection);
			}

			Devart.Data.Oracle.OracleConnection connection
				= new Devart.Data.Oracle.OracleConnection(ConnectString);
            connection.Unicode = true;
            connection.ConnectMode = ToConnectMode(om.ConnectionMode);
            if (om.ConnectionType == OracleConnectionType.Client)
                connection.Home = home;
            else
            {
                connection.Direct = true;
                connection.Port = om.Port;
                if (om.ConnectionType == OracleConnectionType.Direct)
				{
					connection.Sid = om.Sid;
				}
                else
				{
					connection.ServiceName = om.Sid;
				}
            }
			// Only this non-proxy path hooks InfoMessage, so server messages from proxy
			// connections do not reach that handler.
			return OraFactory.CreateConnection(connection, InfoMessage);
		}

		/// <summary>
		/// Instance shortcut that casts ConnectOptions directly, without a type check.
		/// </summary>
		private bool UseProxy()
		{
			return UseProxy((OracleConnectMediator) ConnectOptions);
		}

		/// <summary>
		/// A proxy is needed only for Client connections whose client bitness differs from this
		/// process. A 64-bit process with a 32-bit client gives true; Direct connections, or
		/// matching bitness, give false.
		/// </summary>
		private static bool UseProxy(OracleConnectMediator mediator)
		{
			bool isClientLocalHost = mediator.ConnectionType == OracleConnectionType.Client;
			bool is64BitClient = mediator.Is64Bit;
			bool isToad64Bit = Environment.Is64BitProcess;

			return isClientLocalHost && (isToad64Bit != is64BitClient);
		}

		/// <summary>
		/// Opens through the base class and turns provider failures into clearer errors. It then
		/// names the connection after the session SID, applies the default schema and records the
		/// auto-commit setting. The SID and schema steps swallow their errors, so a connection that
		/// did open is not reported as failed.
		/// </summary>
		protected override void OpenConnection(IDbConnection connection)
		{
			// need to set Ora format settings before oracle thread starts on refresh
			setOracleFormatSetting();

			try
			{
				// This inner try unwraps a provider exception that arrives inside
				// TargetInvocationException, so the outer handler sees the real error code; other
				// wrapped errors are rethrown unchanged.
				try
				{
					base.OpenConnection(connection);
				}
				catch (TargetInvocationException tie)
				{
					Devart.Data.Oracle.OracleException oraE = tie.InnerException as Devart.Data.Oracle.OracleException;
					if (oraE != null) throw oraE;
					throw;
				}
			}
			catch (Devart.Data.Oracle.OracleException err)
			{
				// Code 1005 is passed on as a DatabaseException carrying the trimmed provider
				// message.
				if (err.Code == 1005)
				{
					throw new DatabaseException(err.Message.Trim(), this);
				}
				else if (err.Code == 28001 || err.Code == 28002)
				{ // Expired password or password will expire
					// Batch mode has nobody to ask for a new password, so the expiry error
					// propagates.
					if (Global.BatchMode)
					{
						throw;
					}
					else if (DirectConnection)
					{
						// Direct connections cannot change the password while connecting; the user
						// is told, and the error then propagates.
						ConfirmationForm.Show(Confirmations.Password_Expired_Direct_Connect_Change, ConfirmationButtons.OK, Global.ApplicationTitle,
											  Global.GetString("Your password has expired. Password change on connect is not supported using a direct connection."));
						throw;
					}
					else
					{
						// The prompt is seeded with the current decrypted password. On OK, the
						// password is changed on this connection and the connection is reopened.
						// The new password is then stored in the options and the connect string
						// rebuilt, so later connections use it.
						string newPassword = PasswordInputForm.ShowPassword(Global.ApplicationTitle,
																			 Global.GetString("Your password has expired. Please enter a new one."),
																			 Encryption.Decrypt(ConnectOptions.Password));
						if (newPassword != null)
						{
							try
							{
								try
								{
								IOraConnection connect = connection.ToOraConnection();
								connect.ChangePassword(newPassword);

								// Now reopen
								base.OpenConnection(connection);

								OracleConnectMediator oracleConnection = (OracleConnectMediator)ConnectOptions;
								oracleConnection.Password = newPassword;
								ConnectString = Provider.ConnectString(ConnectOptions);
								}
								catch (TargetInvocationException tie)
								{
									Devart.Data.Oracle.OracleException oraE = tie.InnerException as Devart.Data.Oracle.OracleException;
									if (oraE != null) throw oraE;
									throw;
								}
							}
							catch (Devart.Data.Oracle.OracleException err2)
							{
								// A failure during the change becomes a DatabaseException with an
								// empty message and the provider error as its inner exception.
								throw new DatabaseException(string.Empty, this, err2);
							}
						}
						else
						{
							// User clicked Cancel. It is still not connected. Rethrow
							throw;
						}
					}
				}
                else if (err.Code == 1017 && string.IsNullOrEmpty(err.Message.Trim()))
                {
                    // Code 1017 with an empty message is reported as a connect to an unsupported
                    // database.
                    string errorMessage = Global.GetString("Connection to unsupported database failed.");

                    throw new DatabaseException(errorMessage, this);
                }
                else if (err.Message.Trim() == "NET: Invalid SID" && DirectConnection)
				{
					// An invalid SID on a direct connection gets a hint about RAC, which direct
					// connections do not support.
					throw new DatabaseException(err.Message + " - Error connecting. If this is a RAC connection, please use an OCI Client as Direct Connect does not support RAC.", this);
				}
				else
				{
					throw;
				}
			}
			catch (InvalidOperationException e)
			{
				// Provider state errors surface as a DatabaseException carrying the trimmed
				// message.
				DatabaseException de = new DatabaseException(e.Message.Trim(), this);
				throw de;
			}

			// The post-open work runs only when the connection really is open.
			if (connection.State == ConnectionState.Open)
			{
				try
				{
					using (IDbCommand getConnectionIDCommand = connection.CreateCommand())
					{
						// The session id becomes the connection's Name, which ConnectionIdentifier
						// returns to tell sessions apart.
						getConnectionIDCommand.CommandText = "select sys_context('USERENV','SID') from dual";

						using (IDataReader reader = getConnectionIDCommand.ExecuteReader())
						{
							reader.Read();

							IOraConnection conn4Name = connection.ToOraConnection();
							conn4Name.Name = reader.GetString(0);
						}
					}

					try
					{
						// Applies the configured schema and refreshes the user and schema in the
						// options; failures here are ignored.
						getDefaultUserSchema(connection);
					} catch 
					{}
				}
				catch
				{
					//ignore exceptions here
				}
			}

			// Runs after every open, so the driver's AutoCommit matches the current setting before
			// any statement runs.
			SetupImplicitTransaction(connection);
		}

		/// <summary>
		/// Asks the server for its version through DBMS_UTILITY.DB_VERSION and shows the
		/// old-version warning for major versions below 9. Any failure is swallowed.
		/// </summary>
		public static void CheckOracleVersion(IDbConnection connection)
		{
			try
			{
				string version = checkOracleVersion(connection);
				if (!string.IsNullOrEmpty(version))
				{
					DatabaseVersion ver = new DatabaseVersion(version);
					if (ver != null)
						checkOracleVersionAndWarn(ver);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Calls DB_VERSION with two 1000-character output parameters and returns the first, the
		/// server version. A failure whose message contains ORA-00900 maps to the fixed string
		/// 7.3.4; other errors propagate to CheckOracleVersion.
		/// </summary>
		private static string checkOracleVersion(IDbConnection connection)
		{
			try
			{
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandText = "CALL DBMS_UTILITY.DB_VERSION(?, ?)";
				cmd.CommandType = CommandType.StoredProcedure;
				IDbDataParameter versionParam = cmd.CreateParameter();
				versionParam.DbType = System.Data.DbType.AnsiString;
				versionParam.Size = 1000;
				versionParam.Direction = ParameterDirection.Output;
				cmd.Parameters.Add(versionParam);

				IDbDataParameter compatibleVersionParam = cmd.CreateParameter();
				compatibleVersionParam.DbType = System.Data.DbType.AnsiString;
				compatibleVersionParam.Size = 1000;
				compatibleVersionParam.Direction = ParameterDirection.Output;
				cmd.Parameters.Add(compatibleVersionParam);

				cmd.ExecuteNonQuery();
				return versionParam.Value.ToString();
			}
			catch (Exception ex)
			{
				//For oracle 7.3.4, it doesn't have DBMS_UTILITY.DB_VERSION.
				if (ex.Message.Contains("ORA-00900"))
				{
					return "7.3.4";
				}
				throw;
			}
		}

		/// <summary>
		/// Shows the unsupported-version dialog, with a don't-show-again option, when the major
		/// version is below 9. For example, 8.1.7 warns and 9.2 does not.
		/// </summary>
		private static void checkOracleVersionAndWarn(DatabaseVersion version)
		{
			string message = Global.GetString("Toad supports Oracle version 9i or later. You are connecting to Oracle version {0}. Some features may not function properly or may result in errors.");
			if (version.Major < 9)
			{
				ConfirmationForm.Show(Confirmations.Wrong_Oracle_Version, ConfirmationButtons.OK, Global.ApplicationTitle, string.Format(message, version), Global.GetString("Don't show dialog in future"));
			}
		}

		/// <summary>
		/// Warns when an OCI client's major version is below 9. Direct connections use no client
		/// and are skipped.
		/// </summary>
		private void checkClientVersion(IDbConnection connection)
		{
			IOraConnection oraConnection = connection.ToOraConnection();
			if (connection == null || oraConnection.Direct)
			{
				return;
			}

			string version = oraConnection.ClientVersion;
			DatabaseVersion clientVersion = new DatabaseVersion(version);
			if (clientVersion.Major < 9)
			{
				string message = Global.GetString("Toad requires Oracle client version 9 or later. You are connecting using {0} client. Some features may not function properly or may result in errors.");
				ConfirmationForm.Show(Confirmations.Wrong_Oracle_Version, ConfirmationButtons.OK, Global.ApplicationTitle, string.Format(message, version), Global.GetString("Don't show dialog in future"));
			}
		}

		/// <summary>
		/// In interactive mode, cancelling on a direct connection (a Devart connection, or a proxy
		/// with Direct set) first shows the direct-connect notice. The base cancel then runs unless
		/// the command's connection is already closed; a null command also goes to the base.
		/// </summary>
		public override void Cancel(IDbCommand command)
		{
			if (!Global.BatchMode && !Global.WorkflowMode)
			{
				bool direct;
				if ((command != null && command.Connection is Devart.Data.Oracle.OracleConnection))
				{
					direct = ((Devart.Data.Oracle.OracleConnection)command.Connection).Direct;
				}
				else
				{
					direct = (command != null && (command.Connection is OracleProxyConnection)
								 ? ((OracleProxyConnection)command.Connection).Direct
								 : false);
				}
				bool attempted = direct;
				if (attempted) DirectConnectConfirmation();
			}

			if (command == null || command.Connection.State != System.Data.ConnectionState.Closed)
			{
				base.Cancel(command);
			}
		}

		/// <summary>
		/// Shows the notice on the UI thread, marshalling through Global.Invoke when called from
		/// another thread.
		/// </summary>
		private DialogResult DirectConnectConfirmation()
		{
			if (Global.InvokeRequired)
			{
				return (DialogResult)Global.Invoke(new DirectConnectDelegate(WarnDirectConnect));
			}
			else
			{
				return WarnDirectConnect();
			}
		}

		private delegate DialogResult DirectConnectDelegate();

		/// <summary>
		/// Builds a small HTML panel, styled in the panel's font, that holds a download link, and
		/// shows it inside the direct-connect confirmation. The Navigating handler cancels every
		/// navigation, so webBrowser_Navigating opens the link rather than the embedded browser.
		/// </summary>
		private DialogResult WarnDirectConnect()
		{
			const string helpPage = @"http://www.oracle.com/technetwork/database/features/instant-client/index-097480.html";
			string instant = Global.GetString("Oracle Instant Client Download");

			var webBrowser = new System.Windows.Forms.WebBrowser();
			var panel = new PanelControl();
			panel.Controls.Add(webBrowser);
			webBrowser.Dock = DockStyle.Fill;

			Font font = panel.Appearance.Font;
			var htmlBuilder = new StringBuilder("<head><body>\n");
			htmlBuilder.AppendLine("<style type=\"text/css\">");
			// The braces are doubled so that AppendFormat writes the CSS rule's literal braces.
			htmlBuilder.AppendFormat("p {{font-family: {0}, sans-serif; font-size: {1}pt}}\n", font.Name, font.SizeInPoints);
			htmlBuilder.AppendLine("</style>");

			htmlBuilder.AppendFormat(@"<p><a href=""{0}"">{1}</a><br/>{2}</p>", helpPage, instant, string.Empty);
			htmlBuilder.AppendLine("\n</body></head>");
			webBrowser.DocumentText = htmlBuilder.ToString();
			webBrowser.Navigating += new WebBrowserNavigatingEventHandler(webBrowser_Navigating);

			return ConfirmationForm.Show(
				 Confirmations.Oracle_Direct_Connect
				, ConfirmationButtons.OK
				, System.Drawing.SystemIcons.Information
				, Global.GetString("Direct Connect")
				, Global.GetString("You are making a Direct Connection  to Oracle using TCP/IP.\r\n")
				+ Global.GetString("This type of connection does not support advanced object types such nested tables,\r\n")
				+ Global.GetString("user defined objects, cross-connection queries, etc. You may also experience performance issues.\r\n\r\n")
				+ Global.GetString("If possible we suggest using Oracle's instant client. If you want to use cross-connection queries with an instant client you will need to install the ODBC driver also. See help for more details.\r\n")
				, "Connection_Manager\\Create_Oracle_Connections.htm"
				, panel
				);
		}

		/// <summary>
		/// The notice is shown before an interactive direct connect.
		/// </summary>
		protected override void DoBeforeConnect()
		{
			if (DirectConnection && !Global.BatchMode)
			{
				DirectConnectConfirmation();
			}
		}

		/// <summary>
		/// Runs after connecting. It shows the bitness and version warnings, turns Unicode off for
		/// servers below 9, checks the client version, sets up quoting early, then runs the
		/// privilege probes that pick the DBA or NONDBA SQL category. Not-open database errors
		/// become a DatabaseException with DATABASE_NOT_OPEN, and the borrowed connection is
		/// released on every path.
		/// </summary>
		protected override void DoAfterConnect()
		{
			ShowBitnessWarrning();
			
			checkOracleVersionAndWarn(Version);
			IDbConnection conn = Db();
			try
			{
				if (Version.Major < 9)
				{ // Treat unknown as Oracle 8i as well - client dll will tell us right away if it's not.
					// Need to set Unicode to false for Oracle 8i on line
					IOraConnection os = conn.ToOraConnection();

					os.Unicode = false; // NOSONAR - ignore assignment no side-effect sonar error
				}

				checkClientVersion(conn);

				//Need to create the OracleScheme as early as possible in order to determine well if we need to quote in sql.
				OracleScheme oracleScheme = new OracleScheme();
				oracleScheme.NeedsQuoteInSql(this, "ANY WORD");

				try
				{
					try
					{
						// Order matters: CheckRoles may set isDba, and ConnectionHasDBARole then
						// replaces it with the outcome of DBA_CHECK_SQL.
						GetConnectionPrivs();
						CheckRoles();
						if (ConnectionHasDBARole(conn))
						{
							SqlCategory.Add("DBA");
						}
						else
						{
							SqlCategory.Add("NONDBA");
						}
					}
					catch (TargetInvocationException tie)
					{
						Devart.Data.Oracle.OracleException oraE = tie.InnerException as Devart.Data.Oracle.OracleException;
						if (oraE != null) throw oraE;
						throw;
					}
				}
				catch (Devart.Data.Oracle.OracleException err)
				{
					// Codes 1109 and 1219 are rewrapped with DATABASE_NOT_OPEN; every other
					// provider error propagates unchanged.
					if (err.Code == 1109 || err.Code == 1219)
					{	// The database is not open
						 throw new DatabaseException(DATABASE_NOT_OPEN, this, err);
					}
					throw;
				}
			}
			finally
			{
				Release(conn);
			}
		}

		/// <summary>
		/// In interactive mode only, warns when a Client connection's client bitness differs from
		/// the process, re-invoking itself on the UI thread when needed. The text names the process
		/// bitness and the opposite client bitness.
		/// </summary>
		private void ShowBitnessWarrning()
		{
			OracleConnectMediator om = (OracleConnectMediator)ConnectOptions;
			if (om.ConnectionType != OracleConnectionType.Client ||
				om.Is64Bit == Environment.Is64BitProcess)
				return;

			if (Global.BatchMode)
				return;

			if (Global.InvokeRequired)
			{
				Global.Invoke(new Action(ShowBitnessWarrning));
				return;
			}

			string message =
				Environment.Is64BitProcess ?
				"The Oracle client used in this connection is 32-bit and Toad is 64-bit. This bitness mismatch\n"
				+ "can result in slower-than-expected performance or extended delays when retrieving data.\n"
				+ "For best results, use a 64-bit Oracle client or install Toad 32-bit." :
				"The Oracle client used in this connection is 64-bit and Toad is 32-bit.This bitness mismatch\n"
				+ "can result in slower-than-expected performance or extended delays when retrieving data.\n"
				+ "For best results, use a 32-bit Oracle client or install Toad 64-bit.";

			ConfirmationForm.Show(Confirmations.Msg_64bitIssues, System.Drawing.SystemIcons.Warning, "Different bitness", message);
		}

		/// <summary>
		/// Scans the user's default roles and sets isDba when DBA or SELECT_CATALOG_ROLE is among
		/// them. It never clears the flag, and query errors leave it unchanged.
		/// </summary>
		private void CheckRoles()
		{
			try
			{
				using (IDataReader r = Query(SelectCatalogRole.String(this))) //granted to current user)
				{
                    while (r.Read())
                    {
                        string role = r.GetString(0);
                        if (role == "DBA")
                        {
                            isDba = true;
                        }
						if (role == "SELECT_CATALOG_ROLE")
						{
							isDba = true;
						}
                    }
				}
			}
			catch
			{
				// Can be unable to execute for many reasons, should only affect export
			}
		}

		/// <summary>
		/// Busy-waits for Init. If the options name a schema, it switches the session to it,
		/// double-quoting the name unless the user typed it. It then reads USER and the current
		/// schema. With no user name and no password, the connection is marked as Windows
		/// authentication and the user name is taken from the server. The options' Database is
		/// overwritten with the schema actually in effect and marked as not user-typed.
		/// </summary>
		private void getDefaultUserSchema(IDbConnection conn)
		{
			// This can get called as a connection is opening or when a new connection to the database has been
			// made from Toad via duplicate session. Since no session state is shared between connections,
			// execute the SQL to determine the user name and database to use.
			while (UserDatabaseNameSql == null)
			{
			}

			// In order to be sure to reset the user type had entered database name, here will need to check first.
			// Otherwise,
			// 1. When first time login to an oracle db,  it will fail to connect if giving wrong db name.
			// 2. when the login tried to do an automatically meggage testing here,  it will automatically change to valid "USER" db name regardless the giving db name was invalid.
			OracleConnectMediator mediator = ConnectOptions as OracleConnectMediator;
			string defaultSchema = mediator.Database;
			if (!string.IsNullOrEmpty(defaultSchema))
			{
				if (mediator.UserTypedSchema == false)
				{
					// Names that did not come from user input are quoted, so ALTER SESSION keeps
					// their exact case.
					defaultSchema = OracleTrlParser.DoubleQuote(defaultSchema);
				}
				setDefaultSchema(defaultSchema, conn);
			}

			if (mediator != null)
			{
				using (IDbCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = UserDatabaseNameSql.String(this);
					using (IDataReader reader = cmd.ExecuteReader())
					{
						reader.Read();
						if(string.IsNullOrEmpty(mediator.UserName) && string.IsNullOrEmpty(Encryption.Decrypt(mediator.Password)))
						{
							mediator.WindowsAuthentication = true;
							mediator.UserName = reader.GetString(0);
						}
						// Because UserTypedSchema becomes false, the next open double-quotes this
						// stored name before switching to it.
						mediator.Database = reader.GetString(1);
						mediator.UserTypedSchema = false;
					}
				}
			}
		}

		/// <summary>
		/// Executes ALTER SESSION SET CURRENT_SCHEMA with the given text. Provider errors do not
		/// propagate; they appear in a warning dialog, with code 1435 worded as an error setting
		/// the default schema. The command is disposed in finally.
		/// </summary>
		private void setDefaultSchema(string defaultSchema, IDbConnection conn)
		{
			if (!string.IsNullOrEmpty(defaultSchema))
			{
				IDbCommand cmd = conn.CreateCommand();
				try
				{
					try
					{
						cmd.CommandText = string.Format(set_Default_Schema, defaultSchema);
						cmd.ExecuteNonQuery();
					}
					catch (TargetInvocationException tie)
					{
						Devart.Data.Oracle.OracleException oraE = tie.InnerException as Devart.Data.Oracle.OracleException;
						if (oraE != null) throw oraE;
						throw;
					}
				}
				catch (Devart.Data.Oracle.OracleException er)
				{
					string error = er.Message;

					if (er.Code == 1435)
					{
						error = Global.GetString("Error setting default schema - {0}", er.Message);
					}
					ConfirmationForm.Show(SystemIcons.Warning, error);
				}
				finally
				{
					cmd.Dispose();
				}
			}
		}

		/// <summary>
		/// Copies the system globalization info into the provider's application-wide globalization
		/// settings.
		/// </summary>
		private void setOracleFormatSetting()
		{
			Devart.Data.Oracle.OracleGlobalization globalization = Devart.Data.Oracle.OracleGlobalization.GetSystemInfo();
			Devart.Data.Oracle.OracleGlobalization.SetApplicationInfo(globalization);
		}

		/// <summary>
		/// Applies the configured fetch size to the prepared command; zero or a negative value
		/// keeps the provider's default.
		/// </summary>
		protected override ProxyCommand PrepareQuery(IDbConnection connection, bool release, string sql, object[] parameters)
		{
			var result = base.PrepareQuery(connection, release, sql, parameters);

			int fetchSize = OracleSettings.Instance.QueryFetchSize;
			if (fetchSize > 0)
			{
				((IOraDbCommand)result.DbCommand).FetchSize = fetchSize;
			}

			return result;
		}

		/// <summary>
		/// Executes DBA_CHECK_SQL. Success sets isDba true and any exception sets it false, so the
		/// flag shows whether every listed view was parseable for this user.
		/// </summary>
		private bool ConnectionHasDBARole(IDbConnection conn)
		{
			// Determine if if user has any DBA privileges. If we can execute a select into a bunch of 
			// DBA views, we can assume it's OK. Other tools, like SysMan, use the same method.
			// Fixes TD 17312
			try
			{
				using (IDbCommand command = conn.CreateCommand())
				{
					command.CommandText = DBA_CHECK_SQL;
					command.ExecuteNonQuery();
				}
				isDba = true;
			}
			catch (Exception)
			{
				isDba = false;
			}

			return isDba;
		}

		public bool HasSelectAnyTable
		{
			get
			{
				return hasSelectAnyTable;
			}
		}

		public bool HasGrantAnyObjectPrivilege
		{
			get
			{
				return hasGrantAnyObjectPrivilege;
			}
		}

		/// <summary>
		/// Same flag as IsDba.
		/// </summary>
		public bool HasDbaViewAccess
		{
			get
			{
				return isDba;
			}
		}

		/// <summary>
		/// Clears both privilege flags, then sets each one when session_privs lists SELECT ANY
		/// TABLE or GRANT ANY OBJECT PRIVILEGE. A failed query leaves both false.
		/// </summary>
		private void GetConnectionPrivs()
		{
			hasSelectAnyTable = false;
			hasGrantAnyObjectPrivilege = false;

			try
			{
				using (IDataReader r = Query(SessionSelectAnySql.String(this)))
				{
					while (r.Read())
					{
						string role = r.GetString(0);
						if (role == "SELECT ANY TABLE")
						{
							hasSelectAnyTable = true;
						}
						if (role == "GRANT ANY OBJECT PRIVILEGE")
						{
							hasGrantAnyObjectPrivilege = true;
						}
					}
				}
			}
			catch
			{
				// Can be unable to be able to execute for many reasons, should only affect export
			}
		}

		/// <summary>
		/// Returns the Name that OpenConnection set to the session SID. It returns null when the
		/// name is unset or the connection is not an Oracle connection.
		/// </summary>
		public override string ConnectionIdentifier(IDbConnection dbConnection)
		{
			var result = dbConnection.ToOraConnection(true);
			if(string.IsNullOrEmpty(result?.Name))
			{
				return null;
			}
			return result.Name;
		}

		/// <summary>
		/// Accepts both values and Type objects, so callers can ask about a column type or a cell
		/// value. Oracle DATE and TIMESTAMP types count as date-time, null does not, and anything
		/// else goes to the base.
		/// </summary>
		public override bool IsDateTime(object variable)
		{
			if (variable != null)
			{
				if ((variable is Devart.Data.Oracle.OracleTimeStamp) || (variable is Type && (Type)variable == typeof(Devart.Data.Oracle.OracleTimeStamp))
					|| (variable is Devart.Data.Oracle.OracleDate) || (variable is Type && (Type)variable == typeof(Devart.Data.Oracle.OracleDate)))
				{
					return true;
				}
				return base.IsDateTime(variable);
			}
			
			return false;
		}

		/// <summary>
		/// Lets the provider describe the stored procedure's parameters by preparing a
		/// stored-procedure command with ParameterCheck on, then wraps each parameter. The command
		/// connection is released afterwards.
		/// </summary>
		public override RunParameterInfo[] GetRunParameters(ITrl procedure)
		{
			IDbConnection conn = procedure.Connection.Db(ConnectionType.Command);
			try
			{
				using (IOraDbCommand cmd = (IOraDbCommand)conn.CreateCommand())
				{
					cmd.CommandText = TrlScheme.ObjectName(procedure);
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.ParameterCheck = true;
					cmd.Prepare();
					List<RunParameterInfo> parms = new List<RunParameterInfo>(10);
					foreach (IOraDataParameter parm in cmd.Parameters)
					{
						// A leading dot is removed from object type names, so '.T_ADDR' becomes
						// 'T_ADDR'.
						if (!string.IsNullOrEmpty(parm.ObjectTypeName) && parm.ObjectTypeName.StartsWith("."))
						{
							parm.ObjectTypeName = parm.ObjectTypeName.Remove(0, 1);
						}

						// Names are cut at the first NUL character, so a name with trailing NUL
						// padding keeps only the text before it.
						int iind = parm.ParameterName.IndexOf('\0');
						if (iind != -1)
						{
							parm.ParameterName = parm.ParameterName.Remove(iind);
						}
						parms.Add(new RunParameterInfo(parm));
					}
					return parms.ToArray();
				}
			}
			finally
			{
				Release(conn);
			}
		}

		/// <summary>
		/// Generates an anonymous PL/SQL block that assigns each input bind, then calls the
		/// procedure or assigns a function result to its bind. For function F with return parameter
		/// R and inputs A and B, the call line is '  :R := F ( :A, :B );'. With only the return
		/// parameter it is '  :R := F ( );', and with no parameters '  F ();'. The declaration part
		/// stays empty because ComplexDeclareType always returns false.
		/// </summary>
		public override string GetRunBlock(ITrl procedure, IDataParameter[] parameters)
		{
			StringBuilder declare = new StringBuilder();
			StringBuilder bodyLine = new StringBuilder();
			StringBuilder statement = new StringBuilder();
			StringBuilder postStatement = new StringBuilder();

			// declare returnvar := function_name( param1 ...
			IDataParameter retParam = Array.Find(parameters, delegate(IDataParameter par)
			{
				return (par.Direction == ParameterDirection.ReturnValue);
			});
			if (retParam != null)
			{
				statement.AppendFormat("  :{0} := {1}", retParam.ParameterName, TrlScheme.ObjectName(procedure));
			}
			else
			{
				statement.AppendFormat("  {0}", TrlScheme.ObjectName(procedure));
			}

			// Argument metadata comes from the child node whose location ends in /PARAMS. Without
			// it no block can be built, and an InformationException is thrown.
			ITrlList listProcedure = procedure as ITrlList;
			TrlCollection paramList = null;
			if (listProcedure != null)
			{
				foreach (ITrl listItem in listProcedure.GetTrls())
				{
					if (listItem.Location.EndsWith(@"/PARAMS"))
					{
						paramList = ((ITrlList)listItem).GetTrls();
						break;
					}
				}
			}

			if (paramList == null)
			{
				throw new InformationException(Global.GetString("Unable to find argument information for object"));
			}

			bodyLine.AppendLine("BEGIN");

			if (parameters != null && parameters.Length > 0)
			{
				bool firstNonRetParam = true;
				for (int i = 0; i < parameters.Length; i++)
				{
					IOraDataParameter param = (IOraDataParameter)parameters[i];
					// Metadata is matched to parameters by position; a parameter beyond the end of
					// the metadata list gets none.
					ColumnTrl paramDatatype = (i < paramList.Count) ? ((ColumnTrl)paramList[i]) : null;
					// Parameters declared BOOLEAN in the metadata are rebound as Boolean.
					if (paramDatatype != null && paramDatatype.Datatype.Contains("BOOLEAN"))
					{
						param.OracleDbType = OracleDbType.Boolean;
					}

					// declare section
					AppendDeclaration(declare, param, paramDatatype);

					// header line and body section
					AppendBody(bodyLine, param, Scheme, paramDatatype);

					// statement section

					if (param.Direction == ParameterDirection.ReturnValue)
					{
						if (parameters.Length == 1)
						{
							statement.Append(" (");
						}
					}
					else
					{
						if (firstNonRetParam)
						{
							statement.Append(" ( ");
							firstNonRetParam = false;
						}
						else
						{
							statement.Append(", ");
						}
						statement.Append(ComplexDeclareType(param.OracleDbType) ? 
							"var_{param.ParameterName}" : ":" + param.ParameterName);
					}
				}
				statement.AppendLine(" );");
			}
			else
			{
				statement.Append(" ();");
			}

			if (bodyLine.Length > 0)
			{
				bodyLine.AppendLine();
			}

			if (postStatement.Length > 0)
			{
				statement.AppendLine(postStatement.ToString());
				statement.AppendLine();
			}

			statement.AppendLine();
			statement.AppendLine("END;");

			// The result is the declarations, a blank line, BEGIN with the assignments, a blank
			// line, then the call and END;.
			return declare.ToString()
				   + Environment.NewLine
				   + bodyLine.ToString()
				   + Environment.NewLine
				   + statement.ToString();
		}

		/// <summary>
		/// Reports whether a usable ODBC driver of the right bitness exists. It tries, in order,
		/// the driver named in the connection's extra parameters, the default driver from the
		/// settings, the 'Oracle in &lt;home&gt;' driver for this connection's home, and the fixed
		/// ODBC_MSORACLE name.
		/// </summary>
		public override bool IsODBCDriverInstalled()
		{
			var mediator = (OracleConnectMediator)ConnectOptions;

			if (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriverName) && IsODBCDriverInstalledSameBits(ConnectOptions.ExtraParameters[ODBCDriverName]))
			{
				return true;
			}
			if (!string.IsNullOrEmpty(OracleProviderSettings.Instance.DefaultOdbcDriver) && IsODBCDriverInstalledSameBits(OracleProviderSettings.Instance.DefaultOdbcDriver))
			{
				return true;
			}
			if (IsODBCDriverInstalledSameBits(string.Format(ODBC_ORACLEHOME_1, mediator.Home)))
			{
				return true;
			}
			if (IsODBCDriverInstalledSameBits(ODBC_MSORACLE))
			{
				return true;
			}

			return false;
		}

		// Oracle ODBC driver 9i recipe
		private const string ODBC_ORACLEHOME_1 = @"Oracle in {0}"; // @"Oracle in %s"
		/// <summary>
		/// Checked last by IsODBCDriverInstalled. ODBC_ORACLEHOME_1 above is formatted with a home
		/// name, so home H gives 'Oracle in H'.
		/// </summary>
		private const string ODBC_MSORACLE     = @"Microsoft ODBC for Oracle"; 

		/// <summary>
		/// Chooses an ODBC driver for cross-connection queries and builds the connection string
		/// with it. Direct connections are refused with an InformationException, after a dialog in
		/// interactive mode. Drivers are tried in order: the user-requested one, checked against
		/// the bitness flagged by the 64-bit suffix key; the settings default, with its own bitness
		/// flag; then 'Oracle in &lt;home&gt;' at the client's bitness. No match throws.
		/// </summary>
		public override string GetODBCString(string schema, IncludePasswordEnum includePassword, out bool is64bitDriver)
		{
			if (DirectConnection)
			{
				if (!Global.BatchMode)
				{
					ConfirmationForm.Show(
						Global.GetString("Cross-Connection Limitation")
						, Global.GetString("Direct Connections can not be used with Cross-Connection queries. Please use an Oracle client connection. See help file for details on setting up an instant client.")
						, "Connection_Manager\\Create_Oracle_Connections.htm"
						);
					throw new InformationException(
						SystemIcons.Warning,
						Global.GetString("Direct Connections can not be used with Cross-Connection queries. Please use an Oracle client connection. See help file for details on setting up an instant client."),
						"Connection_Manager\\Create_Oracle_Connections.htm");
				}
				else
				{
					throw new InformationException(
						SystemIcons.Warning,
						Global.GetString("Direct Connections can not be used with Cross-Connection queries. Please use an Oracle client connection. See help file for details on setting up an instant client."),
						"Connection_Manager\\Create_Oracle_Connections.htm");
				}
			}
			var mediator = (OracleConnectMediator)ConnectOptions;
			// Starts from the client's bitness; the chosen driver may change it, and the out value
			// reports the bitness of the driver actually used.
			is64bitDriver = mediator.Is64Bit;
			if (is64bitDriver)
			{
				DebugLogging.Debug(LOG_MODULE, "Searching for 64 bit driver bitness");
			}
			else
			{
				DebugLogging.Debug(LOG_MODULE, "Searching for 32 bit driver bitness");
			}
			string odbcDriver = string.Empty;
			string userReqDriver = (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriverName)) ? ConnectOptions.ExtraParameters[ODBCDriverName] : null;
			if (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriverName))
			{
				bool userDriverIsInstalled =
					(ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix)
					 ? Is64bitODBCDriverInstalled(userReqDriver)
					 : Is32bitODBCDriverInstalled(userReqDriver));
				if (userDriverIsInstalled)
				{
					odbcDriver = ConnectOptions.ExtraParameters[ODBCDriverName];
					is64bitDriver = ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix);
					DebugLogging.Debug(LOG_MODULE, "User requested driver to use: {0}", odbcDriver);
				}
			}

			if (String.IsNullOrEmpty(odbcDriver))
			{
				if (!string.IsNullOrEmpty(OracleProviderSettings.Instance.DefaultOdbcDriver))
				{
					bool defaultDriverIsInstalled =
						(OracleProviderSettings.Instance.IsDefaultODBC64Bit
						 ? Is64bitODBCDriverInstalled(OracleProviderSettings.Instance.DefaultOdbcDriver)
						 : Is32bitODBCDriverInstalled(OracleProviderSettings.Instance.DefaultOdbcDriver));
					if (defaultDriverIsInstalled)
					{
						odbcDriver = OracleProviderSettings.Instance.DefaultOdbcDriver;
						is64bitDriver = OracleProviderSettings.Instance.IsDefaultODBC64Bit;
						DebugLogging.Debug(LOG_MODULE, "Default driver to use: {0}", odbcDriver);
					}
				}
			}

			if (String.IsNullOrEmpty(odbcDriver))
			{
				bool oracleHomeDriverInstalled =
					(is64bitDriver
						 ? Is64bitODBCDriverInstalled(string.Format(ODBC_ORACLEHOME_1, mediator.Home))
						 : Is32bitODBCDriverInstalled(string.Format(ODBC_ORACLEHOME_1, mediator.Home)));
				if (oracleHomeDriverInstalled)
				{
					odbcDriver = string.Format(ODBC_ORACLEHOME_1, mediator.Home);
					DebugLogging.Debug(LOG_MODULE, "Oracle home driver to use: {0}", odbcDriver);
				}
			}

			if (String.IsNullOrEmpty(odbcDriver))
			{
				const string message = @"An Oracle Client and ODBC driver are required for cross-connection queries. Toad is unable to find the ODBC driver. Please install missing client files, or choose the driver/Oracle home you want to use from the Advanced tab in the Connection Properties window.";
				throw new InformationException(
					SystemIcons.Warning,
					Global.GetString(message),
					"Connection_Manager\\Create_Oracle_Connections.htm");
			}

			DebugLogging.Debug(LOG_MODULE, is64bitDriver ? "Found driver for 64 bit" : "Found driver for 32 bit");
			return BuildODBCString(odbcDriver, schema, includePassword, false);
		}

		/// <summary>
		/// Works like GetODBCString, but checks availability against a list of driver names from
		/// the server, where 64-bit drivers appear with SuffixFor64Bit appended. After the
		/// requested and default drivers, it searches by Oracle home, first at the client's bitness
		/// and then at the other one, and throws when nothing matches. The string is built in
		/// team-server form, without a user or password.
		/// </summary>
		public override string GetODBCStringForTeamServer(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema,
		                                                  IncludePasswordEnum includePassword, out bool is64bitDriver)
		{
			string odbcDriver = string.Empty;

			var mediator = (OracleConnectMediator) ConnectOptions;
			is64bitDriver = mediator.Is64Bit;
			if (teamServerConMed.ExtraParameters.ContainsKey(OracleODBCDriverName))
			{
				bool userDriverIsInstalled
					= (teamServerConMed.ExtraParameters.ContainsKey(OracleODBCDriver64BitSuffix)
						   ? availableOdbcDrivers.Contains(
							   teamServerConMed.ExtraParameters[OracleODBCDriverName] +
							   teamServerConMed.ExtraParameters[OracleODBCDriver64BitSuffix])
						   : availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[OracleODBCDriverName]));
				if (userDriverIsInstalled)
				{
					odbcDriver = teamServerConMed.ExtraParameters[OracleODBCDriverName];
					is64bitDriver = teamServerConMed.ExtraParameters.ContainsKey(OracleODBCDriver64BitSuffix);

					DebugLogging.Debug(LOG_MODULE, "User requested driver to use: {0}", odbcDriver);
				}
			}

			if (String.IsNullOrEmpty(odbcDriver))
			{
				if (!string.IsNullOrEmpty(OracleProviderSettings.Instance.DefaultOdbcDriver))
				{
					bool defaultDriverIsInstalled =
						OracleProviderSettings.Instance.IsDefaultODBC64Bit
							? availableOdbcDrivers.Contains(OracleProviderSettings.Instance.DefaultOdbcDriver + SuffixFor64Bit)
							: availableOdbcDrivers.Contains(OracleProviderSettings.Instance.DefaultOdbcDriver);
					if (defaultDriverIsInstalled)
					{
						odbcDriver = OracleProviderSettings.Instance.DefaultOdbcDriver;
						is64bitDriver = OracleProviderSettings.Instance.IsDefaultODBC64Bit;
						DebugLogging.Debug(LOG_MODULE, "Default driver to use: {0}", odbcDriver);
					}
				}
			}

			// Look for a driver of the Oracle Home assigned for this connection.
			if (string.IsNullOrEmpty(odbcDriver))
			{
				odbcDriver = ODBCDriverForRALLEREXSearch(availableOdbcDrivers, teamServerConMed, is64bitDriver);
			}

			// If still not found, try a driver of the other bitness
			if (string.IsNullOrEmpty(odbcDriver))
			{
				odbcDriver = ODBCDriverForRALLEREXSearch(availableOdbcDrivers, teamServerConMed, !is64bitDriver);
			}

			if (String.IsNullOrEmpty(odbcDriver))
			{
				const string message = @"Toad Intelligence Central does not appear to have an Oracle client installed. Please install an Oracle client on the server and set up connection details for this connection.";
				throw new InformationException(
					SystemIcons.Warning,
					Global.GetString(message),
					"Connection_Manager\\Create_Oracle_Connections.htm");
			}
			return BuildODBCString(odbcDriver, schema, includePassword, true);
		}

		/// <summary>
		/// Prefers the driver for this connection's own home, with SuffixFor64Bit appended when
		/// searching 64-bit names. Otherwise it takes the first listed driver that starts with
		/// 'Oracle in ' and whose suffix matches the requested bitness, stripping the suffix from
		/// 64-bit names. It returns an empty string when nothing fits.
		/// </summary>
		private string ODBCDriverForRALLEREXSearch(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, bool is64bitDriver)
		{
			string odbcDriver = string.Empty; 
			var mediator = (OracleConnectMediator)ConnectOptions;
			string ourType = string.Format(ODBC_ORACLEHOME_1, mediator.Home);
			if (is64bitDriver
					? availableOdbcDrivers.Contains(ourType + SuffixFor64Bit)
					: availableOdbcDrivers.Contains(ourType))
			{
				odbcDriver = ourType;
			}
			else
			{
				// Cuts the three-character '{0}' placeholder off ODBC_ORACLEHOME_1, leaving the
				// prefix 'Oracle in '.
				string oracleIn = ODBC_ORACLEHOME_1.Substring(0, ODBC_ORACLEHOME_1.Length - 3);
				if (is64bitDriver)
				{
					var dirverInfo =
						availableOdbcDrivers.FirstOrDefault(x => x.StartsWith(oracleIn) && x.EndsWith(SuffixFor64Bit));
					if (dirverInfo != null)
					{
						odbcDriver = dirverInfo.Substring(0, dirverInfo.LastIndexOf(SuffixFor64Bit));
					}
				}
				else
				{
					var dirverInfo = availableOdbcDrivers.FirstOrDefault(x => x.StartsWith(oracleIn) && !x.EndsWith(SuffixFor64Bit));
					if (dirverInfo != null)
					{
						odbcDriver = dirverInfo;
					}
				}
			}

			if (!string.IsNullOrEmpty(odbcDriver))
			{
				DebugLogging.Debug(LOG_MODULE, "Oracle home driver to use: {0}", odbcDriver);
			}

			return odbcDriver;
		}

		/// <summary>
		/// Assembles the driver string from several parts: an optional 'odbc:' prefix for the team
		/// server, an optional opening wrapper for code replacement, DRIVER={name} and a server
		/// part. The non-team form then adds the user and a password section chosen by
		/// includePassword. Client connections use the TNS entry's host, port and service in a full
		/// descriptor when one is found; otherwise, outside the team-server form, they use
		/// SERVER=&lt;host name field&gt;. Direct connections use the options' host, port and Sid,
		/// with DBQ set to the Sid.
		/// </summary>
		private string BuildODBCString(string driver, string schema, IncludePasswordEnum includePassword, bool forTeamServer)
		{
			var mediator = (OracleConnectMediator)ConnectOptions;
			StringBuilder conStr = new StringBuilder();
			if (forTeamServer)
			{
				conStr.Append(@"odbc:");
			}
			if (includePassword == IncludePasswordEnum.QuestCodeReplacement)
			{
				conStr.Append(@"{{Odbc(""");
			}
			// Doubled braces are literal, so a driver named X is written as DRIVER={X};.
			conStr.AppendFormat(@"DRIVER={{{0}}};", driver);

			if (!DirectConnection)
			{
				DebugLogging.Debug(LOG_MODULE, "Connection not Direct Connect");

				OracleConnectMediator tnsOptions;
				if (!FindTNSInformation(this, out tnsOptions) && !forTeamServer)
				{
					DebugLogging.Debug(LOG_MODULE, "Tns not found for {0}", mediator.HostName);
					conStr.AppendFormat(@"SERVER={0};", mediator.HostName);
				}
				else
				{
					conStr.AppendFormat(@"SERVER=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1}))(CONNECT_DATA=(SERVICE_NAME={2})));", tnsOptions.HostName, tnsOptions.Port, tnsOptions.Sid);
					DebugLogging.Debug(LOG_MODULE, "connect string built");
				}

				if (driver.StartsWith("Oracle"))
				{
					if (!string.IsNullOrEmpty(ConnectOptions.HostName))
					{
						conStr.AppendFormat(@"DBQ={0};", ConnectOptions.HostName);
						DebugLogging.Debug(LOG_MODULE, "Appending DBQ name: {0}", ConnectOptions.HostName);
					}
				}
			}
			else
			{
				conStr.AppendFormat(@"SERVER=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1}))(CONNECT_DATA=(SERVICE_NAME={2})));", mediator.HostName, mediator.Port, mediator.Sid);
				conStr.AppendFormat(@"DBQ={0};", mediator.Sid);
				DebugLogging.Debug(LOG_MODULE, "Using Sid as DBQ: {0}", mediator.Sid);
			}

			if (!forTeamServer)
			{
				if (!string.IsNullOrEmpty(mediator.UserName) && !string.IsNullOrEmpty(ConnectOptions.Password))
				{
					// Take care of Proxy user
					string uid = string.IsNullOrEmpty(mediator.ProxyUserName)
									 ? mediator.UserName : mediator.TrueUserName;
					// Proxy-user connections log in as TrueUserName; all others use UserName.
					conStr.AppendFormat(@"UID={0};", uid);
					if (includePassword == IncludePasswordEnum.Yes)
					{
						conStr.AppendFormat(@"PWD={0};", Encryption.Decrypt(ConnectOptions.Password));
						conStr.Append(@""")"); //close Odbc();
					}
					else if(includePassword == IncludePasswordEnum.QuestCodeReplacement)
					{
						conStr.Append("PWD={0};,");//special parameter, for Toad will return {Odbc(DRIVER...};,$UserInputPassword$}
						conStr.Append(ConnectOptions.Password);
						conStr.Append(@""")}}"); //close Odbc The second "}" is Closing the Quest Code/Variable as in {Odbc("DRIVER...)}
					}
					else if (includePassword == IncludePasswordEnum.No) {
						conStr.Append(@"PWD=XXX;");
						conStr.Append(@""")}}"); //close Odbc The second "}" is Closing the Quest Code/Variable as in {Odbc("DRIVER...)}
					}
				}
			}
			// The logged copy replaces each PWD value with asterisks, so passwords are not written
			// to the debug log.
			DebugLogging.Debug("ODBCSTRING", "Oracle ODBC string: {0}", Regex.Replace(conStr.ToString(), "PWD=[^;]*;", "PWD=***;"));
			return conStr.ToString();
		}

		/// <summary>
		/// When the connection's alias resolves in tnsnames, returns its host and sets databaseName
		/// to the SID or service name. Otherwise the base decides.
		/// </summary>
		public override string GetServerAndDatabaseNameForRALLEREX(ref string databaseName)
		{
			OracleConnectMediator mediator;
			if (FindTNSInformation(this, out mediator))
			{
				databaseName = mediator.Sid;
				return mediator.HostName;
			}

			return base.GetServerAndDatabaseNameForRALLEREX(ref databaseName);
		}

		/// <summary>
		/// Returns the first installed ODBC driver whose upper-cased name contains ORACLE but not
		/// MICROSOFT, or an empty string when there is none.
		/// </summary>
		private string FindOracleDriver()
		{
			string driver = string.Empty;

			string[] driverNames = GetDSNDriverNames();
			List<string> ODBCDrivers = new List<string>(driverNames);

			// Look for the first ODBC driver for Oracle that is not the Microsoft ODBC for Oracle
			foreach (string oDriver in ODBCDrivers)
			{
				if ((oDriver.ToUpper().Contains(LOG_MODULE)) && (!oDriver.ToUpper().Contains("MICROSOFT")))
				{
					driver = oDriver;
					break; //we have an ODBC driver to use
				}
			}

			return driver;
		}

		/// <summary>
		/// Resolves the connection's host name field as a TNS alias in the tnsnames file of the
		/// Oracle home the live connection uses. It returns host, port and SID or service name in
		/// tnsOptions. The home comes from the Devart connection or, for proxy connections, from
		/// the 64-bit homes matched by name, with the default 64-bit home as fallback. Any failure
		/// while finding the file path returns false.
		/// </summary>
		private bool FindTNSInformation(OracleToadConnection connection, out OracleConnectMediator tnsOptions)
		{
			bool found = false;
			string tnsName = null;
			string tnsPort = null;
			string tnsHost = null;
			string tnsSid = null;

			tnsOptions = new OracleConnectMediator();

			OracleConnectMediator mediator = (OracleConnectMediator)connection.ConnectOptions;

			// Need to get the correct tns path depending on the Oracle Home used for this connection.
			IDbConnection dbConnection = connection.Db();
			string tnsPath;
			try
			{
				OracleHome dbHome;
				IOraConnection oraDbConnection = dbConnection.ToOraConnection();
				Devart.Data.Oracle.OracleConnection connection32 = oraDbConnection.ToOracleConnection();
				if (connection32 != null)
				{
					dbHome = OraConnection.Homes[connection32.Home];
				}
				else
				{
					var connection64 = oraDbConnection.ToOracleProxyConnection();
					string home64 = connection64.Home;
					dbHome = null;
					foreach (var oracleHome64Bit in Oracle64Homes.GetOracleHomes())
					{
						if (oracleHome64Bit.Name == home64)
						{
							dbHome = oracleHome64Bit;
							break;
						}
					}
					if (dbHome == null)
					{
						dbHome = Oracle64Homes.GetDefaultOracleHome();
					}
				}
				tnsPath = OracleConnectionControl.TnsNamesFilePath(new ToadOracleHome(dbHome));
			}
			catch
			{
				return false;
			}
			finally
			{
				Release(dbConnection);
			}

			// A missing file leaves found false and tnsOptions empty.
			if (File.Exists(tnsPath))
			{
				string file = String.Empty;
				using (StreamReader s = new StreamReader(tnsPath))
				{
					file = s.ReadToEnd();
					s.Close();
				}

				if (!string.IsNullOrEmpty(file))
				{
					// Tokenizes the file. Group 1 swallows # comments, group 2 is a '(KEY =
					// VALUE)' pair whose value has no parentheses, and group 3 is a bare word such
					// as an alias or a section keyword. '=' signs and lone parentheses match
					// nothing.
					const string pattern = @"((?:\s*#.*)|(\(\s*[^\(\s\)\=]+\s*\=\s*[^\s\(\)\=]+\))|([^\(\s\)\=]+))";
					foreach (Match m in Regex.Matches(file, pattern, RegexOptions.Multiline))
					{
						// A bare word that is not a section keyword starts a new entry and
						// discards any half-collected values from the previous one.
						if (m.Groups[3].Success)
						{
							string s = m.Groups[3].Value.Trim();
							if (String.Compare(s, "ADDRESS", true) == 0 ||
								String.Compare(s, "ADDRESS_LIST", true) == 0 ||
								String.Compare(s, "DESCRIPTION", true) == 0 ||
								String.Compare(s, "CONNECT_DATA", true) == 0)
							{
								continue;
							}
							else
							{
								if (!String.IsNullOrEmpty(tnsName))
								{
									tnsPort = null;
									tnsHost = null;
									tnsSid = null;
									tnsName = null;
								}
								tnsName = s;
							}
						}
						else if (m.Groups[2].Success)
						{
							// Strips the parentheses and splits on '=': '(HOST = dbhost)' yields
							// HOST and dbhost. SID and SERVICE_NAME both fill tnsSid.
							string sv = m.Value.Trim(new char[] { '(', ')' }).Trim();
							string[] pv = sv.Split(new char[] { '=' });
							if (pv.Length == 2)
							{
								switch (pv[0].Trim().ToUpperInvariant())
								{
									case "HOST":
										tnsHost = pv[1].Trim();
										break;
									case "PORT":
										tnsPort = pv[1].Trim();
										break;
									case "SID":
										tnsSid = pv[1].Trim();
										break;
									case "SERVICE_NAME":
										tnsSid = pv[1].Trim();
										break;
								}
							}
						}
						// Match?
						if (!String.IsNullOrEmpty(tnsName) && !String.IsNullOrEmpty(tnsHost) &&
							!String.IsNullOrEmpty(tnsPort) && !String.IsNullOrEmpty(tnsSid))
						{
							// An entry counts once its alias, host, port and SID are all seen. The
							// alias is compared to the host name field, ignoring case, and a
							// complete entry that does not match is cleared so the next entry
							// starts fresh.
							if (String.Compare(tnsName, mediator.HostName, true) == 0)
							{
								tnsOptions.HostName = tnsHost;
								// A port that does not parse falls back to 1521.
								int port = 1521;
								if (int.TryParse(tnsPort, out port))
									tnsOptions.Port = port;
								else
									tnsOptions.Port = 1521;
								tnsOptions.Sid = tnsSid;
								found = true;
								break;
							}
							else
							{
								tnsPort = null;
								tnsHost = null;
								tnsSid = null;
								tnsName = null;
							}
						}
					}
				}
			}

			return found;
		}

		/// <summary>
		/// ['HR','EMP'] gives HR; a single-part name gives the default schema.
		/// </summary>
		private string SchemaName(string[] objectName, string defaultSchema)
		{
			if (objectName.Length < 2)
			{
				return defaultSchema;
			}
			return objectName[0];
		}

		/// <summary>
		/// Last part of the split name: ['HR','EMP'] gives EMP.
		/// </summary>
		private string ObjectName(string[] objectName)
		{
			return objectName[objectName.Length - 1];
		}

		/// <summary>
		/// Asks SynonymUtils for the object's type string and normalizes it to the matching enum
		/// member name. Strings that are not enum members give an empty string.
		/// </summary>
		public override string GetDbObjectType(string[] names, string defaultSchema)
		{
			string str = SynonymUtils.GetObjectType(SchemaName(names, defaultSchema), ObjectName(names), SchemaTrl, this, names.Length > 1);
			try
			{
				return Enum.Parse(typeof(ToadObjectType), str, true).ToString();
			}
			catch { }
			return string.Empty;
		}

		/// <summary>
		/// Tag stored on repository items so that GetRepositoryItem(FastColumn, ...) can reuse an
		/// editor created for the same .NET type and database type name. Equality compares both
		/// parts.
		/// </summary>
		private class TypeWithSubtype
		{
			private Type type;
			private string subType;
			public TypeWithSubtype(Type type)
			{
				this.type = type;
				this.subType = string.Empty;
			}
			public TypeWithSubtype(Type type, string subType)
			{
				this.type = type;
				this.subType = subType;
			}
			public Type Type
			{
				get
				{
					return type;
				}
			}
			public string SubType
			{
				get
				{
					return subType;
				}
			}
			public override bool Equals(object obj)
			{
				if (!(obj is TypeWithSubtype))
				{
					return false;
				}

				var other = obj as TypeWithSubtype;
				if (other == null)
				{
					return false;
				}
				return (this.type == other.type) && (this.subType == other.subType);
			}
			
			public override int GetHashCode()
			{
				return base.GetHashCode(); 
			}

			/// <summary>
			/// Null-safe equality: two nulls are equal, a null and a non-null are not, and
			/// otherwise Equals compares type and subtype.
			/// </summary>
			public static bool operator==(TypeWithSubtype lhs, TypeWithSubtype rhs)
			{
				if ((object)lhs == null)
				{
					return (object)rhs == null;
				}

				return lhs.Equals(rhs);
			}

			public static bool operator!=(TypeWithSubtype lhs, TypeWithSubtype rhs)
			{
				return !(lhs == rhs);
			}
		}

		/// <summary>
		/// Picks an editor for a parameter grid cell; multi-value rows and non-Oracle parameters
		/// use the base editor. Oracle Date and Number types get the OracleDate and OracleNumber
		/// editors. A DbType of Date or DateTime then gets the DateTime editor, and anything else
		/// falls back to the base.
		/// </summary>
		public override RepositoryItem GetRepositoryItem(DataRow row, IDataParameter parameter, PersistentRepository repository)
		{
			IOraDataParameter par = parameter as IOraDataParameter;
			// Not setting up a special repository item for multiparams or unknown data parmameter
			if (IsMultiParam(row) || par == null)
			{
				return base.GetRepositoryItem(row, parameter, repository);
			}

			DbType db = parameter.DbType;
			OracleDbType type = (OracleDbType)par.OracleDbType;
			switch (type)
			{
				case OracleDbType.Date:
					return GetRepositoryItem(typeof(Devart.Data.Oracle.OracleDate), repository, null);
				case OracleDbType.Number:
					return GetRepositoryItem(typeof(Devart.Data.Oracle.OracleNumber), repository, null);
			}

			// Reading DbType can throw NotSupportedException for Oracle-only types; that case
			// falls through to the base editor.
			try
			{
				switch (db)
				{
					case System.Data.DbType.Date:
					case System.Data.DbType.DateTime:
						return GetRepositoryItem(typeof(DateTime), repository, null);
				}
			}
			catch (NotSupportedException)
			{
			}
			return base.GetRepositoryItem(row, parameter, repository);
		}

		/// <summary>
		/// Attaches the timestamp parse, format and display handlers to editors tagged with a
		/// time-zone timestamp type name or DATE. Each handler is removed before it is added, so
		/// calling this again on the same item keeps a single subscription.
		/// </summary>
		public override void CustomRepositoryItem(RepositoryItem item)
		{
			string dataType = item.Tag as string;
			if (string.IsNullOrEmpty(dataType)) return;

      if (dataType.Equals("TIMESTAMP WITH TIME ZONE")  || 
				  dataType.Equals("TIMESTAMP WITH LOCAL TIME ZONE") ||
				  dataType.Equals(GetDateTimeDatatype()))
			{
				item.ParseEditValue -= repositoryItemTimestampEdit_ParseEditValue;
				item.ParseEditValue += repositoryItemTimestampEdit_ParseEditValue;
				item.FormatEditValue -= repositoryItemTimestampEdit_FormatEditValue;
				item.FormatEditValue += repositoryItemTimestampEdit_FormatEditValue;
				item.CustomDisplayText -= repositoryItemTimestampEdit_CustomDisplayText;
				item.CustomDisplayText += repositoryItemTimestampEdit_CustomDisplayText;
			}
		}

		/// <summary>
		/// Reuses an item already in the repository whose tag has the same type and DatabaseType
		/// property. Otherwise it creates one for the type, and falls back to the base when there
		/// is no Oracle-specific editor.
		/// </summary>
		public override RepositoryItem GetRepositoryItem(FastColumn column, PersistentRepository repository)
		{
			Type type = column.DataType;
			string subType = string.Empty;
			if (column != null && column.ExtendedProperties.Contains("DatabaseType"))
			{
				subType = column.ExtendedProperties["DatabaseType"].ToString();
			}

			TypeWithSubtype typeWithSubtype = new TypeWithSubtype(type, subType);

			foreach (RepositoryItem itemx in repository.Items)
			{
				if (itemx.Tag != null)
				{
					TypeWithSubtype itemTypeWithSubtype = itemx.Tag as TypeWithSubtype;
					if (itemTypeWithSubtype != null && itemTypeWithSubtype == typeWithSubtype)
					{
						return itemx;
					}
				}
			}

			RepositoryItem item = GetRepositoryItem(type, repository, column);
			if (item != null)
			{
				return item;
			}

			return base.GetRepositoryItem(column, repository);
		}

		/// <summary>
		/// Creates and registers an editor for an Oracle value type: a validated text editor for
		/// OracleNumber, and a read-only item for object, XML and interval values (also for arrays
		/// and refs on direct connections). DateTime and OracleDate get a date editor, and
		/// OracleTimeStamp a popup timestamp editor. Each created item is added to the repository
		/// and tagged with its type and database type for reuse; other types return null.
		/// </summary>
		private RepositoryItem GetRepositoryItem(Type type, PersistentRepository repository, FastColumn column)
		{
			RepositoryItem item = null;

			if (type == typeof(Devart.Data.Oracle.OracleNumber))
			{
				RepositoryItemTextEdit riOracleNumberString = new RepositoryItemTextEdit();
				riOracleNumberString.NullText = "{null}";
				riOracleNumberString.AllowNullInput = DefaultBoolean.True;
				GridSettings.Instance.SetNumberRepository(riOracleNumberString);
				riOracleNumberString.MaxLength = 50;
				riOracleNumberString.Validating += new System.ComponentModel.CancelEventHandler(riOracleNumberString_Validating);
				riOracleNumberString.ParseEditValue += new ConvertEditValueEventHandler(riSqlDecimalString_ParseEditValue);
				riOracleNumberString.FormatEditValue += new ConvertEditValueEventHandler(riSqlDecimalString_FormatEditValue);
				riOracleNumberString.CustomDisplayText += customDisplayTextNumber;
				item = riOracleNumberString;
			}
			if (DirectConnection && (type == typeof(Devart.Data.Oracle.OracleObject) || 
									 type == typeof(Devart.Data.Oracle.OracleArray) ||
									 type == typeof(Devart.Data.Oracle.OracleRef) ||
									 type == typeof(Devart.Data.Oracle.OracleXml) ||
									 type == typeof(Devart.Data.Oracle.OracleIntervalDS) ||
									 type == typeof(Devart.Data.Oracle.OracleIntervalYM)) ||
				(type == typeof(Devart.Data.Oracle.OracleObject) ||
				 type == typeof(Devart.Data.Oracle.OracleXml) ||
				 type == typeof(Devart.Data.Oracle.OracleIntervalDS) ||
				 type == typeof(Devart.Data.Oracle.OracleIntervalYM))
			  )
			{
				item = new RepositoryItem();
				item.ReadOnly = true;
			}
			else if (type == typeof(DateTime) || type == typeof(Devart.Data.Oracle.OracleDate))
			{
				RepositoryItemDateEdit riSqlDateTimeString = new RepositoryItemDateEdit();
				GridSettings.Instance.SetDateTimeRepository(riSqlDateTimeString);
				riSqlDateTimeString.VistaDisplayMode = DefaultBoolean.True;
				riSqlDateTimeString.VistaEditTime = DefaultBoolean.True;
				item = riSqlDateTimeString;
			}
			else if (type == typeof(Devart.Data.Oracle.OracleTimeStamp))
			{
				item = CreateRepositoryItemDateEdit(column);
			}

			if (item != null)
			{
				repository.Items.Add(item);

				string subType = string.Empty;
				if (column != null && column.ExtendedProperties.Contains("DatabaseType"))
				{
					subType = column.ExtendedProperties["DatabaseType"].ToString();
				}

				item.Tag = new TypeWithSubtype(type, subType);
			}

			return item;
		}

		/// <summary>
		/// Builds a popup editor that hosts an OracleTimeStampEditControl for the column's database
		/// type. The popup does not close on lost focus or an outside click and shows no close
		/// button, so the value only comes back through the control's own close, which
		/// repositoryItemTimestampEdit_CloseUp accepts.
		/// </summary>
		private RepositoryItemPopupContainerEdit CreateRepositoryItemDateEdit(FastColumn column)
		{
			string dataType = string.Empty;
			if (column.ExtendedProperties.Contains("DatabaseType"))
			{
				dataType = column.ExtendedProperties["DatabaseType"].ToString();
			}
			OracleTimeStampEditControl tsControl = new OracleTimeStampEditControl(dataType);

			RepositoryItemPopupContainerEdit repo = new RepositoryItemPopupContainerEdit();
			PopupContainerControl popupControl = new PopupContainerControl();

			repo.QueryPopUp += new System.ComponentModel.CancelEventHandler(repositoryItem_QueryPopUp); 
			repo.CloseUp += new CloseUpEventHandler(repositoryItemTimestampEdit_CloseUp);
			repo.ParseEditValue += new ConvertEditValueEventHandler(repositoryItemTimestampEdit_ParseEditValue);
			repo.FormatEditValue += new ConvertEditValueEventHandler(repositoryItemTimestampEdit_FormatEditValue);
			repo.CustomDisplayText += repositoryItemTimestampEdit_CustomDisplayText;
			GridSettings.Instance.SetDateTimeRepository(repo);

			popupControl.Controls.Add(tsControl);
			popupControl.Height = tsControl.Height;
			tsControl.Dock = DockStyle.Fill;
			repo.PopupFormMinSize = tsControl.Size;
			repo.PopupControl = popupControl;
			repo.CloseOnLostFocus = false;
			repo.CloseOnOuterMouseClick = false;
			repo.ShowPopupCloseButton = false;

			return repo;
		}

		/// <summary>
		/// Before the popup opens, loads the cell's timestamp into the control, or the current time
		/// when the cell is null or DBNull. A cast failure is ignored.
		/// </summary>
		private void repositoryItem_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			PopupContainerEdit edit = sender as PopupContainerEdit;

			try
			{
				if (edit != null)
				{
					OracleTimeStampEditControl tsControl = edit.Properties.PopupControl.Controls[0] as OracleTimeStampEditControl;
					if (tsControl != null)
					{
						if (edit.EditValue == null || edit.EditValue is System.DBNull)
						{
							tsControl.EditValue = new Devart.Data.Oracle.OracleTimeStamp(DateTime.Now);
						}
						else
						{
							tsControl.EditValue = (Devart.Data.Oracle.OracleTimeStamp)edit.EditValue;
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Accepts the control's value only on a normal close that the control marks as
		/// intentional. If reading the value throws, the edit shows an error text and rejects the
		/// value.
		/// </summary>
		private void repositoryItemTimestampEdit_CloseUp(object sender, CloseUpEventArgs e)
		{
			if (e.CloseMode == PopupCloseMode.Normal)
			{
                var edit = sender as PopupContainerEdit;
				if (edit != null)
				{
					OracleTimeStampEditControl tsControl = edit.Properties.PopupControl.Controls[0] as OracleTimeStampEditControl;
					if (tsControl != null && tsControl.IntentionallyClosed)
					{
						edit.ErrorText = "";
						try
						{
							e.Value = tsControl.EditValue;
							e.AcceptValue = true;
						}
						catch (Exception exc)
						{
							edit.ErrorText = Global.GetString("Invalid timestamp entered: {0}", exc.Message);
							e.AcceptValue = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts editor input into a cell value. OracleTimeStamp and DBNull pass through, and a
		/// DateTime is wrapped as an OracleTimeStamp. Other values with non-empty text are parsed
		/// with the grid's date settings, and null becomes DBNull.
		/// </summary>
		private static void repositoryItemTimestampEdit_ParseEditValue(Object sender, ConvertEditValueEventArgs e)
		{
			e.Handled = e.Value is Devart.Data.Oracle.OracleTimeStamp || e.Value is System.DBNull;
			if (e.Handled) return;

			string value = (e.Value != null ? e.Value.ToString() : null);

			if (e.Value is DateTime)
			{
				e.Value = new Devart.Data.Oracle.OracleTimeStamp((DateTime)e.Value);
				e.Handled = true;
			}
			else if ((!(e.Value is Devart.Data.Oracle.OracleTimeStamp)) && (!string.IsNullOrEmpty(value)))
			{
				string format = null;
				string dataType = string.Empty;
				if (sender is RepositoryItem)
				{
					RepositoryItem item = (RepositoryItem)sender;
					format = item.DisplayFormat.FormatString;
				}
				else if (sender is TextEdit)
				{
					format = ((TextEdit)sender).Properties.DisplayFormat.FormatString;
				}
				if (dataType.Equals("TIMESTAMP"))
				{
					e.Value = new Devart.Data.Oracle.OracleTimeStamp(GridSettings.Instance.StringToDate(value));
				}
				else
				{
					e.Value = GridSettings.Instance.StringToDate(value);
				}
				e.Handled = true;
			}
			else if (e.Value == null)
			{
				e.Value = System.DBNull.Value;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Prepares cell values for the editor. A null OracleTimeStamp, or null itself, becomes
		/// DBNull; other timestamps and DateTime values are marked handled unchanged. If that
		/// throws for a timestamp, it is shown as year/month/day hour:minute:second without
		/// zero-padding.
		/// </summary>
		private void repositoryItemTimestampEdit_FormatEditValue(Object sender, ConvertEditValueEventArgs e)
		{
			try
			{
				if (e.Value is Devart.Data.Oracle.OracleTimeStamp)
				{
					if (((Devart.Data.Oracle.OracleTimeStamp)e.Value).IsNull)
					{
						e.Value = System.DBNull.Value;
						e.Handled = true;
					}
					else
					{
						e.Handled = true;
					}
				}
				else if (e.Value is DateTime)
				{
					e.Handled = true;
				}
				else if (e.Value == null)
				{
					e.Value = System.DBNull.Value;
					e.Handled = true;
				}
			}
			catch
			{
				// Don't even try this, OracleTimeSpan does work strangely if it does not know what Session time offset is, like with a DirectConnection
				if (e != null && e.Value != null && e.Value is Devart.Data.Oracle.OracleTimeStamp)
				{
					Devart.Data.Oracle.OracleTimeStamp ts = (Devart.Data.Oracle.OracleTimeStamp)e.Value;
					e.Value = string.Format("{0}/{1}/{2} {3}:{4}:{5}", ts.Year, ts.Month, ts.Day, ts.Hour, ts.Minute, ts.Second);
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Formats DateTime and OracleTimeStamp values with the grid's date-time display and the
		/// editor's format string. Timestamps with time zone get their zone appended after a space.
		/// </summary>
		private static void repositoryItemTimestampEdit_CustomDisplayText(Object sender, CustomDisplayTextEventArgs e)
		{
			if (e.Value is DateTime)
			{
				string format = null;
				if (sender is RepositoryItem)
				{
					RepositoryItem item = (RepositoryItem)sender;
					format = item.DisplayFormat.FormatString;
				}
				else if (sender is TextEdit)
				{
					format = ((TextEdit)sender).Properties.DisplayFormat.FormatString;
				}
				e.DisplayText = GridSettings.Instance.DateTimeToDisplay(e.Value, format);
			}
			else if (e.Value is Devart.Data.Oracle.OracleTimeStamp)
			{
				Devart.Data.Oracle.OracleTimeStamp ts = (Devart.Data.Oracle.OracleTimeStamp)e.Value;
				
				string format = null;
				if (sender is RepositoryItem)
				{
					RepositoryItem item = (RepositoryItem)sender;
					format = item.DisplayFormat.FormatString;
				}
				else if (sender is TextEdit)
				{
					format = ((TextEdit)sender).Properties.DisplayFormat.FormatString;
				}
				e.DisplayText = GridSettings.Instance.DateTimeToDisplay(((Devart.Data.Oracle.OracleTimeStamp)e.Value).Value, format);
				if (ts.TimeStampType == OracleDbType.TimeStampTZ)
				{
					e.DisplayText = string.Format("{0} {1}", e.DisplayText, ts.TimeZone);
				}
			}
		}

		/// <summary>
		/// Non-empty text is parsed into an OracleNumber and stored back, and DBNull is accepted.
		/// An empty string that is not DBNull becomes '0'. A null value, or a sender that is not a
		/// TextEdit, cancels validation.
		/// </summary>
		private void riOracleNumberString_Validating(object sender, CancelEventArgs e)
		{
			TextEdit edit = sender as TextEdit;
			if (edit != null)
			{
				string value = edit.EditValue != null ? edit.EditValue.ToString() : null;
				if (!string.IsNullOrEmpty(value))
				{
					Devart.Data.Oracle.OracleNumber number = Devart.Data.Oracle.OracleNumber.Parse(value);
					edit.EditValue = number;
					e.Cancel = false;
				}
				else if (edit.EditValue == System.DBNull.Value)
				{
					e.Cancel = false;
				}
				else if (value != null && value.Length == 0)
				{
					edit.EditValue = "0";
					e.Cancel = false;
				}
				else
				{
					e.Cancel = true;
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Follows the timestamp parser's pattern for numbers: OracleNumber and DBNull pass
		/// through, non-empty text goes through OracleNumber.Parse, and null becomes DBNull.
		/// </summary>
		private void riSqlDecimalString_ParseEditValue(Object sender, ConvertEditValueEventArgs e)
		{
			e.Handled = e.Value is Devart.Data.Oracle.OracleNumber || e.Value is System.DBNull;
			if (e.Handled) return;

			string value = (e.Value != null ? e.Value.ToString() : null);
			if ((!(e.Value is Devart.Data.Oracle.OracleNumber)) && (!string.IsNullOrEmpty(value)))
			{
				e.Value = Devart.Data.Oracle.OracleNumber.Parse(value);
				e.Handled = true;
			}
			else if (e.Value == null)
			{
				e.Value = System.DBNull.Value;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Shows OracleNumber text with the culture's decimal separator, so '3.5' becomes '3,5'
		/// where the separator is a comma. Null becomes DBNull.
		/// </summary>
		private void riSqlDecimalString_FormatEditValue(Object sender, ConvertEditValueEventArgs e)
		{
			if (e.Value is Devart.Data.Oracle.OracleNumber)
			{
				string dc = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				string value = e.Value.ToString();
				if ((dc != ".") && value.Contains("."))
				{
					e.Value = value.Replace(".", dc);
					e.Handled = true;
				}
			}
			else if (e.Value == null)
			{
				e.Value = System.DBNull.Value;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Uses the grid's number display, falling back to the value's own text when that throws.
		/// </summary>
		private static void customDisplayTextNumber(Object sender, CustomDisplayTextEventArgs e)
		{
			try
			{
				e.DisplayText = GridSettings.Instance.NumberToDisplay(e.Value);
			}
			catch
			{
				e.DisplayText = e.Value.ToString();
			}
		}

		/// <summary>
		/// Extended-property key and value that mark CHAR and NCHAR columns. getModifyCommand looks
		/// for them to bind the matching parameters as Char.
		/// </summary>
		const string OracleTypeNameKey = "OracleTypeName";
		const string StringChar = "Char";
		const string StringNChar = "NChar";

		/// <summary>
		/// Builds a result column from a reader schema row, preferring ProviderSpecificDataType
		/// over ProviderType. Oracle numbers, timestamps and intervals keep their provider types,
		/// DATE becomes DateTime with native type DATE, and other types go to the base, with CHAR
		/// and NCHAR tagged. It then records ColumnSize, precision and scale for NUMBER, and the
		/// native type name in upper case. Objects, arrays and cursors become text, and LOB columns
		/// are marked when LOBs are not read.
		/// </summary>
		protected override FastColumn CreateTableColumn(IDataReader reader, DataRow schemaRow, int columnIndex, FastReadOptions options)
		{
			// prefer the specific type over the oracle type.
			Type schemaTableType = (schemaRow.Table.Columns.Contains("ProviderSpecificDataType") ? schemaRow["ProviderSpecificDataType"] as Type : schemaRow["ProviderType"] as Type);

			FastColumn column = null;
			string nativeDataType = string.Empty;
			string typeName = string.Empty;
			if (schemaRow.Table.Columns.Contains("TypeName"))
			{
				typeName = schemaRow["TypeName"].ToString();
			}

			if (schemaTableType == typeof(Devart.Data.Oracle.OracleNumber))
			{
				column = new FastColumn((string)schemaRow["ColumnName"], typeof(Devart.Data.Oracle.OracleNumber));
			}
			else if (schemaTableType == typeof(Devart.Data.Oracle.OracleDate))
			{
				column = new FastColumn((string)schemaRow["ColumnName"], typeof(DateTime));
				nativeDataType = "DATE";
			}
			else if (schemaTableType == typeof(Devart.Data.Oracle.OracleTimeStamp))
			{
				column = new FastColumn((string)schemaRow["ColumnName"], typeof(Devart.Data.Oracle.OracleTimeStamp));
			}
			else if (schemaTableType == typeof(Devart.Data.Oracle.OracleIntervalDS))
			{
				column = new FastColumn((string)schemaRow["ColumnName"], typeof(Devart.Data.Oracle.OracleIntervalDS));
			}
			else if (schemaTableType == typeof(Devart.Data.Oracle.OracleIntervalYM))
			{
				column = new FastColumn((string)schemaRow["ColumnName"], typeof(Devart.Data.Oracle.OracleIntervalYM));
			}
			if (column == null)
			{
				if (typeName.Equals(StringChar, StringComparison.InvariantCultureIgnoreCase) ||
					typeName.Equals(StringNChar, StringComparison.InvariantCultureIgnoreCase))
				{
					column = base.CreateTableColumn(reader, schemaRow, columnIndex, options);
					column.ExtendedProperties.Add(OracleTypeNameKey, StringChar);
				}
				else
				{
					column = base.CreateTableColumn(reader, schemaRow, columnIndex, options);
				}
			}

			if (string.IsNullOrEmpty(nativeDataType))
			{
				// The native type comes from the reader, such as 'NUMBER' or 'SYS.XMLTYPE', unless
				// it was set above.
				nativeDataType = reader.GetDataTypeName(columnIndex).ToUpper();
			}

			if (schemaRow.Table.Columns.Contains("ColumnSize"))
			{
				column.ExtendedProperties["ColumnSize"] = schemaRow["ColumnSize"];
			}

			if (nativeDataType.Equals("NUMBER"))
			{
				if (schemaRow.Table.Columns.Contains("NumericPrecision"))
				{
					column.ExtendedProperties["NumericPrecision"] = schemaRow["NumericPrecision"];
				}
				if (schemaRow.Table.Columns.Contains("NumericScale"))
				{
					column.ExtendedProperties["NumericScale"] = schemaRow["NumericScale"];
				}
			}
			
			column.ExtendedProperties["NativeDataType"] = nativeDataType;

			// Object columns are shown as text. Every object type except MDSYS.SDO_GEOMETRY is
			// also always excluded from the adapter.
			if (column.DataType == typeof(Devart.Data.Oracle.OracleObject))
			{
				if (nativeDataType == "MDSYS.SDO_GEOMETRY")
				{
					column.DataType = typeof(string);
				}
				else
				{
					column.DataType = typeof(string);
					column.ExcludeAdapter = ExcludeAdapterStates.Always;
				}
			}
            else if (nativeDataType == "SYS.XMLTYPE")
            {
                // XMLTYPE columns record their base schema and table, then are processed with a
                // borrowed connection and the client version; the connection is released
                // afterwards.
                column.ExtendedProperties["BaseSchemaName"] = schemaRow["BaseSchemaName"];
                column.ExtendedProperties["BaseTableName"] = schemaRow["BaseTableName"];
                IDbConnection db = Db();
                try
                {
                    OracleProxyCommand.ProcessXmlColumn(column, db, new Version(ClientVersion));
                }
                finally
                {
                    Release(db);
                }
            }
			else if (column.DataType == typeof(Devart.Data.Oracle.OracleArray) ||
				column.DataType == typeof(IDataReader))
			{
				// Arrays and nested readers become text columns that are always excluded from the
				// adapter.
				column.DataType = typeof(string);
				column.ExcludeAdapter = ExcludeAdapterStates.Always;
			}
			// Without ReadLobs, BLOB, LONG, CLOB and NCLOB columns are marked OverLimit.
			if (!options.ReadLobs && nativeDataType != null)
			{
				if (nativeDataType == "BLOB" || nativeDataType == "LONG" ||
					nativeDataType == "CLOB" || nativeDataType == "NCLOB")
				{
					column.ExcludeAdapter = ExcludeAdapterStates.OverLimit;
				}
			}

			return column;
		}

		/// <summary>
		/// Unwraps a ProxyDataReader, then lets the base build the table for a Devart reader. Any
		/// other reader is cast to OracleProxyReader, which supplies the columns itself after being
		/// told whether to read LOBs. A reader of yet another type throws InvalidCastException at
		/// that cast.
		/// </summary>
		public override FastTable CreateTable(IDataReader reader, FastReadOptions options)
		{
            if (reader is ProxyDataReader dataReader)
				reader = dataReader.DataReader;

			FastTable table;
			if (reader is Devart.Data.Oracle.OracleDataReader)
			{
				table = base.CreateTable(reader, options);
			}
			else
			{
				table = new FastTable(options.SpoolResults);
				OracleProxyReader proxy = (OracleProxyReader)reader;
				proxy.ReadLobs = options.ReadLobs;
				foreach (FastColumn column in proxy.GetColumns())
				{
					table.Columns.Add(column);
				}
			}

			return table;
		}

		/// <summary>
		/// Every column is read.
		/// </summary>
		protected override bool ReadDataColumn(FastColumn column, FastReadOptions options)
		{
			return true;
		}

		private static bool MatchReturnValue(IDataParameter p)
		{
			return (p.Direction == ParameterDirection.ReturnValue);
		}

		/// <summary>
		/// Builds a PL/SQL type name from a parameter's OracleDbType. With declare false, sized
		/// types include their size or precision: VarChar of size 20 gives VARCHAR2(20), Number
		/// with precision 10 and scale 2 gives NUMBER(10, 2), and Char of size 5 gives CHAR(5).
		/// With declare true, numbers become plain NUMBER and FLOAT. VarChar and NVarChar are sized
		/// in both modes, objects use their type name, and other types fall back to the enum name
		/// in upper case.
		/// </summary>
		static private string GetDataTypeString(IOraDataParameter param, bool declare)
		{
			Devart.Data.Oracle.OracleDbType oraType = param.OracleDbType;
			string tn = oraType.ToString().ToUpper();
			StringBuilder sb = new StringBuilder(tn);

			switch (oraType)
			{
				case Devart.Data.Oracle.OracleDbType.Array:
				case Devart.Data.Oracle.OracleDbType.Char:
				case Devart.Data.Oracle.OracleDbType.Clob:
				case Devart.Data.Oracle.OracleDbType.NChar:
				case Devart.Data.Oracle.OracleDbType.Raw:
					if (!declare)
						sb.AppendFormat("({0})", param.Size);
					break;
				case Devart.Data.Oracle.OracleDbType.Float:
					if (declare)
						return "FLOAT";
					else
						return string.Format("FLOAT({0})", param.Precision);
				case Devart.Data.Oracle.OracleDbType.IntervalDS:
					return "INTERVAL DAY TO SECOND";
				case Devart.Data.Oracle.OracleDbType.IntervalYM:
					return "INTERVAL YEAR TO MONTH";
				case Devart.Data.Oracle.OracleDbType.Object:
					return param.ObjectTypeName;
				case Devart.Data.Oracle.OracleDbType.TimeStampLTZ:
					return "TIMESTAMP WITH LOCAL TIMEZONE";
				case Devart.Data.Oracle.OracleDbType.TimeStampTZ:
					return "TIMESTAMP WITH TIMEZONE";
				case Devart.Data.Oracle.OracleDbType.Double:
				case Devart.Data.Oracle.OracleDbType.Integer:
				case Devart.Data.Oracle.OracleDbType.Number:
					if (declare)
						return "NUMBER";
					else
						return string.Format("NUMBER({0}, {1})", param.Precision, param.Scale);
				case Devart.Data.Oracle.OracleDbType.NVarChar:
					return string.Format("NVARCHAR2({0})", param.Size);
				case Devart.Data.Oracle.OracleDbType.VarChar:
					return string.Format("VARCHAR2({0})", param.Size);

			}
			return sb.ToString();
		}
		/// <summary>
		/// Always false, so no parameter gets a separate var_ declaration and GetRunBlock binds
		/// each parameter directly.
		/// </summary>
		public bool ComplexDeclareType(Devart.Data.Oracle.OracleDbType type)
		{
			// declare variable outside of main block
			return false;
		}

		/// <summary>
		/// For table, array, cursor and ref parameters, AppendBody writes the assignment commented
		/// out, with a note asking the user to edit it.
		/// </summary>
		private bool ComplexBodyType(Devart.Data.Oracle.OracleDbType type)
		{
			// populate in body, do not need assignment in the main block
			switch (type)
			{
				case Devart.Data.Oracle.OracleDbType.Table:
				case Devart.Data.Oracle.OracleDbType.Array:
				case Devart.Data.Oracle.OracleDbType.Cursor:
				case Devart.Data.Oracle.OracleDbType.Ref:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Writes one assignment line for each non-return parameter. A null value gives '  :P :=
		/// NULL;' and also sets nullable parameters to DBNull. Other values are converted to text,
		/// quoted through the scheme for string-like types, and blank text becomes NULL, so a
		/// Number of 42 gives '  :N := 42;'.
		/// </summary>
		private void AppendBody(StringBuilder body, IOraDataParameter param, TrlScheme scheme, ColumnTrl column)
		{
			if (param.Direction == ParameterDirection.ReturnValue)
			{
				return;
			}

			// assignment statement
                if (param.Value == DBNull.Value || param.Value == null)
                {
					if (param.IsNullable)
					{
						param.Value = DBNull.Value;
					}
					body.AppendFormat("  {0} := NULL;", ":" + param.ParameterName);
                }
				else
				{
					OracleDbType type = (OracleDbType)param.OracleDbType;
					bool strType = IsDbTypeStringType(column, type);
					string value = OracleUtils.OracleValueToString(param.Value);

					if (ComplexDeclareType(type))
						body.AppendFormat("  -- {0} := {1}; -- {2}",
							"var_" + param.ParameterName, strType ? scheme.Quote(column.Connection, value, false) : (value.Trim().Length == 0 ? "NULL" : value.Trim()),
							Global.GetString("Modify the code to initialize this parameter"));
					else if (ComplexBodyType(type))
					{
						body.AppendFormat("  -- {0} := {1}; -- {2}",
							":" + param.ParameterName, strType ? scheme.Quote(column.Connection, value, false) : (value.Trim().Length == 0 ? "NULL" : value.Trim()),
							Global.GetString("Modify the code to initialize this parameter"));
					}
					else
					{
						body.AppendFormat("  {0} := {1};", ":" + param.ParameterName, strType ? scheme.Quote(column.Connection, value, false) : (value.Trim().Length == 0 ? "NULL" : value.Trim()));
					}
				}
			body.AppendLine();

		}

		private bool AppendDeclaration(StringBuilder declare, IOraDataParameter param, ColumnTrl column)
		{
			Devart.Data.Oracle.OracleDbType type = param.OracleDbType;
			if (ComplexDeclareType(type))
			{
				if (declare.Length == 0) declare.AppendLine("DECLARE");
				if (IsDbTypeStringType(column, type))
					declare.AppendFormat("  {0} {1};",
						"var_" + param.ParameterName,
						GetDataTypeString(param, true)
						);
				else
					declare.AppendFormat("  {0} {1};", "var_" + param.ParameterName, GetDataTypeString(param, true));
				declare.AppendLine();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decides whether a value is written quoted. Character, LOB, date, timestamp, day-second
		/// interval, raw, rowid, ref and XML types always are; other types are quoted only when the
		/// column metadata asks for it.
		/// </summary>
		private bool IsDbTypeStringType(ColumnTrl column, OracleDbType oracleDbType)
		{
			// if user choose System.Data.DbType.String, we will not give them enough respect not to quote it
			// for oracle, DbType determined by provider type so we just need to check providertype
			switch (oracleDbType)
			{
				case Devart.Data.Oracle.OracleDbType.Char:
				case Devart.Data.Oracle.OracleDbType.Clob:
				case Devart.Data.Oracle.OracleDbType.Date:
				case Devart.Data.Oracle.OracleDbType.IntervalDS:
				case Devart.Data.Oracle.OracleDbType.Long:
				case Devart.Data.Oracle.OracleDbType.LongRaw:
				case Devart.Data.Oracle.OracleDbType.NChar:
				case Devart.Data.Oracle.OracleDbType.NClob:
				case Devart.Data.Oracle.OracleDbType.NVarChar:
				case Devart.Data.Oracle.OracleDbType.Ref:
				case Devart.Data.Oracle.OracleDbType.Raw:
				case Devart.Data.Oracle.OracleDbType.RowId:
				case Devart.Data.Oracle.OracleDbType.TimeStamp:
				case Devart.Data.Oracle.OracleDbType.TimeStampLTZ:
				case Devart.Data.Oracle.OracleDbType.TimeStampTZ:
				case Devart.Data.Oracle.OracleDbType.VarChar:
				case Devart.Data.Oracle.OracleDbType.Xml:
					return true;

				default:
					// let column information help out
					if (column != null && column.QuoteInSql) return true;

					return false;
			}
		}
		/// <summary>
		/// True for string DbTypes, and for the array, char, date, double, integer and character
		/// OracleDbTypes.
		/// </summary>
		private bool IsDbTypeDeclarationSized(DbType dataType, OracleDbType oracleDbType)
		{
			switch (dataType)
			{
#pragma warning disable 612

				case System.Data.DbType.AnsiString:
				case System.Data.DbType.String:
				case System.Data.DbType.StringFixedLength:
				case System.Data.DbType.AnsiStringFixedLength:
#pragma warning restore 612
					return true;
			}
			switch (oracleDbType)
			{
				case Devart.Data.Oracle.OracleDbType.Array:
				case Devart.Data.Oracle.OracleDbType.Char:
				case Devart.Data.Oracle.OracleDbType.Date:
				case Devart.Data.Oracle.OracleDbType.Double:
				case Devart.Data.Oracle.OracleDbType.Integer:
				case Devart.Data.Oracle.OracleDbType.NChar:
				case Devart.Data.Oracle.OracleDbType.NVarChar:
				case Devart.Data.Oracle.OracleDbType.VarChar:
					return true;
			}
			return false;
		}
		/// <summary>
		/// True for numeric DbTypes, and for the double, float, integer and number OracleDbTypes.
		/// </summary>
		private bool IsDbTypeNumberType(DbType dataType, OracleDbType oracleDbType)
		{
			switch (dataType)
			{
				case System.Data.DbType.VarNumeric:
				case System.Data.DbType.Currency:
				case System.Data.DbType.Decimal:
				case System.Data.DbType.Double:
				case System.Data.DbType.Int16:
				case System.Data.DbType.Int32:
				case System.Data.DbType.Int64:
				case System.Data.DbType.UInt16:
				case System.Data.DbType.UInt32:
				case System.Data.DbType.UInt64:
					return true;
			}
			switch (oracleDbType)
			{
				case Devart.Data.Oracle.OracleDbType.Double:
				case Devart.Data.Oracle.OracleDbType.Float:
				case Devart.Data.Oracle.OracleDbType.Integer:
				case Devart.Data.Oracle.OracleDbType.Number:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Maps an OracleDbType to the .NET or provider type used for a data column. Raw types map
		/// to byte arrays, Number to decimal, timestamps to OracleTimeStamp, and unlisted types to
		/// string.
		/// </summary>
		private Type ColumnDataType(OracleDbType type)
		{
			switch (type)
			{
				case OracleDbType.Array:
					return typeof(Devart.Data.Oracle.OracleArray);
				case OracleDbType.BFile:
					return typeof(Devart.Data.Oracle.OracleBFile);
				case OracleDbType.Blob:
				case OracleDbType.LongRaw:
				case OracleDbType.Raw:
					return typeof(byte[]);
				case OracleDbType.Boolean:
					return typeof(bool);
				case OracleDbType.Cursor:
					return typeof(Devart.Data.Oracle.OracleDataReader);
				case OracleDbType.Double:
					return typeof(double);
				case OracleDbType.Float:
					return typeof(float);
				case OracleDbType.Integer:
					return typeof(int);
				case OracleDbType.IntervalDS:
					return typeof(Devart.Data.Oracle.OracleIntervalDS);
				case OracleDbType.IntervalYM:
					return typeof(Devart.Data.Oracle.OracleIntervalYM);
				case OracleDbType.Number:
					return typeof(decimal);
				case OracleDbType.Object:
					return typeof(Devart.Data.Oracle.OracleObject);
				case OracleDbType.Ref:
					return typeof(Devart.Data.Oracle.OracleRef);
				case OracleDbType.Table:
					return typeof(Devart.Data.Oracle.OracleTable);
				case OracleDbType.TimeStamp:
				case OracleDbType.TimeStampLTZ:
				case OracleDbType.TimeStampTZ:
					return typeof(Devart.Data.Oracle.OracleTimeStamp);
			}
			return typeof(string);
		}

		/// <summary>
		/// Adds one column per attribute of an object type, named parent.attribute, and recurses
		/// into nested object attributes. ADDR with attribute CITY becomes ADDR.CITY, and a nested
		/// attribute adds another dotted segment. Each column is tagged with native type OBJECT.
		/// </summary>
		private void PopulateObjectColumns(OracleType oracleType, string columnName, DataTable table)
		{
			foreach (OracleAttribute attrib in oracleType.Attributes)
			{
				string newColumnName = columnName + '.' + attrib.Name;
				Type type = ColumnDataType(attrib.DbType);
				DataColumn newcol = new DataColumn(newColumnName, type);
				table.Columns.Add(newcol);
				newcol.ExtendedProperties["NATIVEDATATYPE"] = "OBJECT";
				if (type == typeof(Devart.Data.Oracle.OracleObject))
				{
					newcol.Caption = null;
					PopulateObjectColumns(attrib.ObjectType, newColumnName, table);
				}
			}
		}

		/// <summary>
		/// Normalizes CRLF line endings to a bare line feed before the text is used.
		/// </summary>
		public override string PrepareSqlText(string sql, QP5.ChunkTypes chunkType)
		{
			return sql.Replace("\r\n", "\n");
		}

		internal void ValidateForDebug()
		{

		}


		#region Data Generation and Import

		/// <summary>
		/// Appends one row's values to builder, separated by delimiter. If the first table column
		/// is the editor's rowid column, matched by its fixed name, it is skipped and values are
		/// read at index c - 1. Columns marked Exclude or skip are left out. The fifth character of
		/// the quotes template is the one doubled inside strings: for the template '{0}' in single
		/// quotes, index 4 is the closing quote. Any exception returns false.
		/// </summary>
		public bool GenerateValues(string delimiter, string quotes, object row, StringBuilder builder, TrlCollection trlColumns, bool insertStatement)
		{
			try
			{
				StringBuilder valueList = new StringBuilder();
				bool first = true;
				string doubleTheseOut = quotes.Length > 4 ? quotes[4].ToString() : null;


				bool dataTableFromEditor = row is DataRow;
				int rowColumnCount = dataTableFromEditor ? ((DataRow) row).Table.Columns.Count : ((FastRow) row).Table.Columns.Count;

				bool editDataTable = (string.Compare(dataTableFromEditor && rowColumnCount > 0 ? 
                    ((DataRow) row).Table.Columns[0].ColumnName : ((FastRow) row).Table.Columns[0].ColumnName,
					                                     "QUEST_UNIQUE_NAME_FOR_ROWID") == 0);
				// The loop starts at 1 when the rowid column is present.
				for (int c = editDataTable ? 1 : 0; c < rowColumnCount; c++)
				{
					FastColumn column = dataTableFromEditor ? new FastColumn(((DataRow) row).Table.Columns[c]) : ((FastRow) row).Table.Columns[c];
					// ExcludeNative columns are written through ValueToSQLLiteral first. On
					// success, the Exclude mark is cleared and the loop moves to the next column.
					if (column.ExtendedProperties.ContainsKey("ExcludeNative"))
					{
						bool isString;
						string dataAsString;
						if (ValueToSQLLiteral(dataTableFromEditor ? ((DataRow) row)[editDataTable ? (c-1) : c] : ((FastRow) row)[editDataTable ? (c - 1) : c], out isString, out dataAsString, false))
						{
							if (column.ExtendedProperties.ContainsKey("Exclude"))
							{
								column.ExtendedProperties.Remove("Exclude");
							}
							if (first)
							{
								first = false;
							}
							else
							{
								valueList.Append(delimiter);
							}
							if (isString)
							{
								builder.AppendFormat("'{0}'", dataAsString);
							}
							else
							{
								builder.Append(dataAsString);
							}
							continue;
						}
					}
					if (!column.ExtendedProperties.ContainsKey("Exclude") && !column.ExtendedProperties.ContainsKey("skip"))
					{
						object val = dataTableFromEditor ? ((DataRow) row)[editDataTable ? (c-1) : c] : ((FastRow) row)[editDataTable ? (c - 1) : c];
						// The type metadata is looked up with the same index offset as the row
						// value.
						ITrlDatatype columnTrl = trlColumns != null && c < trlColumns.Count ? trlColumns[editDataTable ? c - 1 : c] as ITrlDatatype : null;
						if (first)
						{
							first = false;
						}
						else
						{
							valueList.Append(delimiter);
						}
						GenerateColumnInsertValue(val, valueList, columnTrl, quotes, doubleTheseOut);
					}
				}
				builder.Append(valueList.ToString());
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the quoting template from the scheme with a {0} placeholder and joins the values
		/// with commas.
		/// </summary>
		public override bool GenerateInsertValues(object row, StringBuilder builder, TrlCollection trlColumns)
		{
			string nonValidStringCharacters = Scheme.Quote(this, "{0}", false);
			string allColDelim = ",";
			return GenerateValues(allColDelim, nonValidStringCharacters, row, builder, trlColumns, true);
		}

		/// <summary>
		/// Writes one value as an Oracle SQL literal. Null and DBNull become null, and objects
		/// become constructor calls over their attributes. DATE values become TO_DATE, plain
		/// TIMESTAMP values TO_TIMESTAMP, DateTimeOffset TO_TIMESTAMP_TZ with milliseconds as the
		/// fraction, and intervals TO_DSINTERVAL or TO_YMINTERVAL. Date and time parts are written
		/// without zero-padding. Byte arrays become null, and other types go through
		/// ValueToSQLLiteral.
		/// </summary>
		private void GenerateColumnInsertValue(object obj, StringBuilder builder, ITrlDatatype columnTrl, string quotes, string doubleThese)
		{
			if (obj == null)
			{
				builder.Append("null");
				return;
			}
			Type objType = obj.GetType();
			if (objType == typeof(DBNull))
			{
				builder.Append("null");
				return;
			}
			if (objType == typeof(Devart.Data.Oracle.OracleObject))
			{
				Devart.Data.Oracle.OracleObject ooVal = (Devart.Data.Oracle.OracleObject)obj;
				// An object of type T_POINT with attributes X and Y is written as T_POINT(x, y),
				// each attribute converted by a recursive call.
				builder.AppendFormat("{0}(", ooVal.ObjectType.Name);
				bool first = false;
				foreach (OracleAttribute param in ooVal.ObjectType.Attributes)
				{
					if (first)
					{
						builder.Append(", ");
					}
					else
					{
						first = true;
					}
					GenerateColumnInsertValue(ooVal.GetOracleValue(param), builder, columnTrl, quotes, doubleThese);
				}
				builder.Append(")");
			}
			else if (objType == typeof(DateTime))
			{
				DateTime val = (DateTime)obj;
				Devart.Data.Oracle.OracleDate tsVal = new Devart.Data.Oracle.OracleDate(val);
				if (tsVal.IsNull)
				{
					builder.Append("null");
				}
				else
				{
					builder.AppendFormat("TO_DATE('{0}-{1}-{2} {3}:{4}:{5}', 'YYYY-MM-DD HH24:MI:SS')",
						tsVal.Year, tsVal.Month, tsVal.Day, tsVal.Hour, tsVal.Minute, tsVal.Second);
				}
			}
			else if (objType == typeof(Devart.Data.Oracle.OracleDate))
			{
				Devart.Data.Oracle.OracleDate val = (Devart.Data.Oracle.OracleDate)obj;
				if (val.IsNull)
				{
					builder.Append("null");
				}
				else
				{
					builder.AppendFormat("TO_DATE('{0}-{1}-{2} {3}:{4}:{5}', 'YYYY-MM-DD HH24:MI:SS')",
						val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second);
				}
			}
			else if (objType == typeof(Devart.Data.Oracle.OracleTimeStamp))
			{
				Devart.Data.Oracle.OracleTimeStamp val = (Devart.Data.Oracle.OracleTimeStamp)obj;
				if (val.IsNull)
				{
					builder.Append("null");
				}
				else
				{
					if (val.TimeStampType == Devart.Data.Oracle.OracleDbType.TimeStamp)
					{
						builder.AppendFormat("TO_TIMESTAMP('{0}-{1}-{2} {3}:{4}:{5}.{6}', 'YYYY-MM-DD HH24:MI:SS.FF')",
											 val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second, val.Nanosecond);
					}
				}
			}
			else if (objType == typeof(DateTimeOffset))
			{
				DateTimeOffset val = (DateTimeOffset)obj;
				builder.AppendFormat("TO_TIMESTAMP_TZ('{0}-{1}-{2} {3}:{4}:{5}.{6} {7}:{8}', 'YYYY-MM-DD HH24:MI:SS.FF TZH:TZM')",
									 val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second, val.Millisecond, val.Offset.Hours, val.Offset.Minutes);
			}
			else if (objType == typeof(Devart.Data.Oracle.OracleIntervalDS))
			{
				Devart.Data.Oracle.OracleIntervalDS val = (Devart.Data.Oracle.OracleIntervalDS)obj;
				if (val.IsNull)
				{
					builder.Append("null");
				}
				else
				{
					// The day count is omitted when zero, so 1 hour, 2 minutes and 3 seconds give
					// TO_DSINTERVAL(' 1:2:3.0').
					builder.AppendFormat("TO_DSINTERVAL('{0} {1}:{2}:{3}.{4}')", 
						val.Days != 0 ? val.Days.ToString() : string.Empty, val.Hours, val.Minutes, val.Seconds, val.Nanoseconds);
				}
			}
			else if (objType == typeof(Devart.Data.Oracle.OracleIntervalYM))
			{
				Devart.Data.Oracle.OracleIntervalYM val = (Devart.Data.Oracle.OracleIntervalYM)obj;
				if (val.IsNull)
				{
					builder.Append("null");
				}
				else
				{
					// 2 years and 3 months give TO_YMINTERVAL('2-3').
					builder.AppendFormat("TO_YMINTERVAL('{0}-{1}')", val.Years, val.Months);
				}
			}
			else if (objType == typeof(Devart.Data.Oracle.OracleNumber))
			{
				// The culture's decimal separator is replaced with a dot, so '1,5' in a comma
				// culture is written as 1.5.
				string decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				builder.Append(obj.ToString().Replace(decSep, "."));
			}
			else if (objType == typeof(string))
			{
				string stringPrefix = string.Empty;
				// N-prefixed literals are used for NVARCHAR and NCHAR columns only when the
				// import/export setting asks for them.
				if (columnTrl != null && columnTrl.Datatype != null && ImportExportSettings.Instance.NForStringLiterals)
				{
					if (columnTrl.Datatype.StartsWith("NVARCHAR", StringComparison.InvariantCultureIgnoreCase) ||
						columnTrl.Datatype.StartsWith("NCHAR", StringComparison.InvariantCultureIgnoreCase))
					{
						stringPrefix = "N";
					}
				}
				string stringValue = obj.ToString();
				// Each character in doubleThese is doubled, so a quote inside the text becomes two
				// quotes before the text is formatted into the template.
				if (doubleThese != null && stringValue.IndexOfAny(doubleThese.ToCharArray()) != -1)
				{
					foreach (char c in doubleThese.ToCharArray())
					{
						string doubled = c.ToString() + c.ToString();
						stringValue = stringValue.Replace(c.ToString(), doubled);
					}
				}
				builder.AppendFormat(stringPrefix + quotes, stringValue);
			}
			else if (obj is byte[])
			{
				builder.Append("null");
			}
			else if (ValueToSQLLiteral(obj, out bool isString, out string strVal, false))
			{
				// Oracle Specific Stuff
				if (isString)
				{
					builder.AppendFormat("'{0}'", strVal);
				}
				else
				{
					builder.Append(strVal);
				}
			}
			else
			{
				builder.Append(obj.ToString());
			}

		}

		/// <summary>
		/// Converts a value to literal text and reports whether the text must be quoted. Nulls,
		/// including INullable nulls and DBNull, give true with null text. Date-like values go
		/// through TryDateTimeColumnValue first. Object, array and table values are built
		/// recursively, with arrays and tables written as '(a,b)', and numbers use en-US formatting
		/// unless useCurrentLocale is set. Binary, BFILE and cursor values give null text, and
		/// unknown types go to the base.
		/// </summary>
		public override bool ValueToSQLLiteral(object value, out bool isString, out string valueAsString, bool useCurrentLocale)
		{
			Type t = (value != null ? value.GetType() : null);
			isString = false;

			// Value Conversions and Exclusions
			INullable nullable = value as INullable;
			if (value == null || (nullable != null && nullable.IsNull) || (value is DBNull))
			{
				valueAsString = null;
			}
			else if (TryDateTimeColumnValue(value, out valueAsString, null, null, null, false))
			{
				isString = true;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleLob))
			{
				isString = true;
				valueAsString = value.ToString();
			}
			else if (t == typeof(Devart.Data.Oracle.OracleObject))
			{
				Devart.Data.Oracle.OracleObject val = (Devart.Data.Oracle.OracleObject)value;
				StringBuilder builder = new StringBuilder();
				builder.AppendFormat("{0}(", val.ObjectType.Name);
				bool first = false;
				foreach (OracleAttribute param in val.ObjectType.Attributes)
				{
					if (first)
					{
						builder.Append(", ");
					}
					else
					{
						first = true;
					}
					string attrVal; bool attrString;
					if (ValueToSQLLiteral(val.GetOracleValue(param), out attrString, out attrVal, useCurrentLocale))
					{
						if (attrString)
						{
							builder.AppendFormat("'{0}'", attrVal);
						}
						else
						{
							builder.Append(attrVal);
						}
					}
					else
					{
						builder.Append(val.GetOracleValue(param).ToString());
					}
				}
				builder.Append(")");
				valueAsString = builder.ToString();
			}
			else if (t == typeof(Devart.Data.Oracle.OracleXml))
			{
				isString = true;
				valueAsString = value.ToString();
			}
			else if (t == typeof(Devart.Data.Oracle.OracleArray))
			{
				Devart.Data.Oracle.OracleArray val = (Devart.Data.Oracle.OracleArray)value;
				StringBuilder builder = new StringBuilder();
				builder.Append("(");
				bool first = false;
				foreach (var param in val)
				{
					if (first)
					{
						builder.Append(",");
					}
					else
					{
						first = true;
					}
					string attrVal; bool attrString;
					if (ValueToSQLLiteral(param, out attrString, out attrVal, useCurrentLocale))
					{
						if (attrString)
						{
							builder.AppendFormat("'{0}'", attrVal);
						}
						else
						{
							builder.Append(attrVal);
						}
					}
					else
					{
						builder.Append(param.ToString());
					}
				}
				builder.Append(")");
				valueAsString = builder.ToString();
			}
			else if (t == typeof(Devart.Data.Oracle.OracleTable))
			{
				Devart.Data.Oracle.OracleTable val = (Devart.Data.Oracle.OracleTable)value;
				StringBuilder builder = new StringBuilder();
				builder.Append("(");
				bool first = false;
				foreach (var param in val)
				{
					if (first)
					{
						builder.Append(",");
					}
					else
					{
						first = true;
					}
					string attrVal; bool attrString;
					if (ValueToSQLLiteral(param, out attrString, out attrVal, useCurrentLocale))

					{
						if (attrString)
						{
							builder.AppendFormat("'{0}'", attrVal);
						}
						else
						{
							builder.Append(attrVal);
						}
					}
					else
					{
						builder.Append(param.ToString());
					}
				}
				builder.Append(")");
				valueAsString = builder.ToString();
			}
			else if (t == typeof(Devart.Data.Oracle.OracleRef))
			{
				valueAsString = value.ToString();
			}
			else if (t == typeof(Devart.Data.Oracle.OracleNumber))
			{
				// en-US keeps the dot as decimal separator whatever the user's culture.
				NumberFormatInfo numberFormat = useCurrentLocale ? CultureInfo.CurrentCulture.NumberFormat : 
													new CultureInfo("en-US").NumberFormat;
				valueAsString = ((Devart.Data.Oracle.OracleNumber)value).ToString(numberFormat);
			}
			else if ((t == typeof(string) || t == typeof(Devart.Data.Oracle.OracleString)) || t == typeof(Devart.Data.Oracle.OracleQueueMessageId))
			{
				isString = true;
				valueAsString = value.ToString();
			}
			else if (value is byte[])
			{
				valueAsString = null;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleBFile) || t == typeof(Devart.Data.Oracle.OracleBinary) ||
					 t == typeof(Devart.Data.Oracle.OracleCursor))
			{
				valueAsString = null;
			}
			else
			{
				return base.ValueToSQLLiteral(value, out isString, out valueAsString, useCurrentLocale);
			}
			return true;
		}

		/// <summary>
		/// Formats DATE, TIMESTAMP and interval values as text; null input gives true with null
		/// text. Without a format string, 'u' is used, the .NET universal sortable pattern, and the
		/// trailing Z it adds is trimmed unless the current culture is asked for. Timestamps with
		/// time zone use an Oracle pattern ending in TZH:TZM. Other types go to the base.
		/// </summary>
		public override bool TryDateTimeColumnValue(object value, out string dateTimeString, ITrlDatatype columnTrl, string dataType, string formatString, bool useCurrentCulture)
		{
			dateTimeString = null;
			if (value == null || value.GetType() == typeof(DBNull) || (value == DBNull.Value))
			{
				return true;
			}
			if (string.IsNullOrEmpty(formatString))
			{
				formatString = @"u";
			}
			if (columnTrl != null)
			{
				dataType = columnTrl.Datatype;
			}
			Type valueType = value.GetType();
			if (valueType == typeof(System.DateTime) || valueType == typeof(Devart.Data.Oracle.OracleDate))
			{
				Devart.Data.Oracle.OracleDate ts;
				ts = new Devart.Data.Oracle.OracleDate();
				if (valueType == typeof(System.DateTime))
				{
					 ts = new Devart.Data.Oracle.OracleDate((System.DateTime)value);
				}
				else
				{
						ts = (Devart.Data.Oracle.OracleDate) value;
				}
				if (!ts.IsNull)
				{
					if (useCurrentCulture)
					{
						dateTimeString = ts.ToString(formatString);
					}
					else
					{
						dateTimeString = ts.Value.ToString(formatString).Trim(new char[] { 'Z' });
					}
				}
			}
			else if (valueType == typeof(Devart.Data.Oracle.OracleTimeStamp))
			{
				Devart.Data.Oracle.OracleTimeStamp ts = (Devart.Data.Oracle.OracleTimeStamp)value;
				if (ts.TimeStampType == Devart.Data.Oracle.OracleDbType.TimeStampTZ)
				{
					if (useCurrentCulture)
					{
						dateTimeString = ts.ToString(); 
						//do not specify the format, our SQL to Dataset filter will mess up quotes
						//if we hand explicit formating.
					}
					else
					{
						dateTimeString = ts.ToString("YYYY-MM-DD HH:MI:SS AM TZH:TZM");
					}
				}
				else if (!ts.IsNull)
				{
					if (useCurrentCulture)
					{
						dateTimeString = ts.ToString(formatString);
					}
					else
					{
						dateTimeString = ts.ToString("YYYY-MM-DD HH:MI:SS AM"); 
					}
				}
			}
			else if (valueType == typeof(Devart.Data.Oracle.OracleIntervalDS))
			{
				Devart.Data.Oracle.OracleIntervalDS ts = (Devart.Data.Oracle.OracleIntervalDS)value;
				if (!ts.IsNull)
				{
					dateTimeString = ts.ToString();
				}
			}
			else if (valueType == typeof(Devart.Data.Oracle.OracleIntervalYM))
			{
				Devart.Data.Oracle.OracleIntervalYM ts = (Devart.Data.Oracle.OracleIntervalYM)value;
				if (!ts.IsNull)
				{
					dateTimeString = ts.ToString();
				}
			}
			else
			{
				return base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType, formatString, useCurrentCulture);
			}
			return true;
		}

		/// <summary>
		/// Parses user text into the column's data type, trying several formats in turn. OracleDate
		/// tries the grid culture first, then the configured or masked format. DateTime uses exact
		/// formats from the mask, the type setting and the grid. OracleTimeStamp picks
		/// local-time-zone, time-zone or plain handling from the DatabaseType property. Any failure
		/// returns false with a null value.
		/// </summary>
		public override bool ParseColumnValue(FastColumn dataColumn, ITrlDatatype columnTrl, string inputText, string inputMask, bool useRegionalSettings, out object value)
		{
			try
			{
				// A space followed by AM or PM, in any case, selects the 12-hour patterns in the
				// fallbacks below.
				bool isAMPM = inputText.ToUpper().Contains(" AM") || inputText.ToUpper().Contains(" PM");
				Type type = dataColumn.DataType;
				if (type == typeof(Devart.Data.Oracle.OracleDate))
				{
					try
					{
						value = DateTime.Parse(inputText, GridSettings.Instance.DateTimeCulture, DateTimeStyles.AssumeLocal);
					}
					catch
					{ 
						string format = inputMask == null ? GetDataTypeFormatString(OracleDbType.Date.ToString()) : inputMask;
						if (string.IsNullOrEmpty(format))
						{					
					value = Devart.Data.Oracle.OracleDate.Parse(inputText);
				}
						else
				{
							value = Devart.Data.Oracle.OracleDate.Parse(inputText, format);
						}
					}
					return true;
				}
				else if (type == typeof(DateTime))
				{
					string format = GetDataTypeFormatString(type.Name);
					// With no mask and no configured format, the grid culture is tried first, then
					// exact matching against the grid's own format.
					if (string.IsNullOrEmpty(inputMask) && string.IsNullOrEmpty(format))
					{
						try
						{
							value = DateTime.Parse(inputText, GridSettings.Instance.DateTimeCulture, DateTimeStyles.AssumeLocal);
						}
						catch
						{
							List<string> formats = new List<string>();
							if (inputMask != null)
							{
								formats.Add(inputMask);
							}
							if (format != null && format != inputMask)
							{
								formats.Add(format);
							}
							formats.Add(GridSettings.Instance.DateTimeFormat);
							value = DateTime.ParseExact(inputText, formats.ToArray(), GridSettings.Instance.DateTimeCulture, DateTimeStyles.AssumeUniversal);
						}
					}
					else
					{
						List<string> formats = new List<string>();
						if (inputMask != null)
						{
							formats.Add(inputMask);
						}
						if (format != null && format != inputMask)
						{
							formats.Add(format);
						}
						value = DateTime.ParseExact(inputText, formats.ToArray(), GridSettings.Instance.DateTimeCulture, DateTimeStyles.AssumeUniversal);
					}
					return true;
				}
				else if (type == typeof(Devart.Data.Oracle.OracleTimeStamp))
				{
					string dataType = dataColumn.ExtendedProperties.Contains("DatabaseType") ? dataColumn.ExtendedProperties["DatabaseType"].ToString().ToUpper() : string.Empty;

					if (dataType.Contains("WITH LOCAL TIME ZONE"))
					{
						string format = inputMask == null ? GetDataTypeFormatString(OracleDbType.TimeStampLTZ.ToString()) : inputMask;
						// Without a format, the fallbacks run from the provider's default parse
						// through year-first patterns and then month/day/year patterns, each tried
						// with and without fractional seconds.
						if (string.IsNullOrEmpty(format))
						{
							try
							{
								value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, OracleDbType.TimeStampLTZ);
							}
							catch
							{
								try
								{
									if (isAMPM)
									{
										value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH:MI:SS.FF AM", OracleDbType.TimeStampLTZ);
									}
									else
									{
										value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH24:MI:SS.FF", OracleDbType.TimeStampLTZ);
									}
								}
								catch
								{
									try
									{
										if (isAMPM)
										{
											value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH:MI:SS AM", OracleDbType.TimeStampLTZ);
										}
										else
										{
											value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH24:MI:SS", OracleDbType.TimeStampLTZ);
										}
									}
									catch
									{
										try
										{
											if (isAMPM)
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH:MI:SS.FF AM", OracleDbType.TimeStampLTZ);
											}
											else
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH24:MI:SS.FF", OracleDbType.TimeStampLTZ);
											}
										}
										catch
										{
											if (isAMPM)
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH:MI:SS AM", OracleDbType.TimeStampLTZ);
											}
											else
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH24:MI:SS", OracleDbType.TimeStampLTZ);
											}
										}
									}
								}
							}
						}
						else
						{
							value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, OracleDbType.TimeStampLTZ);
						}

					}
					else if (dataType.Contains("WITH TIME ZONE"))
					{
						string format = inputMask == null ? GetDataTypeFormatString(OracleDbType.TimeStampTZ.ToString()) : inputMask;
						if (string.IsNullOrEmpty(format))
						{
							try
							{
								value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, OracleDbType.TimeStampTZ);
							}
							catch
							{
								try
								{
									if (isAMPM)
									{
										value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH:MI:SS.FF AM TZH:TZM", OracleDbType.TimeStampTZ);
									}
									else
									{
										value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH24:MI:SS.FF TZH:TZM", OracleDbType.TimeStampTZ);
									}
								}
								catch
								{
									//2012-02-01 5:11:11.0 PM -5:00
									//doesn't work with either 12 or 24 hour format directly on .NET, but we need the fractional second
									try
									{
										// Handles text shaped '<date> <time>.<fraction> PM
										// <offset>'. The offset after the last space and the
										// fraction after the last dot are cut out, DateTime parses
										// the rest, and the fraction digits become the nanosecond
										// argument.
										int index2 = inputText.LastIndexOf(' ');// return the index of last space
										int index3 = inputText.LastIndexOf('.');// return the last index of '.' 
										int index4 = inputText.IndexOf(' ', index3);  //return the first index of space from the last '.' index 

										string strTSZ = inputText.Substring(index2 + 1); // return the string start from the last space
										string strNanosecond = inputText.Substring(index3 + 1, index4 - index3 - 1); // return the fractional seconds

										string strDate = inputText.Substring(0, index3) + inputText.Substring(index4, index2 - index4);

										DateTime dtDate = DateTime.Parse(strDate, CultureInfo.CurrentCulture.DateTimeFormat);
										var dtNanosecond = int.Parse(strNanosecond);
										value = new Devart.Data.Oracle.OracleTimeStamp(dtDate.Year, dtDate.Month, dtDate.Day, dtDate.Hour, dtDate.Minute, dtDate.Second, dtNanosecond, strTSZ, OracleDbType.TimeStampTZ);
									}
									catch
									{

										try
										{
											if (isAMPM)
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH:MI:SS.FF AM TZH:TZM", OracleDbType.TimeStampTZ);
											}
											else
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH24:MI:SS.FF TZH:TZM", OracleDbType.TimeStampTZ);
											}
										}
										catch
										{
											try
											{
												if (isAMPM)
												{
													value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH:MI:SS AM TZH:TZM", OracleDbType.TimeStampTZ);
												}
												else
												{
													value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH24:MI:SS TZH:TZM", OracleDbType.TimeStampTZ);
												}
											}
											catch
											{
												try
												{
													if (isAMPM)
													{
														value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH:MI:SS.FF AM TZH:TZM", OracleDbType.TimeStampTZ);
													}
													else
													{
														value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH24:MI:SS.FF TZH:TZM", OracleDbType.TimeStampTZ);
													}
												}
												catch
												{

													if (isAMPM)
													{
														value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH:MI:SS AM TZH:TZM", OracleDbType.TimeStampTZ);
													}
													else
													{
														value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH24:MI:SS TZH:TZM", OracleDbType.TimeStampTZ);
													}
												}
											}
										}
									}
								}

							}
						}
						else
						{
							value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, format, OracleDbType.TimeStampTZ);
						}
					}
					else
					{
						string format = inputMask == null ? GetDataTypeFormatString(OracleDbType.TimeStamp.ToString()) : inputMask;
						if (string.IsNullOrEmpty(format))
						{
							try
							{
								value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, OracleDbType.TimeStamp);
							}
							catch
							{
								try
								{
									if (isAMPM)
									{
										value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH:MI:SS.FF AM", OracleDbType.TimeStamp);
									}
									else
									{
										value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH24:MI:SS.FF", OracleDbType.TimeStamp);
									}
								}
								catch
								{
									try
									{
										if (isAMPM)
										{
											value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH:MI:SS AM", OracleDbType.TimeStamp);
										}
										else
										{
											value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "YYYY-MM-DD HH24:MI:SS", OracleDbType.TimeStamp);
										}
									}
									catch
									{
										try
										{
											if (isAMPM)
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH:MI:SS.FF AM", OracleDbType.TimeStamp);
											}
											else
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH24:MI:SS.FF", OracleDbType.TimeStamp);
											}
										}
										catch
										{
											if (isAMPM)
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH:MI:SS AM", OracleDbType.TimeStamp);
											}
											else
											{
												value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, "MM/DD/YYYY HH24:MI:SS", OracleDbType.TimeStamp);
											}
										}
									}
								}
							}
						}
						else
						{
							value = Devart.Data.Oracle.OracleTimeStamp.Parse(inputText, format, OracleDbType.TimeStamp);
						}
					}
					return true;
				}
				else if (type == typeof(Devart.Data.Oracle.OracleIntervalDS))
				{
					value = Devart.Data.Oracle.OracleIntervalDS.Parse(inputText);
					return true;
				}
				else if (type == typeof(Devart.Data.Oracle.OracleIntervalYM))
				{
					value = Devart.Data.Oracle.OracleIntervalYM.Parse(inputText);
					return true;
				}
				else if (type == typeof(Devart.Data.Oracle.OracleNumber))
				{
					// Text in invariant form has its dot replaced by the current culture's
					// separator before parsing, so '1.5' becomes '1,5' in a comma culture.
					if (!useRegionalSettings)
					{
						string invSeparator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;
						string curSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
						if (invSeparator != curSeparator)
						{
							inputText = inputText.Replace(invSeparator, curSeparator);
						}
					}
					value = Devart.Data.Oracle.OracleNumber.Parse(inputText);
					return true;
				}
				else
				{
					return base.ParseColumnValue(dataColumn, columnTrl, inputText, inputMask, useRegionalSettings, out value);
				}
			}
			catch
			{ }
			value = null;
			return false;
		}

		/// <summary>
		/// Export type names are matched as given, case-sensitively. Dotted user-defined type names
		/// are unsupported unless they contain XMLTYPE.
		/// </summary>
		public override bool IsUnsupportedExportType(string type)
		{
			if (type.StartsWith("BLOB"))
				return true;
			if (type.StartsWith("BINARY") || type.Contains("BFILE"))
				return true;
			if (type.Contains("VARRAY") | type.Contains("REF"))
				return true;
			if (type.Contains("NESTED") || type.Contains("TABLE"))
				return true;
			if (type.Contains("CURSOR") || type.Contains("OBJECT"))
				return true;
			if (type.Contains("SYS.ANY"))
				return true;
			if (type.Contains(".") && !type.Contains("XMLTYPE"))
				return true;
			return false;
		}

		/// <summary>
		/// Applies the same checks for import to the upper-cased name, without the dotted-name
		/// rule.
		/// </summary>
		public override bool IsUnsupportedImportType(string dataType)
		{
			string type = dataType.ToUpperInvariant();
			if (type.StartsWith("BLOB"))
				return true;
			if (type.StartsWith("BINARY") || type.Contains("BFILE"))
				return true;
			if (type.Contains("VARRAY") | type.Contains("REF"))
				return true;
			if (type.Contains("NESTED") || type.Contains("TABLE"))
				return true;
			if (type.Contains("CURSOR") || type.Contains("OBJECT"))
				return true;
			if (type.Contains("SYS.ANY"))
				return true;
			return false;
		}

		/// <summary>
		/// Provider object, cursor, file, binary, LOB, ref, XML, array and table values, as well as
		/// byte arrays, are not exported; IsUnsupportedImportType below applies the same list.
		/// </summary>
		public override bool IsUnsupportedExportType(Type type)
		{
			if (type == typeof(Devart.Data.Oracle.OracleObject) ||
				type == typeof(Devart.Data.Oracle.OracleCursor) ||
				type == typeof(Devart.Data.Oracle.OracleBFile) ||
				type == typeof(Devart.Data.Oracle.OracleBinary) ||
				type == typeof(Devart.Data.Oracle.OracleLob) ||
				type == typeof(Devart.Data.Oracle.OracleRef) ||
				type == typeof(Devart.Data.Oracle.OracleXml) ||
				type == typeof(Devart.Data.Oracle.OracleArray) ||
				type == typeof(Devart.Data.Oracle.OracleTable) ||
				type == typeof(byte[])
				)
			{
				return true;
			}
			return false;
		}

		public override bool IsUnsupportedImportType(Type type)
		{
			if (type == typeof(Devart.Data.Oracle.OracleObject) ||
				type == typeof(Devart.Data.Oracle.OracleCursor) ||
				type == typeof(Devart.Data.Oracle.OracleBFile) ||
				type == typeof(Devart.Data.Oracle.OracleBinary) ||
				type == typeof(Devart.Data.Oracle.OracleLob) ||
				type == typeof(Devart.Data.Oracle.OracleRef) ||
				type == typeof(Devart.Data.Oracle.OracleXml) ||
				type == typeof(Devart.Data.Oracle.OracleArray) ||
				type == typeof(Devart.Data.Oracle.OracleTable) ||
				type == typeof(byte[])
				)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// OracleNumber counts as numeric, and IsExactNumericType below treats it as exact, on top
		/// of the base types.
		/// </summary>
		protected override bool IsNumericType(Type type)
		{
			if (type == typeof(Devart.Data.Oracle.OracleNumber))
			{
				return true;
			}
			return base.IsNumericType(type);
		}

		/// <summary>
		/// Builds the precision and scale suffix from the column's NUMBER metadata. A negative
		/// scale is folded into the precision with scale 0, so precision 5 and scale -2 give '(7,
		/// 0)'; a sum of 65 or more instead sets outOfRange and still returns the original '(p,
		/// s)'. Precision 0 with scale 0 sets outOfRange and gives '(0, 0)'. Otherwise the text is
		/// '(p, s)', such as '(10, 2)'. Columns without precision go to the base.
		/// </summary>
		protected override string GetPrecisionAndScale(FastColumn column, out bool outOfRange)
		{
			outOfRange = false;
			if (column.ExtendedProperties.Contains("NumericPrecision"))
			{
				string precision = column.ExtendedProperties["NumericPrecision"].ToString();
				if (column.ExtendedProperties.Contains("NumericScale"))
				{
					string scale = column.ExtendedProperties["NumericScale"].ToString();
					int negativeAmount = 0;
					if (int.TryParse(scale, out negativeAmount))
					{
						if (negativeAmount < 0)
						{
							int precisionInt = 0;
							if (int.TryParse(precision, out precisionInt) && precisionInt - negativeAmount < 65)
							{
								return string.Format("({0}, 0)", precisionInt - negativeAmount);
							}
							else
							{
								outOfRange = true;
							}
						}
						else if (negativeAmount == 0)
						{
							int precisionInt = 0;
							if (int.TryParse(precision, out precisionInt))
							{
								if (precisionInt == 0)
								{
									outOfRange = true;
									return string.Format("({0}, 0)", precisionInt);
								}
							}
						}
					}
					return string.Format("({0}, {1})", precision, scale);
				}
			}
			return base.GetPrecisionAndScale(column, out outOfRange);
		}

		protected override bool IsExactNumericType(Type type)
		{
			if (type == typeof(Devart.Data.Oracle.OracleNumber))
			{
				return true;
			}
			return base.IsExactNumericType(type);
		}

		/// <summary>
		/// Oracle integer checks use the same rule as IsIntegerColumn.
		/// </summary>
		protected override bool IsOracleInteger(FastColumn column)
		{
			return IsIntegerColumn(column);
		}

		/// <summary>
		/// An OracleNumber with both precision and scale 0 is not an integer. Otherwise,
		/// OracleNumber and decimal columns with scale 0 are integers, such as NUMBER(10, 0). The
		/// metadata values are cast to short.
		/// </summary>
		protected override bool IsIntegerColumn(FastColumn column)
		{
			if (column.DataType == typeof(Devart.Data.Oracle.OracleNumber))
			{
				if (column.ExtendedProperties.Contains("NumericScale") &&
					column.ExtendedProperties.Contains("NumericPrecision"))
				{
					object scale = column.ExtendedProperties["NumericScale"];
					object precision = column.ExtendedProperties["NumericPrecision"];
					if (scale != null && ((short)scale == 0))
					{
						if (precision != null && (short)precision == 0)
						{
							return false;
						}
					}
				}
			}
			if (column.DataType == typeof(Devart.Data.Oracle.OracleNumber) || column.DataType == typeof(decimal))
			{
				if (column.ExtendedProperties.Contains("NumericScale"))
				{
					object scale = column.ExtendedProperties["NumericScale"];
					return scale != null && ((short)scale == 0);
				}
			}
			return base.IsIntegerColumn(column);
		}
		#endregion

		#region Cloning
		/// <summary>
		/// Uses the provider parameter's own Clone.
		/// </summary>
		public override IDataParameter CloneParameter(IDataParameter parameter)
		{
			IOraDataParameter pm = (IOraDataParameter)parameter;
			return pm.Clone();
		}
		#endregion

		#region Import Export
		/// <summary>
		/// Bulk import is turned off for direct connections.
		/// </summary>
		protected override bool ImportDataAllowedInternal
		{
			get
			{
				return DirectConnection ? false : true;
			}
		}

		/// <summary>
		/// Gives the type name used to create import parameters: DatabaseType when present, with
		/// any TIMESTAMP or DateTime mapped to Date and any CLOB mapped to Varchar.
		/// </summary>
		private string GetDataTypeString(FastColumn col)
		{
			string dataType = col.DataType.Name;
			if (col.ExtendedProperties.Contains("DatabaseType"))
			{
				dataType = col.ExtendedProperties["DatabaseType"].ToString();
			}
			if (dataType.ToUpper().Contains("TIMESTAMP") || dataType.Equals("DateTime", StringComparison.InvariantCultureIgnoreCase))
			{
				dataType = "Date";
			}
			if (dataType.ToUpper().Contains("CLOB"))
			{
				dataType = "Varchar";
			}
			return dataType;
		}

		/// <summary>
		/// Turns one column's batch of values into an array of the column type for array binding,
		/// converting values of a different type with Convert.ChangeType. A null entry in a
		/// value-type array, whose slot cannot hold null, switches the result to an object array so
		/// the null is kept: an int column with 1, null and 3 gives object[] {1, null, 3}.
		/// INullable nulls leave their slot at its default value.
		/// </summary>
		private Array CopyArrayChangeType(List<object> arr, Type type)
		{
			Array result = Array.CreateInstance(type, arr.Count);
			bool addNull = false;
			for (int i = 0; i < result.Length; i++)
			{
				if (arr[i] != null)
				{
					INullable nullable = arr[i] as INullable;
					if (nullable == null || !nullable.IsNull)
					{
						if ((arr[i].GetType() != type))
						{ 
							result.SetValue(Convert.ChangeType(arr[i], type), i);
						}
						else
						{
							result.SetValue(arr[i], i);
						}
					}
				}
				else if (result.GetValue(i) != null)
				{
					addNull = true;
					break;
				}
			}
			if (addNull)
			{
				return arr.ToArray();
			}
			else
			{
				return result;
			}
		}

		/// <summary>
		/// Inserts a table in batches through array binding. INSERT INTO t (cols) values (:BIND0,
		/// ...) is built during the first batch and reused. Each batch binds one array parameter
		/// per column, with ArrayLength set to the batch's row count, and runs ExecuteArray.
		/// Row-level provider errors are gathered into a discard table and a message, then raised
		/// as a DatabaseBulkException.
		/// </summary>
		protected override void ImportDataInternal(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported)
		{
			// Collects garbage and waits for finalizers first, freeing memory before the large
			// bind arrays are built.
			GC.Collect();
			GC.WaitForPendingFinalizers();

			StringBuilder builder = new StringBuilder();

			//insert into table(columns) values (columns)
			builder.AppendFormat("INSERT INTO {0} (", tableName);
			var columns = ImportData.BuildColumnList(this, fastTable, builder, Scheme);
			string insertStatement = builder.ToString();
			builder.Append(") values (");


			// Batch size is 1048576 divided by the summed ColumnSize of all columns, at least 1
			// and at most DML_ARRAY_LIMIT. Column sizes of 100, 50 and 10 give 1048576 / 160 =
			// 6553 rows per batch. Without any sizes, the whole table forms one batch, still
			// subject to the cap.
			int blockSize = 1048576;
			int maxRowWidth = 0;
			foreach (FastColumn col in fastTable.Columns)
			{
				if (col.ExtendedProperties.Contains("ColumnSize"))
				{
					maxRowWidth += (int)col.ExtendedProperties["ColumnSize"];
				}
			}
			int arrayLimit = fastTable.Count;
			if (maxRowWidth != 0)
			{
				arrayLimit = blockSize / maxRowWidth;
				if (arrayLimit == 0)
				{
					arrayLimit = 1;
				}
			}

			if (arrayLimit > DML_ARRAY_LIMIT)
			{
				arrayLimit = DML_ARRAY_LIMIT;
			}

			List<IDataParameter> parameters = new List<IDataParameter>();
			FastTable discardFastTable = fastTable.Clone();
			// Batch argIndex covers rows from argIndex * arrayLimit up to the next multiple. With
			// 10000 rows and 6553 per batch, the second batch binds 3447 rows.
			for (int argIndex = 0; argIndex * arrayLimit < fastTable.Count; argIndex++)
			{
				parameters.Clear();
				bool first = true;
				// number of rows to import
				int argLength = Math.Min(arrayLimit, fastTable.Count - argIndex * arrayLimit);
				if (argLength <= 0) break;                    
				foreach (var colIm in columns)
				{
					int realIndex = colIm.Index;
					// Each bind is named BIND plus the column's index in the table, matching the
					// placeholders added to the statement text.
					string pName = string.Format("BIND{0}", realIndex);//needs to be named bind1... matching fast column order (x,y,z)
					if (argIndex == 0)
					{
						if (!first)
						{
							builder.Append(", ");
						}
						else
						{
							first = false;
						}
						builder.AppendFormat(":{0}", pName);
					}

					string dataType = GetDataTypeString(fastTable.Columns[realIndex]);
					IOraDataParameter parm = (fastTable.Columns[realIndex].DataType.Name.Equals("String", StringComparison.InvariantCultureIgnoreCase) &&
											   fastTable.Columns[realIndex].ExtendedProperties.Contains("ColumnSize")) ?
						(IOraDataParameter) CreateParameter(dataType, fastTable.Columns[realIndex].ExtendedProperties["ColumnSize"].ToString()) : 
						(IOraDataParameter) CreateParameter(dataType, null);
					parm.ParameterName = pName;
					parm.ArrayLength = argLength;
					parameters.Add(parm);

					List<object> arr = new List<object>();
					int max = Math.Min(fastTable.Count, (argIndex + 1) * arrayLimit);
					// columnMapping redirects which table column supplies the values; without a
					// mapping entry, the column's own index is used.
					int nmappedIndex = columnMapping != null && realIndex < columnMapping.Length 
						? columnMapping[realIndex] : realIndex;
					for (int i = argIndex * arrayLimit; i < max; i++)
					{
						arr.Add(fastTable.Rows[i][nmappedIndex]);
					}
					Type dataColType = fastTable.Columns[nmappedIndex].DataType;
					Array param = CopyArrayChangeType(arr, dataColType); 
					parm.Value = param;
				}

				if (argIndex == 0)
				{
					builder.Append(")");
				}

				StringBuilder discardRecord = new StringBuilder();
				int discarded = 0;

				long rowAlreadyProcessed = 0;
				long failedRow = 0;
				try
				{
					try
					{
						using (IOraDbCommand insertCommand = (IOraDbCommand)dbConnection.CreateCommand())
						{
							insertCommand.CommandText = builder.ToString();
							foreach (IDataParameter parm in parameters)
							{
								insertCommand.Parameters.Add(parm);
							}
							// ExecuteArray runs the statement once for argLength bound rows and
							// returns the number of rows affected, which is added to imported.
							int rowAffected = insertCommand.ExecuteArray(argLength);

							imported += rowAffected;
							if (rowAffected != Math.Min(arrayLimit, fastTable.Count - argIndex * arrayLimit))
							{
								string s = Global.GetString("{0}...\nRows affected: {1} Expected Rows: {2}", insertStatement, rowAffected, argIndex);
								if (!Global.BatchMode)
								{
									ConfirmationForm.Show(Confirmations.RowCount, Global.ApplicationTitle, s);
								}
							}
						}
					}
					catch (TargetInvocationException tie)
					{
						Devart.Data.Oracle.OracleException oraE = tie.InnerException as Devart.Data.Oracle.OracleException;
						if (oraE != null) throw oraE;
						if (tie.InnerException != null) throw tie.InnerException;
						throw;
					}
				}
				catch (Devart.Data.Oracle.OracleException err)
				{
					if (fastTable.ExtendedProperties.Contains("RowAlreadyProcessed") && fastTable.ExtendedProperties["RowAlreadyProcessed"] != null)
					{
						long.TryParse(fastTable.ExtendedProperties["RowAlreadyProcessed"].ToString(), out rowAlreadyProcessed);
					}

					// Errors thrown from the dataadapter may not include detailed errors
					ICollection errCollection = err.Errors;
					if (err.Errors != null && err.Data != null && err.Errors.Count < err.Data.Values.Count)
					{
						errCollection = err.Data.Values;
					}
					if (errCollection != null)
					{
						foreach (object errorItem in errCollection)
						{
							Devart.Data.Oracle.OracleError er = errorItem as Devart.Data.Oracle.OracleError;
							if (er == null) { break; }
							// Error 24381 entries are skipped. Each other error records the
							// absolute row number, rowAlreadyProcessed plus the zero-based
							// ArrayBindIndex plus 1, so bind index 4 after 1000 processed rows
							// reports row 1005.
							if (er.Code != 24381 && !string.IsNullOrEmpty(er.Message))
							{
								failedRow = rowAlreadyProcessed + er.ArrayBindIndex + 1;
								discardRecord.AppendFormat("\r\nFailed inserting row {0} : {1} ", failedRow, er.Message);
								if (er.ArrayBindIndex > 0 && er.ArrayBindIndex < fastTable.Rows.Count)
								{
									discardFastTable.AddRow(fastTable.Rows[er.ArrayBindIndex].ItemArray);
								}
								discarded++;
							}
						}
					}
					// With no row-level detail, the whole table is treated as discarded.
					if (string.IsNullOrEmpty(discardRecord.ToString()))
					{
						discardFastTable = fastTable.Copy();
						discardRecord.AppendFormat("\r\nFailed inserting from row #{0} to #{1} without detailed row number info : {2}", rowAlreadyProcessed, rowAlreadyProcessed + argLength, err.Message);
						throw new DatabaseBulkException(discardRecord.ToString(), err.ErrorCode, this, err, discardFastTable, discarded, this.alreadyImported);
					}
					else
					{
						// With row detail, the batch's rows minus the discarded ones are counted
						// as imported before the exception is raised.
						alreadyImported = argLength - discarded;
						imported += alreadyImported;
						throw new DatabaseBulkException(discardRecord.ToString(), err.ErrorCode, this, err, discardFastTable, discarded, this.alreadyImported);
					}
				}
				catch (Exception err)
				{
					// Out-of-memory with block-size optimization on becomes a BlockSizeException.
					// Every other failure discards the whole table.
					if (OptimizeBlockSize && err is OutOfMemoryException)
					{
						throw new BlockSizeException(err);
					}

					discardFastTable = fastTable.Copy();
					discardRecord.AppendFormat("\r\nFailed inserting from row #{0} to #{1} without detailed row number info : {2}", rowAlreadyProcessed, rowAlreadyProcessed + argLength, err.Message);
					throw new DatabaseBulkException(err.Message, 0, this, err, discardFastTable, discarded, this.alreadyImported);
				}
			}
		}

		public override bool ImportSupportDiscardFile
		{
			get
			{
				return DirectConnection ? false : true;
			}
		}

		public override bool SupportsBlockSizeOptimization
		{
			get
			{
				return true;
			}
		}

		#region override GetInsertCommand/GetUpdateCommand/GetDeleteCommand
		/// <summary>
		/// With an Oracle command builder, builds an insert for just the given fields, clears
		/// UpdatingFields and copies each parameter's value from the row's source column. Without a
		/// builder, the base builds the command.
		/// </summary>
		public override IDbCommand GetInsertCommand(IDbDataAdapter adapter, object commandBuilder, DataRow row, string[] fields)
		{
			if (commandBuilder != null)
			{
				IOraCommandBuilder oraBuilder = commandBuilder as IOraCommandBuilder;
				IDbCommand command = oraBuilder.GetInsertCommand(fields, false);
				oraBuilder.UpdatingFields = string.Empty;

				for (int i = 0; i < command.Parameters.Count; i++)
				{
					IDataParameter param = (IDataParameter)command.Parameters[i];
					base.AssignParameterValue(param, row[param.SourceColumn]);
				}
				return command;
			}
			return base.GetInsertCommand(adapter, commandBuilder, row, fields);
		}

		protected override IDbCommand GetFullInsertCommand(object commandBuilder)
		{
			IOraCommandBuilder oraBuilder = commandBuilder as IOraCommandBuilder;
			return oraBuilder.GetInsertCommand();
		}

		/// <summary>
		/// Rebinds the parameters of CHAR-tagged columns as Char, so they are sent as fixed-width
		/// character values. It then appends 'and rownum &lt; 2' to the generated WHERE clause, so
		/// each update or delete touches at most one row.
		/// </summary>
		private IDbCommand getModifyCommand(DataTable changes, IDbCommand command)
		{
			foreach (DataColumn dataCol in changes.Columns)
			{
				if (dataCol.ExtendedProperties.Contains(OracleTypeNameKey) && 
					string.Equals(dataCol.ExtendedProperties[OracleTypeNameKey].ToString(), StringChar, StringComparison.InvariantCultureIgnoreCase))
				{
					foreach (IOraDataParameter parm in ((IOraDbCommand)command).Parameters)
					{
						if (string.Equals(parm.SourceColumn, dataCol.ColumnName, StringComparison.InvariantCultureIgnoreCase))
						{
							parm.OracleDbType = OracleDbType.Char;
						}
					}
				}
			}

			command.CommandText += " and rownum < 2";

			return command;
		}
		public override IDbCommand GetDeleteCommand(DataTable changes, object commandBuilder)
		{
			IOraCommandBuilder oraBuilder = commandBuilder as IOraCommandBuilder;
			IDbCommand command = oraBuilder.GetDeleteCommand();
			return getModifyCommand(changes, command);
		}

		public override IDbCommand GetUpdateCommand(DataTable changes, object commandBuilder)
		{
			IOraCommandBuilder oraBuilder = commandBuilder as IOraCommandBuilder;
			IDbCommand command = oraBuilder.GetUpdateCommand();
			return getModifyCommand(changes, command);
		}
		#endregion override GetInsertCommand/GetUpdateCommand/GetDeleteCommand

		/// <summary>
		/// Sets a parameter's value together with the OracleDbType that matches the value's
		/// provider type. Null-mapping parameters get the inverse flag: 1 when the value is null
		/// and DBNull when it is not. A plain string becomes NVarChar unless the parameter is
		/// already a LOB, and its Size is set to the UTF-8 byte count, so 'héllo' gives 6. Char
		/// parameters receive the text as a char array, and unlisted types go to the base.
		/// </summary>
		protected override void AssignParameterValueExt(IDataParameter param, object val)
		{
			INullable nullable = val as INullable;
			bool isnull = val == null || val is DBNull || (nullable != null && nullable.IsNull);
			IOraDataParameter op = (IOraDataParameter)param;
			if (op.SourceColumnNullMapping)
			{
				op.DbType = System.Data.DbType.Int32;
				if (!isnull)
				{
					param.Value = DBNull.Value;                
				}
				else
				{
					param.Value = 1;
				}
				return;
			}

			if (isnull)
			{
				param.Value = DBNull.Value;
				return;
			}
			Type t = val.GetType();
			if (t == typeof(Devart.Data.Oracle.OracleBinary))
			{
				param.DbType = System.Data.DbType.Binary;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleDate))
			{
				op.OracleDbType = OracleDbType.Date;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleTimeStamp))
			{ // previously defaulting this to TimestampLTZ
				// OracleTimeStamp values are always bound as TIMESTAMP WITH TIME ZONE.
				op.OracleDbType = OracleDbType.TimeStampTZ;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleIntervalDS))
			{
				op.OracleDbType = OracleDbType.IntervalDS;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleIntervalYM))
			{
				op.OracleDbType = OracleDbType.IntervalYM;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleNumber))
			{
				op.OracleDbType = OracleDbType.Number;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleString))
			{
				op.OracleDbType = OracleDbType.VarChar;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleArray) || t == typeof(Devart.Data.Oracle.NativeOracleArray))
			{
				op.OracleDbType = OracleDbType.Array;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.NativeOracleObject))
			{
				op.OracleDbType = OracleDbType.Object;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.NativeOracleTable))
			{
				op.OracleDbType = OracleDbType.Table;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleLob))
			{
				op.OracleDbType = OracleDbType.Blob;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleRef))
			{
				op.OracleDbType = OracleDbType.Ref;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleXml))
			{
				op.OracleDbType = OracleDbType.Xml;
				op.OracleValue = val;
			}
			else if (t == typeof(Devart.Data.Oracle.OracleBFile))
			{
				op.OracleDbType = OracleDbType.BFile;
				op.OracleValue = val;
			}
			else if (op.OracleDbType == OracleDbType.Char)
			{
				char[] chars = val.ToString().ToCharArray();
				op.OracleValue = chars;
			}
			else if (t == typeof(String))
			{
				if (!IsLob(op.OracleDbType))
				{
					op.OracleDbType = OracleDbType.NVarChar;
				}
				
				op.OracleValue = val;
				op.Size = Encoding.UTF8.GetByteCount((String)val);
			}
			else
			{
				base.AssignParameterValueExt(param, val);
			}
		}

		/// <summary>
		/// BLOB, CLOB and NCLOB count as LOBs.
		/// </summary>
		private static bool IsLob(OracleDbType type)
		{
			switch(type)
			{
				case OracleDbType.Blob:
				case OracleDbType.Clob:
				{
					return true;
				}
			}
			return OracleDbType.NClob == type;
		}


		/// <summary>
		/// The database argument is not used; the list is placed under the schema list location.
		/// </summary>
		public override ITrl GetTablespaceListTrl(string strDatabase)
		{
			return new TablespaceListTrl(SchemaTrl.Location + "/TABLESPACES", this);
		}

		/// <summary>
		/// Starts from the base message. When a provider error is the inner exception, after
		/// unwrapping a TargetInvocationException, it looks for the first space- or colon-separated
		/// token that contains the error code. If one is found, '&lt;link&gt; - ' is prefixed and
		/// link is set to a lookup page address built from that token; code 123 would match the
		/// token ORA-00123.
		/// </summary>
		public override string EnhanceDbErrorMessage(Exception exception, out string link)
		{
			// Attempt to extract the error number from the exception
			string errorCodeString = string.Empty;
			string tmp = base.EnhanceDbErrorMessage(exception, out link);
			Exception innerException = exception.InnerException;
			TargetInvocationException tiExc = innerException as TargetInvocationException;
			if (tiExc != null)
			{
				innerException = tiExc.InnerException;
			}
			Devart.Data.Oracle.OracleException err = innerException as Devart.Data.Oracle.OracleException;
			if (err != null)
			{
				string errorCode = string.Format("{0}", err.Code);
				string[] tokens = tmp.Split(new char[] { ' ', ':'});
				foreach (string token in tokens)
				{
					if (token.Contains(errorCode))
					{
						errorCodeString = token;
						break;
					}
				}
			}
			if (!string.IsNullOrEmpty(errorCodeString))
			{
				tmp = string.Format("<link> - {0}", tmp);
				link = string.Format("http://{0}.ora-code.com/", errorCodeString);

			}
			return tmp;
		}
		#endregion

		/// <summary>
		/// Password change is not offered on direct connections.
		/// </summary>
		public override bool CanChangePassword
		{
			get
			{
				return this.DirectConnection ? false : true;
			}
		}

		/// <summary>
		/// Asks for a new password, seeded with the current one. It changes the password on a newly
		/// created connection, opens that connection through the base, and stores the new password
		/// and connect string. Cancel returns false, and provider failures become a
		/// DatabaseException.
		/// </summary>
		public override bool ChangePassword()
		{
			bool isChanged = false;
			string newPassword = PasswordInputForm.ShowPassword(Global.ApplicationTitle,
												Global.GetString("Please enter a new password."),
												Encryption.Decrypt(ConnectOptions.Password));
			if (newPassword != null)
			{
				try
				{
					try
					{
						IOraConnection connect = CreateConnection().ToOraConnection();
						connect.ChangePassword(newPassword);

						// Now reopen
						base.OpenConnection(connect);

						OracleConnectMediator oracleConnection = (OracleConnectMediator)ConnectOptions;
						oracleConnection.Password = newPassword;
						ConnectString = Provider.ConnectString(ConnectOptions);
						isChanged = true;
					}
					catch (TargetInvocationException tie)
					{
						Devart.Data.Oracle.OracleException oraE = tie.InnerException as Devart.Data.Oracle.OracleException;
						if (oraE != null) throw oraE;
						throw;
					}
				}
				catch (Devart.Data.Oracle.OracleException err2)
				{
					throw new DatabaseException(string.Empty, this, err2);
				}
			}

			return isChanged;
		}

		/// <summary>
		/// Every navigation inside the notice is cancelled. Help links open the help topic named by
		/// the URL path; other URLs are started with the shell's default handler.
		/// </summary>
		private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			 e.Cancel = true; // Do not continue to the url
			 if (e.Url.OriginalString.Contains(helpTag.ToLower()))
			 {
				 HelpSystem.ShowTopic(e.Url.AbsolutePath.TrimStart(new char[] { '/' }));
			 }
			 else
			 {
				 Process.Start(e.Url.OriginalString);
			 }
		}

		/// <summary>
		/// This will check the connection of Oracle.
		/// If the connection is already closed, it won't close the connection for you.
		/// </summary>
		/// <param name="connection">The connection to check</param>
		private void PingServer(IDbConnection connection)
		{
			if (connection.State != ConnectionState.Open)
				return;

			var orConn = connection.ToOraConnection();
			try
			{
				// A failed ping or an exception closes the connection, so callers then see it as
				// closed rather than open and dead.
				if (!orConn.Ping())
				{
					connection.Close();
				}
			}
			catch
			{
				connection.Close();
			}

			DebugLogging.Debug(LOG_MODULE, "After Ping Server Connection State = {0}", connection.State);
		}

		// Ensure the connection is open before transactions that don't work on a closed connection
		// like Rollback
		protected override void EnsureOpenConnection(IDbConnection connection, bool transaction)
		{
			// Pinging first closes a dead connection, so the base call sees it as closed. The
			// auto-commit setting is then applied to whatever session is open afterwards.
			PingServer(connection);
			base.EnsureOpenConnection(connection, transaction);
			SetupImplicitTransaction(connection);
		}

		/// <summary>
		/// Records AutoCommitEnabled for the connection in implicitTransactions and pushes it to
		/// the driver's AutoCommit only when the value is new or has changed, so repeated calls
		/// make no driver call. Commit and rollback later read the recorded value.
		/// </summary>
		private void SetupImplicitTransaction(IDbConnection connection)
		{
			bool autoCommitEnabled = AutoCommitEnabled(connection);

			// We will not commmit OCI implicit transactions
			bool implicitTransChange = false;
			lock (implicitTransactions)
			{
				if (!implicitTransactions.ContainsKey(connection) || implicitTransactions[connection] != autoCommitEnabled)
				{
					implicitTransactions[connection] = autoCommitEnabled;
					implicitTransChange = true;
				}
			}
            if (implicitTransChange == true)
            {
                // The driver update happens outside the map lock, under a lock on the connection
                // object itself.
                lock (connection)
                {
                    var orConn = connection.ToOraConnection();
                    orConn.AutoCommit = autoCommitEnabled;
                }
            }
		}

		/// <summary>
		/// Updates include every column, not only the changed ones.
		/// </summary>
		protected override bool OnlyUpdateChangedValues
		{
			get
			{
				return false;
			}
		}

		protected override IVersionControlExtension CreateVersionControlExtension()
		{
			return new OracleVersionControlExtension(this);
		}

		/// <summary>
		/// Joins the publishing prefix and the short connection description with '_'; the name
		/// never depends on the schema.
		/// </summary>
		public override string GetPublishingName(string schema, bool isRALLEREXSupportNoSchema, out bool schemaSpecific)
		{
			schemaSpecific = false;
			return string.Format("{0}_{1}", GetPublishingPrefix(), this.ConnectOptions.DescriptionShort);
		}

		public override bool Is64Bit()
		{
			return ((OracleConnectMediator)ConnectOptions).Is64Bit;
		}

		/// <summary>
		/// Null, empty or PUBLIC schema requests are ignored; others go to the base.
		/// </summary>
		public override void ChangeSchema(IDbConnection conn, string database)
		{
			// Toad Data uses a null database to get the current schema from the connection. Changing the
			//             schema doesn't make sense
			if (string.IsNullOrEmpty(database) ||
			    database.Equals("Public", StringComparison.InvariantCultureIgnoreCase))
				return;
			
			base.ChangeSchema(conn, database);
		}

		/// <summary>
		/// Matches unquoted upper-case identifiers: EMP_2 matches, while emp and 2EMP do not.
		/// </summary>
		static Regex standardName = new Regex("^[A-Z][A-Z0-9_]*$");
	}
}
