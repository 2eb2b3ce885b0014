/*
 * Manages the Data Hub MySQL engine. It checks a connection for the HUB plugin and its information
 * schema, saves a base64 support bundle as a zip file, and sets up the embedded engine.
 * InitHubEngine resolves the data directory and the migration source from Global.Settings.
 * MoveHubDataFolders then relocates the conf and data folders through CopyHubFiles and
 * DeleteHubFiles. The resulting paths go to HubGuardian.StartGuardian, and the directory is stored
 * in the registry. Other helpers run mysqladmin with quoted arguments, probe a local port, and
 * validate a remote server on port 3306.
 */
namespace Quest.Toad.CloudDB
{
    using Db;
    using Quest.Toad.Analyst;
    using Quest.Toad.CloudDB.Settings;
    using Quest.Toad.MySQL;
    using SupportBundle;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.Text.RegularExpressions;
    using ToadRegistry = Quest.Toad.ToadRegistry;
    using Util;
    using Map;
    using Microsoft.Win32;
    using MySql.Data.MySqlClient;

    public static class HubDatabaseMetaOperations
    {
        private const string LOGMODULE = "HUBMETAOPERATIONS";
        /// <summary>
        /// Number of InitHubEngine calls currently inside the locked section; it is only changed
        /// while hubEngineInitLock is held, and it drops back to zero in the finally block.
        /// </summary>
        private static int hubEngineInitCount = 0;
        private static object hubEngineInitLock = new object();

        public const String HubDatasourceNamespaceUri = "http://wiki.hubschemas.example/index.php/Xmlns/datasource";
        public const String HubTableNamespaceUri = "http://wiki.hubschemas.example/index.php/Xmlns/table";
        public const String XMLSchemaNamespaceUri = "http://www.w3.org/2001/XMLSchema-instance";
        public const String SchemaDatasourceLocationUri = "http://wiki.hubschemas.example/index.php/Xmlns/datasource datasource.xsd";
        public const String SchemaTableLocationUri = "http://wiki.hubschemas.example/index.php/Xmlns/table table.xsd";

        private const string HUB_ENV_VAR = "HUB_CONF_PATH";
        public const string HubDataFolder = "data";
        public const string HubConfFolder = "conf";

        /// <summary>
        /// The plugin query returns at most the matching row, so whether the first Read succeeds is
        /// the whole answer; an inactive or absent HUB plugin gives false.
        /// </summary>
        public static Boolean MySQLServerContainsHUBEngine(IDbConnection conn)
        {
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select plugin_name from information_schema.plugins where plugin_name = 'HUB' and plugin_status = 'ACTIVE';";
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    Boolean result = reader.Read();
                    DebugLogging.Debug(LOGMODULE, "HubDatabaseMetaOperations.MySQLServerContainsHUBEngine({0}): {1}", conn.Database, result.ToString());
                    return result;
                }
            }
        }

        /// <summary>
        /// Reads the full SHOW DATABASES list and stops at the first exact, case-sensitive match of
        /// hub_information_schema; an empty list leaves the result false.
        /// </summary>
        public static Boolean MySQLServerContainsHubSchemaDatabase(IDbConnection conn)
        {
            Boolean result = false;
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SHOW DATABASES;";
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (reader.GetString(0) == "hub_information_schema")
                        {
                            result = true;
                            break;
                        }
                    }

                    DebugLogging.Debug(LOGMODULE, "HubDatabaseMetaOperations.MySQLServerContainsHUBEngine({0}): {1}", conn.Database, result.ToString());
                    return result;
                }
            }
        }

        /// <summary>
        /// Locking on the connection object serializes support-bundle requests that share it. The
        /// returned path lives under the application data directory and is overwritten on each call
        /// for the same name.
        /// </summary>
        public static String GetHUBsupportBundleZipFile(string name, IDbConnection conn)
        {
            lock (conn)
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select support_data from hub_information_schema.hub_get_support_data";
                    String support_bundle_base64Encoded = (String)cmd.ExecuteScalar();
                    // Every character outside A-Z, a-z and 0-9 becomes an underscore, so the name
                    // "My Hub-1" gives the file My_Hub_1.zip.
                    Regex invalidCharsReplace = new Regex("(?:[^A-Za-z0-9])");
                    String replacedName = invalidCharsReplace.Replace(name, "_");
                    String fileName = replacedName + ".zip";
                    String tmpZipFilePath = Path.Combine(Global.ApplicationDataDirectory, fileName);
                    // Any leftover file of the same name is removed first, so the bundle is
                    // written fresh.
                    if (File.Exists(tmpZipFilePath))
                        File.Delete(tmpZipFilePath);

                    FileStream fileStream = new FileStream(tmpZipFilePath, FileMode.Create);
                    // The scalar is decoded as base64; if the column is not valid base64,
                    // FromBase64String throws before anything is written.
                    var base64EncodedBytes = Convert.FromBase64String(support_bundle_base64Encoded);
                    BinaryWriter binWriter = new BinaryWriter(fileStream);
                    binWriter.Write(base64EncodedBytes);
                    binWriter.Close();
                    return tmpZipFilePath;
                }
            }

        }

        /// <summary>
        /// Call order is: choose the data directory, choose the migration source, move folders,
        /// start the guardian, then write the registry. Each step uses the directory produced by
        /// the step before it.
        /// </summary>
        internal static void InitHubEngine(Quest.Toad.Db.Connection conn)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.InitHubEngine({0})", conn?.Description);

            // A second thread that gets here while another call is running waits on the lock
            // below; once the first call has finished and the count is back to zero, the second
            // thread passes the inner check. Only a re-entrant call on the thread that already
            // holds the lock still sees a count above zero and throws.
            if (hubEngineInitCount > 0)
            {
                Console.WriteLine("entered: Encountered multiple concurrent calls into InitHubEngine");
                DebugLogging.Debug(LOGMODULE, "entered: Encountered multiple concurrent calls into InitHubEngine");
                lock (hubEngineInitLock)
                {
                    if (hubEngineInitCount > 0)
                    {
                        throw new Exception("Made two calls into the InitHubEngine on the same thread. Aborting");
                    }
                }
            }

            lock (hubEngineInitLock)
            {
                hubEngineInitCount++;
                try
                {
                    // With a null connection the mediator is null, and StartGuardian then skips
                    // publishing ports. A ConnectOptions object of any other type makes this cast
                    // throw InvalidCastException.
                    var mediator = (MySqlConnectMediator)conn?.ConnectOptions;

                    // The v57 folder setting wins; an empty setting falls back to the product's
                    // default internal data directory.
                    string dataDirectory = Global.Settings.DataHubDataFolder_v57;

                    if (String.IsNullOrEmpty(dataDirectory))
                    {
                        dataDirectory = ProductIdentity.Instance.InternalDatabaseDataDirectory;
                    }

                    dataDirectory = LocalDBProductIdentity.ReplaceSystem32WithSysWOW64(dataDirectory);

                    string migrateFrom = "";
                    // Migration source precedence is the saved DataHubDataFolder, then the old
                    // analyst hub folder under local app data, then the v56 default directory.
                    if (Global.Settings.NeedDoDataMigraion_v57)
                    {
                        migrateFrom = Global.Settings.DataHubDataFolder;

                        if (String.IsNullOrEmpty(migrateFrom))
                        {
                            string oldPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Example Vendor\Toad for Data Analysts Hub Data");
                            // The old folder is only used when it exists and holds more than one
                            // subdirectory. When chosen, it is also written back into
                            // DataHubDataFolder.
                            if (Directory.Exists(oldPath) && Directory.GetDirectories(oldPath).Length > 1)
                            {
                                DebugLogging.Debug(LOGMODULE, "Found old TDA data hub folder : {0}", oldPath);
                                migrateFrom = Global.Settings.DataHubDataFolder = oldPath;
                            }
                            else
                            {
                                migrateFrom = ProductIdentity.Instance.InternalDatabaseDataDirectory_v56;
                            }
                        }

                        migrateFrom = LocalDBProductIdentity.ReplaceSystem32WithSysWOW64(migrateFrom);
                    }
                    else
                    {
                        DebugLogging.Debug(LOGMODULE, "NeedDoDataMigraion_v57 in settings.xml is already set to false");
                    }


                    // May replace dataDirectory with a newly configured folder once its files have
                    // been moved, so the paths below must be built after this call.
                    MoveHubDataFolders(ref dataDirectory);

                    string dataLocation = Path.Combine(dataDirectory, HubDataFolder);
                    string confLocation = Path.Combine(dataDirectory, HubConfFolder);
                    string tempdir = Path.Combine(dataDirectory, "tempdir");

                    // Blocks until the engine answers or StartGuardian throws; the mediator's
                    // ports are set inside it.
                    HubGuardian.StartGuardian(tempdir, dataLocation, confLocation, migrateFrom, mediator);

                    string subkey = ToadRegistry.RegistryKeyNameApp(MapValidation.AppRegistrySubKeyName, null, null,
                        MapValidation.ApplicationShortVersion.Version, null);
                    // The value is written only when the per-user application key already exists;
                    // the key is opened for writing and not created here.
                    var regKey = Registry.CurrentUser.OpenSubKey(subkey, true);
                    if (regKey != null)
                    {
                        regKey.SetValue("LOCALSTORAGE", dataDirectory);
                    }

                    DebugLogging.Debug(LOGMODULE, "leaving: HubDatabaseMetaOperations.InitHubEngine({0})", conn?.Description);
                }
                finally
                {
                    hubEngineInitCount--;
                }
            }
        }

        /// <summary>
        /// Closes every open connection whose Type is "Local Storage" or "Cloud Database". A
        /// connection is disposed only when its Close call returns true; otherwise it is left as it
        /// is.
        /// </summary>
        public static void CloseHubConnections()
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.CloseHubConnections()");
            foreach (Connection conn in new Util.Iterators.IterIsolate(Global.ConnHierarchy.Connections))
            {
                if (conn.Type.Equals("Local Storage") || conn.Type.Equals("Cloud Database"))
                {
                    DebugLogging.Debug(LOGMODULE, "close connection: {0} {1}", conn.Description);
                    if (conn.Close())
                    {
                        DebugLogging.Debug(LOGMODULE, "connection closed:");
                        conn.Dispose();
                    }

                }
            }
        }

        /// <summary>
        /// Runs mysqladmin from the bundled engine folder to set the root password on the given
        /// host and port. Both outputs are collected by RunProcessUntilExit and not examined, so a
        /// failed change is not reported to the caller.
        /// </summary>
        internal static void SetRootPassword(string hostName, string password, int port)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.SetRootPassword()");

            string mysqlAdminPath = Path.Combine(GetInternalDataHubEnginePath(), "mysqladmin.exe");
            ProcessStartInfo mysqlAdmin = new ProcessStartInfo();
            mysqlAdmin.FileName = mysqlAdminPath;
            mysqlAdmin.Arguments = string.Format(@"--port={0} -h{1} -u root password {2}", port, QuoteArgument(hostName), QuoteArgument(password));
            mysqlAdmin.UseShellExecute = false;
            mysqlAdmin.CreateNoWindow = true;
            mysqlAdmin.RedirectStandardOutput = true;
            mysqlAdmin.RedirectStandardError = true;

            string stdOut = string.Empty;
            string stdErr = string.Empty;
            Global.RunProcessUntilExit(
                startInfo: mysqlAdmin,
                stdIn: string.Empty,
                stdOut: out stdOut,
                stdErr: out stdErr);

            DebugLogging.Debug(LOGMODULE, "leaving: HubDatabaseMetaOperations.SetRootPassword()");
        }

        /// <summary>
        /// Wraps a value in double quotes so that it splits back as a single argument under the
        /// usual Windows command-line parsing rules. A null value gives "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes only need escaping when a quote follows them: n backslashes before a
                // quote become 2n+1, so a\"b becomes "a\\\"b", while backslashes before any other
                // character are copied unchanged.
                quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                quoted.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled because the closing quote comes next; for example
            // C:\dir\ becomes "C:\dir\\".
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        internal static String GetInternalDataHubEnginePath()
        {
            return Path.Combine(Global.ApplicationDirectory, @"DataHub\bin");
        }

        /// <summary>
        /// Returns true only when a server on localhost at the port reports a datadir that starts,
        /// ignoring case, with the configured hub data folder. A wrong datadir, an empty result or
        /// a port held by another listener all lead to a logged error or a plain false.
        /// </summary>
        private static Boolean PingInternalHubEngine(int port)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.PingInternalHubEngine(): Port {0}", port);
            try
            {
                try
                {
                    String connectString = String.Format(@"Server=localhost;Port={0}", port);
                    using (var conn = new MySqlConnection(connectString))
                    {
                        conn.Open();
                        using (MySqlCommand variableCmd = conn.CreateCommand())
                        {
                            variableCmd.CommandText = @"SHOW VARIABLES WHERE variable_name = 'datadir'";
                            using (MySqlDataReader variable_reader = variableCmd.ExecuteReader())
                            {
                                if (variable_reader.Read())
                                {
                                    string dataHubDirectory = Global.Settings.DataHubDataFolder;
                                    if (string.IsNullOrEmpty(dataHubDirectory))
                                    {
                                        dataHubDirectory = ProductIdentity.Instance.InternalDatabaseDataDirectory;
                                    }
                                    if (variable_reader.GetString(1).StartsWith(dataHubDirectory, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        // This ArgumentException passes through the inner catch
                                        // unchanged and ends in the outer catch, which logs it and
                                        // returns false.
                                        throw new ArgumentException("Wrong data directory of running server");
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception connectException)
                {
                    if (connectException is ArgumentException)
                    {
                        throw;
                    }
                    else
                    {
                        // Something other than MySQL may be listening on the port; make sure it is not used.
                        IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                        // The connection failed, so any active TCP listener on the port is taken
                        // to be a program other than the hub engine; the resulting exception is
                        // logged by the outer catch.
                        var pTcpListeners = ipGlobalProperties.GetActiveTcpListeners();
                        foreach (var tcpListener in pTcpListeners)
                        {
                            if (tcpListener.Port == port)
                            {
                                throw new ArgumentException("Something else than MySQL is listening to the port");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogging.Error(LOGMODULE, "error: HubDatabaseMetaOperations.PingInternalHubEngine(): {0}", ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Connects as root on port 3306 and requires both an active HUB plugin and the
        /// hub_information_schema database. Any failure, including a failed connection, is logged
        /// and returns false instead of throwing.
        /// </summary>
        internal static Boolean ValidateRemoteServer(String EC2Address, String DataHubPassword)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.ValidateRemoteServer()");

            try
            {
                MySqlConnectionStringBuilder conStr = new MySqlConnectionStringBuilder();
                conStr.Server = EC2Address;
                conStr.Port = 3306;
                conStr.Password = DataHubPassword;
                conStr.UserID = "root";

                MySqlConnection conn = new MySqlConnection(conStr.ConnectionString);
                conn.Open();

                bool result = MySQLServerContainsHUBEngine(conn);
                if (!result)
                {
                    throw new HubDatabaseException(Global.GetString("Connected to the server, but server does not contain a HUB Engine"));
                }

                result = MySQLServerContainsHubSchemaDatabase(conn);
                if (!result)
                {
                    throw new HubDatabaseException(Global.GetString("The HUB Server does not contain the necessary information schema"));
                }
            }
            catch (Exception ex)
            {
                DebugLogging.Error(LOGMODULE, "error: HubDatabaseMetaOperations.ValidateRemoteServer(): {0}", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies a pending NewDataHubDataFolder_v57. On success, from is replaced with the new
        /// folder, the pending value is cleared, the new folder becomes DataHubDataFolder_v57, and
        /// settings are saved.
        /// </summary>
        private static void MoveHubDataFolders(ref string from)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.MoveHubDataFolders()");
            string to = Global.Settings.NewDataHubDataFolder_v57;

            if (string.IsNullOrEmpty(to))
            {
                return;
            }

            // Nothing needs copying when the old folder is gone or equals the new one, so the new
            // folder is adopted at once.
            if (!Directory.Exists(from) || from == to)
            {
                from = to;
                Global.Settings.NewDataHubDataFolder_v57 = null;
                Global.Settings.DataHubDataFolder_v57 = to;
                Global.Settings.SaveSettings();
                return;
            }

            try
            {
                // Source files are deleted only after both the conf and data trees have copied
                // without error. Any exception is wrapped in a HubDatabaseException, and from and
                // the settings are left unchanged.
                if (CopyHubFiles(from, to))
                {
                    DeleteHubFiles(from);
                    from = to;

                    Global.Settings.NewDataHubDataFolder_v57 = null;
                    Global.Settings.DataHubDataFolder_v57 = to;
                    Global.Settings.SaveSettings();
                }
                else
                {
                    throw new HubDatabaseException(Global.GetString("Unable to copy data files"));
                }
            }
            catch (Exception ex)
            {
                DebugLogging.Error(LOGMODULE, "MoveHubDataFolders: {0}", ex.Message);
                throw new HubDatabaseException(Global.GetString("Unable to copy data files. {0}", ex.Message));
            }
        }

        /// <summary>
        /// Copies the conf folder before the data folder and stops at the first one that reports
        /// failure.
        /// </summary>
        private static Boolean CopyHubFiles(String from, String to)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.CopyHubFiles()");

            String[] HubDatabaseFolders = new String[] { HubConfFolder, HubDataFolder };
            foreach (String folderName in HubDatabaseFolders)
            {
                if (!CopyFiles(from, to, folderName))
                    return false;
            }
            return true;
        }

        private static Boolean CopyFiles(String from, String to, String target_folderName)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.CopyFiles()");

            // Directory.GetFiles throws when the source folder is missing; the exception reaches
            // MoveHubDataFolders, which turns it into a HubDatabaseException.
            var folderpath = Path.Combine(from, target_folderName);
            var files = Directory.GetFiles(folderpath, "*.*", SearchOption.AllDirectories);
            foreach (string fileName in files)
            {
                // Every occurrence of the source path in the file name is swapped for the target
                // path. For example, from C:\A to D:\B maps C:\A\data\x.ibd to D:\B\data\x.ibd.
                var targetFile = fileName.Replace(from, to);
                var targetPath = Path.GetDirectoryName(targetFile);
                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }

                // Existing target files are overwritten.
                File.Copy(fileName, targetFile, true);
                DebugLogging.Debug(LOGMODULE, "copy: {0} to {1}", fileName, targetFile);
            }
            return true;
        }

        private static Boolean DeleteHubFiles(String parentFolder)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.DeleteHubFiles()");

            String[] HubDatabaseFolders = new String[] { HubConfFolder, HubDataFolder };
            foreach (String folderName in HubDatabaseFolders)
            {
                DeleteFiles(parentFolder, folderName);
            }
            return true;
        }

        /// <summary>
        /// Removes files one by one and then the folder tree, ignoring individual failures, so
        /// files that cannot be deleted are simply left behind. The enumeration itself is not
        /// guarded, so a missing folder throws.
        /// </summary>
        private static Boolean DeleteFiles(String parentFolder, String folderName)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubDatabaseMetaOperations.DeleteFiles()");

            var path = Path.Combine(parentFolder, folderName);
            var files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories);
            foreach (string fileName in files)
            {
                try
                {
                    File.Delete(fileName);
                    DebugLogging.Debug(LOGMODULE, "delete file: {0}", fileName);
                }
                catch { }
            }

            try
            {
                Directory.Delete(path, true);
                DebugLogging.Debug(LOGMODULE, "delete folder: {0}", path);
            }
            catch { }

            return true;
        }
    }

    /// <summary>
    /// Thrown for hub setup failures such as a failed data move, a missing engine or schema on a
    /// remote server, or a guardian that does not start.
    /// </summary>
    internal class HubDatabaseException : System.Exception
    {
        public HubDatabaseException(string message)
            : base(message)
        {
        }
    }
}
