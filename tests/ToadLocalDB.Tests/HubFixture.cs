/*
 * Starts a private database server for one test class by running the repository's hub setup script
 * into a fresh temporary folder on a free loopback port, hands out sessions to it, and kills and
 * deletes it on dispose. The constructor fixes Root and Port before anything else. Connect and
 * ConnectHubServer then log in as hubadmin over TCP on that Port. RootSql skips the login and
 * talks to the server's socket file under Root. Every external command goes through Run, which
 * throws when the program exits with a nonzero code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Quest.Toad.CloudDB;
using Quest.Toad.CloudDB.TeamServer;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.MySQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace ToadLocalDB.Tests
{
    /// <summary>
    /// A local hub for the tests: MariaDB with the hub schema and the hub user hubadmin
    /// (025_ToadBI/conf/create-hub-db.sh on a free port, in a temporary folder), stopped at the end.
    /// </summary>
    public sealed class HubFixture : IDisposable
    {
        /// <summary>
        /// Temporary folder holding the server's data; the pid and socket files are read from its
        /// hubdata subfolder.
        /// </summary>
        public string Root { get; }
        /// <summary>
        /// Loopback TCP port the server listens on, handed to the setup script in HUB_DB_PORT.
        /// </summary>
        public int Port { get; }

        public HubFixture()
        {
            string repo = FindRepo();
            // Eight hex digits of a new GUID keep the folders of concurrent or leftover fixtures
            // apart.
            Root = Path.Combine(Path.GetTempPath(), "hub-client-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Port = FreePort();
            // The script path and Root are quoted so that spaces in them survive bash's word
            // splitting. If the script fails, Run throws here and the fixture is never built.
            Run("bash", $"\"{Path.Combine(repo, "025_ToadBI", "conf", "create-hub-db.sh")}\" \"{Root}\"", ("HUB_DB_PORT", Port.ToString()));
        }

        /// <summary>A session to the hub as hubadmin, through the desktop's MySQL provider.</summary>
        public MySQLConnection Connect()
        {
            var mediator = new MySqlConnectMediator { Host = "127.0.0.1", Port = Port, UserName = "hubadmin", Password = Encryption.Encrypt("hubadmin") };
            var connection = new MySQLConnection(new MySQLProvider(), mediator);
            // Connect has already run, so callers get an open session and own its disposal.
            connection.Connect();
            return connection;
        }

        /// <summary>A hub server connection, as the desktop's connect opens it.</summary>
        public Connection ConnectHubServer()
        {
            // Process-wide state is prepared before any connection opens. The facility type and
            // the scheme handler are registered again on every call, while a main form is created
            // only when none exists yet.
            FacilityFactory.Register("Database:Cloud Database/Connection:Cloud Database", typeof(CloudDBConnection));
            Global.BatchMode = true;
            if (Global.MainForm == null) Global.MainForm = new Quest.Toad.Gui.ToadMainForm();
            var provider = new TeamServerProvider();
            TrlScheme.RegisterSchemeHandler(provider.Scheme, new CloudDBScheme());
            // The mediator comes from the provider and is then given the same host, port and
            // credentials that Connect uses.
            var mediator = (TeamServerConnectMediator)provider.CreateMediator();
            mediator.Provider = provider;
            mediator.Host = "127.0.0.1";
            mediator.Port = Port;
            mediator.UserName = "hubadmin";
            mediator.Password = Encryption.Encrypt("hubadmin");
            return (Connection)ConnectionFacade.GetConnection(mediator, false);
        }

        /// <summary>Runs SQL as the database's root (over its socket) and returns what it prints.</summary>
        public string RootSql(string sql)
        {
            // -N drops column headers, so a single-value query prints just the value and a
            // newline, which callers trim. The SQL sits inside double quotes, so tests write their
            // literals in single quotes.
            return Run("mysql", $"--protocol=socket --socket=\"{Path.Combine(Root, "hubdata", "mysqld.sock")}\" -uroot -N -e \"{sql}\"");
        }

        public void Dispose()
        {
            // Any failure is swallowed so that disposal never throws, for example a missing pid
            // file, a process already gone or a folder still in use.
            try
            {
                string pid = Path.Combine(Root, "hubdata", "mysqld.pid");
                // The pid file holds the server's process id, so the server can be stopped without
                // logging in.
                if (File.Exists(pid)) Process.GetProcessById(int.Parse(File.ReadAllText(pid).Trim())).Kill();
                // The two-second pause gives the killed server time to let go of its files before
                // the folder is deleted recursively.
                System.Threading.Thread.Sleep(2000);
                Directory.Delete(Root, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts a program without the shell, adds the given environment variables and returns its
        /// standard output. A nonzero exit throws with both outputs in the message.
        /// </summary>
        private static string Run(string file, string arguments, params (string Name, string Value)[] environment)
        {
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var (name, value) in environment) info.EnvironmentVariables[name] = value;
            using (Process process = Process.Start(info))
            {
                // Both streams are read to their end before waiting, so WaitForExit follows after
                // the program has closed them.
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new InvalidOperationException($"{file} {arguments} failed: {output}{error}");
                return output;
            }
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick a free loopback port; its number is read and the
        /// listener is released so the server can take the port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Walks up from the test binaries' folder until a parent holds the expected repository
        /// folder; running past the file-system root throws.
        /// </summary>
        private static string FindRepo()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "025_ToadBI"))) dir = dir.Parent;
            return dir?.FullName ?? throw new DirectoryNotFoundException("025_ToadBI not found above the test folder");
        }
    }
}
