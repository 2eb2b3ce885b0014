/*
 * Tests the guardian that runs mysqld behind a proxy: command-line parsing, the printed context,
 * and live runs through the GuardianProcess helper. Each live run starts the guardian, talks to
 * mysqld through the proxy port, and relies on disposal to stop it. The lock file in the
 * guardian's root records the guardian, its mysqld and proxy, and the processes sharing it.
 */
using System.Diagnostics;
using System.IO;
using CommandLine;
using HubGuardian.Model;
using MySql.Data.MySqlClient;
using Xunit;

namespace HubGuardian.Tests
{
    public class GuardianTests
    {
        private static readonly string[] Required = { "--data-dir", "d", "--conf-dir", "c", "--proxy-path", "p", "--mysql-path", "m" };

        [Fact]
        public void OptionsTakeTheCommandLineAndItsDefaults()
        {
            Options options = null;
            var args = new string[Required.Length + 3];
            Required.CopyTo(args, 0);
            args[Required.Length] = "--configure-hub";
            // This -p is the short form of the password option; the required list uses only long
            // names, so it does not clash with --proxy-path.
            args[Required.Length + 1] = "-p";
            args[Required.Length + 2] = "secret";

            Parser.Default.ParseArguments<Options>(args).WithParsed(o => options = o);

            Assert.NotNull(options);
            Assert.Equal("d", options.DataDir);
            Assert.Equal("m", options.MysqlPath);
            Assert.True(options.ConfigureHub);
            Assert.Equal("secret", options.MysqlPassword);
            // The user, buffer pool size and source conf dir were not given on the command line,
            // so these are their defaults.
            Assert.Equal("root", options.MysqlUser);
            Assert.Equal("128M", options.InnodbBufferPoolSize);
            Assert.Equal("../conf/hub_information_schema", options.SourceConfDir);
        }

        [Fact]
        public void ContextWithARunningProcessPrintsAsText()
        {
            var ctx = new Context(new Options { DataDir = "d" }) { MysqlPort = 3306, GuardianProc = Process.GetCurrentProcess() };

            string text = ctx.ToString();

            Assert.Contains("\"MysqlPort\": 3306", text);
        }

        [Fact]
        public void OptionsWithoutARequiredOneDoNotParse()
        {
            // --mysql-path is left out. A fresh Parser has no help writer, so the failed parse
            // prints nothing.
            var parsed = new Parser().ParseArguments<Options>(new[] { "--data-dir", "d", "--conf-dir", "c", "--proxy-path", "p" });

            Assert.Equal(ParserResultType.NotParsed, parsed.Tag);
        }

        [Fact]
        public void GuardianStartsMysqldBehindTheProxyAndStopsThemWithItsParent()
        {
            string lockFile;
            using (var guardian = new GuardianProcess())
            {
                lockFile = guardian.LockFile;
                Assert.True(File.Exists(lockFile));
                using (var conn = new MySqlConnection(string.Format("server=127.0.0.1;port={0};user=root;SslMode=None", guardian.ProxyPort)))
                {
                    conn.Open();
                    // @@port is the port mysqld itself listens on, so matching MysqlPort shows
                    // that the proxy passed the connection through to that mysqld.
                    var port = new MySqlCommand("SELECT @@port", conn).ExecuteScalar();
                    Assert.Equal(guardian.MysqlPort, System.Convert.ToInt32(port));
                }
            }
            // Leaving the using block stops the guardian, which must remove its lock file.
            Assert.False(File.Exists(lockFile));
        }

        [Fact]
        public void ConfigureHubAppliesTheHubSchema()
        {
            string schema = Path.Combine(GuardianProcess.RepoDir(), "025_ToadBI", "conf", "hub_information_schema");
            // --configure-hub with a source conf dir makes the guardian apply the hub schema to
            // mysqld before the test connects.
            using (var guardian = new GuardianProcess("--configure-hub", "--source-conf-dir", "'" + schema + "'"))
            using (var conn = new MySqlConnection(string.Format("server=127.0.0.1;port={0};user=root;SslMode=None", guardian.ProxyPort)))
            {
                conn.Open();
                var tables = new MySqlCommand("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema IN ('hub_information_schema', '_toad_automation')", conn).ExecuteScalar();
                Assert.True(System.Convert.ToInt32(tables) > 0);
            }
        }

        /// <summary>
        /// A lock file left naming a live process as guardian, while its mysqld and proxy are gone: the
        /// new guardian takes the lock over as its own and, stopping, leaves that process's children alone.
        /// </summary>
        [Fact]
        public void StaleLockFileOfALiveGuardianIsTakenOver()
        {
            // The trailing true keeps sh from replacing itself with sleep, so sleep runs as a
            // child of sh, which is what pkill -P targets at the end.
            using (var other = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"sleep 300; true\"") { UseShellExecute = false }))
            {
                try
                {
                    // The stale lock names the sh process as both guardian and parent, with mysqld
                    // and proxy entries that, per the test's summary, are gone.
                    string stale = string.Format("{{\"guardian\": {0}, \"mysqld\": [2147483000, 1], \"proxy\": [2147483001, 2], \"parents\": [{0}]}}", other.Id);
                    using (var guardian = new GuardianProcess(root => File.WriteAllText(Path.Combine(root, "guardian.lock"), stale)))
                    {
                        var id = System.Text.RegularExpressions.Regex.Match(File.ReadAllText(guardian.LockFile), "\"guardian\":\\s*(\\d+)");
                        Assert.True(id.Success);
                        // The new guardian has written its own id over the stale one.
                        Assert.NotEqual(other.Id.ToString(), id.Groups[1].Value);
                    }
                    // The sh process must still be running two seconds after the guardian stopped,
                    // so stopping left it alone.
                    Assert.False(other.WaitForExit(2000));
                }
                finally
                {
                    Process.Start("pkill", "-P " + other.Id).WaitForExit();
                    other.WaitForExit(5000);
                }
            }
        }

        [Fact]
        public void SecondLaunchSharesTheRunningGuardian()
        {
            using (var guardian = new GuardianProcess())
            {
                string bin = System.AppDomain.CurrentDomain.BaseDirectory;
                // A second guardian launched on the same data and conf dirs is expected to find
                // the running one and print that guardian's proxy and mysqld ports.
                var info = new ProcessStartInfo("/bin/sh", string.Format(
                    "-c \"mono '{0}' --data-dir '{1}' --conf-dir '{2}' --proxy-path '{3}' --mysql-path '{4}'\"",
                    Path.Combine(bin, "HubGuardian.exe"), Path.Combine(guardian.Root, "data"), Path.Combine(guardian.Root, "conf"), bin,
                    Path.Combine(GuardianProcess.RepoDir(), "stubs", "HubMySqlBin")))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                using (var second = Process.Start(info))
                {
                    string output = second.StandardOutput.ReadToEnd();
                    Assert.True(second.WaitForExit(60000));
                    Assert.Contains(string.Format("proxy={0};mysqld={1}", guardian.ProxyPort, guardian.MysqlPort), output);
                }
                // This checks only that the running guardian's lock still has a parents entry.
                Assert.Contains("\"parents\"", File.ReadAllText(guardian.LockFile));
            }
        }
    }
}
