/*
 * Implements a hub database connection on top of the MySQL connection base, and adds team-server
 * handling where the provider and mediator types call for it. Setup is split between
 * DoBeforeConnect, OpenInitialTestConnection and DoAfterConnect. These resolve ports, register or
 * convert users, check the hub schema, remap data sources and read the version, license, folder
 * and notification state. Later members read the fields they fill. At execution time
 * SpecialExecute rewrites statements through the RemoteQueryMapping built in
 * CheckForDatasourceMappings. The exception paths turn raw server errors into readable ones by
 * looking up detail rows by query id. Static version helpers compare the cached build version to
 * gate features.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.AccountManagement;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Linq;
using Quest.QP5;
using Quest.Toad.Animation;
using Quest.Toad.Cache;
using Quest.Toad.CloudDB.ActiveDirectory;
using Quest.Toad.CloudDB.AD_Users;
using Quest.Toad.CloudDB.AppServer;
using Quest.Toad.CloudDB.DatabaseProviders;
using Quest.Toad.CloudDB.Keychain;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.CloudDB.ReadRow;
using Quest.Toad.CloudDB.TeamServer;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.Trl.Hive;
using Quest.Toad.CloudDB.Trl.SSAS;
using Quest.Toad.CloudDB.Utils;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Exceptions;
using Quest.Toad.Grouping;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.LocalDB.Mapping;
using Quest.Toad.LocalStorage;
using Quest.Toad.Map;
using Quest.Toad.MySQL;
using Quest.Toad.Notification;
using Quest.Toad.Parser;
using Quest.Toad.Processing;
using Quest.Toad.QueryBuilder;
using Quest.Toad.QueryBuilder.ReverseEngineerSql;
using Quest.Toad.SupportBundle;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Extensions;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.CloudDB
{
    /// <summary>
    /// Besides connection setup, the class caches per-connection values lazily: driver lists,
    /// version strings and the clock difference. It also keeps a notification poll alive every 60
    /// seconds until ForceClose clears checkNotifications. Most team-server-only members first test
    /// IsTeamServer, which needs both a TeamServerProvider and a TeamServerConnectMediator.
    /// </summary>
    public class CloudDBConnection: MySQLConnection
    {

        #region Members

        /// <summary>
        /// Statement mapper built at the end of CheckForDatasourceMappings, and only when the
        /// mediator is a CloudDBConnectMediator with DatabaseInConnectionManager set.
        /// SpecialExecute and RemoveHashes dereference it, so both depend on that setup having run
        /// first.
        /// </summary>
        private RemoteQueryMapping _mapping;
        /// <summary>
        /// Matches one of three things. The first is a qualified name whose qualifier is an
        /// underscore plus exactly 32 letters or digits (bare in group 1, backquoted in group 2),
        /// then a dot and an object name (bare in group 3, backquoted in group 4). The second is
        /// the literal MySQL (group 5), and the third a carriage return (group 6). RemoveHashes and
        /// TranslateExceptionMessage walk its matches and pick an action by which group is
        /// non-empty; the static instance is shared, and Regex matching is safe across threads.
        /// </summary>
        private static readonly Regex findNames = new Regex(@"(?:(?:(_[a-zA-Z0-9]{32})|`(_[a-zA-Z0-9]{32})`)\s*\.\s*(?:([^`'\s\.]+)|`([^`]+)`))|(MySQL)|(\r)");
        /// <summary>
        /// Parsed lazily by IntelligenceCentralVersion on first use and never reset, so a
        /// connection keeps comparing against the version it first read.
        /// </summary>
        private DatabaseVersion _intelligenceCentralVersion;
        /// <summary>
        /// Baseline version with three users. IsCurrentTeamServer treats a server whose first three
        /// version characters parse to at least this number as current, and
        /// IsFutureTeamServerVersion treats it as newer only when strictly above. DoAfterConnect
        /// quotes it in the upgrade notice. Being a mutable public static, any change affects every
        /// connection at once.
        /// </summary>
        public static string RALLEREX_CURRENT_VERSION = "4.3";

        #endregion

        #region Constructor

        /// <summary>
        /// Field initializers run before the base constructor, so _executionReadOnly is already
        /// true here and is cleared only for the team-server provider and mediator pair.
        /// _forceNotificationAndVisibility is readonly, is set only in this constructor, and is
        /// applied to the mediator by DoBeforeConnect on every connect.
        /// </summary>
        public CloudDBConnection(MySQLProvider provider, MySqlConnectMediator mediator)
            : base(provider, mediator, new CloudDbRowReaderFactory())
        {

            ((CloudDbRowReaderFactory)this.RowReaderFactory).Category = new Quest.Toad.Notification.OutputEventArgs.OutputCategory(Global.GetString("Connection"),this, null);

            // Once cleared, the flag stays false for the life of this connection, because
            // SetExecutionReadOnly ignores team-server connections.
            if (provider is TeamServerProvider && mediator is TeamServerConnectMediator)
            {
                this._executionReadOnly = false;
            }

            // This test needs only the provider type, not the mediator type; outside the analysts
            // app it makes DoBeforeConnect force the mediator hidden and notifying.
            if (provider is TeamServerProvider && !MapValidation.IsAnalystsApp())
                _forceNotificationAndVisibility = true;
        }

        #endregion

        #region Services

        /// <summary>
        /// Builds a new ConnectionCapabilities on each read, so changes to the mediator's
        /// DatabaseInConnectionManager or SubProviderType show up at once. Only the twelfth to
        /// fifteenth positional flags vary. The twelfth is true with no CloudDBConnectMediator, for
        /// a mediator outside the connection manager, or for HIVE2, and the thirteenth follows
        /// DatabaseInConnectionManager. The fourteenth also needs SSAS, OBIEE or GOOGLE_ANALYTICS,
        /// and the fifteenth SSAS or GOOGLE_ANALYTICS.
        /// </summary>
        public override ConnectionCapabilities Capabilities
        {
            get
            {

                CloudDBConnectMediator mediator = ConnectOptions as CloudDBConnectMediator;
                return new ConnectionCapabilities(true,
                    false,
                    false,
                    true,
                    true,
                    false,
                    false,
                    false,
                    false,
                    false,
                    false,
                    mediator == null || !mediator.DatabaseInConnectionManager || CloudUtils.IsItHIVE2(this),
                    mediator != null && mediator.DatabaseInConnectionManager,
                    mediator != null && mediator.DatabaseInConnectionManager &&
                        (mediator.SubProviderType.Equals("SSAS") || mediator.SubProviderType.Equals("OBIEE") || mediator.SubProviderType.Equals("GOOGLE_ANALYTICS")),
                    mediator != null && mediator.DatabaseInConnectionManager && 
                        (mediator.SubProviderType.Equals("SSAS") || mediator.SubProviderType.Equals("GOOGLE_ANALYTICS")),
                    false, 
                    CommandBehavior.Default,
                    CommandBehavior.Default,
                    false,false
                    );
            }
        }

        /// <summary>
        /// Constant regardless of sub-provider or team-server mode.
        /// </summary>
        public override string SqlType
        {
            get
            {
                return "MySQL";
            }
        }

        /// <summary>
        /// Fixed comment marker handed to the base import logic, the same for every sub-provider.
        /// </summary>
        protected override string getImportDataHint()
        {
            return "/*BATCH_INSERT*/";
        }

        /// <summary>
        /// Backed by _executionReadOnly. The flag starts true, is cleared in the constructor for
        /// team-server pairs, and can otherwise change only through SetExecutionReadOnly.
        /// </summary>
        protected override bool ExecutionReadOnly
        {
            get { return _executionReadOnly; }
        }

        /// <summary>
        /// Both checks are needed: a TeamServerProvider paired with some other mediator type, which
        /// the constructor's second test allows, does not count as team server here.
        /// </summary>
        public bool IsTeamServer()
        {
            return Provider is TeamServerProvider && ConnectOptions is TeamServerConnectMediator;
        }

        /// <summary>
        /// Procedure chunks are reported as possibly yielding both rows and an update count; every
        /// other chunk type falls back to the MySQL rules.
        /// </summary>
        public override QueryResultType ReturnsResultSet(IParserChunk chunk)
        {
            if (chunk.ChunkType == ChunkTypes.Procedure)
            {
                return QueryResultType.QueryAndUpdateCount;
            }
            return base.ReturnsResultSet(chunk);
        }

        #region Driver name management
        /// <summary>
        /// Cache for the 32-bit driver list, or the only list on servers before 2.2. It is filled
        /// by AvailableODBCDrivers and never cleared, so a driver added on the server later is not
        /// seen by this connection.
        /// </summary>
        private readonly List<string> _availableODBCDrivers = new List<string>();
        /// <summary>
        /// Cache of 64-bit driver names, each already carrying Connection.SuffixFor64Bit; it stays
        /// empty on servers older than 2.2.
        /// </summary>
        private readonly List<string> _available64BitODBCDrivers = new List<string>(); 
        /// <summary>
        /// Fills the caches lazily with Background queries and then answers from memory. A cache
        /// that came back empty is queried again on the next call, since emptiness is the only fill
        /// marker. With allow64Bit a new list is built with 32-bit names first, e.g. [A, B] and [C
        /// plus suffix] give [A, B, C plus suffix]. Without it, the cached list instance itself is
        /// returned.
        /// </summary>
        public List<string> AvailableODBCDrivers(bool allow64Bit)
        {
            // Servers at 2.2 or later expose separate 32-bit and 64-bit driver functions; older
            // ones have one combined function, handled in the else branch.
            if (IsTeamServer22(this, true))
            {
                if (_availableODBCDrivers.Count == 0)
                {
                    string query = "select driver_name from hub_information_schema.hub_get_odbc32_drivers";
                    using (IDataReader reader = Query(ConnectionType.Background, query))
                    {
                        while (reader.Read())
                            _availableODBCDrivers.Add(reader.GetString(0));
                    }
                }

                // Each list is filled on its own, so a 64-bit list left empty earlier is
                // re-queried even while the 32-bit list is already cached.
                if (_available64BitODBCDrivers.Count == 0)
                {
                    string query = "select driver_name from hub_information_schema.hub_get_odbc64_drivers";
                    using (IDataReader reader = Query(ConnectionType.Background, query))
                    {
                        // The suffix keeps a 64-bit name distinct from the same 32-bit name once
                        // both lists are merged below.
                        while (reader.Read())
                            _available64BitODBCDrivers.Add(reader.GetString(0) + Connection.SuffixFor64Bit);
                    }
                }
            }
            else
            {
                if (_availableODBCDrivers.Count == 0)
                {
                    string query = "select driver_name from hub_information_schema.hub_get_odbc_drivers";
                    using (IDataReader reader = Query(ConnectionType.Background, query))
                    {
                        while (reader.Read())
                            _availableODBCDrivers.Add(reader.GetString(0));
                    }
                }
            }

            DebugLogging.Debug(@"AvailableODBCDrivers", @"allow64Bit: {0}", allow64Bit);
            // Merging happens on every call, so the two caches themselves stay separate.
            if (allow64Bit)
            {
                List<string> drivers = new List<string>();
                drivers.AddRange(_availableODBCDrivers);
                drivers.AddRange(_available64BitODBCDrivers);
                DebugLogging.Debug(@"AvailableODBCDrivers", @"available64bitODBCDrivers: {0}", string.Join(";", _available64BitODBCDrivers));
                return drivers;
            }
            
            return _availableODBCDrivers;
        }

        #endregion


        /// <summary>
        /// Ignored for team-server connections, whose flag stays false as set in the constructor;
        /// for all others it simply overwrites the flag.
        /// </summary>
        internal void SetExecutionReadOnly(bool executionReadOnly)
        {
            if (!IsTeamServer())
            {
                _executionReadOnly = executionReadOnly;
            }
        }

        /// <summary>
        /// Joins the server version with the module summary from RALLEREXLicenseDescription, which
        /// starts with a newline when it is non-empty. The localized Unknown text stands in before
        /// DoAfterConnect fills _serverVersion. For sub-provider connections the version part is
        /// the sub-provider code set there.
        /// </summary>
        public override String ServerDescription
        {
            get
            {
                return (_serverVersion ?? Global.GetString("Unknown")) + RALLEREXLicenseDescription;
            }
        }


        #region Password management

        /// <summary>
        /// Applies SHA-1 twice: once to the UTF-8 bytes of the text, then again to the 20-byte
        /// digest. The second digest becomes 40 uppercase hex digits (BitConverter emits uppercase
        /// pairs with dashes, which are removed) behind an asterisk, 41 characters in all. That is
        /// MySQL's native password-hash layout, which CreateNewTeamServerUser sends instead of the
        /// password. A null value makes GetBytes throw ArgumentNullException.
        /// </summary>
        public static string ToMYSQLPWHash (string value)
        {
            System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            var textBytes = System.Text.Encoding.UTF8.GetBytes(value);
            var hash = sha1.ComputeHash(textBytes);

            hash = sha1.ComputeHash(hash);
            var part = BitConverter.ToString(hash).Replace("-", String.Empty);
            return "*" + part;
        }

        /// <summary>
        /// Returns the port reported by AppServerCalls, or the mediator's own Port when that lookup
        /// reports failure; used for the guest connection string in self-registration.
        /// </summary>
        private static int GetRALLEREXPortNumber(TeamServerConnectMediator tsMediator)
        {
            bool failedToGetPort;
            var portNo = AppServerCalls.GetRALLEREXPortNumber(tsMediator, out failedToGetPort);
            if (failedToGetPort)
                portNo = tsMediator.Port;
            return portNo;
        }

        #endregion


        /// <summary>
        /// Initialises the hub engine without a connection; DoBeforeConnect repeats the call with
        /// this connection, but only for the HubEngine protocol.
        /// </summary>
        public static void PreInitHub()
        {
            HubDatabaseMetaOperations.InitHubEngine(null);
        }

        /// <summary>
        /// Called before building the connect string and trying to open the connection
        /// </summary>
        protected override void DoBeforeConnect()
        {
            // The hard cast requires ConnectOptions to be a MySqlConnectMediator. tsMediator is
            // null for plain cloud mediators, and every team-server step below is then skipped.
            var mediator = (MySqlConnectMediator)ConnectOptions;

            var tsMediator = mediator as TeamServerConnectMediator;

            // Applied on every connect, so edits to these two mediator flags do not survive for
            // forced connections.
            if (_forceNotificationAndVisibility)
            {
                mediator.Visible = false;
                mediator.Notification = true;
            }

            try
            {
                Utils.Logger.DebugStart("DoBeforeConnect", "");

                #region Initialize Hub Engine
                // HubEngine Load, sandbox may throw exceptions, we just let it happen.
                Console.WriteLine(@"Starting init {2} Connection {0} {1}", mediator.Protocol, mediator.HostName, GetType());
                // Only the HubEngine protocol loads the engine here; an exception from it reaches
                // the catch below like any other setup failure.
                if (mediator.Protocol == MySqlProtocolType.HubEngine)
                    HubDatabaseMetaOperations.InitHubEngine(this);
                Console.WriteLine(@"Finished init {2} Connection {0} {1}", mediator.Protocol, mediator.HostName, GetType());
                #endregion


                #region Recreate User if necessary
                if (tsMediator != null)
                {
                    bool failedToGetPort;
                    // TeamServerProxyPort is first set from the app server's answer. If that
                    // lookup fails, the app server port is read through a guest MySQL connection
                    // on the mediator's Port, and the proxy port falls back to that same Port.
                    var portNo = AppServerCalls.GetRALLEREXPortNumber(tsMediator, out failedToGetPort);
                    tsMediator.TeamServerProxyPort = portNo;
                    if (failedToGetPort)
                    {
                        tsMediator.AppServerPort = FetchAppServerPort(tsMediator.HostName, tsMediator.Port);
                        tsMediator.TeamServerProxyPort = tsMediator.Port;
                    }


                    // With AD authentication no password is sent, so any stored one is discarded
                    // before the connect string is built.
                    if (tsMediator.UseADAuthentication)
                        tsMediator.Password = null;

                    // Self-registration connects as guest at the RALLEREX port, looked up again
                    // with Port as fallback, and creates the account before the real login.
                    // CreateNewTeamServerUser clears CreateNewUser afterwards.
                    if (tsMediator.CreateNewUser)
                    {
                        var port = GetRALLEREXPortNumber(tsMediator);
                        var teamServerConnectString = string.Format(@"Server={0};Port={1};UserId={2};charset=utf8",
                            tsMediator.HostName, port, "guest");
                        CreateNewTeamServerUser(teamServerConnectString, tsMediator);
                    }
                }
                #endregion Recreate User if necessary

                #region Change database/schema
                CloudDBConnectMediator db = mediator as CloudDBConnectMediator;
                // For HIVE2 the target schema comes from the Schema element under the
                // configuration root. If the XML does not parse or lacks that element, Parse or
                // the Value access throws, and the connect fails through the catch below.
                if (db != null && (CloudUtils.IsItHIVE2(this)))
                {
                    XDocument config = XDocument.Parse(db.Configuration);
                    string configDatabase = config.Root.Element("Schema").Value;
                    LastSchema = configDatabase;
                }
                #endregion Change database/schema

                #region Update.notification log level
                // The app-server log level is read only for notifying team-server connections. Any
                // failure leaves _currentAppServerLogLevel null, which DebugMode reports as false.
                if (tsMediator != null && tsMediator.Notification)
                {
                    try
                    {
                        _currentAppServerLogLevel = CurrentLoggingLevel(tsMediator);
                    }
                    catch
                    {
                    }
                }
                #endregion
            }
            catch(Exception e)
            {
                // Errors are first run through PreProcessException. For team servers, anything not
                // already an InformationException is wrapped in one that names the authentication
                // kind (Windows or RALLEREX), with the processed exception as inner. Other
                // failures are rethrown as processed.
                Exception ex = this.PreProcessException(e);
                if (tsMediator != null)
                {
                    string error = Global.GetString("Error when attempting to connect using {0} Authentication.",
                        tsMediator.UseADAuthentication ? "Windows": "RALLEREX");
                    if (!(e is InformationException))
                    {
                        throw new InformationException(MessageBoxIcon.Error, error, ex);
                    }
                }
                throw ex;
            }

        }

        /// <summary>
        /// Opens a guest connection on the given port before the try block, so failing to connect
        /// at all propagates to the caller. Only query or URI parsing failures fall back to 8066.
        /// On success the first column of the first row is parsed as a URI and its port returned:
        /// an explicit port 9000 yields 9000, and a URI without a port yields the System.Uri scheme
        /// default, such as 443 for https.
        /// </summary>
        private int FetchAppServerPort(string hostname, int portNo)
        {
            var defaultPortNumber = 8066;

            var connString = string.Format(@"Server={0};Port={1};UserId=guest;charset=utf8", hostname, portNo);
            using (var conn = new MySql.Data.MySqlClient.MySqlConnection(connString))
            {
                conn.Open();
                try
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"SELECT * FROM hub_information_schema.hub_get_app_server LIMIT 1";
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                var uri = new Uri(reader.GetString(0));
                                return uri.Port;
                            }
                        }
                    }
                }
                catch
                {
                    //  there is a chance that this is an unsupported/older version of RALLEREX, we should just ignore this
                    //  failure and hope for the best.
                }
            }

            return defaultPortNumber;
        }

        /// <summary>
        /// Registers the mediator's user through a guest connection. It warns when named-user
        /// licenses are exceeded, enforces the server's registration restrictions, then calls the
        /// Windows or password creation procedure. Every failure leaves as an ApplicationException
        /// carrying the inner message. The finally block clears CreateNewUser so a later connect
        /// does not try to register again.
        /// </summary>
        private void CreateNewTeamServerUser(string connString, TeamServerConnectMediator tsMediator)
        {
            using (var conn = new MySql.Data.MySqlClient.MySqlConnection(connString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"select license_max_users, current_users from hub_information_schema.hub_get_license";
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // NULL columns count as zero, and a zero maximum disables the
                                // warning. The warning needs current users strictly above the
                                // maximum: max 10 with 11 users warns, with 10 it does not. It
                                // never stops registration, and batch mode shows nothing.
                                var maxLicense = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
                                var currentUsers = reader.IsDBNull(1) ? 0 : reader.GetInt32(1);
                                if (!Global.BatchMode && maxLicense != 0 && currentUsers > maxLicense)
                                {
                                    var message =
                                        Global.GetString(
                                            @"You are currently using all of your {0} named user licenses on this server." +
                                            Environment.NewLine +
                                            @"Please contact your Intelligence Central Administrator to remove an existing user or" +
                                            Environment.NewLine +
                                            @"contact your account representative to increase the number of named user licenses.", maxLicense);
                                    ConfirmationForm.Show(ConfirmationButtons.OK,
                                        SystemIcons.Warning,
                                        Global.GetString("License warning"),
                                        message,
                                        null);
                                }
                            }
                        }
                    }


                    #region Folder registration restrictions

                    {
                        bool failedToGetPort;
                        // Restrictions apply only when server properties came back; a failed
                        // lookup or an empty string lets registration proceed unchecked.
                        var abc = AppServerCalls.GetRALLEREX27ServerProperties(this.ConnectOptions, out failedToGetPort);
                        if (!failedToGetPort && !string.IsNullOrEmpty(abc))
                        {
                            // this can fail on RALLEREX server version below 2.7
                            var errorMsg = string.Empty;
                            if (!AppServerCalls.IsNewUserRegistrationAllowed(abc))
                            {
                                errorMsg = Global.GetString("The server is configured to prohibit self registration. Please contact your Intelligence Central Administrator to add new users.");
                                throw new ApplicationException(errorMsg);
                            }

                            // An AD-only server rejects password registrations; AD registrations
                            // skip this test.
                            if (!tsMediator.UseADAuthentication)
                            {
                                if (AppServerCalls.IsRegisterNewUserActiveDirectoryOnly(abc))
                                {
                                    errorMsg = Global.GetString("This server allows only Windows Authentication accounts. Please register a user using Windows Authentication credentials instead.");
                                    throw new ApplicationException(errorMsg);
                                }
                            }
                        }
                    }

                    #endregion Folder registration restrictions

                    if (tsMediator.UseADAuthentication)
                    {
                        // The domain probe must return a non-empty answer before the Windows
                        // creation call; otherwise it throws and the outer catch turns that into
                        // the registration error.
                        CheckRALLEREXDomainAccess(tsMediator);

                        try
                        {
                            using (new Busy())
                            {
                                using (var command = conn.CreateCommand())
                                {
                                    // All four values are spliced into the CALL text, so each goes
                                    // through Scheme.Quote.
                                    command.CommandText =
                                           string.Format("CALL hub_information_schema.hub_create_user_windows ({0}, {1}, {2}, {3})",
                                                           Scheme.Quote(this, tsMediator.UserName),
                                                           Scheme.Quote(this, tsMediator.Domain),
                                                           Scheme.Quote(this, tsMediator.FullName),
                                                           Scheme.Quote(this, tsMediator.EmailAddress));

                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Don't attempt to create user if it already exists 
                            if (e.Message.Contains("User") && e.Message.Contains("already exists"))
                            {
                                //  if this failed becasue the user already exists, its possible that the connection succeeded
                                //  AFTER the exception was triggered.
                                //  
                                //  check this by getting another connection to the server to determine if a regisration is required.
                                try
                                {
                                    // An existing user triggers a probe. For Windows-auth
                                    // mediators, a password-less socket connection to ProxyPort is
                                    // opened and closed. If it opens, the bare throw rethrows the
                                    // original e, which the inner catch recognises by reference
                                    // and rethrows; if it fails, that different exception makes
                                    // the method return without error. Without Windows
                                    // authentication the probe is skipped, the original error is
                                    // rethrown below, and the outer catch wraps it.
                                    if (tsMediator.WindowsAuthentication)
                                    {
                                        var connectionDetails = string.Format(@"Username={0};Pooling=false;Interactive=true;Treat Tiny As Boolean=false;Allow User Variables=true;Functions Return String=true;Old Guids=true;Server={1};Port={2};Protocol=socket", tsMediator.UserName, tsMediator.HostName, tsMediator.ProxyPort);
                                        using (var newConn = new MySql.Data.MySqlClient.MySqlConnection(connectionDetails))
                                        {
                                            newConn.Open();
                                            newConn.Close();
                                        }
                                        throw;
                                    }
                                }
                                catch (Exception e2)
                                {
                                    if (e == e2)
                                        throw e;
                                    return;
                                }

                                throw;
                            }

                            // Any other creation failure gets a minimum-version hint, and the
                            // outer catch then wraps it once more.
                            throw new Exception("Error when making Windows Authenticated user. Ensure that the RALLEREX version is at least 2.4", e);
                        }
                    }
                    else
                    {
                        using (new Busy())
                        {
                            using (var command = conn.CreateCommand())
                            {
                                // The stored password is decrypted and passed only as the
                                // 41-character hash from ToMYSQLPWHash, never as plain text.
                                command.CommandText =
                                       string.Format("CALL hub_information_schema.hub_create_user ({0}, {1}, {2}, {3})",
                                                       Scheme.Quote(this, tsMediator.UserName),
                                                       Scheme.Quote(this, ToMYSQLPWHash(Encryption.Decrypt(tsMediator.Password))),
                                                       Scheme.Quote(this, tsMediator.FullName),
                                                       Scheme.Quote(this, tsMediator.EmailAddress));

                                command.ExecuteNonQuery();
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The resulting ApplicationException carries only the inner message text; the
                    // original exception is not attached as inner.
                    var error = Global.GetString("Error when creating new user. {0}.", ex.Message + "" /*  This prevents a string.object overload issue */  );
                    throw new ApplicationException(error);
                }
                finally
                {
                    // Runs on success, on failure and on the early return inside the
                    // already-exists handling alike.
                    tsMediator.CreateNewUser = false;
                }
            }
        }

        /// <summary>
        /// On success it goes straight to the team-server port fix-up at the end. On failure it
        /// either throws a DatabaseException with a tailored message, or converts the account to
        /// Windows authentication. Conversion applies to a Windows-auth connect refused with the
        /// password-less message: it asks for the account's password, converts, then calls itself
        /// once more with the restored options.
        /// </summary>
        protected override IDbConnection OpenInitialTestConnection()
        {
            IDbConnection conn;
            try
            {
                conn = base.OpenInitialTestConnection();
            }
            catch (Exception e)
            {
                // The conversion path needs all of these: options exist, WindowsAuthentication is
                // set, the error mentions using password: NO, and it does not mention the Windows
                // client plugin. Every other failure is reported inside this block.
                if (ConnectOptions == null || !ConnectOptions.WindowsAuthentication || !e.Message.Contains(@"(using password: NO)") || e.Message.Contains(@"authentication_windows_client"))
                {
                    //  This is the case where the users runs toad running the command 'whoami' and passes in the output of that string as the username.
                    //  ToadHub should detect the user is Windows authenticated and adjust the details accordingly.
                    if (e.Message.Contains($"Access denied for user '{ConnectOptions?.UserName}'@'localhost'") || e.Message.Contains(@"authentication_windows_client"))
                    {
                        string error;
                        // With a domain on the mediator, the message names the user's domain and
                        // the server's domain fetched over HTTPS. GetRALLEREXDomain can itself
                        // throw an InformationException if that request fails, which then replaces
                        // this error.
                        if (!string.IsNullOrEmpty(((TeamServerConnectMediator)ConnectOptions)?.Domain))
                        {
                            error =
                                Global.GetString(
                                    "Your Windows credentials '{0}/{1}' cannot access this Intelligence Central server’s domain '{2}'. Contact your Intelligence Central Administrator to solve this problem. Alternatively, you can register with username and password authentication.", ((TeamServerConnectMediator)ConnectOptions).Domain, ConnectOptions.UserName, GetRALLEREXDomain((TeamServerConnectMediator)ConnectOptions));
                            NotificationManager.Exception(this, e);
                            throw new DatabaseException(error, this);
                        }

                        throw new DatabaseException(Global.GetString(@"{0}{1}Check that your username and password are correct and try again.",
                                                                     e.Message, Environment.NewLine), this);
                    }
                    // Fallback for any other refusal, with the original exception attached as
                    // inner.
                    throw new DatabaseException(
                        Global.GetString(
                            @"There was a connect error. Check that the server, username, password and port are correct, that you have registered this user using the registration tab, and that the registered user has not been disabled"),
                        this, e);
                }

                //  check that the current user actually exits within the RALLEREX.
                bool userExistInTeamServer = ADHelper.UserExistInTeamServer(ConnectOptions.UserName, ConnectOptions.HostName, ((TeamServerConnectMediator)ConnectOptions).ProxyPort);
                // A Windows login for an account the server does not know cannot be converted, so
                // it stops before any prompt.
                if (!userExistInTeamServer)
                {
                    var error = Global.GetString(@"User '{0}' does not exist", ConnectOptions.UserName);
                    throw new ApplicationException(error);
                }


                bool connectionInUse;
                bool connectionNotConvertedToWindowsAuthentication;
                // Loops until conversion succeeds. An account still in use, or a rejected
                // password, shows a message and sets connectionInUse so the prompt appears again.
                // Cancelling the prompt, or any other error, leaves the loop by exception.
                do
                {
                    connectionInUse = false;

                    try
                    {
                        string password = null;
                        DialogResult dialogResult;
                        // The prompt needs an interactive user, so unit tests and batch runs fail
                        // at once instead of blocking.
                        if (Global.UnitTesting || Global.BatchMode)
                        {
                            throw new Exception(
                                string.Format(
                                    @"VerifyPasswordForWinAuthForm was imporperly invoked. This logic was not intended to be subjected to NUnit testing."));
                        }

                        dialogResult = DialogResult.No;
                        // When called off the UI thread the form is shown through Global.Invoke.
                        // The lambda captures dialogResult and password, so both hold the form's
                        // values once the call returns.
                        if (Global.InvokeRequired)
                        {
                            Global.Invoke((Func<DialogResult>)(() => dialogResult = VerifyPasswordForWinAuthForm.Show(ConnectOptions.UserName, out password)));
                        }
                        else
                        {
                            dialogResult = VerifyPasswordForWinAuthForm.Show(ConnectOptions.UserName, out password);
                        }

                        if (dialogResult != DialogResult.Yes)
                        {
                            var error = Global.GetString(@"The login as a Windows Authenticated user was canceled.");
                            throw new ApplicationException(error); //  this is a programmed failure so not preprocessed here.
                        }

                        // The options are snapshotted before the typed password replaces the
                        // stored one. ConnectString is cleared so CreateConnection rebuilds it
                        // with that password.
                        var originalMediator = new TeamServerConnectMediator();
                        originalMediator.Copy(ConnectOptions);

                        ConnectOptions.Password = password;
                        ConnectString = null;
                        using (var connection = CreateConnection())
                        {
                            // The first connection only asks whether the user still has live
                            // sessions; the answer decides the branch taken on the second
                            // connection.
                            connectionNotConvertedToWindowsAuthentication = ADHelper.CheckIfUserConnectionExists(connection);
                        }


                        using (var connection = CreateConnection())
                        {
                            if (connectionNotConvertedToWindowsAuthentication)
                            {
                                string message =
                                    Global.GetString(
                                        "Cannot change to use Windows authentication for actively connected user '{0}'. Please disconnect all instances of '{0}'", ConnectOptions.UserName);

                                //  notify the user that they need close any existing connections to be able to connect.
                                if (Global.InvokeRequired)
                                {
                                    Global.Invoke((Func<DialogResult>)(() => ConfirmationForm.Show(message)));
                                }
                                else
                                {
                                    ConfirmationForm.Show(message);
                                }

                                connectionInUse = true; //  this flag will cause the loop to run again.
                            }
                            else
                            {
                                // Conversion and the detail update use the second connection's
                                // connection string. Display name and email come from
                                // UserPrincipal.Current, the Windows account running this process.
                                ADHelper.ConvertUserToWindowsAuthentication(connection.ConnectionString, ConnectOptions.UserName);


                                UserPrincipal pc = UserPrincipal.Current;
                                //  update the account information stored here.
                                ADHelper.UpdateUserDetails(connection.ConnectionString, ConnectOptions.UserName, pc.Name, pc.EmailAddress);

                                // Restoring the snapshot removes the typed password from the
                                // options, so the recursive call below retries with the original
                                // options against the converted account.
                                ConnectOptions.Copy(originalMediator);
                                connectionInUse = false; //  this flag will cause the loop to exit.
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A wrong password shows up as an access-denied error from
                        // CreateConnection or the ADHelper calls; it re-prompts instead of
                        // failing.
                        if (ex.Message.Contains("Access denied for user"))
                        {
                            string message =
                                Global.GetString(
                                    "Cannot change to use Windows authentication for user '{0}'. Please ensure the credentials are correct.", ConnectOptions.UserName);

                            //  notify the user that they need close any existing connections to be able to connect.
                            if (Global.InvokeRequired)
                            {
                                Global.Invoke((Func<DialogResult>)(() => ConfirmationForm.Show(message)));
                            }
                            else
                            {
                                ConfirmationForm.Show(message);
                            }

                            connectionInUse = true; //  this flag will cause the loop to run again.
                        }
                        else
                        {
                            throw;
                        }
                    }
                } while (connectionInUse);

                //  reopen the connection using the new sign in credentials.
                conn = OpenInitialTestConnection();
            }

            // Only when the app server port still equals the proxy port is it re-read through
            // FetchAppServerPort. If the answer is again the proxy port, 8066 is used and
            // IsItOldMediator is set. Example: both ports 4000 and a lookup returning 4000 give
            // AppServerPort 8066 and IsItOldMediator true; a lookup returning 9000 keeps 9000 and
            // false.
            if (IsTeamServer() && conn != null)
            {
                var teamServer = (TeamServerConnectMediator)ConnectOptions;
                teamServer.IsItOldMediator = false;

                if (teamServer.AppServerPort == teamServer.ProxyPort)
                {
                    teamServer.AppServerPort = FetchAppServerPort(ConnectOptions.HostName, teamServer.ProxyPort);
                    if (teamServer.AppServerPort == teamServer.ProxyPort)
                    {
                        teamServer.AppServerPort = 8066;
                        teamServer.IsItOldMediator = true;
                    }
                }
            }

            return conn;
        }

        /// <summary>
        /// Checks whether a user is windows authenticated.
        /// </summary>
        /// <param name="username">The username of the user in question.</param>
        /// <returns></returns>
        public bool IsUserWindowsAuthAccount(string username)
        {
            string buildVersion;
            using (IDataReader reader = Query(ConnectionType.Internal, "SELECT build_version FROM hub_information_schema.hub_get_version"))
            {
                reader.Read();
                buildVersion = reader.GetString(0);
                reader.Close();
            }
            List<string> sortList = new List<string>(2);
            sortList.Add(buildVersion);
            sortList.Add("2.4");
            sortList.Sort();
            if (!buildVersion.Contains("2.4") && sortList[0].Contains(buildVersion))
                return false; // if the version is well below 2.4, it does not support windows authentication
            // The username is quoted through Scheme.Quote. A row with a non-empty win_domain marks
            // a Windows account; no row or an empty domain gives false.
            string command = string.Format(@"SELECT win_domain FROM hub_information_schema.hub_get_all_users WHERE username= {0}", Scheme.Quote(this, username));
            using (IDataReader reader = Query(ConnectionType.Internal, command))
            {
                if (reader.Read())
                {
                    string winDomainValue = reader.GetString(0);
                    //  IF THERE IS A WINDOWS DOMAIN THEN THIS IS A WINDOWS AUTHENTICATED ACCOUNT
                    if (!string.IsNullOrEmpty(winDomainValue))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Hands app-server HTTPS certificate checks to CertificateValidation. Because the method
        /// is static, each new delegate built from it compares equal, so the -= in the finally
        /// blocks removes the handler added earlier.
        /// </summary>
        private static bool AppServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain,
        SslPolicyErrors sslPolicyErrors)
        {
            return CertificateValidation.IsAppServerCertificateValidation(sender, certificate, chain, sslPolicyErrors);
        }

        /// <summary>
        /// Sends a GET to the domain endpoint on the mediator's host and AppServerPort and returns
        /// the body text. A non-OK status, a WebException or any other failure becomes an
        /// InformationException. A WebException reports its HTTP status description when a response
        /// exists, else its message. The validation callback is added to the process-wide
        /// ServicePointManager before the request and removed in finally.
        /// </summary>
        private static string GetRALLEREXDomain(TeamServerConnectMediator mediator)
        {
            string content = string.Empty;
            using (new Busy())
            {
                try
                {
                    ServicePointManager.ServerCertificateValidationCallback +=
                    new RemoteCertificateValidationCallback(AppServerCertificateValidationCallback);
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("https://{0}:{1}/rallerex-util/v1/domain", mediator.HostName, mediator.AppServerPort));
                    request.Method = "GET";
                    request.ContentLength = 0;
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            {
                                content = reader.ReadToEnd();
                            }
                        }
                        else
                        {
                            throw new Exception(response.StatusDescription);
                        }
                    }
                }
                catch (WebException we)
                {
                    HttpWebResponse resp = (HttpWebResponse)we.Response;
                    //return an informationException as we know that there are no further handling required.
                    throw new InformationException(resp != null ? resp.StatusDescription : we.Message);
                }
                catch (Exception e)
                {
                    throw new InformationException(e.Message);
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback -=
                    new RemoteCertificateValidationCallback(AppServerCertificateValidationCallback);
                }
            }

            return content;
        }


        /// <summary>
        /// Same request as GetRALLEREXDomain, but it uses the mediator's app server port and only checks
        /// that a domain comes back.
        /// </summary>
        private void CheckRALLEREXDomainAccess(TeamServerConnectMediator mediator)
        {
            var hostname = mediator.HostName;
            var port = mediator.AppServerPort;
            string content = string.Empty;
            using (new Busy())
            {
                try
                {
                    ServicePointManager.ServerCertificateValidationCallback +=
                    new RemoteCertificateValidationCallback(AppServerCertificateValidationCallback);
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("https://{0}:{1}/rallerex-util/v1/domain", hostname, port));
                    request.Method = "GET";
                    request.ContentLength = 0;
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            {
                                content = reader.ReadToEnd();
                            }
                        }
                        else
                        {
                            throw new Exception(response.StatusDescription);
                        }
                    }
                }
                catch (WebException we)
                {
                    HttpWebResponse resp = (HttpWebResponse)we.Response;
                    //return an informationException as we know that there are no further handling required.
                    throw new InformationException(resp != null ? resp.StatusDescription : we.Message);
                }
                catch (Exception e)
                {
                    throw new InformationException(e.Message);
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback -=
                    new RemoteCertificateValidationCallback(AppServerCertificateValidationCallback);
                }
            }
            // An empty body means the server reported no domain, which rules out Windows
            // registration; failures of the request itself already surfaced as
            // InformationException above.
            if (string.IsNullOrEmpty(content))
            {
                var error = Global.GetString(@"You cannot use your Windows credentials because this Toad Intelligence Central server is not on any domain. Contact your Intelligence Central Administrator to solve this problem. Alternatively, you can register with username and password authentication.");
                throw new ApplicationException(error);
            }
        }

        /// <summary>
        /// Wraps any failure in IgnoredException; DoBeforeConnect catches and drops it, leaving the
        /// level unknown.
        /// </summary>
        public int CurrentLoggingLevel(TeamServerConnectMediator tsMediator)
        {
            try
            {
                return AppServerCalls.GetAppServerLogLevel(tsMediator);
            }
            catch (Exception e)
            {
                throw new IgnoredException(Global.GetString("Loggging level could not be obtained."), e);
            }
        }


        /// <summary>
        /// Queries the MySql engine to find the debug_trace level that is enabled for this connection.
        /// 
        /// This logic is Toad-side specific, and not resticted to internal Toad Intelligence Central clients.
        /// </summary>
        /// <returns></returns>
        public int GetLogLevelOfThisConnection()
        {
            // SHOW GLOBAL VARIABLES returns name and value columns, so column 1 holds the value.
            // If the variable is absent the reader has no row, GetString throws, and
            // DoAfterConnect turns that into a connect failure.
            IDataReader reader = Query(ConnectionType.Internal, @"SHOW GLOBAL VARIABLES LIKE 'hub_debug_trace'");
            reader.Read();
            var value = reader.GetString(1);
            reader.Close();

            // Parsing uses the invariant culture with AllowDecimalPoint, so 3 and 3.0 both give 3.
            // A value like 2.5 fails because integer parsing rejects non-zero fractions, and any
            // unparsable value raises IgnoredException carrying the raw text.
            int v = 0;
            //  do not use int.Parse
            if (!int.TryParse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out v))
            {
                throw new IgnoredException(@"Unable to parse the value of SHOW GLOBAL VARIABLES LIKE 'hub_debug_trace' which returned the result: " + value);
            }
            return v;
        }

        /// <summary>
        /// Called after connecting
        /// </summary>
        protected override void DoAfterConnect()
        {
            // A Windows account must log in with Windows authentication; this is checked first, so
            // such a login is refused before any other after-connect work.
            if (!ConnectOptions.WindowsAuthentication && IsUserWindowsAuthAccount(ConnectOptions.UserName))
            {
                string error = Global.GetString("User {0} is Windows authenticated. Enable Windows authentication while on the {0} Windows account.", ConnectOptions.UserName);
                throw new InformationException(error);
            }

            #region Set Toad's local logging level.
            //  if this is a notify connection then get its logging level. It is limited to users with command line access which we assume is the intent of enabling this.
            try
            {
                // Only notifying connections read the server's trace level. Values above 1 switch
                // local DebugLogging on: 2 enables it, while 0 or 1 leave it unchanged. Any
                // failure here aborts the connect with an IgnoredException.
                if (ConnectOptions.Notification) //  notify connections that are Toad connections.
                {
                    //  get the log level of the current connection
                    int logLevelOfThisConnection = GetLogLevelOfThisConnection();
                    if (logLevelOfThisConnection > 1)
                    {
                        //  the threshold was met, enable logging
                        DebugLogging.Logging = true;
                    }
                }
            }
            catch (Exception ex)
            {
                //  if there is a problem setting the limit, don't allow the connection to continue.
                throw new IgnoredException(@"Unable to set the Local client logging level successfully: ", ex);
            }
            #endregion


            // A pooled connection is borrowed for the hub checks, remap and version queries, and
            // released in the finally block; the secured-folder step later borrows another.
            IDbConnection connection = Db();
            bool containsHub;
            bool containsHubSchema;
            try
            {
                containsHub = HubDatabaseMetaOperations.MySQLServerContainsHUBEngine(connection);
                containsHubSchema = HubDatabaseMetaOperations.MySQLServerContainsHubSchemaDatabase(connection);
                if (!containsHub || !containsHubSchema)
                {
                    throw new HubDatabaseException(Global.GetString("There is no valid Hub Server installed"));
                }

                #region Remap
                CloudDBConnectMediator mediator = ConnectOptions as CloudDBConnectMediator;
                if (mediator != null && mediator.DatabaseInConnectionManager)
                {
                    // A forced remap drops the old mapping and cached object lists, tolerating a
                    // failed drop while the connection is open, then recreates the source.
                    // Otherwise the mapped database is selected, and any failure there triggers a
                    // recreation.
                    if (doWeForceRemap(mediator))
                    {
                        try
                        {
                            removeOldConnection(mediator, connection);
                        }
                        catch (Exception) //  if this fails while the connection is still open don't stop the flow
                        {
                            if (connection.State != ConnectionState.Open)
                                throw;
                        }

                        RecreateSource(connection);
                    }
                    else
                    {
                        try
                        {
                            base.ChangeSchema(connection, ConnectOptions.Database);
                        }
                        catch (Exception)
                        {
                            RecreateSource(connection);
                        }
                    }
                }
                #endregion remap

                #region check databases auto resource enabled
                if (ConnectOptions.SubProviderType == ConnectOptions.ProviderType && _serverVersion == null)
                {
                    // Get the version for display
                    //
                    try
                    {
                        using (IDbCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = "select build_version, build_timestamp from hub_information_schema.hub_get_version";
                            cmd.CommandTimeout = Global.Settings.RallerexCommandTimeout;
                            using (IDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    _versionString = _serverVersion = reader.GetString(0);
                                    Version v;
                                    if (!System.Version.TryParse(_serverVersion, out v))
                                    {
                                      _serverVersion = String.Format("{0} ({1})", _serverVersion, reader.GetString(1));

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        throw new DatabaseException(Global.GetString("Unknown error while logging in: {0}", e.Message), this, e);
                    }

                    // We need to confirm that the user has been registered/enabled before we continue.  We could simply query for the server version and let
                    // that query fail when the user is not registered, but for a first time user it is rather cryptic and difficult to decipher why we can't
                    // proceed.  The error message for the failure to find a registered/enabled user is much more helpful.
                    //
                    if (IsTeamServer() && IsTeamServer24(this, true))
                    {
                        // Registration and enabled state are checked separately so each failure
                        // gets its own message; a missing result row counts as not registered or
                        // not enabled.
                        bool userRegistered = false;
                        using (IDbCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = String.Format("select hub_information_schema.hub_user_exists({0})", Scheme.Quote(this, mediator.UserName));
                            cmd.CommandTimeout = Global.Settings.RallerexCommandTimeout;
                            using (IDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    userRegistered = reader.GetBoolean(0);
                                }
                            }
                        }

                        if (!userRegistered)
                        {
                            throw new DatabaseException(Global.GetString("This user is not registered. Please register this user."), this);
                        }

                        bool userEnabled = false;
                        using (IDbCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = String.Format("select hub_information_schema.hub_user_enabled({0})", Scheme.Quote(this, mediator.UserName));
                            cmd.CommandTimeout = Global.Settings.RallerexCommandTimeout;
                            using (IDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    userEnabled = reader.GetBoolean(0);
                                }
                            }
                        }

                        if (!userEnabled)
                        {
                            throw new DatabaseException(Global.GetString("This user exists, but is not enabled. Please enable this user via the Toad Intelligence Central Admin Console."), this);
                        }
                    }
                }
                else
                {
                    //for cloud db, dataProviderName is saved in ConnectionString.
                    CloudDBConnectMediator mediator2 = ConnectOptions as CloudDBConnectMediator;
                    // For sub-provider connections the version field holds the sub-provider code
                    // instead, e.g. HIVE, which ServerDescription then shows.
                    if (mediator2 != null && mediator2.SubProviderType != null)
                    {
                        _serverVersion = mediator2.SubProviderType;
                    }
                }
                #endregion check databases auto resource enabled
            }
            finally
            {
                if (connection != null)
                    Release(connection);
            }

            if (!(containsHub && containsHubSchema))
            {
                throw new HubDatabaseException(Global.GetString("There is no valid Hub Server installed"));
            }


            // Mapping setup comes after the hub checks because it queries hub_information_schema
            // tables and builds the RemoteQueryMapping used by SpecialExecute.
            CheckForDatasourceMappings();

            if (IsTeamServer() && !Global.BatchMode && !Global.UnitTesting)
            {
                // The active document name is read on the UI thread. Batch runs, unit tests and
                // the automation form get no dialog, and the version notice uses a confirmation
                // the user can suppress.
                var activeDoc = Global.InvokeOrDirectly<string>(new Func<string>(() => Global.MainForm.ActiveDocument == null ? string.Empty : Global.MainForm.ActiveDocument.Name), DispatcherPriority.Normal);
                if (activeDoc != "AutomationForm") //  this is to support a script/batch call from the automation forum, despite the date GLD-5204 was created.
                {
                    if (!IsCurrentTeamServer(this))
                    {
                        var txt = Global.GetString("Some newer Toad functionality might be unavailable with this version ({0}) of Intelligence Central. To ensure full functionality, use Intelligence Central {1}.", GetTeamServerVersion(this), RALLEREX_CURRENT_VERSION);
                        ConfirmationForm.Show(Confirmations.VersionCheck,
                            ConfirmationButtons.OK,
                            Global.GetString("Toad"),
                            txt,
                            Global.GetString("Do not remind me again"));
                    }
                }
            }

            #region Check secured folder capability
            //  Check that the destination supports secured folder.
            if (IsTeamServer() && IsTeamServer50(this, true))
            {
                // Servers from 5.0 report whether this user may create secured and non-secured
                // folders. A missing row leaves that flag at its earlier value. Older servers and
                // non-team-server connections get SupportSecuredFolder false and may create
                // non-secured folders only.
                SupportSecuredFolder = true;
                connection = Db();
                try
                {
                using (IDbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "select hub_information_schema.ui_can_create_secured_folder()";
                    cmd.CommandTimeout = Global.Settings.RallerexCommandTimeout;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            CanCreateSecuredFolder = reader.GetBoolean(0);
                        }
                    }
                }

                using (IDbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "select hub_information_schema.ui_can_create_non_secured_folder()";
                    cmd.CommandTimeout = Global.Settings.RallerexCommandTimeout;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            CanCreateNonSecuredFolder = reader.GetBoolean(0);
                        }
                    }
                }
                }
                finally
                {
                    Release(connection);
                }
            }
            else
            {
                SupportSecuredFolder = false;
                CanCreateNonSecuredFolder = true;
            }
            #endregion Check secured Folder capability

            #region Get Module Availability
            if (IsTeamServer() && IsTeamServer27(this, true))
            {
                try
                {
                    // The module bitmask comes from the licensing service only for the AnalystPro
                    // edition. Otherwise, or when that call fails, it is fixed at 2, so
                    // TeamServerBaseLicensed is true and TeamServerDataConnectivityLicensed false.
                    if (MapValidation.IsAnalystProEdition)
                        enabled_modules_flag = TeamServerLicensing.CheckEnabledModules(((TeamServerConnectMediator)ConnectOptions).HostName, ((TeamServerConnectMediator)ConnectOptions).AppServerPort, out enabled_modules);
                    else
                        enabled_modules_flag = 2; // HADOOP_MODULE
                }
                catch (Exception e)
                {
                    // this can happen only if appserver is not reachable
                    enabled_modules_flag = 2; // HADOOP_MODULE
                    NotificationManager.PreProcessException(e);
                }
            }
            #endregion Get Module Availability

            #region Check TSP Notifications

            // Polling starts only for team servers from 2.7 with a non-root user: after reading
            // the initial count, CheckNotifications is scheduled 60 seconds later. A failure turns
            // the feature off entirely.
            if (IsTeamServer() && IsTeamServer27(this, true) && ConnectOptions.UserName != "root")
            {
                ShowNotificatons = true;
                try
                {
                    NotificationsCount = TeamServerNotifications.GetNotificationsCount((TeamServerConnectMediator)ConnectOptions);
                    checkNotifications = true;
                    Connection.Delay(60 * 1000).ContinueWith(t => CheckNotifications());
                }
                catch (Exception ex)
                {
                    NotificationManager.PreProcessException(ex);
                    ShowNotificatons = false;
                    checkNotifications = false;
                }
            }
            else
            {
                ShowNotificatons = false;
            }


            #endregion Check TSP Notifications

        }

        public bool ShowNotificatons { get; set; }

        public bool CanCreateSecuredFolder { get; set; }

        public bool CanCreateNonSecuredFolder { get; set; }

        public bool SupportSecuredFolder { get; set; }

        /// <summary>
        /// Clearing checkNotifications first stops the polling chain: the next scheduled
        /// CheckNotifications sees false and neither checks nor reschedules.
        /// </summary>
        public override void ForceClose()
        {
            checkNotifications = false;
            base.ForceClose();
        }

        /// <summary>
        /// Each run compares the server's count with the stored one and reschedules itself 60
        /// seconds later while checkNotifications stays true. If the count grew, e.g. 3 to 5, it
        /// invalidates the notification-list and folder-list caches and shows a taskbar message
        /// announcing 2 new notifications; clicking it opens the list. It then updates the stored
        /// count and the connection tree. A drop in the count is not stored.
        /// </summary>
        void CheckNotifications()
        {
            if (checkNotifications)
            {
                var count = TeamServerNotifications.GetNotificationsCount((TeamServerConnectMediator)ConnectOptions);
                try
                {
                    if (count > notificationsCount)
                    {
                        ITrl notificationList = TrlScheme.CreateTrl(TypeTrl + "NOTIFICATIONLIST", this);
                        LiveCache.InvalidateCache(notificationList.Location, true);
                        LiveCache.InvalidateCache(TypeTrl + "FOLDERLIST", true);

                        ToadTaskbarNotification.Show(
                            Global.GetString("{0} New Notification(s)", count - notificationsCount),
                            string.Format("Please review notifications tab."),
                            (s, e) =>
                            {
                                ObjectPaletteControl.ActivePalette.SetActiveTrl(notificationList);
                            });
                        NotificationsCount = count;

                        Global.ConnHierarchy.SignalModified(ConnectOptions);
                    }
                }
                catch (Exception ex)
                {
                    NotificationManager.PreProcessException(ex);
                }
                Connection.Delay(60 * 1000).ContinueWith(t => CheckNotifications());
            }
        }

        /// <summary>
        /// Reads -1 for anything but a team server from 2.7, which distinguishes an unsupported
        /// server from zero notifications; the setter stores values regardless of version.
        /// </summary>
        public override int NotificationsCount
        {
            get
            {
                if (IsTeamServer() && IsTeamServer27(this, true))
                    return notificationsCount;
                else
                    return -1;
            }
            set
            {
                if (value != notificationsCount)
                    notificationsCount = value;
            }
        }

        /// <summary>
        /// Null until DoBeforeConnect reads the app-server level for a notifying team-server
        /// connection; DebugMode derives from it.
        /// </summary>
        System.Nullable<int> _currentAppServerLogLevel = null;
        
        /// <summary>
        /// Set only in the constructor, for team-server providers outside the analysts app; makes
        /// DoBeforeConnect force mediator Visible off and Notification on.
        /// </summary>
        private readonly bool _forceNotificationAndVisibility;
        /// <summary>
        /// Raw build_version used for version checks and cached by GetTeamServerVersion and
        /// DoAfterConnect; an empty value means not yet read.
        /// </summary>
        private string _versionString;
        /// <summary>
        /// Display text for ServerDescription: the build version, possibly with a timestamp, or the
        /// sub-provider code.
        /// </summary>
        private string _serverVersion;
        /// <summary>
        /// Read by Parser: while set, HIVE connections use the generic grammar instead of
        /// FastAntlr.
        /// </summary>
        private bool _internalCall;
        /// <summary>
        /// Gate for the CheckNotifications polling chain; set by DoAfterConnect and cleared by
        /// ForceClose or by a failed initial count.
        /// </summary>
        private bool checkNotifications;
        /// <summary>
        /// Starts true; ExecutionReadOnly exposes it.
        /// </summary>
        private bool _executionReadOnly = true;
        /// <summary>
        /// Assigned only by GetMaterializationEngine, which fills in InnoDB on first use.
        /// </summary>
        private string materializationEngine;


        /// <summary>
        /// Empty until enabled_modules has entries. With exactly three entries the first is skipped
        /// and the rest joined, e.g. [A, B, C] gives a newline, then Enabled modules: B, C. Any
        /// other non-zero count reports Community Edition.
        /// </summary>
        private string RALLEREXLicenseDescription
        {
            get
            {
                string s = Environment.NewLine + "Enabled modules: ";

                if (enabled_modules != null && enabled_modules.Count > 0)
                {
                    if (enabled_modules.Count == 3)
                    {
                        return s + string.Join(", ", ((List<string>)enabled_modules).ToArray(), 1, ((List<string>)enabled_modules).Count - 1);
                    }
                    else
                        return s + "Community Edition";
                }
                else
                    return string.Empty;
            }
        }

        #region TeamServer licensing properties
        /// <summary>
        /// Bitmask read by the licensing properties: value 2 gates TeamServerBaseLicensed and value
        /// 4 gates TeamServerDataConnectivityLicensed. It stays 0 on servers before 2.7, where both
        /// properties return true without looking at it.
        /// </summary>
        int enabled_modules_flag;
        List<string> enabled_modules = null;
        /// <summary>
        /// True for non-team-server connections and team servers before 2.7. Otherwise bit 2 is
        /// required: a flag of 6 licenses both base and data connectivity, while 2 licenses only
        /// the base.
        /// </summary>
        public bool TeamServerBaseLicensed
        {
            get { return !IsTeamServer() || !IsTeamServer27(this, true) || ((enabled_modules_flag & 2) == 2); }
        }

        public bool TeamServerDataConnectivityLicensed
        {
            get { return !IsTeamServer() || !IsTeamServer27(this, true) || ((enabled_modules_flag & 4) == 4); }
        }
        #endregion TeamServerLicensing properties

        /// <summary>
        /// Runs RecreateSourceExecute once and, on failure, retries once in one of two ways. For a
        /// configuration with a Hive2Mode node and LoginMode No authentication, it flips SASLMode
        /// between plain and none, saves the XML to the mediator and retries; a second failure
        /// restores the original value, while a successful retry keeps the flipped value. Otherwise
        /// it drops the previous mapping and retries unchanged. Either way, a second failure
        /// propagates.
        /// </summary>
        private void RecreateSource(IDbConnection conn)
        {
            CloudDBConnectMediator mediator = ((CloudDBConnectMediator)ConnectOptions);

            // Parsed before the first attempt; the Hive2 retry edits this copy and writes it back
            // as the mediator's configuration.
            XmlDocument originalConfigurationXml = new XmlDocument();
            originalConfigurationXml.LoadXml(mediator.Configuration);

            try
            {
                RecreateSourceExecute(conn);
            }
            catch (Exception)
            {
                XmlNode hive2Mode = originalConfigurationXml.SelectSingleNode("//Hive2Mode");
                XmlNode loginMode = originalConfigurationXml.SelectSingleNode("//LoginMode");
                if (hive2Mode != null && loginMode != null && loginMode.InnerText == "No authentication")
                {
                    XmlNode saslNode = originalConfigurationXml.SelectSingleNode("//SASLMode");
                    string originalValue = saslNode.InnerText;
                    if (saslNode.InnerText == "plain")
                        saslNode.InnerText = "none";
                    else
                        saslNode.InnerText = "plain";

                    mediator.Configuration = originalConfigurationXml.OuterXml;
                    try
                    {
                        RecreateSourceExecute(conn);
                    }
                    catch (Exception ex2)
                    {
                        saslNode.InnerText = originalValue;
                        mediator.Configuration = originalConfigurationXml.OuterXml;
                        throw ex2;
                    }
                }
                else
                {
                    // Outside the Hive2 no-authentication case, the old mapping and cache entries
                    // are dropped before the single retry, tolerating a failed drop while the
                    // connection is open.
                    DebugLogging.Debug(@"Connecting", @"Dropping previous datasource {0}.", mediator.Database);
                    try
                    {
                        removeOldConnection(mediator, conn);
                    }
                    catch (Exception) //  if this fails while the connection is still open don't stop the flow
                    {
                        if (conn.State != ConnectionState.Open)
                            throw;
                    }

                    try
                    {
                        RecreateSourceExecute(conn);
                    }
                    catch (Exception ex2)
                    {
                        throw ex2;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the sub-provider's create control for the mapping script, built from the
        /// configuration with passwords converted to plain text, and registers a Create
        /// notification for the DATABASE named mediator.Database. The first reported script error
        /// aborts with its title and description. Each parsed chunk then runs in order and the
        /// session switches to the new database. On any failure the partial mapping is removed via
        /// hub_unmap_database, ignoring errors, and a processed exception is thrown.
        /// </summary>
        private void RecreateSourceExecute(IDbConnection conn)
        {
            CloudDBConnectMediator mediator = ((CloudDBConnectMediator)ConnectOptions);

            var provider = DatabaseProviderBase.GetProvider(mediator.SubProviderType);
            string script;
            using (var databaseCreateControl = provider.GetDatabaseCreateControl(this, false))
            {
                databaseCreateControl.Configuration = HubEncryption.ConvertConfigurationPasswords(mediator.Configuration, Encryption.CurrentEncryptionAlgorithm, new Encryption.PlainTextSymmetricAlgorithm());

                var si = new ScriptInfo();
                TrlParser tp = new TrlParser(TypeTrl);
                tp.Type = "DATABASE";
                tp.Schema = mediator.Database;
                var n = new NotificationInfo(ObjectActivity.Create, new BaseTrl(tp.Trl, this));
                si.NotificationInfo.Add(n);

                databaseCreateControl.GetScript(this, mediator.Database, si, null);
                if (si.Errors.Count > 0)
                {
                    throw new InformationException(MessageBoxIcon.Error, si.Errors[0].Title, new Exception(si.Errors[0].Description));
                }

                script = si.ToString();
            }

            try
            {
                foreach (var chunk in this.Parser.Chunks(script))
                {
                    Execute(conn, chunk.Text);
                }
                // The schema switch sits inside the guarded block, so a failed switch also unmaps
                // the database.
                base.ChangeSchema(conn, ConnectOptions.Database);
            }
            catch (Exception ex)
            {
                try
                {
                    //  remove all of the mappings if the creation fails, doing it this way preserves all of the parameter escaping.
                    Execute(conn, @"CALL hub_information_schema.hub_unmap_database(" + Scheme.Quote(this, mediator.Database) + @")");
                }
                catch
                {
                    //  throw away any exception from this.
                }

                ex = NotificationManager.PreProcessException(ex);

                // SHAREPOINT failures get a fixed explanatory message around the processed error;
                // every other sub-provider rethrows the processed error alone.
                if (mediator.SubProviderType == "SHAREPOINT")
                {
                    throw new InformationException(MessageBoxIcon.Error, @"Toad failed connecting to the SharePoint site.  It may be due to the following reasons:

    1) The URL is not correct or you didn't append /_vti_bin/ListData.svc at the end.
    2) The SharePoint site you are connecting to is not a version 2010 or later.
    3) You do not have privileges to connect to this site.", PreProcessException(ex));
                }

                throw PreProcessException(ex);

            }
        }

        /// <summary>
        /// Determines if a remapping is actually necessary, and adjust connection specifics as appropriate.
        /// </summary>
        /// <param name="mediator">
        /// The connection mediator associated with this connection.
        /// </param>
        /// <returns>
        /// true if a new mapping should be created, false otherwise.
        /// </returns>
        private bool doWeForceRemap(CloudDBConnectMediator mediator)
        {
            // NeedRecreate is a one-shot request: it is cleared as it is consumed, so only the
            // next connect remaps.
            if (mediator.NeedRecreate)
            {
                mediator.NeedRecreate = false;
                return true;
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mediator.Configuration);

            /* SSAS_SAMPLE has SubjectArea node, OBIEE_SAMPLE doesn't have that node. */
            if (xmlDoc.SelectSingleNode("//SubjectArea") != null)
            {
                // Configurations with a SubjectArea node always remap. The passwords are
                // normalised through the create control and the configuration is rewritten with
                // the current encryption. mediator.Database becomes an underscore followed by
                // Global.EncodedHash of the converted configuration, so the name follows the
                // configuration's content.
                var provider = DatabaseProviderBase.GetProvider(mediator.SubProviderType);
                using (var databaseCreateControl = provider.GetDatabaseCreateControl(this, false))
                {
                    databaseCreateControl.Configuration = HubEncryption.ConvertConfigurationPasswords(mediator.Configuration, Encryption.CurrentEncryptionAlgorithm, new Encryption.PlainTextSymmetricAlgorithm());
                    string tmpConfiguration = HubEncryption.ConvertConfigurationPasswords(databaseCreateControl.Configuration, null, Encryption.CurrentEncryptionAlgorithm);
                    mediator.Database = "_" + Global.EncodedHash(HubEncryption.ConvertConfigurationPasswords(tmpConfiguration, Encryption.CurrentEncryptionAlgorithm, null));
                    mediator.Configuration = tmpConfiguration;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the auxiliary cache first: the remote and parameters entries of each object in
        /// the cached VIEW list of the default schema, then the list's own remote entry. It then
        /// unmaps the database. Any exception goes through NotificationManager.PreProcessException
        /// and is not rethrown.
        /// </summary>
        private void removeOldConnection(CloudDBConnectMediator mediator, IDbConnection conn)
        {
            try
            {
                TrlParser typeTrl = new TrlParser(this.TypeTrlPath);
                typeTrl.Schema = this.DefaultSchema;
                typeTrl.Type = "VIEW";
                var tableListTrl = new AuxTableListTrl(typeTrl.Trl, this);
                var oldCache = AuxillaryCache.FetchExistingObject(tableListTrl, "remote") as AuxTableListData;
                if (oldCache != null)
                {
                    foreach (var objectName in oldCache.AvailableObjects)
                    {
                        var auxTrl = AuxTableData.CreateTrl(tableListTrl, objectName);
                        AuxillaryCache.DeleteEntry(auxTrl, "remote");
                        AuxillaryCache.DeleteEntry(auxTrl, "parameters");
                    }

                    AuxillaryCache.DeleteEntry(tableListTrl.Location, "remote");
                }

                // The database name is passed as a bound parameter rather than quoted into the
                // text.
                Execute(conn, "CALL hub_information_schema.hub_unmap_database (?)", mediator.Database);
            }
            catch (Exception e)
            {
                e = NotificationManager.PreProcessException(e);
            }
        }

        /// <summary>
        /// Called after opening the pooled connection
        /// </summary>
        /// <param name="connection">The pooled connection</param>
        protected override void OpenConnection(IDbConnection connection)
        {
            // Every newly opened pooled connection of a mapped data source switches to the mapped
            // database; a failed switch is ignored, so the open itself still succeeds.
            base.OpenConnection(connection);
            CloudDBConnectMediator mediator = ConnectOptions as CloudDBConnectMediator;
            if (mediator != null && mediator.DatabaseInConnectionManager)
            {
                try
                {
                    base.ChangeSchema(connection, ConnectOptions.Database);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// HIVE2 only: the schema chosen by ChangeSchema, kept on the client instead of being sent
        /// to the server. CurrentSchema returns it, and SpecialExecute uses it for one statement
        /// and then clears it.
        /// </summary>
        private string lastDatabase = null;

        /// <summary>
        /// For HIVE2 nothing is executed on the server; every other sub-provider uses the MySQL
        /// schema switch.
        /// </summary>
        public override void ChangeSchema(IDbConnection conn, string database)
        {
            if (CloudUtils.IsItHIVE2(this))
            {
                lastDatabase = database;
            }
            else
             base.ChangeSchema(conn, database);
        }

        /// <summary>
        /// Checks whether the datasource mapping must be initialized.
        /// </summary>
        protected virtual void CheckForDatasourceMappings()
        {
            // Returns early for mapped data sources whose provider lacks automatic mapping, and
            // for unmapped mediators whose databases already sit in the connection manager.
            // Otherwise it borrows a connection without a transaction and locks it. For mapped
            // sources it then repairs hub_objects, probes for a data object, primes the object
            // list and builds _mapping. Any other connection only borrows and releases a
            // connection.
            CloudDBConnectMediator mediator = ConnectOptions as CloudDBConnectMediator;
            if (mediator != null)
            {
                if (mediator.DatabaseInConnectionManager && !DatabaseProviderBase.GetProvider(mediator.SubProviderType).SupportsAutoMapping())
                {
                    return;
                }

                if (!mediator.DatabaseInConnectionManager && CloudDBProvider.DatabasesInConnectionManagerFromMediator(mediator))
                {
                    return;
                }
            }

            IDbConnection conn = DbWithoutTransaction();
            try
            {
                lock (conn)
                {
                    // Note we only want to do these initialization tasks if we're running against one of the Cloud DB connections, otherwise we have nothing to do here.
                    if (mediator != null && mediator.DatabaseInConnectionManager)
                    {
                        FixUpObjectsTable(conn);    //  not sure in the current context whether there is a problem connecting to here or not

                        using (IDbCommand command = conn.CreateCommand())
                        {
                            // Without a configured database any data object will do; otherwise the
                            // probe is limited to that database. No row means the service did not
                            // answer, except for IsItMongo connections, where an empty result is
                            // accepted.
                            if (ConnectOptions.Database == null)
                            {
                                command.CommandText = "select 'X' FROM hub_information_schema.hub_get_data_objects limit 1";
                            }
                            else
                            {
                                command.CommandText = "select 'X' FROM hub_information_schema.hub_get_data_objects where database_name = " + Scheme.Quote(this, ConnectOptions.Database) + " limit 1";
                            }
                            command.CommandTimeout = Global.Settings.RallerexCommandTimeout;
                            
                            using (IDataReader data = command.ExecuteReader())
                            {
                                if (!data.Read() && !CloudUtils.IsItMongo(this))
                                {
                                    throw new DatabaseException(Global.GetString(@"The service is currently not responding. Please check your credentials and connectivity."), this);
                                }
                            }
                        }

                        TrlParser typeTrl = new TrlParser(SchemaTrl);
                        ITrl newTypeTrl = null;
                        // HIVE2 lists schemas, SSAS lists cubes, and every other source lists
                        // views of the default schema. If that list is empty, an informational
                        // message is posted asynchronously, except in batch mode; otherwise its
                        // precache is cleared.
                        if (CloudUtils.IsItHIVE2(this))
                        {
                            typeTrl.Type = "SCHEMA";
                            typeTrl.Schema = null;
                            newTypeTrl = new HiveSchemaListTrl(typeTrl, (Connection)this);
                        }
                        else
                        {
                            typeTrl.Type = "VIEW";
                            typeTrl.Schema = DefaultSchema;
                            newTypeTrl = (CloudUtils.IsItSSAS(this)) ? (ITrl)new SSASCubeListTrl(typeTrl, this) : (ITrl)new AuxTableListTrl(typeTrl, this);
                        }
                        AuxTableListData td = AuxTableListData.GetData(newTypeTrl);

                        if (td.AvailableObjects.Length == 0 && !Global.BatchMode)
                        {
                            Global.BeginInvoke(() => { ConfirmationForm.Show(Global.GetString("This is the first time you are connecting to this service, Toad is analysing its content in the background and until completed column information might be missing on some objects.")); });
                        }
                        else
                        {
                            td.ClearPrecache();
                        }

                        // Built last, once the object list is in place; every mapped SELECT in
                        // SpecialExecute goes through it.
                        _mapping = new RemoteQueryMapping(this);
                    }
                }
            }
            finally
            {
                Release(conn);
            }
        }

        /// <summary>
        /// Inserts a DATABASE row with an empty object name and owner root for each hub database
        /// that lacks one. With databases A and B where only A has such a row, one row is added for
        /// B, and a second run adds nothing. The explicit COMMIT makes the rows visible to other
        /// sessions, and any failure is swallowed.
        /// </summary>
        private void FixUpObjectsTable(IDbConnection conn)
        {
            try
            {
                using (IDbCommand command = conn.CreateCommand())
                {
                    //  add a root DATABASE object to the objects table of the hub_information_schema to allow the optimized get_objects to work
                    command.CommandText = "INSERT INTO hub_information_schema.hub_objects (database_name, object_name, object_type, owner) " +
                                          "SELECT database_name, '', 'DATABASE', 'root' FROM hub_information_schema.hub_databases WHERE (database_name) NOT IN " +
                                          "(SELECT database_name FROM hub_information_schema.hub_objects WHERE object_type = 'DATABASE' and (object_name = '' or  object_name is null) )";
                    command.ExecuteNonQuery();

                    //  commit any changes so that the data is immediately visibile to the MetaProvider running concurrently.
                    command.CommandText = "COMMIT";
                    command.ExecuteNonQuery();
                }
            }
            catch
            {
                //  this is an optimization, so it shouldn't be disruptive
            }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Returns the <see cref="CloudTypeListTrl"/> for use for this connection
        /// </summary>
        public override ITrl TypeTrl
        {
            // A new object on each access, rooted at TypeTrlPath.
            get { return new CloudTypeListTrl(TypeTrlPath, this); }
        }

        /// <summary>
        /// HIVE2 lists schemas. Other sources list databases: the fixed variant when the mediator
        /// carries a configuration, the plain one when there is no cloud mediator or no
        /// configuration.
        /// </summary>
        public override ITrl SchemaTrl
        {
            get
            {
                if (CloudUtils.IsItHIVE2(this))
                    return new HiveSchemaListTrl(TypeTrlPath + "SCHEMA", this);

                var tsConn = ConnectOptions as CloudDBConnectMediator;
                if (tsConn == null || tsConn.Configuration == null)
                    return new CloudDatabaseListTrl(TypeTrlPath + "DATABASE", this);
                else
                    return new FixedCloudDatabaseListTrl(TypeTrlPath + "DATABASE", this);
            }
        }

        /// <summary>
        /// Yields five type names lazily in this fixed order; the third comes from Identifier.
        /// </summary>
        public static IEnumerable<string> HubEngineDataTypes
        {
            get
            {
                yield return "varchar";
                yield return "integer";
                yield return CloudDBConnection.Identifier;
                yield return "date";
                yield return "real";
            }
        }

        public static string Identifier
        {
            get { return "identifier"; }
        }

        /// <summary>
        /// Reconnects all CloudDB connections, executed after eg. license change
        /// </summary>
        public static void Reconnect()
        {
            var providers = new List<CloudDBConnectMediator>();

            // Each cloud connection whose Close succeeds is queued for reopening, and one that
            // refuses to close is left as is. All closes happen before any reopening.
            foreach (IConnection conn in new IterIsolate(Global.Connections))
            {
                var cloudDBConnectMediator = conn.ConnectOptions as CloudDBConnectMediator;
                if (cloudDBConnectMediator != null && conn.Close())
                {
                    providers.Add(cloudDBConnectMediator);
                }
            }

            // If nothing was closed and no connection is current, the first cloud mediator found
            // depth-first in the connection tree is opened instead.
            if (providers.Count == 0 && Global.CurrentConnection == null)
            {
                //MetaProvider is updated after the tree creation, so such disabled CloudDB connections cannot be wakened
                //so after the Reboot if there are no connections (and this connection is active) we revivify the first clouDB connection
                CloudDBConnectMediator cloudDBConnectMediator = FindFirstCloudDB(Global.ConnHierarchy.Root);
                if (cloudDBConnectMediator != null)
                {
                    providers.Add(cloudDBConnectMediator);
                }
            }

            foreach (CloudDBConnectMediator mediator in providers)
            {
                ConnectionFacade.NewConnection(mediator);
            }
        }

        /// <summary>
        /// Depth-first in child order: a group is searched fully before its later siblings, and the
        /// first non-group node with a CloudDBConnectMediator wins; null when there is none.
        /// </summary>
        private static CloudDBConnectMediator FindFirstCloudDB(Node parent)
        {
            for (int i = 0; i < parent.ChildCount; i++)
            {
                Node test = parent.Child(i);

                if (test.IsGroup)
                {
                    CloudDBConnectMediator ret2 = FindFirstCloudDB(test);
                    if (ret2 != null)
                        return ret2;
                }
                else
                {
                    CloudDBConnectMediator clDB = test.ConnectOptions as CloudDBConnectMediator;
                    if (clDB != null)
                        return clDB;
                }
            }
            return null;
        }

        /// <summary>
        /// Name of the connection type (used in messagaes and account name creation to differentiate between connection types)
        /// </summary>
        protected override string ExceptionConnectionTypeName()
        {
            // TranslateExceptionMessage uses this text in place of every MySQL word in error
            // messages.
            return @"Data Service";
        }

        /// <summary>
        /// Adjusts each chunk before the base implementation runs, and a Begin chunk is preceded by
        /// FLUSH TABLES. Mapped data sources reject insert, delete and update, stash a Describe
        /// chunk's SQL, and rewrite SELECTs through _mapping, possibly onto another owner
        /// connection. Plain team-server connections stash Describe chunks the same way and, from
        /// 2.5, prompt for keychain keys on SELECTs. Both Describe cases return before the base
        /// call.
        /// </summary>
        public override void SpecialExecute(SpecialExecuteContext context)
        {
            if (context.Processing == SpecialExecuteContext.SpecialExecuteProcessing.Before && context.Chunk.ChunkType == ChunkTypes.Begin)
            {
                context.Connection.Execute(context.DbConnection, @"FLUSH TABLES");
            }
            CloudDBConnectMediator mediator = ConnectOptions as CloudDBConnectMediator;
            if (mediator != null && mediator.DatabaseInConnectionManager)       //  Check whether this is our connection
            {

                switch (context.Chunk.ChunkType)
                {
                case ChunkTypes.Insert:
                case ChunkTypes.Delete:
                case ChunkTypes.Update:
                    throw new DatabaseException(Global.GetString("Insert, delete & insert statements not supported on BI connection"), null, this, context.DbConnection);

                case ChunkTypes.Describe:
                    context.ExtraProperties["PrecedingBlockComment"] = context.Sql;    //  do not continue though the data dictionary and allow the remapping to occur.
                    context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Handled;
                return;
                case ChunkTypes.Select_statement: //  this handles the ToadBuilder case as well
                    context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Hinted;

                    Connection ownerConnection = null;

                    // For HIVE2, when the context connection reports the same schema as this one
                    // and lastDatabase is set, lastDatabase is used. It is then cleared after this
                    // one statement, whether mapping succeeds or not.
                    string databaseName = context.Connection.CurrentSchema(context.DbConnection);
                    bool resetLastDatabase = false;
                    if (CloudUtils.IsItHIVE2(this) && databaseName == CurrentSchema(context.DbConnection) && !string.IsNullOrEmpty(lastDatabase))
                    {
                        databaseName = lastDatabase;
                        resetLastDatabase = true;
                    }
                    string s = null;
                    try
                    {
                        // MapStatement returns the rewritten SQL and may name another connection
                        // that owns the mapped objects. An UnmappedTableException becomes a
                        // DatabaseException whose inner exception lists the likely causes and the
                        // refresh step.
                        s = _mapping.MapStatement(context.Chunk, databaseName, out ownerConnection);
                    }
                    catch (UnmappedTableException ex)
                    {
                        string schema = string.Empty;
                        if (!string.IsNullOrEmpty(ex.Schema))
                        {
                            schema = Global.GetString(", select {0} schema", ex.Schema);
                        }
                        string exceptionMessage = Global.GetString(@" This can occur for two reasons:
1) The object {0} does not exist.
2) The object does exist but Toad Data Point has not mapped the metadata." + 
"To refresh the metadata for this database, use the refresh action in Object Explorer.", ex.ObjectName);
                        throw new DatabaseException(ex.Message, 
                            this, new Exception(exceptionMessage));
                    }
                    finally
                    {
                        if (resetLastDatabase)
                            lastDatabase = null;
                    }
                    // SQL stashed by an earlier Describe chunk is prefixed to this statement with
                    // a space and then removed, e.g. stash D and mapped statement S send D S.
                    if (context.ExtraProperties.ContainsKey("PrecedingBlockComment"))
                    {
                        s = context.ExtraProperties["PrecedingBlockComment"] + " " + s;
                        context.ExtraProperties.Remove("PrecedingBlockComment");
                    }
                    context.SetSql(s);
                    if (ownerConnection != null)
                    {
                        context.Connection = ownerConnection;
                    }
                break;
                default:
                    // Any other chunk type drops a stale stash so it cannot attach to a later
                    // SELECT.
                    context.ExtraProperties.Remove("PrecedingBlockComment");
                    break;
                }
            }
            else if (IsTeamServer())
            {
                switch (context.Chunk.ChunkType)
                {
                    case ChunkTypes.Describe:
                        context.ExtraProperties["PrecedingBlockComment"] = context.Sql;    //  do not continue though the data dictionary and allow the remapping to occur.
                        context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Handled;
                        return;
                    default:
                        // A stashed Describe text is prefixed to whatever chunk comes next, which
                        // is marked hinted. Only when nothing is stashed do SELECTs on 2.5 and
                        // later get the keychain check.
                        if (context.ExtraProperties.ContainsKey("PrecedingBlockComment"))
                        {
                            context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Hinted;
                            context.SetSql(context.ExtraProperties["PrecedingBlockComment"] + " " + context.Chunk.Text);
                            context.ExtraProperties.Remove("PrecedingBlockComment");
                        }
                        else if (context.Chunk.ChunkType is ChunkTypes.Select_statement &&
                            IsTeamServer25(this, true))
                        {
                            // Each key reported by KeychainUtils must be entered through a dialog
                            // on the UI thread, and a non-OK result cancels execution. In batch
                            // mode the first key cancels at once, since no dialog can be shown.
                            var listBindKeys = KeychainUtils.CheckForKey(this, context.DbConnection, context.Sql, context.Parameters);
                            foreach (var entry in listBindKeys)
                            {
                                var trl = entry as ITrl;
                                if (!Global.BatchMode)
                                {
                                    var result = DialogResult.Cancel;
                                    Global.Invoke(() =>
                                    {
                                        result = UserKeyDOE.ShowKeyForm(trl);
                                    });

                                    if (result != DialogResult.OK)
                                    {
                                        throw new InformationException("Execution canceled: Key not entered.");
                                    }
                                }
                                else
                                {
                                    throw new InformationException(Global.GetString("Execution canceled: Key not assigned to {0}.", trl.Name));
                                }
                            }
                        }
                        break;
                }
            }
            base.SpecialExecute(context);
        }

        public override bool NeedsHashedTranslation()
        {
            return true;
        }
        public virtual CrossQueryMapping Mapping
        {
            get { return _mapping; }
        }

        /// <summary>
        /// Rebuilds the message match by match, copying the text between matches unchanged. A
        /// qualified name fitting findNames becomes _mapping.ResolveHash of its object part (group
        /// 3, or the backquoted group 4), dropping qualifier, dot and backquotes. A matched
        /// carriage return is dropped. It needs _mapping, so it relies on
        /// CheckForDatasourceMappings having built it.
        /// </summary>
        public override string RemoveHashes(string message)
        {
            StringBuilder sb = new StringBuilder();
            Match m = findNames.Match(message);
            int last = 0;
            for (; m.Success; m = m.NextMatch())
            {
                if (m.Index != last)
                    sb.Append(message, last, m.Index - last);

                last = m.Index + m.Length;
                if (m.Groups[6].Length == 0)
                {
                    string value = m.Groups[3].Success ? (m.Groups[3].Value) : (m.Groups[4].Value);
                    sb.Append(_mapping.ResolveHash(value));
                }

            }
            if (last != message.Length)
                sb.Append(message, last, message.Length - last);
            return sb.ToString();
        }

        /// <summary>
        /// Only unprocessed DatabaseExceptions with an inner exception are translated here;
        /// anything else, including already processed ones, goes to the MySQL base handling.
        /// </summary>
        public override Exception PreProcessException(Exception exc)
        {
            if (!(exc is ProcessedExecutionException))
            {
                DatabaseException dex = exc as DatabaseException;
                if (dex != null && (dex.InnerException) != null)
                {
                    return TranslateExceptionMessages(dex);
                }
            }

            return base.PreProcessException(exc);
        }

        /// <summary>
        /// Already processed exceptions pass through untouched, and when the Heterogeneous
        /// capability is set the single-argument path handles them. Otherwise the hub error detail
        /// for the inner message, or the outer one without an inner, is looked up on iconn, and
        /// message and stack are logged. A changed message yields a ProcessedExecutionException
        /// that keeps the DatabaseException's number, line, position, lock flag and name when
        /// present.
        /// </summary>
        public override Exception PreProcessException(Exception exception, IDbConnection iconn)
        {
            if (exception is ProcessedExecutionException)
                return exception;


            // Heterogeneous backends might not properly implement the ProcessBackgroundErrors properly
            //
            if (Capabilities.Heterogeneous)
                return this.PreProcessException(exception);


            string origErrorMsg = string.Empty;
            if (exception.InnerException != null)
                origErrorMsg = ProcessHubErrors(exception.InnerException.Message, iconn);
            else
                origErrorMsg = ProcessHubErrors(exception.Message, iconn);
            DebugLogging.Error("PREPROCESS_EXCEPTION", "Error Message - {0}", exception.Message);
            DebugLogging.Error("PREPROCESS_EXCEPTION", "Error Stack - {0}", exception.StackTrace);

            //wrapping the message in the given exception
            if (origErrorMsg != exception.Message)
            {
                var dbex = exception as DatabaseException;

                if (dbex != null)
                    return new ProcessedExecutionException(origErrorMsg, dbex.ErrorNumber, dbex.ErrorLine, dbex.ErrorPosition, this, exception.InnerException, dbex.Locked, dbex.Name);

                else
                    return new ProcessedExecutionException(origErrorMsg, this, exception.InnerException);
            }

            return exception;
        }

        /// <summary>
        /// Gets the primary error information from the Intelligence Central (if it is a Team Server connection) and overwrite
        /// the generic message. Generic message is where the query id of the first error is concatenated
        /// </summary>
        /// <param name="origErrorMsg">
        /// The original message queried by MySQL's show warnings.
        /// </param>
        /// <param name="conn">
        /// The connection to use to pull the query failure remediation information from the server.
        /// </param>
        /// <returns></returns>
        public static string ProcessHubErrors(string origErrorMsg, IDbConnection conn)
        {
            // Finds the first brace marker, e.g. {42} in Query failed {42} Table x missing, and
            // reads rows for query 42 from hub_get_errors. A row matching the text after the
            // marker (GetFirstDiffIndex -1) wins at once. Otherwise the row with the largest index
            // wins, a later row replacing an earlier one with the same index. With no usable row,
            // the remainder is cut before its last single quote minus one more character: Failed
            // x.' becomes Failed x. No marker or an empty {} returns the input.
            string toadMessage = origErrorMsg;
            Regex regex1 = new Regex(@"[{][0-9]*[}]", RegexOptions.CultureInvariant);
            Match match1 = regex1.Match(origErrorMsg);
            if (match1.Success)
            {
                string errorIdString = match1.Groups[0].Value;
                int index = origErrorMsg.IndexOf(errorIdString, StringComparison.InvariantCultureIgnoreCase) + errorIdString.Length;
                string remainder = origErrorMsg.Substring(index).Trim();
                try
                {
                    // Check if the regexp group value has the error ID
                    errorIdString = errorIdString.Replace("{", string.Empty).Replace("}", string.Empty);
                    int errorId = 0;
                    if (int.TryParse(errorIdString, out errorId))
                    {
                        using (var command = conn.CreateCommand())
                        {

                            command.CommandText = String.Format("select error_message from hub_information_schema.hub_get_errors where query_id = {0}", errorId);
                            using (var reader = command.ExecuteReader())
                            {
                                Dictionary<int, string> bestFit = new Dictionary<int, string>();
                                while (reader != null && reader.Read()) //  GLD-9718 add support for no result sets.
                                {
                                    if (!reader.IsDBNull(0))
                                    {
                                        string original = reader.GetString(0);
                                        // Remove the trailing null characters before comparing
                                        original = original.TrimEnd('\0');
                                        if (!string.IsNullOrEmpty(original))
                                        {
                                            int max = original.GetFirstDiffIndex(remainder);
                                            if (max == -1)
                                            {
                                                DebugLogging.Error("PROCESS_HUB_ERROR", "Error: {0} - {1}", errorIdString, original);
                                                toadMessage = original;
                                                bestFit.Clear();
                                                break;
                                            }

                                            if (bestFit.ContainsKey(max))
                                                bestFit.Remove(max);
                                            bestFit.Add(max, original);
                                        }
                                    }
                                }

                                //  add support for use case where no or no matching error message was found.
                                if (bestFit.Count > 0)
                                {
                                    var arrayOfKeys = bestFit.Keys.ToList();
                                    arrayOfKeys.Sort();
                                    var largestIndexsKey = arrayOfKeys[arrayOfKeys.Count - 1];
                                    toadMessage = bestFit[largestIndexsKey];
                                }
                                else if (toadMessage == origErrorMsg)
                                {
                                    var lastQuote = remainder.LastIndexOf('\'');
                                    if (lastQuote == -1)
                                    {
                                        toadMessage = remainder;
                                    }
                                    else
                                    {
                                        toadMessage = remainder.Substring(0, lastQuote - 1);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugLogging.Error("PROCESS_HUB_ERROR", "Error thrown in ProcessHubBackGroundErrors - {0}", ex.Message);
                    DebugLogging.Error("PROCESS_HUB_ERROR", "Error thrown in ProcessHubBackGroundErrors - {0}", ex.StackTrace);
                }
            }

            return toadMessage;
        }


        /// <summary>
        /// Use a CloudDB connection to get a connection and then call ProcessBackgroundErrors on it.
        /// </summary>
        /// <param name="origErrorMsg"></param>
        /// <returns></returns>
        private string ProcessHubErrors(string origErrorMsg)
        {
            // Borrows a pooled connection for the lookup and returns the message unchanged if
            // borrowing or the lookup throws; the connection is released whenever it was obtained.
            IDbConnection conn = null;
            try
            {
                conn = Db();
                return ProcessHubErrors(origErrorMsg, conn);
            }
            catch
            {
                return origErrorMsg;
            }
            finally
            {
                if (conn != null)
                    Release(conn);
            }
        }

        /// <summary>
        /// Always preprocesses first, storing the result on result when one is given. Only HIVE
        /// errors are refined further. An [Error 10001] message gets a table-existence hint.
        /// Otherwise the first parsed chunk of the failed command is checked for non-ANSI joins,
        /// then INNER JOIN, then missing aliases, and the first hit returns the rewritten
        /// result.Exception. With no hit, GeneralHiveError adds a generic syntax hint. Other
        /// connections, or HIVE with no command text, return the preprocessed exception.
        /// </summary>
        public override Exception ProcessHubException(Exception exc, IDbConnection dbconn, CommandResult result)
        {
            Exception returnedException = this.PreProcessException(exc, dbconn);
            if (result != null)
            {
                result.Exception = returnedException;
            }

            //  GLD-11893 do hadoop/hive specific reverse engineering a failed query: INNER JOIN or not ANSI joins
            //  you don't know if those things failed or the basic query failed, so you dont want to rewrite
            //  success as a error just**
            if (ConnectOptions.SubProviderType == "HIVE")
            {
                if (returnedException.Message.Contains(@"[Error 10001]"))
                {
                    var msg = result.Exception.InnerException.Message + Environment.NewLine + Environment.NewLine + Global.GetString("Make sure that the table exists in HIVE.");
                    return new DatabaseException(Global.GetString("Hive Error"), result.Connection, new DatabaseException(msg, 0, result.Connection));
                }

                IParserChunk chunk = null;
                if (result != null)
                {
                    string strSql = result.Command;
                    if (!string.IsNullOrEmpty(strSql))
                    {
                        QueryAnalyzer queryAnalyzer = new QueryAnalyzer((Connection)this);
                        foreach (Quest.Toad.Parser.IParserChunk foundChunk in this.Parser.Chunks(strSql))
                        {
                            chunk = foundChunk; // There is only one expected in this loop
                            TablesAndColumns tablesAndColumns = queryAnalyzer.GetTablesAndColumns(chunk, result.DefaultSchema, true);
                            if (HasNonAnsiJoins(tablesAndColumns, result))
                                return result.Exception;

                            if (HasInnerJoin(tablesAndColumns, result))
                                return result.Exception;

                            if (MissingAliases(tablesAndColumns, result))
                                return result.Exception;

                            //  this handles the case where the table doesn't effectively can't be found
                            return GeneralHiveError(tablesAndColumns, result);
                        }
                    }
                }
            }

            return returnedException;
        }

        /// <summary>
        /// Re-preprocesses the exception against the adapter's select connection and wraps it as a
        /// Hive Error with a join-syntax pointer; any failure while doing so returns the exception
        /// as it was.
        /// </summary>
        private Exception GeneralHiveError(TablesAndColumns tablesAndColumns, CommandResult result)
        {
            var returnValue = result.Exception;
            try
            {
                result.Exception = this.PreProcessException(result.Exception, result.Adapter.DbDataAdapter.SelectCommand.Connection);
                var sbMsg = result.Exception.Message + Environment.NewLine + Environment.NewLine + Global.GetString("To learn more about Hive syntax that might be causing this error please see https://cwiki.apache.org/Hive/languagemanual-joins.html ");
                result.Exception = new DatabaseException(Global.GetString("Hive Error"), result.Connection, new DatabaseException(sbMsg, 0, result.Connection));
                returnValue = result.Exception;
            }
            catch
            {
            }

            return returnValue;
        }

        /// <summary>
        /// When CheckForMissingAliases finds a gap, result.Exception becomes a Hive Alias Error
        /// whose inner message is the original inner (or outer) message plus the alias advice. The
        /// return value says whether that happened.
        /// </summary>
        private bool MissingAliases(TablesAndColumns tablesAndColumns, CommandResult result)
        {
            var missingAliases = CheckForMissingAliases(tablesAndColumns);
            if (missingAliases)
            {
                var sbMsg = string.Empty;
                if (result.Exception.InnerException != null)
                {
                    sbMsg = result.Exception.InnerException.Message + Environment.NewLine + Environment.NewLine +
                            Global.GetString(
                                    @"Hive queries should use table aliases and fully qualify all columns. The current statement may be missing one or more elements." + Environment.NewLine + @" IE; SELECT a.col1 FROM table a.");
                }
                else
                {
                    sbMsg = result.Exception.Message + Environment.NewLine + Environment.NewLine +
                            Global.GetString(
                                    @"Hive queries should use table aliases and fully qualify all columns. The current statement may be missing one or more elements." + Environment.NewLine + @" IE; SELECT a.col1 FROM table a.");
                }
                result.Exception = new DatabaseException(Global.GetString("Hive Alias Error"), result.Connection, new DatabaseException(sbMsg, 0, result.Connection));
            }
            return missingAliases;
        }

        /// <summary>
        /// Looks for JOIN nodes typed inner in each chunk's top-level parse, keeping the answer
        /// from the last chunk. It flags the error only when more than one table is involved, so a
        /// single-table query never qualifies.
        /// </summary>
        private bool HasInnerJoin(TablesAndColumns tablesAndColumns, CommandResult result)
        {
            bool hasInnerJoin = false;
            foreach (Quest.Toad.Parser.IParserChunk chunk in this.Parser.Chunks(result.Command))
            {
                var chunkXml = chunk.ParseInfo(ParseInfoFlag.ParseUserObjects | ParseInfoFlag.TopLevelOnly | ParseInfoFlag.NoDepthMarking);
                var nodeListFromChunk = chunkXml.SelectNodes(@"//JOIN[@type='inner']");
                hasInnerJoin = nodeListFromChunk.Count > 0;
            }

            if (tablesAndColumns.Tables.Count > 1 & hasInnerJoin)
            {
                hasInnerJoin = true;
                var sbMsg = string.Empty;
                if (result.Exception.InnerException != null)
                {
                    sbMsg = result.Exception.InnerException.Message + Environment.NewLine + Environment.NewLine +
                            Global.GetString(@"Hive connections do not support 'INNER JOIN' syntax. Use [LEFT|RIGHT|FULL] [OUTER|SEMI] JOIN syntax.");
                }
                else
                {
                    sbMsg = result.Exception.Message + Environment.NewLine + Environment.NewLine +
                            Global.GetString(@"Hive connections do not support 'INNER JOIN' syntax. Use [LEFT|RIGHT|FULL] [OUTER|SEMI] JOIN syntax.");
                }
                result.Exception = new DatabaseException(Global.GetString("Hive Inner Join Error"), result.Connection, new DatabaseException(sbMsg, 0, result.Connection));
            }

            return hasInnerJoin;
        }

        /// <summary>
        /// Flags a query over more than one table that has neither a JOIN keyword or node nor a
        /// UNION ALL, e.g. SELECT a.x FROM t1 a, t2 b WHERE a.id = b.id. The last parsed chunk
        /// decides. A hit replaces result.Exception with a Hive Join Error carrying the rewrite
        /// advice.
        /// </summary>
        private bool HasNonAnsiJoins(TablesAndColumns tablesAndColumns, CommandResult result)
        {
            bool hasNonAnsiJoins = false;
            bool hasUnionAll = false;
            bool containsKeywordJOIN = false;

            foreach (Quest.Toad.Parser.IParserChunk chunk in this.Parser.Chunks(result.Command))
            {
                var chunkXml = chunk.ParseInfo(ParseInfoFlag.ParseUserObjects | ParseInfoFlag.TopLevelOnly | ParseInfoFlag.NoDepthMarking);

                //  do not produce an error if a UNIOIN ALL is present
                var nodeListFromChunk = chunkXml.SelectNodes(@"//TOKEN[@cat='union_all']");
                hasUnionAll = nodeListFromChunk.Count > 0;

                //  check whether a keyword join is present because non-ansi joins can be combined with ansi joins (yuk).
                nodeListFromChunk = chunkXml.SelectNodes(@"//TOKEN[@value='JOIN']");
                containsKeywordJOIN = nodeListFromChunk.Count > 0;
                if (!containsKeywordJOIN)
                {
                    nodeListFromChunk = chunkXml.SelectNodes(@"//JOIN");
                    containsKeywordJOIN = nodeListFromChunk.Count > 0;
                }

            }

            hasNonAnsiJoins = (tablesAndColumns.Tables.Count > 1 && !containsKeywordJOIN && !hasUnionAll);

            if (hasNonAnsiJoins)
            {
                var sbMsg = string.Empty;
                if (result.Exception.InnerException != null)
                {
                    sbMsg = result.Exception.InnerException.Message + Environment.NewLine + Environment.NewLine +
                            Global.GetString(@"Hive connections do not support non-Ansi joins. Please rewrite your query using keyword 'JOIN'. Do not use 'INNER JOIN'.");
                }
                else
                {
                    sbMsg = result.Exception.Message + Environment.NewLine + Environment.NewLine +
                            Global.GetString(@"Hive connections do not support non-Ansi joins. Please rewrite your query using keyword 'JOIN'. Do not use 'INNER JOIN'.");
                }
                result.Exception = new DatabaseException(Global.GetString("Hive Join Error"), result.Connection, new DatabaseException(sbMsg, 0, result.Connection));
            }
            return hasNonAnsiJoins;
        }

        /// <summary>
        /// True as soon as any table or any column has an empty alias; tables are checked before
        /// columns, and one gap anywhere is enough.
        /// </summary>
        private bool CheckForMissingAliases(TablesAndColumns tablesAndColumns)
        {
            bool _missingAliases = false;
            foreach (TableName tableNameInfo in tablesAndColumns.Tables)
            {
                if (string.IsNullOrEmpty(tableNameInfo.Alias))
                {
                    _missingAliases = true;
                    break;
                }
            }

            foreach (ColumnName columnNameInfo in tablesAndColumns.Columns)
            {
                if (string.IsNullOrEmpty(columnNameInfo.Alias))
                {
                    _missingAliases = true;
                    break;
                }
            }

            return _missingAliases;
        }

        /// <summary>
        /// Uses the same findNames walk as RemoveHashes but keeps plain names instead of resolving
        /// them. A qualified name shrinks to its object part, the word MySQL becomes
        /// ExceptionConnectionTypeName, and a carriage return is kept. So MySQL error on a
        /// hashed-qualifier name orders becomes Data Service error on orders. Unknown column
        /// messages get a hint line appended, then the hub error lookup runs on the result.
        /// </summary>
        protected override string TranslateExceptionMessage(string message)
        {
            StringBuilder sb = new StringBuilder();
            Match m = findNames.Match(message);
            int last = 0;
            for (; m.Success; m = m.NextMatch())
            {
                if (m.Index != last)
                    sb.Append(message, last, m.Index - last);

                last = m.Index + m.Length;

                if (m.Groups[5].Length > 0)
                    sb.Append(ExceptionConnectionTypeName());


                else if (m.Groups[6].Length == 0)
                {
                    string value = m.Groups[3].Success ? (m.Groups[3].Value) : (m.Groups[4].Value);
                    sb.Append(value);
                }

                else
                    sb.Append(m.Groups[6].Value);

            }

            if (last != message.Length)
                sb.Append(message, last, message.Length - last);

            string exceptionString = sb.ToString();

            //  GLD-11897 if we detect an unknown column message, add a hint to the error message that may bring the user
            //  to the resolution.
            if (exceptionString.StartsWith(@"Unknown column"))
            {
                sb.AppendLine();
                sb.AppendLine(@"or the table does not have an alias.");
            }

            return ProcessHubErrors(sb.ToString());
        }

        internal string DatasetSchema
        {
            // Derived from the user name, e.g. user u1 gives data_u1.
            get { return @"data_" + this.ConnectOptions.UserName; }
        }

        /// <summary>
        /// Returns the database currently selected on the underlying connection
        /// 
        /// This function was replaced due to the addition of the ability to connect to multiple dbs, in which past executions
        /// determined a table referenced in a execution and if there are multiple dbs a db is chosen form it but the actual db may be 
        /// wrong for the future executions. This does grab the current configured db and return it. 
        /// </summary>
        /// <param name="connection">Underlying connection</param>
        /// <returns>
        ///     Current schema, or null in case the lookup query fails
        /// </returns>
        public override string CurrentSchema(IDbConnection connection)
        {
            //  is a HIVE2 connection, so don't refresh from the server.
            if (CloudUtils.IsItHIVE2(this) && !string.IsNullOrEmpty(lastDatabase))
                return lastDatabase;

            // For team servers the configured name is checked against hub_get_databases by
            // lowercase comparison and the server's own spelling is returned. A configured sales
            // matching a stored Sales returns Sales, and no row returns null. If another thread
            // holds the connection's sync object, null comes back at once rather than waiting.
            string dbConfiguredInToad = base.CurrentSchema(connection);

            if (!string.IsNullOrEmpty(dbConfiguredInToad))
            {
                if (IsTeamServer())
                {
                    object o = SyncObject(connection);
                    if (!Monitor.TryEnter(o)) return null;
                    try
                    {
                        using (IDbCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = String.Format("select database_name FROM hub_information_schema.hub_get_databases where lower(database_name) = {0}",
                                Scheme.Quote(this, dbConfiguredInToad));

                            using (IDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.Read() && !reader.IsDBNull(0))
                                {
                                    return reader.GetString(0);
                                }

                                return null;
                            }
                        }
                    }
                    finally
                    {
                        Monitor.Exit(o);
                    }
                }

            }

            return dbConfiguredInToad;
        }

        /// <summary>
        /// Returns the SSAS or GOOGLE_ANALYTICS object type specific for the connection.
        /// </summary>
        /// <param name="names">The list of names.</param>
        /// <param name="defaultSchema">The default schema.</param>
        /// <returns>
        /// Returns the SSAS or GOOGLE_ANALYTICS object type specific for the schema
        /// </returns>
        public override string GetDbObjectType(string[] names, string defaultSchema)
        {
          // Only single-part names are resolved. For SSAS the default schema's view list is
          // searched first, case-insensitively, then the SSAS query list; for GOOGLE_ANALYTICS the
          // cube-query list. A match returns that list's type name; anything else returns an empty
          // string.
          var type = CloudUtils.GetProviderName(this);
          if ((type.Equals("SSAS")) && (names.Length == 1))
            {
                foreach (ITrl item in TrlScheme.CreateTrl(TypeTrlPath + "VIEW/" + TrlParser.Encode(DefaultSchema), this).GetTrls())
                {
                    if (String.Compare(item.Name, names[0], true) == 0)
                    {
                        return "VIEW";
                    }
                }
                foreach (ITrl item in TrlScheme.CreateTrl(TypeTrlPath + Quest.Toad.CloudDB.Trl.SSAS.Queries.SSASQueryListTrl.TypeView + "/" + TrlParser.Encode(DefaultSchema), this).GetTrls())
                {
                    if (String.Compare(item.Name, names[0], true) == 0)
                    {
                        return Quest.Toad.CloudDB.Trl.SSAS.Queries.SSASQueryListTrl.TypeView;
                    }
                }

            }

            if (type.Equals("GOOGLE_ANALYTICS") && (names.Length == 1))
            {
                foreach (ITrl item in TrlScheme.CreateTrl(TypeTrlPath + Quest.Toad.CloudDB.Trl.GA.GAQueryListTrl.CubeQuery + "/" + TrlParser.Encode(DefaultSchema), this).GetTrls())
                {
                    if (String.Compare(item.Name, names[0], true) == 0)
                    {
                        return Quest.Toad.CloudDB.Trl.GA.GAQueryListTrl.CubeQuery;
                    }
                }

            }

            return String.Empty;
        }

        /// <summary>
        /// Root types of the odbc connection
        /// </summary>
        public override ITrl[] GetTypeTrlAlternatives()
        {
            // Team servers offer five alternative roots, all under TypeTrlPath with different
            // suffixes; other connections get null, not an empty array.
            if (this.IsTeamServer())
            {
                List<ITrl> retval = new List<ITrl>();
                retval.Add(new CloudTypeListTrl(TypeTrlPath, this));
                retval.Add(new CloudDatasourceTypeListTrl(TypeTrlPath + "DATASOURCE", this));
                retval.Add(new CloudCreatedByTypeListTrl(TypeTrlPath + "CREATEDBY", this));
                retval.Add(new CloudObjectTypeListTrl(TypeTrlPath + "OBJECT", this));
                retval.Add(new CloudAllTypeListTrl(TypeTrlPath + "ALLTYPES", this));
                return retval.ToArray();
            }
            else
                return null;
        }

        /// <summary>
        /// Gets the parser specific for the connectoin
        /// </summary>
        /// <value>QP5 parser</value>
        public override Quest.Toad.Parser.IParser Parser
        {
            get
            {
                // Builds a new shell on each access, after the static Shell.Init. OBIEE,
                // GOOGLE_ANALYTICS and SSAS use MySQL5 extensions with loose keyword checks. FORCE
                // uses the Language.Informix7 grammar with ?:? parameters and returns early. HIVE
                // uses FastAntlr unless InternalCall is set, and everything else the generic
                // grammar, both with DotDot. All but FORCE take colon-prefixed parameters. The
                // batch regex matches lines whose first non-blank text, after an optional fixed
                // keyword in any letter case, is a colon.
                Shell.Init();
                var shell = new Shell(Language.Generic);
                shell.SetParseInfoVersion(ParseInfoVersion.QPro11_12);
                CloudDBConnectMediator mediator = ConnectOptions as CloudDBConnectMediator;
                if (mediator != null && (mediator.SubProviderType == "OBIEE" || mediator.SubProviderType == "GOOGLE_ANALYTICS" || mediator.SubProviderType.Equals("SSAS")))
                {
                    shell.SetLanguageExtensions(LanguageExtensions.MySQL5
                                                | LanguageExtensions.LooseKeywordCheck);
                }
                else if (mediator != null && mediator.SubProviderType == "FORCE")
                {
                    shell = new Shell(Language.Informix7);
                    shell.SetLanguageExtensions(LanguageExtensions.DotDot);
                    shell.SetParseInfoVersion(ParseInfoVersion.QPro11_12);
                    shell.UserBatchRegexp = "^([ \t]*[tT][oO][aA][dD])?[ \t]*:.*$";
                    shell.ParameterPrefix = "?:?";
                    return new Quest.Toad.Parser.ParserShell(shell);
                }
                else if (mediator != null && mediator.SubProviderType == "HIVE" && !InternalCall)
                {
                    shell = new Shell(Language.FastAntlr);
                    shell.SetParseInfoVersion(ParseInfoVersion.QPro11_12);
                    shell.SetLanguageExtensions(LanguageExtensions.DotDot);
                }
                else
                {
                    shell.SetLanguageExtensions(LanguageExtensions.DotDot);
                }

                shell.UserBatchRegexp = "^([ \t]*[tT][oO][aA][dD])?[ \t]*:.*$";
                shell.ParameterPrefix = ":";
                return new Quest.Toad.Parser.ParserShell(shell);
            }
        }

        public bool SupportParameters
        {
            get
            {
                // Only BO_QUERY sources accept parameters.
                return ConnectOptions.SubProviderType == "BO_QUERY";
            }
        }
        #endregion Overriden methods


        #region TeamServer version methods
        public DatabaseVersion IntelligenceCentralVersion
        {
            get
            {
                // Parsed once from GetServerVersion, which a subclass may override, and cached for
                // the life of the connection.
                if (_intelligenceCentralVersion == null)
                {
                    string tsVersion = GetServerVersion(this);
                    _intelligenceCentralVersion = new DatabaseVersion(tsVersion);
                }

                return _intelligenceCentralVersion;
            }
        }

        public bool? DebugMode
        {
            get
            {
                // Lifted comparison: a null level compares as false, so this is true only for a
                // known level above 0 and is never null.
                return (_currentAppServerLogLevel > 0 );
            }
        }

        public bool InternalCall
        {
            get { return _internalCall; }
            set { _internalCall = value; }
        }

        /// <summary>
        /// Each IsTeamServerNN helper passes its version text to IsTeamServerVersion. With greater
        /// set it means that version or newer; without it, the same major and minor.
        /// </summary>
        public static bool IsTeamServer21(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"2.1", greater);
        }
        public static bool IsTeamServer22(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"2.2", greater);
        }
        public static bool IsTeamServer23(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"2.3", greater);
        }
        public static bool IsTeamServer24(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"2.4", greater);
        }
        public static bool IsTeamServer25(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"2.5", greater);
        }
        /// <summary>
        /// Same result as IsTeamServer34 with greater set.
        /// </summary>
        public static bool IsTeamServer34OrGreater(IConnection connection)
        {
            return IsTeamServerVersion(connection, @"3.4", true);
        }
        public static bool IsTeamServer26(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"2.6", greater);
        }
        public static bool IsTeamServer27(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"2.7", greater);
        }
        public static bool IsTeamServer30(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"3.0", greater);
        }

        public static bool IsTeamServer33(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"3.3", greater);
        }        

        public static bool IsTeamServer34(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"3.4", greater);
        }
        
        public static bool IsTeamServer50(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"5.0", greater);
        }

        /// <summary>
        /// Three-part threshold: 5.0.3 or newer.
        /// </summary>
        public static bool DoesRALLEREXEnhanceKeyLength(IConnection connection)
        {
            return IsTeamServerVersion(connection, @"5.0.3", true);
        }

        public static bool IsTeamServer512(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"5.1.2", greater);
        }

        // GLD-11785 add support for RALLEREX 5.3.0 supporting DECIMAL.
        public static bool IsTeamServer53(IConnection connection, bool greater)
        {
            return IsTeamServerVersion(connection, @"5.2.2", greater);
        }

        /// <summary>
        /// Uses the 5.0-or-newer test.
        /// </summary>
        public static bool DoesRALLEREXSupportDecimal(IConnection connection)
        {
            return IsTeamServer50(connection, true);
        }

        /// <summary>
        /// Defaults lazily to InnoDB.
        /// </summary>
        public override String GetMaterializationEngine()
        {
            if (String.IsNullOrEmpty(materializationEngine))
            {
                materializationEngine = "InnoDB";
            }
            return materializationEngine;
        }

        /// <summary>
        /// Bind variables start at 3.3; StatementParameters and Adapter both gate on this.
        /// </summary>
        public static bool IsTeamServerWithBindVariables(IConnection connection)
        {
            return IsTeamServerVersion(connection, @"3.3", true);
        }

        /// <summary>
        /// Strictly newer than 2.7.0, unlike IsTeamServer27 with greater, which also accepts 2.7.0.
        /// </summary>
        public static bool IsGreateThan27(IConnection connection)
        {
            return IsTeamServerVersionGreater(connection, 2, 7, 0);
        }

        /// <summary>
        /// Compares major, then minor, then build, moving on only on a tie; true only for a
        /// positive difference. Against 2,7,0: 2.7.1 gives build difference 1 and true, 2.7.0 gives
        /// 0 and false, 2.6.9 gives minor difference -1 and false. Connections that are not a
        /// CloudDBConnection give false.
        /// </summary>
        private static bool IsTeamServerVersionGreater(IConnection connection, int major, int minor, int build)
        {
            var tsConnection = connection as CloudDBConnection;
            if (tsConnection == null)
                return false;

            var otherVersion = tsConnection.IntelligenceCentralVersion;
            int difference = otherVersion.Major - major;
            if (difference == 0)
            {
                difference = otherVersion.Minor - minor;
                if (difference == 0)
                    difference = otherVersion.Build - build;
            }

            return difference > 0;
        }

        /// <summary>
        /// Connections that are not a CloudDBConnection, and those whose SkipCheckServerVersion
        /// returns true, never match. With greater, DatabaseVersion's &gt;= decides. Otherwise only
        /// major and minor must match, so 2.7.4 matches 2.7 but 2.8.0 does not.
        /// </summary>
        private static bool IsTeamServerVersion(IConnection connection, string version, bool greater)
        {
            var tsConnection = connection as CloudDBConnection;
            if (tsConnection == null)
                return false;

            if (tsConnection.SkipCheckServerVersion())
                return false;

            var checkVersion = new DatabaseVersion(version);

            if (greater) return tsConnection.IntelligenceCentralVersion >= checkVersion;

            return tsConnection.IntelligenceCentralVersion.Major == checkVersion.Major &&
                   tsConnection.IntelligenceCentralVersion.Minor == checkVersion.Minor;
        }

        /// <summary>
        /// Loads and caches the version string if missing, then parses its first three characters
        /// as a double. It returns true only when that exceeds RALLEREX_CURRENT_VERSION; a shorter
        /// or unparsable string gives false.
        /// </summary>
        private bool IsFutureTeamServerVersion()
        {
            if (String.IsNullOrEmpty(_versionString))
                _versionString = CloudDBConnection.GetTeamServerVersion(this);

            double vSeq = 0;
            bool parsed = _versionString.Length >= 3 && Double.TryParse(_versionString.Substring(0, 3), out vSeq);

            return (parsed && vSeq > Double.Parse(RALLEREX_CURRENT_VERSION));
        }

        /// <summary>
        /// Takes the first three characters: 4.3.1 gives 4.3, which meets the 4.3 baseline; 3.9.2
        /// gives 3.9, which does not; 10.1 gives 10., which parses as 10. If the characters do not
        /// parse, a string starting with the baseline still counts. Non-team-server connections get
        /// an empty version and so false.
        /// </summary>
        public static bool IsCurrentTeamServer(IConnection connection)
        {
            if (!(connection is CloudDBConnection)) return false;
            var tsVersion = CloudDBConnection.GetTeamServerVersion(connection);
            double vSeq = 0;
            bool parsed = tsVersion.Length >= 3 && Double.TryParse(tsVersion.Substring(0, 3), NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out vSeq);

            if (parsed)
                return vSeq >= Double.Parse(RALLEREX_CURRENT_VERSION, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            return tsVersion.StartsWith(RALLEREX_CURRENT_VERSION);
        }

        public static bool IsFutureTeamServer(IConnection connection)
        {
            var tsConnection = connection as CloudDBConnection;
            return tsConnection != null && tsConnection.IsFutureTeamServerVersion();
        }


        /// <summary>
        /// Virtual hook used by IntelligenceCentralVersion; the default reads the team-server build
        /// version.
        /// </summary>
        public virtual string GetServerVersion(IConnection connection)
        {
            return CloudDBConnection.GetTeamServerVersion(connection);
        }
        /// <summary>
        /// Returns an empty string for anything but a team server. A cached _versionString is
        /// reused. Otherwise build_version is queried on an External connection and cached, so an
        /// empty answer is queried again next time.
        /// </summary>
        public static string GetTeamServerVersion(IConnection connection)
        {

            string tsVersion = string.Empty;
            var tsConnection = connection as CloudDBConnection;
            if (tsConnection == null || !(tsConnection.IsTeamServer()))
                return tsVersion;

            if (!string.IsNullOrEmpty(tsConnection._versionString))
                return tsConnection._versionString;

            Utils.Logger.DebugStart("GetTeamServerVersion", "");
            using (var reader = tsConnection.Query(ConnectionType.External, "select build_version from hub_information_schema.hub_get_version"))
            {
                if (reader.Read())
                {
                    tsVersion = reader.GetString(0);
                }
            }
            Utils.Logger.DebugEnd("GetTeamServerVersion", "");

            tsConnection._versionString = tsVersion;
            return tsVersion;
        }

        /// <summary>
        /// Short codes for known sub-providers; any other code is returned as is, and
        /// GetPublishingName special-cases a TeamServer result.
        /// </summary>
        protected override string GetPublishingPrefix()
        {
            switch (ConnectOptions.SubProviderType)
            {
                case "BO_QUERY":
                    return "BO";
                case "FORCE":
                    return "SF";
                case "OBIEE":
                    return "OBI";
                case "GOOGLE_ANALYTICS":
                    return "GA";
                case "AZUREDATAMARKET":
                    return "ADM";
                case "HIVE":
                    return "HV";
                default:
                    return this.ConnectOptions.SubProviderType;
            }
        }

        /// <summary>
        /// Joins prefix and data-source name with underscores, placing the schema between them for
        /// HIVE2 and appending it for team servers, then keeps the first 64 characters. With prefix
        /// HV, schema s and name n, HIVE2 gives HV_s_n. A team server whose prefix is TeamServer
        /// becomes RALLEREX_n_s and sets schemaSpecific.
        /// </summary>
        public override string GetPublishingName(string schema, bool isRALLEREXSupportNoSchema, out bool schemaSpecific)
        {
            schemaSpecific = false;
            string prefix = GetPublishingPrefix();
            // Team Server sources are published with the prefix RALLEREX and are marked as
            // schema-specific.
            if (prefix == "TeamServer")
            {
                schemaSpecific = true;
                prefix = "RALLEREX";
            }

            string result = null;
            if (CloudUtils.IsItHIVE2(this))
            {
                result = prefix + "_" + schema + "_" + GetCloudDbDataSourceName(this);
            }
            else
                result = prefix + "_" + GetCloudDbDataSourceName(this);

            if (IsTeamServer())
            {
                result = result + "_" + schema;
            }

            if (result.Length > 64)
            {
                result = result.Substring(0, 64);
            }

            return result;
        }

        /// <summary>
        /// Starts from the mediator's RALLEREXPublishingName and, when a configuration exists,
        /// derives a name from it by sub-provider. BO_QUERY and OBIEE keep the URL's host part.
        /// FORCE keeps the host minus the service domain suffix. HIVE appends a marker for SSH or
        /// the Hive2 login mode. Other sub-providers, or configurations without the expected node,
        /// keep the publishing name.
        /// </summary>
        private static string GetCloudDbDataSourceName(IConnection sourceConnection)
        {
            string result = sourceConnection.ConnectOptions.RALLEREXPublishingName;
            CloudDBConnectMediator clDB = sourceConnection.ConnectOptions as CloudDBConnectMediator;
            if (string.IsNullOrEmpty(clDB.Configuration))
                return result;

            string xmlValue = HubEncryption.ConvertConfigurationPasswords(clDB.Configuration, Encryption.CurrentEncryptionAlgorithm, new Encryption.PlainTextSymmetricAlgorithm());
            XmlDocument xmlDoc = new XmlDocument();
            if (xmlValue != null)
            {
                xmlDoc.LoadXml(xmlValue);
                switch (clDB.SubProviderType)
                {
                    case "BO_QUERY":
                        XmlNodeList nodesBO = xmlDoc.SelectNodes("Config/URL");
                        if ((nodesBO != null) && (nodesBO.Count > 0))
                        {
                            Regex r = new Regex(@"^(((ht|f)tp(s?))\://)?[-:a-zA-Z0-9].*?[/]", RegexOptions.CultureInvariant);
                            string m = r.Match(nodesBO[0].InnerText).Value;
                            m = m.Replace(@"http://", string.Empty);
                            m = m.Replace(@"https://", string.Empty);
                            m = m.Replace(@"/", string.Empty);
                            result = m;
                        }

                        break;
                    case "FORCE":
                        XmlNodeList nodesSF = xmlDoc.SelectNodes("Config/Uri");
                        if ((nodesSF != null) && (nodesSF.Count > 0))
                        {
                            // The pattern must match the whole URI and the scheme is stripped.
                            // Unless the text contains the login host, it is uppercased and the
                            // service domain suffix removed, leaving the instance name in
                            // uppercase.
                            Regex r = new Regex(@"^(https?:\/\/)?([\da-z\.-]+)\.([a-z\.]{2,6})([\/\w \.-]*)*\/?$", RegexOptions.CultureInvariant);
                            string m = r.Match(nodesSF[0].InnerText).Value;
                            m = m.Replace(@"http://", string.Empty);
                            m = m.Replace(@"https://", string.Empty);
                            if (!m.ToUpper().Contains("LOGIN.SALESFORCE.COM"))
                            {
                                m = m.ToUpper().Replace(@".SALESFORCE.COM", string.Empty);
                            }
                            result = m;
                        }

                        break;
                    case "HIVE":
                        {
                            // Hive2Mode True selects the Hive2 rules. A missing or empty node
                            // means Hive1, which appends _SSH when SSHMode is True or an SSHUser
                            // is given.
                            bool isHive2 = false;
                            XmlNodeList nodesHIVE = xmlDoc.SelectNodes("Config/Hive2Mode");
                            if ((nodesHIVE != null) && (nodesHIVE.Count > 0) && (!string.IsNullOrEmpty(nodesHIVE[0].InnerText)))
                            {
                                isHive2 = nodesHIVE[0].InnerText.Equals("True");
                            }

                            if (!isHive2)
                            {
                                //hive1
                                bool isSSH = false;
                                nodesHIVE = xmlDoc.SelectNodes("Config/SSHMode");
                                if ((nodesHIVE != null) && (nodesHIVE.Count > 0) && (!string.IsNullOrEmpty(nodesHIVE[0].InnerText)) && (nodesHIVE[0].InnerText.Equals("True")))
                                {
                                    isSSH = true;
                                }

                                if (!isSSH)
                                {
                                    nodesHIVE = xmlDoc.SelectNodes("Config/SSHUser");
                                    if ((nodesHIVE != null) && (nodesHIVE.Count > 0) && (!string.IsNullOrEmpty(nodesHIVE[0].InnerText)))
                                    {
                                        isSSH = true;
                                    }
                                }

                                if (isSSH)
                                {
                                    result += @"_SSH";
                                }
                            }
                            else
                            {
                                //hive2
                                string loginMode = string.Empty;
                                nodesHIVE = xmlDoc.SelectNodes("Config/LoginMode");
                                if ((nodesHIVE != null) && (nodesHIVE.Count > 0))
                                {
                                    loginMode = nodesHIVE[0].InnerText;
                                }

                                // Username and password appends _PWD when a password is stored and
                                // _NAM when not; Kerberos appends _KRB; any other mode appends
                                // nothing.
                                switch (loginMode)
                                {
                                    case @"Username and password":
                                        nodesHIVE = xmlDoc.SelectNodes("Config/Password");
                                        string loginCred = string.Empty;
                                        if ((nodesHIVE != null) && (nodesHIVE.Count > 0))
                                        {
                                            loginCred = nodesHIVE[0].InnerText;
                                        }

                                        result += string.IsNullOrEmpty(loginCred) ? @"_NAM" : @"_PWD";
                                        break;
                                    case @"Kerberos":
                                        result += @"_KRB";
                                        break;
                                }
                            }
                        }
                        break;
                    case "OBIEE":
                        XmlNodeList nodesOBI = xmlDoc.SelectNodes("Config/URL");
                        if ((nodesOBI != null) && (nodesOBI.Count > 0))
                        {
                            Regex r = new Regex(@"^(((ht|f)tp(s?))\://)?[-:a-zA-Z0-9].*?[/]", RegexOptions.CultureInvariant);
                            string m = r.Match(nodesOBI[0].InnerText).Value;
                            // Unlike BO_QUERY, a URL without a slash falls back to the raw text
                            // before scheme and slash removal.
                            if (string.IsNullOrEmpty(m))
                            {
                                m = nodesOBI[0].InnerText;
                            }
                            m = m.Replace(@"http://", string.Empty);
                            m = m.Replace(@"https://", string.Empty);
                            m = m.Replace(@"/", string.Empty);
                            result = m;
                        }

                        break;
                }
            }

            return result;
        }
        #endregion TeamServer version methods

        /// <summary>
        /// Returns the date range for displaying after generating a SqlWhere clause.
        /// </summary>
        /// <param name="dateRange"></param>
        /// <returns></returns>
        public override string GetDisplayDateRange(string dateRange)
        {
            // GOOGLE_ANALYTICS date ranges that SqlBuilder can resolve to calendar-day bounds
            // display as = d when both bounds are equal. Otherwise they display as BETWEEN the
            // first and then the second bound. Everything else uses the base display.
            CloudDBConnectMediator clDB = this.ConnectOptions as CloudDBConnectMediator;
            String stringEndDate;
            String stringStartDate;
            if (clDB != null && clDB.SubProviderType == "GOOGLE_ANALYTICS"   
                    &&  SqlBuilder.GetCalendarDaysBounds(dateRange, out stringEndDate, out stringStartDate))
            {
                //  need to special case google analytics dates as they using inclucive rather than exclusive dates
                //  team server reduces that down to a limit to a single day.  If we try and display this within the query
                //  builder that will result in REALLY confusing messages about whether querying 'Dimension1 = Dimension1' 
                //  will end up with an 'In dimension 1' but not in dimesion 2 type query.
                if (stringEndDate == stringStartDate)    //  dates are identical
                    return string.Format(@"= {0}", stringEndDate);
                else    //  date are not identical, display a range of dates.
                    return string.Format(@"BETWEEN {0} and {1}", stringEndDate, stringStartDate);
            }
            return base.GetDisplayDateRange(dateRange);
        }

        #region Overriding ODBC Connection strings
        protected override string GetPortAttributeForODBCString(MySqlConnectMediator mediator)
        {
            // Team servers use the RALLEREX port when the app server reports it; otherwise the
            // mediator's Port is used, e.g. PORT=3306;.
            int port = mediator.Port;
            var tsConn = mediator as TeamServerConnectMediator;
            if (tsConn != null)
            {
                bool failedToGetPort;
                var portNo = AppServerCalls.GetRALLEREXPortNumber(tsConn, out failedToGetPort);
                if (!failedToGetPort)
                    port = portNo;
            }
            return String.Format(@"PORT={0};", port);
        }
        #endregion


        /// <summary>
        /// Null means not computed yet; an empty string is a valid cached value meaning the clocks
        /// roughly agree.
        /// </summary>
        private string _timeDifference = null;

        /// <summary>
        /// Computed once per connection and cached, including the empty result. The server's NOW()
        /// is compared with the client clock read just before the query, and a NULL server time
        /// counts as no difference. After RoundToNearestMinutes(15), a result strictly between -3
        /// and 3 minutes gives an empty string. Otherwise the absolute hours and minutes fill an
        /// ahead or behind message.
        /// </summary>
        public string GetTimeDifference()
        {
            if (_timeDifference == null)
            {
                DateTime clientTime = DateTime.Now;
                DateTime serverTime = DateTime.Now;
                using (IDataReader reader = Query(ConnectionType.External, @"select Now()"))
                {
                    if (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                            serverTime = reader.GetDateTime(0);
                    }

                }

                TimeSpan diff = serverTime - clientTime;

                diff = diff.RoundToNearestMinutes(15);

                int h = diff.Hours;
                int m = diff.Minutes;

                if (diff.TotalMinutes < 3 && diff.TotalMinutes > -3)
                    _timeDifference = string.Empty;
                else if (diff.TotalMinutes > 0)
                    _timeDifference = Global.GetString("Note: Server time is approximately {0} hour(s) and {1} minute(s) ahead of client! All times shown are server time!", Math.Abs(h), Math.Abs(m));
                else
                    _timeDifference = Global.GetString("Note: Server time is approximately {0} hour(s) and {1} minute(s) behind of client! All times shown are server time!", Math.Abs(h), Math.Abs(m));

            }

            return _timeDifference;
        }

        /// <summary>
        /// Applies only to editor executions against 3.3+ team servers outside workflow mode. Bind
        /// variables found in the SQL are edited in a dialog on the UI thread. OK saves them under
        /// this connection's type and returns their parameters, adding back the duplicates
        /// LoadBindVariables removed. Cancel raises CommandCanceledByUserDatabaseException. With no
        /// variables, the base logic decides.
        /// </summary>
        public override object[] StatementParameters(string sql, SpecialExecuteContext context, IParserChunk chunk)
        {
            if (!Global.WorkflowMode && IsTeamServerWithBindVariables(this) && context.ExecutedFromEditor)
            {
                HashSet<string> listOfDuplicits;
                using (var variables = PublishingHelper.LoadBindVariables(this, sql, out listOfDuplicits))
                {
                    if (variables != null)
                    {
                        bool exc = false;
                        var parameters = Global.InvokeOrDirectly<IDataParameter[]>(new Func<IDataParameter[]>(() =>
                        {
                            using (var bvf = new BindVariablesForm(this))
                            {
                                bvf.ParameterControl.Variables = variables;
                                if (bvf.ShowDialog() == DialogResult.OK)
                                {
                                    Global.BindVariables.Update(this.TypeTrl, bvf.ParameterControl.Variables);
                                    return bvf.ParameterControl.GetParameters();
                                }
                                else
                                    exc = true;
                                return null;
                            }
                        }), DispatcherPriority.Normal);
                        if (exc)
                            throw new CommandCanceledByUserDatabaseException();

                        parameters = PublishingHelper.AddRemovedDuplicitParameters(this, parameters, listOfDuplicits);

                        return parameters;
                    }
                }
            }

            return base.StatementParameters(sql, context, chunk);
        }



        public override ToadDataAdapter Adapter(IDbConnection connection, string sql, params object[] parameter)
        {
            // With bind-variable support and parameters present, the SQL gets an apply-parameters
            // hint, and the parameter array may be replaced through ref before the base adapter is
            // built.
            if (IsTeamServerWithBindVariables(this) && parameter != null)
            {
                sql = PublishingHelper.AddApplyParametersHint(this, sql, ref parameter);
            }

            return base.Adapter(connection, sql, parameter);
        }


        /// <summary>
        /// Overridable switch: returning true makes every IsTeamServerVersion check false.
        /// </summary>
        public virtual bool SkipCheckServerVersion()
        {
            return false;
        }

        public static bool IsSupportScriptUniqueID(IConnection connection)
        {
            return IsSupportFuture(connection, "FN.Publish.Script.UniqueID");
        }

        public static bool IsSupportScheduleEndDate(IConnection connection)
        {
            return IsSupportFuture(connection, "FN.Schedule.EnableEndDate");
        }

        /// <summary>
        /// A feature counts as supported only when its server property reads true in any letter
        /// case.
        /// </summary>
        private static bool IsSupportFuture(IConnection connection, string futureName)
        {
            var value = GetSupportFutureValue(connection, futureName);
            return value.Equals("true", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns an empty string for an empty name, a null or non-team-server connection, or a
        /// missing property row; the name is quoted into the lookup query.
        /// </summary>
        private static string GetSupportFutureValue(IConnection connection, string futureName)
        {
            var result = "";
            if (String.IsNullOrEmpty(futureName)) return result;
            if (connection == null) return result;
            var tsConnection = connection as CloudDBConnection;
            if (tsConnection == null || !(tsConnection.IsTeamServer())) return result;
            string sql = string.Format("select property_value from hub_information_schema.hub_get_server_properties where property_name={0}", tsConnection.Scheme.Quote(tsConnection, futureName));
            using (var reader = tsConnection.Query(ConnectionType.External, sql))
            {
                if (reader.Read())
                {
                    result = reader.GetString(0);
                }
            }
            return result;
        }
    }
}
