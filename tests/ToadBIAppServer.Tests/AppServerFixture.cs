/*
 * Starts a hub for the integration tests and tears it down. The constructor finds the built app
 * server, copies it to a fresh temporary Root and points its config at a free port. It then runs
 * the database script before the start script, and fails if either script exits non-zero. Tests
 * reach the running hub over HTTP through Client, or straight on the database through Sql. Dispose
 * kills the processes named in pid files under Root/hubdata and removes Root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using MySql.Data.MySqlClient;
using Xunit;

namespace ToadBIAppServer.Tests
{
    /// <summary>
    /// A hub for the tests: a MariaDB server with the hub schema and the hub user hubadmin
    /// (025_ToadBI/conf/create-hub-db.sh, on HUB_DB_PORT or else a free port), and a copy of the
    /// built app server started under mono-service on a free port. Both are stopped at the end.
    /// </summary>
    public sealed class AppServerFixture : IDisposable
    {
        public const string AdminUser = "hubadmin";
        public const string AdminPassword = "hubadmin";

        public string Root { get; }
        public int DbPort { get; }
        public int AppPort { get; }
        public string BaseUrl => $"http://127.0.0.1:{AppPort}/";

        public AppServerFixture()
        {
            string repo = FindRepo();
            // The test build's configuration folder: for a base directory ending
            // bin/Release/net48, the parent of net48 gives Release, so the app server is first
            // looked for under the same configuration.
            string config = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;
            string build = Path.Combine(repo, "025_ToadBI", "bin", config, "net48");
            if (!File.Exists(Path.Combine(build, "ToadBIAppServer.exe")))
            {
                // Otherwise the first configuration folder under 025_ToadBI/bin whose net48 holds
                // the executable is taken; First throws if no folder does.
                build = Directory.GetDirectories(Path.Combine(repo, "025_ToadBI", "bin")).Select(d => Path.Combine(d, "net48")).First(d => File.Exists(Path.Combine(d, "ToadBIAppServer.exe")));
            }

            // Eight hex digits of a new GUID keep each fixture's Root apart from other runs.
            Root = Path.Combine(Path.GetTempPath(), "hub-appserver-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string app = Path.Combine(Root, "net48");
            CopyDirectory(build, app);

            // HUB_DB_PORT is used only when it parses as an integer; if it is unset or not a
            // number, a free port is picked.
            DbPort = int.TryParse(Environment.GetEnvironmentVariable("HUB_DB_PORT"), out int port) ? port : FreePort();
            AppPort = FreePort();
            string configFile = Path.Combine(app, "ToadBIAppServer.exe.config");
            File.WriteAllText(configFile, File.ReadAllText(configFile).Replace("127.0.0.1:8066/", $"127.0.0.1:{AppPort}/"));

            string conf = Path.Combine(repo, "025_ToadBI", "conf");
            // The database script runs first, with Root as its argument and the port in
            // HUB_DB_PORT; Run throws on a non-zero exit, so the app server is started only after
            // it succeeds.
            Run("bash", $"\"{Path.Combine(conf, "create-hub-db.sh")}\" \"{Root}\"", ("HUB_DB_PORT", DbPort.ToString()));
            Run("bash", $"\"{Path.Combine(conf, "start-appserver.sh")}\" \"{app}\"");
        }

        public HttpClient Client(string user = AdminUser, string password = AdminPassword)
        {
            var client = new HttpClient { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromSeconds(60) };
            // A null user gives a client with no Authorization header.
            if (user != null)
            {
                // Basic credentials are base64 of the UTF-8 text user:password, e.g.
                // hubadmin:hubadmin for the defaults.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
            }
            return client;
        }

        /// <summary>
        /// Runs SQL on the hub database as the given hub user.
        /// </summary>
        public void Sql(string sql, string user = AdminUser, string password = AdminPassword)
        {
            // Each call opens its own connection, and the using block closes it after the one
            // statement.
            using (var connection = new MySqlConnection($"server=127.0.0.1;port={DbPort};user={user};password={password};database=hub_information_schema"))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Killed in this order: the app server, then the xvfb process, then mysqld.
            Kill(Path.Combine(Root, "hubdata", "appserver.lock"));
            Kill(Path.Combine(Root, "hubdata", "xvfb.pid"));
            Kill(Path.Combine(Root, "hubdata", "mysqld.pid"));
            try
            {
                // A two-second wait comes before the recursive delete, and any failure here is
                // swallowed.
                System.Threading.Thread.Sleep(2000);
                Directory.Delete(Root, true);
            }
            catch (Exception)
            {
            }
        }

        private static void Kill(string pidFile)
        {
            try
            {
                // A missing pid file, unparsable text or a process that has already exited all end
                // in the empty catch.
                if (File.Exists(pidFile))
                {
                    Process.GetProcessById(int.Parse(File.ReadAllText(pidFile).Trim())).Kill();
                }
            }
            catch (Exception)
            {
            }
        }

        private static void Run(string file, string arguments, params (string Name, string Value)[] environment)
        {
            // Redirected streams let a failing script's stdout and stderr go into the exception
            // message.
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var (name, value) in environment)
            {
                info.EnvironmentVariables[name] = value;
            }
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException($"{file} {arguments} failed: {output}");
                }
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose an unused loopback port; the listener is stopped at
            // once so the caller can bind the port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal static string FindRepo()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up to the first ancestor that holds 025_ToadBI; past the root, dir becomes
            // null and the throw below fires.
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "025_ToadBI")))
            {
                dir = dir.Parent;
            }
            return dir?.FullName ?? throw new DirectoryNotFoundException("025_ToadBI not found above the test folder");
        }

        private static void CopyDirectory(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(source))
            {
                // Recursion reproduces the whole tree, with files overwritten at each level.
                CopyDirectory(dir, Path.Combine(target, Path.GetFileName(dir)));
            }
        }
    }

    /// <summary>
    /// xUnit builds one AppServerFixture for all test classes in the hub collection and disposes it
    /// after the last of them.
    /// </summary>
    [CollectionDefinition("hub")]
    public class HubCollection : ICollectionFixture<AppServerFixture>
    {
    }
}
