/*
 * Implements the DB2 version of the shared Connection. A static Init registers DB2 and DB2ZOS SQL
 * variants in CommonSql and builds sorted chunk lookup tables. Each instance creates IBM DB2
 * provider connections, gives each one an id, and keeps per-connection state in dictionaries keyed
 * by the IDbConnection: schemas, CLP clients, templates, explain errors, syncpoints and utility
 * ids. Release clears that state before handing the connection back to the base class, and
 * conn_InfoMessage filters provider info messages and routes them to output. Server facts such as
 * the service name, comment, CCSIDs, data sharing nodes, VCAT and default schema are fetched on
 * first use and cached in fields. The Parser and Hint properties change their result depending on
 * whether Type resolves to DB2ZOS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Globalization;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using DB2Node=Quest.Toad.DB2Wrapper.DB2Node;
using Database=Quest.Toad.DB2Wrapper.Database;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.DB2.Editor;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Types;
using Quest.Toad.DB2Wrapper;

namespace Quest.Toad.DB2
{
    /// <summary>
    /// Common DB2 connection class
    /// </summary>
    public sealed partial class DB2ToadConnection : Connection, Quest.Toad.DB2.IDB2ToadConnection
    {
        #region static service members not reinitialized on subsequent connects

        /// <summary>
        /// Sorted copies of the V8 and V9 admin chunk arrays. They are built in Init and stay null
        /// until Init has run, so Init must be called before any instance reads them.
        /// </summary>
        static List<QP5.ChunkTypes> listAdminChunksV8;
        static List<QP5.ChunkTypes> listAdminChunksV9;
        /// <summary>
        /// Maps each chunk type from BPConnectChunks, BPAttachChunks and BPNoneChunks to the
        /// DB2CLPServer.Required value of the array it came from. SortedList.Add throws on a
        /// duplicate key, so a chunk listed in two of those arrays makes Init throw.
        /// </summary>
        static SortedList<QP5.ChunkTypes, DB2CLPServer.Required> listBPChunks;
        static List<QP5.ChunkTypes> listBPUtilChunks;
        static List<QP5.ChunkTypes> listDSNChunks;
        static List<QP5.ChunkTypes> listCmdChunks;
        /// <summary>
        /// Internal, unlike the other lists, so other classes in the assembly can read the sorted
        /// ZOSUtilChunks list after Init has run.
        /// </summary>
        internal static List<QP5.ChunkTypes> listUtilChunks;

        /// <summary>
        /// Name-to-index tables for the command UDFs. Init fills the Cmd table with two names
        /// mapped to 0 and 1, and the DSN table with one name mapped to 0.
        /// </summary>
        static Hashtable DB2CmdUdfTable;
        static Hashtable DB2DSNUdfTable;

        #endregion

        #region private members not reinitialized on subsequent connects

        //These variables are ok to re-initialize on each connect, these values change after maintenance changes on DB2 server
        bool db2PkgOK = false; //stores when Toad hybrid package is installed on this db2 server and functional.
        bool db2AdminCmdInstalled = false; //tells us if the ADMINCMD schema is installed on the server.
        /// <summary>
        /// Sql holders exposed read-only through the DB2CmdSql and DB2DSNSql properties; both are
        /// null until assigned.
        /// </summary>
        Quest.Toad.Db.Sql db2CmdSql;
        Quest.Toad.Db.Sql db2DSNSql;

        /// <summary>
        /// Create a new connection to a DB2 database
        /// </summary>
        /// <param name="connectionProvider">serves as a "factory" to create connections</param>
        /// <param name="mediator">class that stores items from the connection dialog</param>
        public DB2ToadConnection(DB2Provider connectionProvider, DB2ConnectMediator mediator) : base(connectionProvider, mediator, DB2.ReadRow.DB2RowReaderFactory.Value)
        {
            // The explain helper is created once per Toad connection and cannot be replaced,
            // because the field is readonly.
            db2Explain = new DB2Explain(this);

            // The dialog's transaction-in-autocommit choice is applied only when AutoCommit is on;
            // otherwise ForceUsingTransaction keeps the value the base constructor left.
            if (AutoCommit)
                ForceUsingTransaction = mediator.UseTransactionInAutoCommitMode;

            // Clears all 18 check flags and gives each slot its own distinct object, pairing
            // DB2CheckObjects[i] with DB2Checked[i]. The loop bound must stay equal to the size of
            // both arrays.
            for (int i = 0; i < 18; i++)
            {
                DB2Checked[i] = false;
                DB2CheckObjects[i] = new object();
            }
        }

        /// <summary>
        /// Registers the DB2 specific SQL and the static chunk lookup lists
        /// </summary>
        public static void Init()
        {
            // Each Add registers one SQL text under a module key (LOG_MODULE, which is "DB2", or
            // "DB2ZOS") and a version string. The quoting helpers wrap the {0} placeholder, so the
            // substituted schema or SQLID lands inside quotes.
            CommonSql.ChangeCurrentDatabase.Add("SET CURRENT SCHEMA " + DB2TrlParser.DoubleQuote("{0}"), LOG_MODULE, "8.1");
            CommonSql.ChangeCurrentDatabase.Add("SET CURRENT SQLID = " + DB2TrlParser.SingleQuote("{0}"), "DB2ZOS", "8.1");

            // Two versions, 7.2 and 8.2, are registered for each debug-mode call, with different
            // procedure names. The pre and post calls share the same text and differ only in the
            // Int32 input parameter: 1 before compiling and 0 after.
            CommonSql.PreCompileDebugMode.Add("call db2udp!compile_for_debug(?)", LOG_MODULE, "7.2");
            CommonSql.PreCompileDebugMode.Add("call SYSPROC.PSMD_SET_COMPILEMODE(?)", LOG_MODULE, "8.2");
            CommonSql.PostCompileDebugMode.Add("call db2udp!compile_for_debug(?)", LOG_MODULE, "7.2");
            CommonSql.PostCompileDebugMode.Add("call SYSPROC.PSMD_SET_COMPILEMODE(?)", LOG_MODULE, "8.2");
            CommonSql.PreCompileDebugModeParam.Add("Input|Int32|1", LOG_MODULE, "7.2");
            CommonSql.PostCompileDebugModeParam.Add("Input|Int32|0", LOG_MODULE, "7.2");

            // In the histogram queries {0} is the row limit, {1} the column and {2} the table. Top
            // orders the counts descending and Bottom ascending; for example, {0}=10 returns the
            // ten most or least frequent values. WITH UR reads uncommitted data, so the counts do
            // not wait on row locks.
            CommonSql.ColumnHistogramTop.Add("SELECT count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC FETCH FIRST {0} ROW ONLY WITH UR", LOG_MODULE, "7.2");
            CommonSql.ColumnHistogramBottom.Add("SELECT count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 FETCH FIRST {0} ROW ONLY WITH UR", LOG_MODULE, "7.2");
            CommonSql.ColumnHistogramTop.Add("SELECT count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC FETCH FIRST {0} ROW ONLY WITH UR", "DB2ZOS", "7.2");
            CommonSql.ColumnHistogramBottom.Add("SELECT count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 FETCH FIRST {0} ROW ONLY WITH UR", "DB2ZOS", "7.2");

            DB2CmdUdfTable = new Hashtable();
            DB2CmdUdfTable.Add("QC200COMMAND", 0);
            DB2CmdUdfTable.Add("QS47COMMAND", 1);

            DB2DSNUdfTable = new Hashtable();
            DB2DSNUdfTable.Add("QP200DSNCOMMAND", 0);

            // Each list copies its source array before sorting, so the static arrays keep their
            // declared order while the lists hold ascending enum order.
            listAdminChunksV8 = new List<QP5.ChunkTypes>(adminChunksV8);
            listAdminChunksV8.Sort();

            listAdminChunksV9 = new List<QP5.ChunkTypes>(adminChunksV9);
            listAdminChunksV9.Sort();

            // The capacity is the total length of the three source arrays, so filling the list
            // never has to grow it.
            listBPChunks = new SortedList<QP5.ChunkTypes, DB2CLPServer.Required>(BPConnectChunks.Length + BPAttachChunks.Length + BPNoneChunks.Length);
            foreach (QP5.ChunkTypes chunk in BPConnectChunks)
                listBPChunks.Add(chunk, DB2CLPServer.Required.Connection);
            foreach (QP5.ChunkTypes chunk in BPAttachChunks)
                listBPChunks.Add(chunk, DB2CLPServer.Required.Attach);
            foreach (QP5.ChunkTypes chunk in BPNoneChunks)
                listBPChunks.Add(chunk, DB2CLPServer.Required.None);

            listBPUtilChunks = new List<QP5.ChunkTypes>(BPUtilChunks);
            listBPUtilChunks.Sort();

            listDSNChunks = new List<QP5.ChunkTypes>(ZOSDSNChunks);
            listDSNChunks.Sort();

            listCmdChunks = new List<QP5.ChunkTypes>(ZOSDB2CmdChunks);
            listCmdChunks.Sort();

            listUtilChunks = new List<QP5.ChunkTypes>(ZOSUtilChunks);
            listUtilChunks.Sort();

            // Static handlers for the action bar's SQLID events. Each call of Init adds another
            // subscription of both handlers.
            Quest.Toad.Editor.ActionBarSqlID.SqlIdChanged += ActionBarSqlID_SqlIdChanged;
            Quest.Toad.Editor.ActionBarSqlID.SqlIdQuery += ActionBarSqlID_SqlIdQuery;
        }

        /// <summary>
        /// Server feature flags held per instance. They start false for every new connection
        /// object.
        /// </summary>
        bool db2Federated;
        bool db2AdminRegViewExists;
        bool db2OptProfilesExist;
        bool db2ImplicitUnicode;
        bool db2DatasetTemplateSupported;
        bool db2PLSQLCompatibility;
        bool db2DateCompatibility;
        bool db2NumberCompatibility;
        bool db2Varchar2Compatibility;
        bool db2PartitionsCompatibility;
        bool db2DatasetTemplate91Supported;
        bool db2QMFInstalled;
        bool db2PureScale;
        bool db2ZosDataSharing;

        /// <summary>
        /// Stays at 0.0.0 until a version is read from the server.
        /// </summary>
        DatabaseVersion db2Version = new DatabaseVersion(0, 0, 0);

        /// <summary>
        /// Keep track of the schemas for each connection
        /// </summary>
        readonly Dictionary<IDbConnection, string> connectionSchemas = new Dictionary<IDbConnection, string>();

        /// <summary>
        /// Holds the connection ids for connections from this toad connection
        /// </summary>
        readonly Dictionary<IDbConnection, int> connectionID = new Dictionary<IDbConnection, int>();

        /// <summary>
        /// Keep track of whether each schema has been checked yet
        /// </summary>
        readonly bool[] DB2Checked = new bool[18];

        /// <summary>
        /// Keep track of the CLP clients for each connection
        /// </summary>
        readonly Dictionary<IDbConnection, CommandExec.CommandExecClient> connectionCLPClients = new Dictionary<IDbConnection, CommandExec.CommandExecClient>();

        /// <summary>
        /// Holds the templates for each connection
        /// </summary>
        readonly Dictionary<IDbConnection, string> connectionTemplates = new Dictionary<IDbConnection, string>();

        /// <summary>
        /// Holds the connection Explain error messages
        /// </summary>
        readonly Dictionary<IDbConnection, string> connectionExplainErrors = new Dictionary<IDbConnection, string>();

        /// <summary>
        /// Holds connection advanced error messages
        /// </summary>
        readonly Dictionary<IDbConnection, List<Exception>> connectionAdvancedErrors = new Dictionary<IDbConnection, List<Exception>>();

        /// <summary>
        /// Holds the connection's syncpoints
        /// </summary>
        readonly Dictionary<IDbConnection, int> connectionSyncpoints = new Dictionary<IDbConnection, int>();

        /// <summary>
        /// Holds the connection utility ID's
        /// </summary>
        readonly Dictionary<IDbConnection, string> connectionUtilityIDs = new Dictionary<IDbConnection, string>();

        /// <summary>
        /// Holds the connection's utility restart attributes
        /// </summary>
        readonly Dictionary<IDbConnection, ScriptUtilRestartTypeEnum> connectionUtilityRestart = new Dictionary<IDbConnection, ScriptUtilRestartTypeEnum>();

        /// <summary>
        /// Get random numbers
        /// </summary>
        readonly System.Random utilRandom = new System.Random();

        /// <summary>
        /// Localized caption used as the output category name when info messages are sent to
        /// output.
        /// </summary>
        readonly string CAPTION_DB2 = Global.GetString("DB2");

        #endregion

        /// <summary>
        /// handles SqlWarnings thrown by SqlCommand
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void conn_InfoMessage(object sender, DB2InfoMessageEventArgs e)
        {
            // When connection output is turned off, messages are still scanned so that SQL0220N
            // text is kept in connectionExplainErrors, but nothing is sent to output.
            bool showOutput = Global.Settings.OutputShowConnection;

            // Default image for the messages of this event; it is replaced below when a message is
            // recognised as a warning.
            System.Drawing.Image image = Global.GetImageListImage(330);
            // The category carries both this Toad connection and the provider connection that
            // raised the event, so output can be told apart per IDbConnection.
            Quest.Toad.Notification.OutputEventArgs.OutputCategory category = new
                Quest.Toad.Notification.OutputEventArgs.OutputCategory(CAPTION_DB2, this, (IDbConnection)sender);

            foreach (DB2Error error in e.Errors)
            {
                // SQL0347W messages that mention PAR_TOAD or PARAM_QUEST_R are skipped entirely:
                // they are neither stored nor shown.
                if (error.Message.Contains("SQL0347W") && error.Message.Contains("PAR_TOAD"))
                    continue;

                if (error.Message.Contains("SQL0347W") && error.Message.Contains("PARAM_QUEST_R"))
                    continue;

                //Ignore SQL20383W warnings
                if (error.Message.Contains("SQL20383W"))
                    continue;

                //Hold Explain errors
                if (error.Message.Contains("SQL0220N"))
                {
                    // The dictionary is shared by all connections of this object, so appends
                    // happen under its lock. Text is appended only when an entry for the sender
                    // already exists; otherwise the SQL0220N message can still be shown but is not
                    // kept.
                    lock (connectionExplainErrors)
                    {
                        if (connectionExplainErrors.ContainsKey((IDbConnection)sender))
                            connectionExplainErrors[(IDbConnection)sender] += error.Message;
                    }
                }
                else
                {
                    // Warning test: the character seven places after the first "SQL" must be 'W'.
                    // For example, "SQL0347W ..." has SQL at 0 and 'W' at 7. The length check
                    // keeps the indexer inside short messages such as "SQL01".
                    int index = error.Message.IndexOf("SQL");
                    if (index >= 0 &&
                        error.Message.Length >= index + 8 &&
                        error.Message[index + 7] == 'W')
                    {
                        image = Quest.Toad.Util.Global.GetImageListImage(199) ;
                    }
                }
                // When output is shown, each message is sent once, with the warning image if the
                // check above matched and the default image otherwise.
                if (showOutput)
                    Notification.NotificationManager.SendOutput(this, image, category,
                        string.Format("{0}: {1}", error.NativeError, error.Message));
            }

        }


        /// <summary>
        /// The server type reported by the database.
        /// </summary>
        public string ServerType => m_serverType;

        /// <summary>
        /// Server description fields. m_serviceName and m_databaseComment stay null until their
        /// first read and are never null again after it.
        /// </summary>
        string m_location;
        string m_node;
        string m_serviceName;
        string m_databaseComment;
        string m_serverType;
        int m_partition;

        public string Location => m_location;

        /// <summary>
        /// Database partition
        /// </summary>
        public int Partition => m_partition;

        public Quest.Toad.Db.Sql DB2CmdSql => db2CmdSql;

        public Quest.Toad.Db.Sql DB2DSNSql => db2DSNSql;

        /// <summary>
        /// Special SQL statements to execute right after connect
        /// </summary>
        StringCollection startupSqlStatements;

        /// <summary>
        /// store db2 session user
        /// </summary>
        string m_sessionUser;

        // store some local variables
        /// <summary>
        /// Current schema for DB2ZOS
        /// </summary>
        string m_DefaultSchema;

        /// <summary>
        /// current SQLID for DB2ZOS
        /// </summary>
        string m_DefaultSQLID;

        /// <summary>
        /// current PATH
        /// </summary>
        string m_defaultPath;

        /// <summary>
        /// Used to keep track of the zos intra-parallelism setting
        /// </summary>
        string m_degree;

        /// <summary>
        /// Used to keep track of the Isolation level
        /// </summary>
        string m_isolationLevel;

        /// <summary>
        /// Used to keep track of lock timeout
        /// </summary>
        string m_lockTimeout;

        /// <summary>
        /// Used to keep track of zparm VCAT
        /// </summary>
        string m_ZParmVCAT;

        /// <summary>
        /// The EBCDIC SBCS,DBCS,MBCS CCSID's for this subsystem
        /// </summary>
        string m_EbcdicCCSIDs;

        /// <summary>
        /// The data sharing group member nodes
        /// </summary>
        List<short> m_Nodes;

        /// <summary>
        /// Clue us in to the level of license for running db2 commands
        /// </summary>
        bool? m_DB2CommandSupportLicensed;

        /// <summary>
        /// Clue us in to when the SQLID was last set through CLP, so it can be maintained
        /// </summary>
        string m_lastZosSQLIDChange;

        /// <summary>
        /// Clue us in to when the SET SCHEMA was last set through CLP, so it can be maintained
        /// </summary>
        string m_lastZosSchemaChange;

        //Are the DB2ZOS Accelerator tables present
        bool m_ZOSSysAccelTabExists;

        readonly DB2Explain db2Explain;

        /// <summary>
        /// Last id handed out by CreateConnection; it is changed only under the connectionID lock.
        /// </summary>
        int idSeed;

        /// <summary>
        /// Decimal number output based on the current region settings
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="temp"></param>
        /// <param name="numberFormat"></param>
        /// <returns></returns>
        public override bool TryDecimalNumber(object obj, out string temp, NumberFormatInfo numberFormat)
        {
            // A null format falls back to en-US, so the decimal separator is a period unless the
            // caller supplies a format.
            if (numberFormat == null)
            {
                numberFormat = new CultureInfo("en-US").NumberFormat;
            }
            // Each DB2 decimal type first formats its exact Value. If reading it throws
            // DB2TruncateException or OverflowException, the type's own string form is used
            // instead, with commas turned into the target separator; for example, "12,5" becomes
            // "12.5" under en-US.
            if (obj is DB2Decimal)
            {
                DB2Decimal decimalValue = (DB2Decimal)obj;
                try
                {
                    temp = decimalValue.Value.ToString(numberFormat);
                    return true;
                }
                catch (DB2TruncateException)
                {
                }
                catch (OverflowException)
                {
                }

                temp = decimalValue.ToString().Replace(",", numberFormat.NumberDecimalSeparator);
                return true;
            }
            else if (obj is DB2ToadDecimal)

            {
                DB2ToadDecimal test = (DB2ToadDecimal)obj;

                try
                {
                    // Value is read twice on the Toad wrapper to reach the underlying number,
                    // which is then formatted like the provider types above.
                    temp = test.Value.Value.ToString(numberFormat);
                    return true;
                }
                catch (DB2TruncateException)
                {
                }
                catch (OverflowException)
                {
                }
                temp = test.ToString().Replace(",", numberFormat.NumberDecimalSeparator);
                return true;
            }
            else if (obj is DB2DecimalFloat)
            {
                DB2DecimalFloat decimalFloat = (DB2DecimalFloat)obj;
                try
                {
                    temp = decimalFloat.Value.ToString(numberFormat);
                    return true;
                }
                catch (DB2TruncateException)
                {
                }
                catch (OverflowException)
                {
                }
                temp = decimalFloat.ToString().Replace(",", numberFormat.NumberDecimalSeparator);
                return true;
            }
            else if (obj is DB2ToadDecimalFloat)
            {
                DB2ToadDecimalFloat test = (DB2ToadDecimalFloat)obj;

                try
                {
                    temp = test.Value.Value.ToString(numberFormat);
                    return true;
                }
                catch (DB2TruncateException)
                {
                }
                catch (OverflowException)
                {

                }

                temp = test.ToString().Replace(",", numberFormat.NumberDecimalSeparator);
                return true;
            }
            else if (obj is DB2Double)
            {
                // The binary floating types have no fallback branch, so any exception from reading
                // Value reaches the caller.
                DB2Double doubleValue = (DB2Double)obj;
                temp = doubleValue.Value.ToString(numberFormat);
                return true;
            }
            else if (obj is DB2Real370)
            {
                DB2Real370 real370Value = (DB2Real370)obj;
                temp = real370Value.Value.ToString(numberFormat);
                return true;
            }
            else if (obj is DB2Real)
            {
                DB2Real realValue = (DB2Real)obj;
                temp = realValue.Value.ToString(numberFormat);
                return true;
            }

            // Any value that is not one of the DB2 numeric types above is left to the base
            // implementation.
            return base.TryDecimalNumber(obj, out temp, numberFormat);
        }

        #region Public function available essentially to any Database object and its methods

        Quest.Toad.Db.ConnectionCapabilities _capabilities;

        /// <summary>
        /// Returns an empty string rather than null when no user name was entered.
        /// </summary>
        public string User => base.ConnectOptions.UserName ?? string.Empty;

        public string Password
        {
            get
            {
                // The password stays encrypted in the connect options and is decrypted on every
                // read; a missing password yields an empty string.
                var password = base.ConnectOptions.Password;
                return password == null ? "" : Encryption.Decrypt(password);
            }
        }

        public override string GetSimpleStringDatatype(int size)
        {
            // -1 means no length: -1 gives plain VARCHAR, while 100 gives VARCHAR(100).
            if (size == -1)
            {
                return "VARCHAR";
            }
            else
            {
                return "VARCHAR(" + size + ")";
            }
        }

        public override string GetDateTimeDatatype()
        {
            return "TIMESTAMP";
        }
        #endregion

        /// <summary>
        /// Fetch some information about the database before getting a connection
        /// </summary>
        protected override void DoBeforeConnect()
        {
            // The client installation check runs first on every connect; if it fails, the client
            // error text is raised as an information exception and nothing else is tried.
            if (!Quest.Toad.DB2.ProviderCommon.DB2Utils.DB2InstallationOK())
                throw new Quest.Toad.Exceptions.InformationException(Quest.Toad.DB2.ProviderCommon.DB2Utils.GetClientError());

            // The alias directory check runs only when the CLP can be used.
            if (CanUseCLP)
                DoBeforeConnectPrivate();
        }

        private void DoBeforeConnectPrivate()
        {
            DB2NodeCollection nodeCol = null;
            Database db = null;
            bool notgood = false;

            // get alias paramaters
            try
            {
                // Scans the local node directory for a database whose alias equals the requested
                // database name; notgood becomes true on the first match and the scan stops.
                nodeCol = CreateDB2NodeCollection(true, true);
                if (nodeCol != null)
                {
                    foreach (DictionaryEntry ele in nodeCol.Databases)
                        if ((db = ele.Value as Database) != null)
                            if (db.AliasName == base.ConnectOptions.Database)
                            {
                                notgood = true;
                                break;
                            }
                }
            }
            catch (Exception)
            {
            }
            // An exception during the scan, or a null collection when the admin interface is
            // unavailable, leaves notgood false, which also ends in the alias-not-found message.
            if (!notgood)
                throw new Quest.Toad.Exceptions.InformationException(Global.GetString("The alias name of this database was not found in the database directory."));
        }

        public static Quest.Toad.DB2Wrapper.DB2NodeCollection CreateDB2NodeCollection(bool databasesScan, bool includeLDAP)
        {
            // Returns null instead of throwing when the admin interface is unavailable; every
            // caller in this class checks the result for null.
            if (Quest.Toad.DB2.ProviderCommon.DB2Utils.CanUseAdminDll) //Use SP only if the IBM admin interface is there and functional.
                return new DB2NodeCollection(databasesScan, includeLDAP);
            else
                return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override IDbConnection CreateConnection()
        {
            DB2Connection conn = null;

            // Each provider connection is built from the shared connect string and hooked to
            // conn_InfoMessage before it is returned, so the handler is attached before the caller
            // opens it.
            conn = new DB2Connection(ConnectString);
            conn.InfoMessage += new DB2InfoMessageEventHandler(conn_InfoMessage);
            // Ids come from idSeed under the dictionary lock, so concurrent creates get distinct,
            // increasing numbers; the first connection gets 1.
            lock (connectionID)
            {
                connectionID[conn] = ++idSeed;
            }
            return conn;
        }

        protected override void OpenConnection(IDbConnection connection)
        {
            base.OpenConnection(connection);

            // Autocommit is on by default, but we want to enable transaction mode
            // by default, so we commit to start with a clean unit of work
            base.CommitConnection(connection);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dbConnection"></param>
        public override void Release(System.Data.IDbConnection dbConnection)
        {
            // A null connection returns at once, without touching any per-connection state.
            if (dbConnection == null)
            {
                return;
            }
          
            // Closed or broken connections skip the rollback but still have their bookkeeping
            // cleared below.
            if (dbConnection.State != ConnectionState.Closed && dbConnection.State != ConnectionState.Broken)
            {
                // Rollback to be safe and not commit un-wanted items
                base.RollbackConnection(dbConnection);
            }

            //Reset the connection savepoint stack
            lock (connectionSyncpoints)
            {
                // Dropping the entry means the next user of this connection starts without a
                // savepoint count.
                if (connectionSyncpoints.ContainsKey(dbConnection))
                {
                    connectionSyncpoints.Remove(dbConnection);
                }
            }

            //Turn off any advanced error handling
            DisableAdvancedErrorHandling(dbConnection);

            // Reading Type may call SetServerType when no type is cached yet and the connection is
            // open. DB2ZOS keeps templates and utility ids per connection; every other type keeps
            // CLP clients.
            if (Type == "DB2ZOS")
            {
                lock (connectionTemplates)
                {
                    if (connectionTemplates.ContainsKey(dbConnection))
                    {
                        connectionTemplates.Remove(dbConnection);
                    }
                }
                lock (connectionUtilityIDs)
                {
                    if (connectionUtilityIDs.ContainsKey(dbConnection))
                    {
                        connectionUtilityIDs.Remove(dbConnection);
                    }
                }
                lock (connectionUtilityRestart)
                {
                    if (connectionUtilityRestart.ContainsKey(dbConnection))
                    {
                        connectionUtilityRestart.Remove(dbConnection);
                    }
                }
            }
            else
            {
                // Handle DB2LUW Utility stuff

                lock (connectionCLPClients)
                {
                    if (connectionCLPClients.ContainsKey(dbConnection))
                    {
                        // A null client stored for the connection is removed without being freed.
                        Quest.Toad.DB2Wrapper.CommandExec.CommandExecClient clpClient = connectionCLPClients[dbConnection];

                        if (clpClient != null)
                            //Free CLP resources
                            Quest.Toad.DB2Wrapper.CommandExec.FreeDB2Client(clpClient);

                        connectionCLPClients.Remove(dbConnection);
                    }
                }
            }

            // Now free the connection
            base.Release(dbConnection);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string Database => base.ConnectOptions.Database;

        public string Node
        {
            get
            {
                // The node comes from DBParametersCollection by database name. An empty result is
                // not cached, so the lookup repeats on the next read.
                if (string.IsNullOrEmpty(m_node))
                {
                    m_node = DBParametersCollection.getInstance(Database);
                }
                return m_node;
            }
        }

        public string ServiceName
        {
            get
            {
                if (m_serviceName != null)
                {
                    return m_serviceName;
                }
                else
                {
                    // Storing an empty string before the lookup caches the outcome: later reads
                    // return at once, even if the scan failed or found nothing.
                    m_serviceName = string.Empty;
                }
                // Catalog-method connections return the empty name without scanning the directory.
                if ((base.ConnectOptions as DB2ConnectMediator).DB2ConnectionMethod == DB2ConnectionMethod.Catalog)
                {
                    return m_serviceName;
                }
                DB2NodeCollection nodeCol = null;
                DB2Node node = null;
                try
                {
                    Database db = null;
                    nodeCol = CreateDB2NodeCollection(true, true);
                    if (nodeCol != null)
                    {
                        foreach (DictionaryEntry ele in nodeCol.Databases)
                            if ((db = ele.Value as Database) != null)
                                if (db.AliasName == base.ConnectOptions.Database)
                                {
                                    // The node is looked up by the database entry's NodeName. If
                                    // it lists no TCP/IP service name, the cached value stays
                                    // empty, and any exception during the scan is swallowed with
                                    // the same result.
                                    node = nodeCol[db.NodeName];
                                    if (string.IsNullOrEmpty(node.TCPIPServiceName))
                                    {
                                        break;
                                    }
                                    m_serviceName = node.TCPIPServiceName;
                                    break;
                                }
                    }
                }
                catch
                {
                }
                return m_serviceName;
            }
        }

        public string DatabaseComment
        {
            get
            {
                if (m_databaseComment != null)
                {
                    return m_databaseComment;
                }
                else
                {
                    // Uses the same caching as ServiceName: an empty string is stored first and is
                    // replaced only by a non-empty comment from the matching alias.
                    m_databaseComment = string.Empty;
                }
                DB2NodeCollection nodeCol = null;
                try
                {
                    Database db = null;
                    nodeCol = CreateDB2NodeCollection(true, true);
                    if (nodeCol != null)
                    {
                        foreach (DictionaryEntry ele in nodeCol.Databases)
                            if ((db = ele.Value as Database) != null)
                                if (db.AliasName == base.ConnectOptions.Database)
                                {
                                    if (string.IsNullOrEmpty(db.Comment))
                                    {
                                        break;
                                    }
                                    m_databaseComment = db.Comment;
                                    break;
                                }
                    }
                }
                catch
                {
                }
                return m_databaseComment;
            }
        }

        public override string ClientVersion
        {
            get
            {
                // The version is re-read on every access and kept in the static clientVersion,
                // which all connection objects share.
                ReadClientVersion();
                return clientVersion.ToString();
            }
        }

        public override string DbType
        {
            get
            {
                // A connection is borrowed only to read the provider's ServerType; it is released
                // in finally, and Release rolls it back when it is live.
                IBM.Data.DB2.DB2Connection conn = (IBM.Data.DB2.DB2Connection)Db();
                try
                {
                    return conn.ServerType;
                }
                finally
                {
                    Release(conn);
                }
            }
        }

        public override string DefaultSchema
        {
            get
            {
                // Null or empty results are not cached, so an empty CurrentSchema result causes a
                // new query on each read.
                if (string.IsNullOrEmpty(m_DefaultSchema))
                {
                    System.Data.IDbConnection dbConn = Db();
                    try
                    {
                        m_DefaultSchema = CurrentSchema(dbConn);
                    }
                    finally
                    {
                        Release(dbConn);
                    }
                }
                return m_DefaultSchema;
            }
        }

        public override bool SpecifiedDefault
        {
            get
            {
                // An asterisk as the default schema in the dialog is treated as no default
                // specified.
                if ((ConnectOptions as DB2ConnectMediator).DefaultSchema == "*")
                {
                    return false;
                }
                else
                {
                    return base.SpecifiedDefault;
                }
            }
        }

        public string DefaultSQLID
        {
            get
            {
                return m_DefaultSQLID;
            }
            set
            {
                m_DefaultSQLID = value;
            }
        }

        public string DefaultPath
        {
            get
            {
                return m_defaultPath;
            }
            set
            {
                // On DB2ZOS all spaces are removed, so "SYSIBM, SYSFUN" becomes "SYSIBM,SYSFUN",
                // and a null value leaves the old path in place. Other types store the value as
                // given, null included.
                if (Type == "DB2ZOS")
                {
                    if (value != null)
                    {
                        m_defaultPath = value.Replace(" ", string.Empty);
                    }
                }
                else
                {
                    m_defaultPath = value;
                }
            }
        }


        /// <summary>
        /// Fetch zparm VCAT
        /// </summary>
        public string ZParmVCAT
        {
            get
            {
                if (string.IsNullOrEmpty(m_ZParmVCAT))
                {
                    // The value is computed by setZParmVCAT; an empty result is retried on the
                    // next read.
                    m_ZParmVCAT = setZParmVCAT();
                }
                return m_ZParmVCAT;
            }
        }

        /// <summary>
        /// Get the EBCDIC SBCS,DBCS,MBCS for this subsystem
        /// </summary>
        public string EbcdicCCSIDs
        {
            get
            {
                // Fetch the EBCDIC SBCS,DBCS,MBCS CCSID's for this sybsystem
                if (m_EbcdicCCSIDs == null)
                {
                    // An empty string is stored before querying, so a failed query is not repeated
                    // and callers get an empty string.
                    m_EbcdicCCSIDs = string.Empty;

                    System.Data.IDbConnection dbConn = base.Db();
                    // The borrowed connection is rolled back before use, so the query starts in a
                    // fresh unit of work.
                    base.RollbackConnection(dbConn);

                    try
                    {
                        using (IDbCommand command = dbConn.CreateCommand())
                        {
                            command.CommandText = "select GETVARIABLE('SYSIBM.SYSTEM_EBCDIC_CCSID') from sysibm.sysdummy1;";
                            command.Transaction = GetExistingTransaction(dbConn);

                            using (IDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    // Only the first row is read, and trailing blanks are trimmed
                                    // from the variable's text.
                                    m_EbcdicCCSIDs = reader.GetString(0).TrimEnd();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors go to the notification manager and are not rethrown from the
                        // getter.
                        Notification.NotificationManager.PreProcessException(ex);
                    }
                    finally
                    {
                        Release(dbConn);
                    }
                }

                return m_EbcdicCCSIDs;
            }
        }


        /// <summary>
        /// Get the GROUP_MEMBER nodes for this Data Sharing Group
        /// </summary>
        public short[] Nodes
        {
            get
            {
                if (m_Nodes == null)
                {
                    // The list is created before the query, so a failure is not retried. The
                    // getter returns a new array copy on every read.
                    m_Nodes = new List<short>();

                    System.Data.IDbConnection dbConn = base.Db();
                    base.RollbackConnection(dbConn);

                    try
                    {
                        using (IDbCommand command = dbConn.CreateCommand())
                        {
                            command.CommandText = strNodesQuery;
                            command.Transaction = GetExistingTransaction(dbConn);

                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    try
                                    {
                                        // Rows whose first column cannot be read as Int16 are
                                        // skipped one by one, without ending the loop.
                                        m_Nodes.Add(reader.GetInt16(0));
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        Release(dbConn);
                    }

                    // With no rows, or a failed query, the result is a single node 0.
                    if (m_Nodes.Count <= 0)
                    {
                        m_Nodes.Add(0);
                    }
                }
                return m_Nodes.ToArray();
            }
        }

        public override Quest.Toad.Trl.ITrl TypeTrl
        {
            get
            {
                // A new TRL object is built on each read, with nothing cached.
                return new TypeListTrl(TypeTrlPath, this);
            }
        }

        public override Quest.Toad.Trl.ITrl SchemaTrl
        {
            get
            {
                // The schema TRL path is the type path followed by a fixed schema placeholder
                // segment.
                return new SchemaListTrl(TypeTrlPath + "SCHEMA/QUEST_SCHEMA_PLACE_HOLDER", this);
            }
        }

        /// <summary>
        /// IParser of Connection
        /// </summary>
        public override Quest.Toad.Parser.IParser Parser
        {
            get
            {
                // The parser engine's global init and system messages are set before a shell is
                // created.
                QP5.Shell.Init(0);
                Quest.Toad.Parser.ParserShell.SetQp5SystemMessage();

                var lang = QP5.Language.DB2;
                // Only DB2ZOS selects the DB2ZOS language; LOG_MODULE and any other type use DB2.
                if (Type == LOG_MODULE)
                    lang = QP5.Language.DB2;
                else if (Type == "DB2ZOS")
                    lang = QP5.Language.DB2ZOS;
                else
                    lang = QP5.Language.DB2;

                var shell = new QP5.Shell(lang);

                //Ver 3.2 is needed to get startpos and endpos data for message filtering.
                shell.SetParseInfoVersion(QP5.ParseInfoVersion.Ver32);

                // Statements are split on the terminator configured in the DB2 module settings.
                shell.ChunkTerminator = ((DB2Settings)Quest.Toad.Settings.ModuleSettings.GetInstance(typeof(DB2Settings))).StatementTerminator;

                // Lines that hold only a colon command, optionally preceded by spaces or tabs and
                // the word TOAD in any letter case, are matched as user batch lines; for example,
                // "toad: x" and ": x" both match.
                shell.UserBatchRegexp = "^([ \t]*[tT][oO][aA][dD])?[ \t]*:.*$";

                // PL/SQL compatibility adds the UseFSPPkg extension on top of object-name support.
                if (DBIsPLSQLCompat())
                    shell.SetLanguageExtensions(QP5.LanguageExtensions.ObjectNames | QP5.LanguageExtensions.UseFSPPkg);
                else
                    shell.SetLanguageExtensions(QP5.LanguageExtensions.ObjectNames);
                return new Quest.Toad.Parser.ParserShell(shell);
            }
        }

        public override string Hint
        {
            get
            {
                string hint = base.Hint;
                int databaseIndex = hint.IndexOf("database");//find database detailed information 
                // The server type is inserted right after the first "database", giving "database
                // [type]". A match at position 0, or no match, leaves the hint unchanged.
                if (databaseIndex > 0)
                {
                    hint = hint.Insert(databaseIndex + "database".Length, " [" + this.ServerType + "]");
                }
                // The data sharing member line is added only when a non-empty member name is
                // returned.
                string currentMember = this.CurrentDataSharingMember();
                if (!String.IsNullOrEmpty(currentMember))
                {
                    hint += Environment.NewLine + Global.GetString("Data sharing member: {0}", currentMember);
                }
                return hint;
            }
        }

        public override string ExtraHint
        {
            get
            {
                string hint = base.ExtraHint;
                string currentMember = this.CurrentDataSharingMember();
                if (!String.IsNullOrEmpty(currentMember))
                {
                    // Unlike Hint, the member text is appended here without a line break.
                    hint += Global.GetString("Data sharing member: {0}", currentMember);
                }
                return hint;
            }
        }

        public override string Type
        {
            get
            {
                // SetServerType is tried only while the connection is open. Until it stores a
                // type, the provider's type is returned and the lookup is repeated on later reads.
                if (type == null && this.Open)
                    this.SetServerType();

                return type ?? base.Provider.Type; //if Server Type cannot be determinted return the providers type.
            }
        }

        /// <summary>
        /// Store the type as discovered locally (vs. the default provider type)
        /// </summary>
        string type;

        public string DefaultSchemaForDOE
        {
            get
            {
                return DefaultSchema;
            }
        }

        string m_zosCurrentDataSharingMember = String.Empty; //The current data sharing member (nonempty for DB2ZOS only).

        const string ODBC_DEFAULT = "IBM DB2 ODBC DRIVER";

        /// <summary>
        /// Module key under which the non-ZOS SQL variants are registered in Init; Type is also
        /// compared with it.
        /// </summary>
        const string LOG_MODULE = "DB2";

        protected override void SetDebugInfo(DatabaseVersion ver, string hostdebuginfo)
        {
            // The version argument is not used; ",L2" is appended to the host debug info that is
            // passed to the provider's pool.
            IBM.Data.DB2.DB2ConnPool.SetDebugInfo(hostdebuginfo + ",L2");
        }

        protected override void ResetDebugInfo()
        {
            // An empty string clears the debug info set by SetDebugInfo.
            IBM.Data.DB2.DB2ConnPool.SetDebugInfo("");
        }

        static DatabaseVersion clientVersion;
        const int BULK_COPY_ROW_LIMIT = 15000;

        /// <summary>
        /// Parameter marker of DBMS
        /// </summary>
        public override string ParameterMarker
        {
            get
            {
                // Named parameters in SQL text are written with the @ prefix.
                return "@";
            }
        }

        Quest.Toad.Trl.SqlTrl TSListTrl;

        /// <summary>
        /// Clue us in to the level of license for running db2 commands
        /// </summary>
        private bool DB2CommandSupportLicensed
        {
            get
            {
                // The license check runs once per instance; the nullable field records whether it
                // has been answered yet.
                if (!m_DB2CommandSupportLicensed.HasValue)
                    m_DB2CommandSupportLicensed = Quest.Toad.Map.MapResolver.CheckEntry("Feature:DB2CommandSupport");

                return m_DB2CommandSupportLicensed.Value;
            }
        }

        public string LastZosSQLIDChange => m_lastZosSQLIDChange;

        public string LastZosSchemaChange => m_lastZosSchemaChange;

        /// <summary>
        /// One lock object per DB2Checked slot; the constructor fills all 18 entries.
        /// </summary>
        readonly object[] DB2CheckObjects = new object[18];
    }
}
