/*
 * Adapts the shared Connection base to Teradata through the Teradata .NET provider's TdConnection,
 * TdCommand, TdParameter and TdDataAdapter types. The static Init must run first: it registers the
 * server version query and the Teradata SQL texts for database switching and column histograms,
 * and DatabaseVersion waits for that query before reading the version. Each opened connection is
 * switched to the configured database, and CurrentSchema and ChangeSchema serialise their work
 * through the per-connection lock objects that SyncObject hands out. Further members build
 * positional "?" parameters, skip explicit transactions in ANSI session mode, format explain
 * plans, compose ODBC connection strings and bulk-insert imported rows in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Quest.FastData;
using Quest.QP5;

using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.ImportExport;
using Quest.Toad.Notification;
using Quest.Toad.Parser;
using Quest.Toad.Plugin;
using Quest.Toad.Services;
using Quest.Toad.SupportBundle;
using Quest.Toad.Teradata.Trl;
using Quest.Toad.Teradata.Trl.Database;
using Quest.Toad.Teradata.Trl.Function;
using Quest.Toad.Teradata.Trl.Identifier;
using Quest.Toad.Teradata.Trl.Library;
using Quest.Toad.Teradata.Trl.Procedure;
using Quest.Toad.Teradata.Trl.Role;
using Quest.Toad.Teradata.Trl.Synonym;
using Quest.Toad.Teradata.Trl.Table;
using Quest.Toad.Teradata.Trl.Type;
using Quest.Toad.Teradata.Trl.User;
using Quest.Toad.Teradata.Trl.View;
using Quest.Toad.Teradata.Trl.VolatileTable;
using Quest.Toad.Teradata.TDProviderUtils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.QP5;

using Teradata.Client.Provider;

namespace Quest.Toad.Teradata
{
    public class TeradataConnection : Connection
    {
        /// <summary>
        /// Maps a connection to its identifier string; ConnectionIdentifier reads it under a lock
        /// on the dictionary itself and returns null for a connection with no entry.
        /// </summary>
        private readonly Dictionary<IDbConnection, string> _identifiers = new Dictionary<IDbConnection, string>();
        /// <summary>
        /// Caches the server version after the first query that returns a non-empty value; until
        /// then each DatabaseVersion call queries the server again.
        /// </summary>
        private DatabaseVersion _tdVersion;


        /// <summary>
        /// Set by Init; DatabaseVersion waits until this is non-null before it runs the query.
        /// </summary>
        private static Sql _serverVersionSql;

        private const string LOG_MODULE = "Teradata";
        /// <summary>
        /// Holds the raw explain rows from the last GenerateExplainPlan call, which
        /// ExplainPlanDataSet returns, so that property has a table only after a plan has been
        /// generated.
        /// </summary>
        private FastTable _explainTable;
        /// <summary>
        /// Created on first use inside SyncObject; keyed by connection object, each entry being the
        /// lock object handed out for that connection.
        /// </summary>
        private Dictionary<IDbConnection, object> _syncDictonary;
        private readonly object _syncDictonaryLock = new object();
        /// <summary>
        /// Built on the first read of Capabilities and reused for the life of this instance.
        /// </summary>
        private Quest.Toad.Db.ConnectionCapabilities _capabilities;




        /// <summary>
        /// The row reader factory passed to the base is the default one from RowRead.
        /// </summary>
        public TeradataConnection(TeradataProvider provider, TeradataConnectMediator mediator)
            : base(provider, mediator, RowRead.DefaultRowReaderFactory.Value)
        {
            // Left null here so SyncObject creates the dictionary on first demand, under its own
            // lock.
            _syncDictonary = null;
        }

        /// <summary>
        /// Must run before the first version lookup; DatabaseVersion waits until the SQL registered
        /// here exists.
        /// </summary>
        public static void Init()
        {
            // The version value is read from the second column of the first row this query
            // returns.
            _serverVersionSql = new Sql(typeof(TeradataConnection), "ServerVersion", "Provide server Info", "SELECT * FROM DBC.dbcinfoV WHERE infokey= 'VERSION'", LOG_MODULE, "6.0");

            // {0} receives the database name, e.g. "SET SESSION DATABASE  Sales" for Sales.
            CommonSql.ChangeCurrentDatabase.Add("SET SESSION DATABASE  {0}", LOG_MODULE, "6.0");
            // {0} is the row count, {1} the column and {2} the table; 10, c and t give "SELECT TOP
            // 10 count(c) AS cnt, c FROM t GROUP BY c ORDER BY 1 DESC", the most frequent values
            // first.
            CommonSql.ColumnHistogramTop.Add("SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC", LOG_MODULE, "6.0");
            // Same shape as the top histogram but sorted ascending on the count, so the least
            // frequent values come first.
            CommonSql.ColumnHistogramBottom.Add("SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1", LOG_MODULE, "6.0");
        }

        public override ConnectionCapabilities Capabilities
        {
            get
            {
                // Created once and cached; DefaultReadOnly() is evaluated only at that first read,
                // so later changes to it are not picked up.
                return _capabilities ?? (_capabilities = new ConnectionCapabilities(true, false, true,
                    true, false, false,
                    false, false, false, false, false, true,
                    DefaultReadOnly(), false, false, false, CommandBehavior.SchemaOnly, CommandBehavior.SchemaOnly,
                    false, false));
            }
        }

        public override string DefaultSchema
        {
            // The schema shown by default is the database named in the connect options, not the
            // one the session currently uses.
            get { return ConnectOptions.Database; }
        }

        public override ITrl TypeTrl
        {
            // A fresh tree object is built on every read, so callers that keep one must hold their
            // own reference.
            get { return new TypeListTrl(TypeTrlPath, this); }
        }

        public override ITrl SchemaTrl
        {
            // Databases are listed under the type tree path with "DATABASE" appended to it.
            get { return new DatabaseListTrl(TypeTrlPath + "DATABASE", this); }
        }

        public override IParser Parser
        {
            get
            {
                // Shell.Init is called on every read, before each new parser is created.
                QP5.Shell.Init(0L);

                Shell parser = new QP5.Shell(QP5.Language.Teradata);
                parser.SetParseInfoVersion(ParseInfoVersion.Version2);
                parser.SetLanguageExtensions(LanguageExtensions.Teradata);
                // Parameters in parsed Teradata SQL are recognised by a leading colon, as in
                // ":id".
                parser.ParameterPrefix = ":";
                return new ParserShell(parser);
            }
        }

        /// <summary>
        /// Provide column Type DDL according to Connection provider conventions                    
        /// </summary>
        public override string GetSimpleStringDatatype(int size)
        {
            // 50 gives "VARCHAR(50)"; zero or a negative size gives a bare "VARCHAR".
            return size > 0 ? String.Format("VARCHAR({0})", size) : "VARCHAR";
        }

        public override string CurrentSchema(IDbConnection connection)
        {
            // A null or not-open connection yields null without taking the lock.
            if (connection != null && connection.State == ConnectionState.Open)
            {
                // The same per-connection lock is used by ChangeSchema, so a read does not overlap
                // a database switch on that connection.
                var sync = SyncObject(connection);
                lock (sync)
                {
                    TdConnection cnx = connection as TdConnection;
                    // A connection of another provider type falls through and the method returns
                    // null.
                    if (cnx != null)
                        return cnx.Database;
                }
            }
            return null;
        }

        public override void ChangeSchema(IDbConnection connection, string database)
        {
            // An empty or null database name leaves the session unchanged.
            if (string.IsNullOrEmpty(database))
                return;

            // Closed or null connections are ignored, so a switch requested before opening has no
            // effect.
            if (connection == null || connection.State != ConnectionState.Open) 
                return;

            var sync = SyncObject(connection);
            lock (sync)
            {
                // Called under the per-connection lock so the open check and the switch below
                // happen together.
                EnsureOpenConnection(connection, false);
                TdConnection cnx = connection as TdConnection;
                if (cnx == null)
                    return;

                // Compared case-insensitively, so "SALES" and "sales" count as the same database
                // and no switch is issued.
                if (!(cnx.Database.Equals(database, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // After the switch, any transaction the base tracks for this connection is
                    // committed.
                    cnx.ChangeDatabase(database);
                    {
                        // Transaction may return null when none is active, in which case nothing
                        // is committed.
                        IDbTransaction tran = Transaction(cnx);
                        try
                        {
                            if (tran != null)
                                tran.Commit();
                        }
                        catch (ObjectDisposedException)
                        {
                        }
                    }
                }
            }
        }

        protected override bool CheckConnectionLost(IDbConnection conn, Exception exc)
        {
            // The base check decides first; a true result there is returned unchanged.
            if (base.CheckConnectionLost(conn, exc))
                return true;

            TdException te = exc as TdException;
            if (te == null)
                return false;

            return false;
        }

        protected override object BeginTransaction(IDbConnection connection)
        {
            // The session mode is read back from the connection's own connection string rather
            // than from the connect options.
            TdConnection tdConnection = (TdConnection)connection;
            TdConnectionStringBuilder connBuilder = new TdConnectionStringBuilder(tdConnection.ConnectionString);
            // In ANSI session mode no explicit transaction is started and null is returned, which
            // CommitTransaction and RollbackTransaction then skip.
            if (connBuilder.SessionMode.Equals(SessionMode.ANSI.ToString(), StringComparison.InvariantCultureIgnoreCase))
                return null;

            return base.BeginTransaction(connection);
        }

        protected override void CommitTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
        {
            // A null transaction, as returned in ANSI mode, makes the commit a no-op.
            if (transaction == null)
                return;

            TdConnection tdConnection = (TdConnection)connection;
            TdConnectionStringBuilder connBuilder = new TdConnectionStringBuilder(tdConnection.ConnectionString);

            // In ANSI session mode the commit is also skipped even for a non-null transaction
            // object.
            if (connBuilder.SessionMode.Equals(SessionMode.ANSI.ToString(), StringComparison.InvariantCultureIgnoreCase))
                return;

            base.CommitTransaction(connection, transaction, explicitOrigin);
        }

        protected override void RollbackTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
        {
            // Unlike commit, rollback skips only a null transaction and does not check the session
            // mode.
            if (transaction == null)
                return;

            base.RollbackTransaction(connection, transaction, explicitOrigin);
        }

        //------------------------------
        // PARAMETER Related Methods

        public override string ParameterMarker
        {
            // Teradata parameters are positional, so every binding is the same "?" marker.
            get { return "?"; }
        }

        public override string ParameterName(string fieldName)
        {
            // The field name is ignored; binding order alone matches parameters to markers.
            return this.ParameterMarker;
        }

        public override string BindingString(string fieldName)
        {
            return this.ParameterMarker;
        }

        public override string UnnamedBinding(int index)
        {
            // The index is ignored for the same reason: each unnamed binding is "?" in sequence.
            return this.ParameterMarker;
        }

        public override bool CanChangePassword
        {
            get { return false; }
        }

        /// <summary>
        /// Password change is not offered, matching CanChangePassword, and always reports failure.
        /// </summary>
        public override bool ChangePassword()
        {
            const bool success = false;
            return success;
        }

        public override void AssignParameterType(IDataParameter par, string datatype, string other)
        {
            // Without a type name the parameter keeps whatever type it already has.
            if (string.IsNullOrEmpty(datatype))
                return;

            try
            {
                TdParameter parameter = par as TdParameter;
                // Parameters of another provider type are left untouched.
                if (parameter == null)
                    return;
                TdType type;
                // "Int32" maps to TdType.Integer; any other name is parsed case-insensitively as a
                // TdType member name, so "varchar" yields TdType.VarChar.
                if (datatype != null && datatype == "Int32")
                    type = TdType.Integer;
                else
                    type = (TdType)Enum.Parse(typeof(TdType), datatype, true);
                // If Enum.Parse rejects the name, this assignment never runs and the catch below
                // leaves the previous type in place.
                parameter.TdType = type;
            }
            catch (ArgumentException) { }
        }

        /// <summary>
        /// The returned parameter is a TdParameter, typed by AssignParameterType when the name is
        /// recognised.
        /// </summary>
        public override IDataParameter CreateParameter(string datatype, string other)
        {
            IDbDataParameter parameter = new TdParameter();
            AssignParameterType(parameter, datatype, other);
            return parameter;
        }

        /// <summary>
        /// Which Datatypes does this connection support in creating database parameters.
        /// </summary>
        public override string[] GetDataTypeNames()
        {
            //According to the Teradata ADO.net API's 
            //the definiton for public enum TdType

            string[] temp = new string[] { "VarChar", "Integer", "Decimal", "Date", "Time", "Timestamp", "Interval" };

            // These names match TdType members, so each one can be given back to
            // AssignParameterType.
            return temp;
        }

        protected override string GetDataTypeNameExt(IDataParameter parameter)
        {
            // A parameter that is not a TdParameter fails at this cast.
            TdParameter par = (TdParameter)parameter;
            if (par == null)
                return null;

            // Returns the TdType member name, the same form GetDataTypeNames lists.
            return par.TdType.ToString();
        }

        /// <summary>
        /// A null parameter returns null instead of an empty description.
        /// </summary>
        public override string GetOtherInformation(IDataParameter parameter)
        {
            if (parameter == null)
                return null;


            const string sep = ";";

            TdParameter par = (TdParameter)parameter;
            // Argument {0} is the separator, so the result is Size;Precision;Scale;TdType, e.g.
            // "50;0;0;VarChar" for a 50-character VarChar parameter.
            string value = String.Format("{1}{0}{2}{0}{3}{0}{4}"
                                         , sep
                                         , par.Size
                                         , par.Precision
                                         , par.Scale
                                         , par.TdType.ToString()
                                         );
            return value;
        }

        //

        protected override IDbDataAdapter Adapter()
        {
            // A new adapter is returned on every call; the caller owns and disposes it.
            return new TdDataAdapter();
        }

        protected override object CommandBuilder(IDbDataAdapter adapter)
        {
            // Returns null when the adapter's select command is not bound to a TdConnection, so no
            // builder is created.
            TdConnection ocon = adapter?.SelectCommand.Connection as TdConnection;
            if (ocon == null)
                return null;


            // The builder derives insert, update and delete commands from the adapter's select
            // command.
            TdCommandBuilder builder = new TdCommandBuilder((TdDataAdapter)adapter);
            return builder;
        }

        public override void PrepareCommandBuilder(object commandBuilder)
        {
        }

        internal bool IsOldColumnNames
        {
            get
            {
                // Triggers a server query the first time, through DatabaseVersion.
                var version = DatabaseVersion();
                // Servers reporting a version below 14.0.9 count as using the older column names.
                return version.CompareTo("14.0.9") < 0;
            }
        }

        protected override DatabaseVersion DatabaseVersion()
        {
            // Only the first successful lookup queries the server; later calls return the cached
            // value.
            if (_tdVersion == null)
            {
                //initialization safe guard :)
                do { }
                while (_serverVersionSql == null);

                // Stays empty when the query returns no rows, in which case nothing is cached and
                // the method returns null.
                string version = string.Empty;
                IDataReader reader = Query(_serverVersionSql.String(this, false), null);
                try
                {
                    // Only the first row is read; the loop breaks right after taking column 1.
                    while (reader.Read())
                    {
                        version = reader.GetString(1);
                        break;
                    }
                }
                finally
                {
                    // The reader is closed even if reading throws, so the query's connection
                    // resources are released.
                    reader.Close();
                }
                // An empty version string is not cached, so the next call queries again.
                if (!string.IsNullOrEmpty(version))
                    _tdVersion = new DatabaseVersion(version);
            }
            return _tdVersion;
        }

        public override string ConnectionIdentifier(IDbConnection dbConnection)
        {
            // Lookups lock the dictionary itself, so reads do not race with changes to it.
            lock (_identifiers)
            {
                if (_identifiers.ContainsKey(dbConnection))
                {
                    return _identifiers[dbConnection];
                }
            }
            return null;
        }

        protected override IDbConnection CreateConnection()
        {
            // Built from the current connect string each time; the connection is returned closed.
            TdConnection cnxn = new TdConnection(ConnectString);
            // Server messages and warnings on this connection are routed to OnInfoMessage and from
            // there to the output window.
            cnxn.InfoMessage += new TdInfoMessageEventHandler(OnInfoMessage);
            return cnxn;
        }

        protected override void OpenConnection(IDbConnection connection)
        {
            // The base opens the connection first, because ChangeSchema does nothing on a
            // connection that is not open.
            base.OpenConnection(connection);
            // Switches the new session to the configured database; ChangeSchema skips an empty
            // name and a database that is already current.
            if (ConnectOptions != null)
                ChangeSchema(connection, ConnectOptions.Database);
        }

        protected override void DoAfterConnect()
        {
        }

        public override string StatementTerminator
        {
            // Statements are split on ";" and the setter discards any value assigned to it.
            get { return ";"; }
            set { }
        }

        public override bool BatchSupported
        {
            get
            {
                // Batches are not supported, so no batch terminator is used.
                return false;
            }
        }

        public override string BatchTerminator
        {
            get
            {
                return null;
            }
            set { }
        }

        public override string ExplainPlanMetaData
        {
            get
            {
                return string.Empty;
            }
        }

        public override DataTable ExplainPlanDataSet
        {
            get
            {
                // Returns the table saved by the last GenerateExplainPlan; before any plan has
                // been generated the field is unset.
                return _explainTable.GetDataTable((Connection)null);
            }
        }

        public override string ExplainPlan
        {
            get { return null; }
        }

        public override string GenerateExplainPlan(string sql, string currentSchema, object[] paramaters)
        {
            // Matches a step line: optional tabs, spaces or '|' characters, then a number not
            // starting with 0, then ")", such as "  3) We do an all-AMPs retrieve".
            string rowPattern = @"^[\t| ]*[1-9]+[0-9]*\)";       
            Regex regex = new Regex(rowPattern);

            // Each returned row carries one line of explain text in its first column.
            FastTable table = TdExplain.GetExplainPlan(this, sql, null, paramaters);

            StringBuilder builder = new StringBuilder();
            bool firstrow = true;
            foreach (FastRow row in table.Rows)
            {
                string rowS = row[0].ToString();
                // A step line starts a new output line; any other row is a continuation and is
                // joined to the current step with a single space.
                if (regex.IsMatch(rowS))
                {
                    // A line break is added before every step except the first, so the text does
                    // not begin with an empty line.
                    if(!firstrow)
                        builder.AppendLine();
                    firstrow = false;

                    // Only trailing blanks are trimmed, so the step's leading indentation is kept.
                    builder.Append(rowS.TrimEnd());
                }
                else
                    builder.Append(" " + rowS.Trim());
            }

            // Saved so ExplainPlanDataSet can show the same plan as rows.
            _explainTable = table;
            string explainText = builder.ToString();

            // Each "->" starts its own line, e.g. "1) lock t. 2) scan -> spool 1" becomes "...
            // scan " then a new line starting " -> spool 1".
            return explainText.Replace("->", string.Format("{0} ->", Environment.NewLine));
        }

        public override string ExplainPlanColDefs
        {
            get { return null; }
        }

        public override void SaveExplainPlan(string fileName)
        {
            // Saving an explain plan to a file is not provided and throws NotImplementedException.
            throw new NotImplementedException("SaveExplainPlan(string fileName)");
        }

        public override void LoadExplainPlan(string plan)
        {
        }

        public override bool OdbcAccurateColumnInformation()
        {
            return false;
        }

        public override bool IsODBCDriverInstalled()
        {
            return true;
        }

        public override string GetODBCString(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            // The bitness reported back follows the running process, not the driver that is found.
            is64BitDriver = Environment.Is64BitProcess;
            var driverNameTemplate = Quest.Toad.Teradata.TDProviderUtils.Utils.GetBestOdbcDriverForTeradata();

            string driver;
            // The helper's out parameters replace both driver values; only a client that matches
            // the process bitness counts.
            if (Quest.Toad.Teradata.TDProviderUtils.Utils.IsODBCClientInstalledTheSameBitness(out driverNameTemplate, out driver))
            {
                return BuildODBCString(driver, schema, includePassword, false);
            }
            else
            {
                // OdbcNotInstalled shows a warning outside batch mode and always throws
                // InformationException, so this branch ends with that exception.
                OdbcNotInstalled();
                return string.Empty;
            }
        }

        public override string GetODBCStringForTeamServer(List<string>availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            // The module name "Teradata" doubles as the prefix used to recognise Teradata drivers
            // in the available list.
            string driver = LOG_MODULE;
            is64BitDriver = false;
            var match = false;
            var foundMatch = false;

            DebugLogging.Debug(LOG_MODULE, "Check for requested driver.");
            // A driver requested in the connection's extra parameters is used when it is installed
            // on the server.
            if (teamServerConMed.ExtraParameters.ContainsKey(Connection.TeradataODBCDriverName) )
            {
                // With the 64-bit suffix key present, the installed list must contain the driver
                // name plus that suffix; otherwise it must contain the bare name.
                if (teamServerConMed.ExtraParameters.ContainsKey(Connection.TeradataODBCDriver64BitSuffix) ? availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[Connection.TeradataODBCDriverName] + teamServerConMed.ExtraParameters[Connection.TeradataODBCDriver64BitSuffix]) : availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[Connection.TeradataODBCDriverName]))
                {
                    // The presence of the suffix key alone marks the requested driver as 64-bit.
                    is64BitDriver = (teamServerConMed.ExtraParameters.ContainsKey(Connection.TeradataODBCDriver64BitSuffix));
                    driver = teamServerConMed.ExtraParameters[Connection.TeradataODBCDriverName];
                    DebugLogging.Debug(LOG_MODULE, "User requested driver to use: {0}", driver);
                    match = true;
                    foundMatch = true;
                }

            }

            // Without a usable requested driver, a Teradata driver is picked to match the process
            // bitness, falling back to the other bitness.
            if (!match)
            { 
                if (Environment.Is64BitProcess)
                {
                    DebugLogging.Debug(LOG_MODULE, "Check for driver: {0}", driver + Connection.SuffixFor64Bit);
                    foreach (string name in availableOdbcDrivers)
                    {
                        // A 64-bit entry is one starting with "Teradata" and ending with the
                        // 64-bit suffix; the suffix is stripped so the string carries the bare
                        // driver name.
                        if (name.StartsWith(driver) && name.EndsWith(Connection.SuffixFor64Bit))
                        {
                            is64BitDriver = true;
                            DebugLogging.Debug(LOG_MODULE, "Using 64 bit driver");
                            foundMatch = true;
                            // E.g. "Teradata X" followed by the suffix yields "Teradata X" with
                            // is64BitDriver set.
                            driver = name.Substring(0, name.Length - Connection.SuffixFor64Bit.Length);
                            break;
                        }
                    }

                    if (!foundMatch)
                    {
                        // The fallback takes the first name starting with "Teradata", which may
                        // itself be a suffixed entry.
                        foreach (string name in availableOdbcDrivers)
                        {
                            if (name.StartsWith(driver))
                            {
                                is64BitDriver = false;
                                DebugLogging.Debug(LOG_MODULE, "Using 32 bit driver");
                                foundMatch = true;
                                driver = name;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    DebugLogging.Debug(LOG_MODULE, "Check for driver: {0}", driver);
                    foreach (string name in availableOdbcDrivers)
                    {
                        // In a 32-bit process an unsuffixed Teradata driver is preferred.
                        if (!name.EndsWith(Connection.SuffixFor64Bit) && name.StartsWith(driver))
                        {
                            is64BitDriver = false;
                            DebugLogging.Debug(LOG_MODULE, "Using 32 bit driver");
                            foundMatch = true;
                            driver = name;
                            break;
                        }
                    }

                    if (!foundMatch)
                    {
                        foreach (string name in availableOdbcDrivers)
                        {
                            // The fallback uses a 64-bit entry, again with the suffix removed.
                            if (name.StartsWith(driver) && name.EndsWith(Connection.SuffixFor64Bit))
                            {
                                is64BitDriver = true;
                                DebugLogging.Debug(LOG_MODULE, "Using 64 bit driver");
                                foundMatch = true;
                                driver = name.Substring(0, name.Length - Connection.SuffixFor64Bit.Length);
                                break;
                            }
                        }
                    }


                }
            }
            // With no match at all, an InformationException asks for the driver to be installed on
            // the server.
            if (!foundMatch)
            {
                throw new InformationException(SystemIcons.Warning, Global.GetString("Teradata ODBC driver is missing in the Toad Intelligence Central server. Please have an administrator install it."));
            }


            return BuildODBCString(driver, schema, includePassword, true);
        }

        private string BuildODBCString( string driver, string schema, IncludePasswordEnum includePassword, bool forTeamServer)
        {
            // Returns an empty string when the connect options are not Teradata options.
            TeradataConnectMediator tdOptions = ConnectOptions as TeradataConnectMediator;
            if (tdOptions == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            // Strings for the server side start with "odbc:" and never receive a password segment
            // below.
            if (forTeamServer)
                sb.Append("odbc:");

            if (includePassword == IncludePasswordEnum.Password)
                sb.Append("{{Odbc(\"");
            

            // Doubled braces in the format produce literal braces, e.g. DRIVER={Teradata X};.
            sb.AppendFormat("DRIVER={{{0}}};", driver);
            // E.g. host db1 and user u give "DBCName=db1;Uid=u;RunInQuietMode=Yes" after the
            // driver part.
            sb.AppendFormat("DBCName={0};Uid={1};RunInQuietMode=Yes", tdOptions.HostName, tdOptions.UserName);

            // A session mode of zero leaves the key out and the driver default applies.
            if (tdOptions.SessionMode != 0)
                sb.AppendFormat(";SessionMode={0}", tdOptions.SessionMode.ToString());

            if (!string.IsNullOrEmpty(tdOptions.SessionCharacterSet))
                sb.AppendFormat(";CharacterSet={0}", tdOptions.SessionCharacterSet);

            //not exactly how TD does it. they, according to the spec:
            //MechanismName: this is invalid if MechanismKey is unspecified; accepted values are "TD2" (same as "DEFAULT"), "LDAP", "KRB5";
            //so i decided to go with this: if AuthenticationMechanism is LDAP then authentication=LDAP is used
            //if AuthenticationMechanism is set, but LDAP, the provided mechanism wins, but if I'll leave it blank, it won't be used at all.
            //if MechanismKey isn't specified it isn't being used - according to the documentation. Pls, see there - https://developer.teradata.com/tools/reference/teradata-call-level-interface-version-2-cliv2-parameters-and-errors
            if (!string.IsNullOrEmpty(tdOptions.AuthenticationMechanism) && tdOptions.AuthenticationMechanism.Equals("LDAP", StringComparison.InvariantCultureIgnoreCase))
                sb.Append("; authentication=LDAP");
            else if (!string.IsNullOrEmpty(tdOptions.AuthenticationMechanism))
                sb.AppendFormat(";MechanismName={0}", tdOptions.AuthenticationMechanism);


            // The mechanism key is added whenever an authentication string is set, independent of
            // the mechanism branch above.
            if (!string.IsNullOrEmpty(tdOptions.AuthenticationString))
                sb.AppendFormat(";MechanismKey={0}", tdOptions.AuthenticationString);

            //"accountid" is defined as a subset of the generic "account string"
            if (!string.IsNullOrEmpty(tdOptions.AccountString))
                sb.AppendFormat(";AccountString={0}", tdOptions.AccountString);

            // Encryption is requested through a fixed DsnOptions value appended as is.
            if (tdOptions.DataEncryption)
                sb.Append(";DsnOptions=0000000000000000000001000");

            // Sets the default database the ODBC session starts in.
            if (!string.IsNullOrEmpty(tdOptions.Database))
                sb.AppendFormat(";DefaultDatabase={0}", tdOptions.Database);

            if (!forTeamServer)
            {
                // Only the listed password modes add a Pwd segment; any other mode leaves the
                // password out.
                switch (includePassword)
                {
                    case IncludePasswordEnum.Password:
                        sb.Append(";Pwd={0};,");
                        sb.Append(ConnectOptions.Password);
                        sb.Append("\")}}");
                        break;
                    case IncludePasswordEnum.WithPassword:
                        // The stored password is decrypted so the string carries it in plain text.
                        sb.AppendFormat(";Pwd={0}", Encryption.Decrypt(tdOptions.Password));
                        break;
                    case IncludePasswordEnum.WithPasswordMask:
                        // The masked form keeps the key visible while hiding the value.
                        sb.Append(";Pwd=XXX");
                        break;

                }
            }


            DebugLogging.Debug("ODBCSTRING", "Teradata ODBC string built for driver: {0}", driver);

            return sb.ToString();
        }
                
        #region Error handling with installation checks during bundle creation

        /// <summary>
        /// Alert to inform users that the Teradata ODBC driver must be installed to cross-connect.
        /// </summary>
        private void OdbcNotInstalled()
        {
            // The warning text names the bitness of the running process as the driver bitness
            // needed.
            bool is64BitDriver = Environment.Is64BitProcess;


            // When called from a worker thread, the method is also invoked on the main form's
            // thread.
            if (Global.MainForm.InvokeRequired)
            {
                Global.MainForm.Invoke(new Action(OdbcNotInstalled));
            }

            // E.g. a 64-bit process is told it needs a "64-bit" Teradata ODBC driver.
            var errorMessage = Global.GetString("You must have a {0} Teradata ODBC driver installed to execute a Teradata cross-connection query.", is64BitDriver ? Global.GetString("64-bit") : Global.GetString("32-bit"));

            // The dialog is shown only outside batch mode; the exception below is thrown in both
            // cases.
            if (!Global.BatchMode)
                ConfirmationForm.Show(SystemIcons.Warning, errorMessage);

            throw new InformationException(SystemIcons.Warning, errorMessage);
        }
        #endregion

        protected override bool ImportDataAllowedInternal
        {
            get { return true; }
        }

        protected override void ImportDataInternal(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported)
        {
            StringBuilder columnList = new StringBuilder();
            // Fills columnList with the target column names and returns the columns kept for
            // import, each carrying its source index.
            ColumnInfo[] fieldInfo = ImportData.BuildColumnList(this, fastTable, columnList, Scheme);

            // The WHERE 0=1 filter returns no rows, so Fill below loads only the table's column
            // layout.
            string sql = string.Format("SELECT {0} FROM {1} WHERE 0=1;", columnList, tableName);

            TdConnection conn = (TdConnection)dbConnection;
            // All rows of this block go in one transaction; a failure rolls back the whole block.
            TdTransaction transaction = conn.BeginTransaction();
            TdDataAdapter adapter = new TdDataAdapter();

            try
            {
                adapter.SelectCommand = new TdCommand(sql, conn);
                // Batch size equals the row count, so the adapter can send the block in a single
                // batch.
                adapter.UpdateBatchSize = fastTable.Rows.Count;
                // Constructed against the adapter; the insert command is then set explicitly
                // below.
                var commandBuilder = new TdCommandBuilder(adapter);
                adapter.SelectCommand.Transaction = transaction;
                DataTable callStockTable = new DataTable(tableName);

                // Execute the query and stuff the result into the callStockTable.
                adapter.Fill(callStockTable);

                // Placeholders are appended in column order, so the VALUES list matches the
                // parameter order added in the loop.
                StringBuilder _builder = new StringBuilder(string.Format("INSERT INTO {0} ({1}) VALUES (", tableName, columnList));
                var insertCommand = conn.CreateCommand();


                bool first = true;

                // Each source column that has a ColumnInfo entry gets one "?" and one parameter
                // bound by source column name.
                for (int i = 0; i < fastTable.Columns.Count; i++)
                {
                    //for situation when column compacted (no Measures for it found in the data or such propery was set ignoring such column)
                    if (Array.FindIndex<ColumnInfo>(fieldInfo,
                            new Predicate<ColumnInfo>((ColumnInfo ci) => { return ci.Index == i; })) != -1
                        )
                    {
                        // The comma goes before every placeholder except the first, giving
                        // "(?,?,?)" for three kept columns.
                        if (first)
                            first = false;
                        else _builder.Append(',');
                        _builder.Append('?');

                        TdParameter parameter = new TdParameter();
                        parameter.SourceColumn = fastTable.Columns[i].ColumnName;

                        // A DatabaseType property must hold a TdType member name; another name
                        // makes Enum.Parse throw and the block fails.
                        if (fastTable.Columns[i].ExtendedProperties.Contains("DatabaseType"))
                            parameter.TdType = (TdType)Enum.Parse(typeof(TdType), fastTable.Columns[i].ExtendedProperties["DatabaseType"].ToString());

                        // ColumnSize must be stored as an int, since it is unboxed directly.
                        if (fastTable.Columns[i].ExtendedProperties.Contains("ColumnSize"))
                            parameter.Size = (int)fastTable.Columns[i].ExtendedProperties["ColumnSize"];

                        insertCommand.Parameters.Add(parameter);
                    }
                    else
                    {
                        // Columns with no ColumnInfo entry are marked to be left out of the
                        // adapter's data.
                        fastTable.Columns[i].ExcludeAdapter = ExcludeAdapterStates.SetExcludeAdapter;
                    }
                }
                _builder.Append(')');

                insertCommand.CommandText = _builder.ToString();
                // No values are read back into the rows after each insert.
                insertCommand.UpdatedRowSource = UpdateRowSource.None;
                adapter.InsertCommand = insertCommand;

                DataTable gridSource = fastTable.GetDataTable(this);

                // Merging into the empty schema table brings in the grid rows, adding any columns
                // the schema lacks.
                callStockTable.Merge(gridSource, true, MissingSchemaAction.Add);


                //Chenge the acceptChange to faults for force inserting
                foreach (DataRow r in callStockTable.Rows)
                {
                    // Rows that arrive Unchanged would be skipped by Update, so they are marked
                    // Added to make the adapter insert them.
                    if (r.RowState == DataRowState.Unchanged)
                    {
                        r.SetAdded();
                    }
                }

                // Adds the number of rows the adapter reports as inserted to the running total.
                imported += adapter.Update(callStockTable);
                transaction.Commit();
            }
            catch (Exception exc)
            {
                // The starting row comes from the table's RowAlreadyProcessed property and stays 0
                // when it is missing or not a number.
                long rowFrom = 0;
                if (fastTable.ExtendedProperties.Contains("RowAlreadyProcessed") && fastTable.ExtendedProperties["RowAlreadyProcessed"] != null)
                    long.TryParse(fastTable.ExtendedProperties["RowAlreadyProcessed"].ToString(), out rowFrom);

                StringBuilder message = new StringBuilder();
                // E.g. RowAlreadyProcessed 500 with 100 rows reports rows #500 to #600.
                message.AppendFormat("\r\nFailed inserting from row #{0} to #{1} without detailed row number info : {2}", rowFrom, rowFrom + fastTable.Rows.Count, exc.Message);
                // Rolled back before throwing so no partial block remains in the target table.
                transaction.Rollback();
                throw new DatabaseBulkException(message.ToString(), this, fastTable);
            }
            finally
            {
                // Transaction and adapter are disposed on both success and failure.
                transaction.Dispose();
                adapter.Dispose();
            }
        }

        public override bool SupportsBlockSizeOptimization
        {
            get { return true; }
        }

        public override IDataParameter CloneParameter(IDataParameter parameter)
        {
            // Returns null for a parameter that is not a TdParameter.
            TdParameter par = parameter as TdParameter;
            if (par == null)
                return null;

            TdParameter parameter1 = new TdParameter();

            // Copies each listed setting and the value, so the clone can be bound independently of
            // the source parameter.
            parameter1.DbType = par.DbType;
            parameter1.Direction = par.Direction;
            parameter1.IsNullable = par.IsNullable;
            parameter1.Offset = par.Offset;
            parameter1.ParameterName = par.ParameterName;
            parameter1.Precision = par.Precision;
            parameter1.ProviderSpecificValue = par.ProviderSpecificValue;
            parameter1.Scale = par.Scale;
            parameter1.Size = par.Size;
            parameter1.SourceColumn = par.SourceColumn;
            parameter1.TdType = par.TdType;
            parameter1.Value = par.Value;

            return parameter1;
        }

        protected override IDbCommand GetFullInsertCommand(object commandBuilder)
        {
            TdCommandBuilder builder = (TdCommandBuilder)commandBuilder;
            // Uses the builder's generated INSERT, derived from the adapter's select command.
            return builder.GetInsertCommand();
        }

        public override IDbCommand GetUpdateCommand(DataTable changes, object commandBuilder)
        {
            TdCommand command;
            try
            {
                TdCommandBuilder builder = (TdCommandBuilder)commandBuilder;
                // The builder needs key columns to generate an UPDATE; when it throws, the message
                // is printed to the console and a hint about key columns is raised instead.
                command = builder.GetUpdateCommand();
            }
            catch (Exception ex)
            {
                Console.Out.Write(ex.Message);
                throw new InformationException(String.Format("Error while generating the update statement, please define key column(s) in Custom editing."));
            }
            return command;
        }

        public override IDbCommand GetDeleteCommand(DataTable changes, object commandBuilder)
        {
            TdCommandBuilder builder = (TdCommandBuilder)commandBuilder;
            // Delete generation is not wrapped, so builder errors reach the caller unchanged.
            return builder.GetDeleteCommand();
        }

        protected virtual string ExceptionConnectionTypeName()
        {
            return LOG_MODULE;
        }

        private TdCommand GetTdCommand(SpecialExecuteContext context)
        {
            // Marks the chunk as handled before the command is run; SpecialExecute upgrades it to
            // Executed after success.
            context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Handled;
            TdConnection connection = context.DbConnection as TdConnection;

            // A ";" is appended to the chunk text, e.g. "CALL p()" becomes "CALL p();".
            string cmdText = String.Format("{0};", context.Chunk.Text);
            TdCommand command = new TdCommand(cmdText, connection);
            return command;
        }

        private void OnInfoMessage(object sender, TdInfoMessageEventArgs e)
        {
            int iconId;
            string title;
            // The two listed codes are shown with the message title; every other code is shown as
            // a warning.
            if (e.Number == 101001 || e.Number == 101006) //DBS event & status row information
            {
                iconId = 331;
                title = Global.GetString("Teradata Message");
            }
            else
            {
                iconId = 199;
                title = Global.GetString("Teradata Warning");
            }

            // The sender connection is attached to the category, or null when it is not a
            // DbConnection.
            OutputEventArgs.OutputCategory category = new OutputEventArgs.OutputCategory(title, this, sender as DbConnection);

            // The output is sent from a new thread so this event handler returns without waiting
            // on delivery.
            System.Threading.Thread noBlock = new System.Threading.Thread(delegate () { NotificationManager.SendOutput(this, iconId, category, e.Message); });
            noBlock.Start();
        }

        public override void SpecialExecute(SpecialExecuteContext context)
        {
            // CREATE PROCEDURE chunks go through the provider's create-procedure call instead of
            // ordinary execution.
            if (context.Chunk.ChunkType == ChunkTypes.CreateProcedure)
            {
                using (TdCommand command = GetTdCommand(context))
                {
                    // If this throws, Processing stays at Handled and no success result is set.
                    command.ExecuteCreateProcedure(true);
                    context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Executed;
                    context.Result = ScriptEngine.SuccessMessage();
                }
            }
            else if (context.Chunk.ChunkType == ChunkTypes.ExecuteCommand)
            {
                // Execute-command chunks run as plain non-query commands.
                using (TdCommand command = GetTdCommand(context))
                {
                    command.ExecuteNonQuery();
                    context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Executed;
                    context.Result = ScriptEngine.SuccessMessage();
                }
            }
            else
            {
                // All other chunk types fall back to the base handling.
                base.SpecialExecute(context);
            }
        }

        public override List<string> GetAvailableColumnTypes()
        {
            // With the values below the list is INTEGER, BIGINT, DECIMAL(10, 2), DATE, TIME,
            // VARCHAR(50); the Contains checks keep out duplicates if an override returns an
            // already-listed name.
            List<string> availableColumnType = new List<string>() { GetIntegerDatatype() };
            if (!availableColumnType.Contains(GetBigIntegerDatatype()))
                availableColumnType.Add(GetBigIntegerDatatype());
            availableColumnType.Add("DECIMAL(10, 2)");
            availableColumnType.Add(GetDateDatatype());
            if (!availableColumnType.Contains(GetTimeDatatype()))
                availableColumnType.Add(GetTimeDatatype());
            availableColumnType.Add(GetSimpleStringDatatype(50));

            return availableColumnType;            
        }

        public override string GetIntegerDatatype()
        {
            return "INTEGER";
        }

        public override string GetBigIntegerDatatype()
        {
            return "BIGINT";
        }

        public override string GetDateDatatype()
        {
            return "DATE";
        }

        public override string GetTimeDatatype()
        {
            return "TIME";
        }

        public override string GetDateTimeDatatype()
        {
            return "DATE";//actually Teradata doesn't have such thing as just date time, however the closed it can be - date, so we'll use it
        }

        public override string GetPublishingName(string schema, bool isRALLEREXSupportNoSchema, out bool schemaSpecific)
        {
            schemaSpecific = false;
            // E.g. host db1 and port 1025 give the prefix followed by "_db1_1025"; the schema
            // argument is not used and the name is never schema-specific.
            return GetPublishingPrefix() + "_" + ConnectOptions.HostName + "_" + ((TeradataConnectMediator)ConnectOptions).PortNumber;
        }

        /// <summary>
        /// This lazily creates one lock object per connection; the dictionary itself is guarded
        /// by a private lock, so creation and Add happen once per connection.
        /// </summary>
        public override object SyncObject(IDbConnection dbConnection)
        {
            // One private lock guards both the lazy creation of the dictionary and its entries, so
            // two callers for the same connection get the same object.
            lock (_syncDictonaryLock)
            {
                if (_syncDictonary == null)
                    _syncDictonary = new Dictionary<IDbConnection, object>();
                // Keys use the dictionary's default equality for IDbConnection, so each connection
                // object gets its own entry.
                if (!_syncDictonary.ContainsKey(dbConnection))
                    _syncDictonary.Add(dbConnection, new object());

                // Callers lock on the returned object, e.g. CurrentSchema and ChangeSchema.
                return _syncDictonary[dbConnection];
            }
        }

        public override void RemoveSyncObject(IDbConnection dbConnection)
        {
            lock (_syncDictonaryLock)
            {
                // A null connection, a missing dictionary or an absent entry are all ignored.
                if (dbConnection != null && _syncDictonary != null && _syncDictonary.ContainsKey(dbConnection))
                    _syncDictonary.Remove(dbConnection);
            }
        }

        protected override ProxyCommand PrepareQuery(IDbConnection connection, bool release, string sql, object[] parameters)
        {
            // making sure that parameters used in the query or insert are clones of original ones...
            if (parameters is IDataParameter[] && parameters.Length > 0 && parameters[0] is TdParameter)
            {
                List<object> _parameters = new List<object>();
                foreach (object par in parameters)
                {
                    // Each clone comes from CloneParameter, so the query gets its own copies with
                    // the same values and settings.
                    _parameters.Add(CloneParameter((TdParameter)par));
                }
                parameters = _parameters.ToArray();
            }
            // An array that fails the check is passed through as given.
            return base.PrepareQuery(connection, release, sql, parameters);
        }
    }
}
