/*
 * Starts the embedded Data Hub through guardian.exe and publishes its proxy and server ports to a
 * MySqlConnectMediator. StartGuardian first reuses the last known proxy port if it answers within
 * two seconds. Otherwise it launches the guardian with the bundled proxy, engine, data and conf
 * paths, then reads its output until a "proxy=" line yields both ports. It then waits up to a
 * minute for the proxy to accept queries. The cached ports in the static fields are read and
 * written under a single lock.
 */
using MySql.Data.MySqlClient;
using Quest.Toad.CloudDB.Settings;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Quest.Toad.CloudDB
{
    public class HubGuardian
    {
        private const string LOGMODULE = "HUBGUARDIAN";
        /// <summary>
        /// Ports parsed from the guardian's last "proxy=" line, or -1 when none is known; they are
        /// reset before each new launch.
        /// </summary>
        private static int lastProxyPort = -1;
        private static int lastMySQLDPort = -1;

        /// <summary>
        /// Paths relative to the application directory; the data and conf entries are passed as the
        /// guardian's source directories for a new hub.
        /// </summary>
        private const string GUARDIAN_PATH = @"datahub\guardian\guardian.exe";
        private const string MYSQL_PATH = @"datahub\bin";
        private const string PROXY_PATH = @"datahub\hubproxy";
        private const String INSTALLHUB_DATA = @"datahub\data";
        private const String INSTALLHUB_CONF = @"datahub\conf\hub_information_schema";

        public static void StartGuardian(string tempdir, string dataDirectory, string confDirectory, String oldDatahubFolder, Quest.Toad.MySQL.MySqlConnectMediator mediator)
        {
            // The lock is on the constant string, so every StartGuardian call in the process
            // shares one lock and waits for any launch in progress.
            lock (LOGMODULE)
            {
                // A live proxy on the cached port means the engine is already running, so only the
                // mediator's ports are refreshed.
                if (lastProxyPort >= 0 && PingMySql(lastProxyPort, true))
                {
                    if (mediator != null)
                    {
                        mediator.Port = lastProxyPort;
                        mediator.ServerPort = lastMySQLDPort;
                    }
                    return;
                }

                lastProxyPort = lastMySQLDPort = -1;


                if (!Directory.Exists(tempdir))
                {
                    Directory.CreateDirectory(tempdir);
                }

                try
                {
                    DebugLogging.Debug(LOGMODULE, "entered: HubGuardian.StartGuardian()");

                    int memorySettingInMB = CloudDBSettings.Instance.MemoryConfig;
                    string memorySetting = String.Format(@"--innodb-buffer-pool-size={0}M", memorySettingInMB);

                    ProcessStartInfo hubManager = new ProcessStartInfo();
                    var guardianPath = Path.Combine(Global.ApplicationDirectory, HubGuardian.GUARDIAN_PATH);
                    var proxyPath = Path.Combine(Global.ApplicationDirectory, HubGuardian.PROXY_PATH);
                    var mySQlPath = Path.Combine(Global.ApplicationDirectory, HubGuardian.MYSQL_PATH);

                    var hubData = Path.Combine(Global.ApplicationDirectory, INSTALLHUB_DATA);
                    var hubConf = Path.Combine(Global.ApplicationDirectory, INSTALLHUB_CONF);

                    hubManager.FileName = guardianPath;
                    hubManager.WorkingDirectory = Path.GetDirectoryName(guardianPath);
                    if (!String.IsNullOrEmpty(oldDatahubFolder))
                    {
                        hubManager.Arguments += String.Format(@"--old-datahub-path=""{0}"" ", oldDatahubFolder);
                    }
                    // The old-datahub option, when present, is placed before the fixed options.
                    // Every path is wrapped in plain double quotes, and the buffer pool size comes
                    // from the memory setting in megabytes.
                    hubManager.Arguments += String.Format(@"--configure-hub --proxy-path=""{0}"" --mysql-path=""{1}"" --data-dir=""{2}"" --conf-dir=""{3}"" --source-data-dir=""{4}"" --source-conf-dir=""{5}"" --tmpdir=""{6}"" {7}",
                        proxyPath, mySQlPath, dataDirectory, confDirectory, hubData, hubConf, tempdir, memorySetting);

                    hubManager.UseShellExecute = false;
                    hubManager.ErrorDialog = false;
                    hubManager.RedirectStandardOutput = true;
                    hubManager.RedirectStandardError = true;
                    hubManager.RedirectStandardInput = true;
                    hubManager.CreateNoWindow = true;
                    DebugLogging.Debug(LOGMODULE, "Guardian working directory: {0}", hubManager.WorkingDirectory);
                    DebugLogging.Debug(LOGMODULE, "Guardian executable: {0}", hubManager.FileName);
                    DebugLogging.Debug(LOGMODULE, "Guardian parameters: {0}", hubManager.Arguments);

                    Process HubManager = Process.Start(hubManager);
                    // The guardian receives no input, and stderr is logged asynchronously so that
                    // it cannot block the process.
                    HubManager.StandardInput.Close();
                    HubManager.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                        {
                            DebugLogging.Debug(LOGMODULE, "{0}: {1}", HubManager.Id, e.Data);
                        }
                    };
                    HubManager.BeginErrorReadLine();

                    // The migration flag is cleared once the guardian has been launched, whether
                    // or not the hub then starts successfully.
                    Global.Settings.NeedDoDataMigraion_v57 = false;

                    String s = String.Empty;
                    // Lines are logged until one begins with "proxy=" or stdout ends; any line
                    // before that counts only as log output.
                    while (!s.StartsWith("proxy=") && !HubManager.StandardOutput.EndOfStream)
                    {
                        s = HubManager.StandardOutput.ReadLine();
                        DebugLogging.Debug(LOGMODULE, "{0}: {1}", HubManager.Id, s);
                    }
                    if (s.StartsWith("proxy="))
                    {
                        // A background thread keeps draining stdout after the port line, so the
                        // guardian does not stall on a full output pipe, and the thread does not
                        // keep the application alive.
                        new Thread(() =>
                        {
                            string line;
                            while ((line = HubManager.StandardOutput.ReadLine()) != null)
                            {
                                DebugLogging.Debug(LOGMODULE, "{0}: {1}", HubManager.Id, line);
                            }
                        }) { IsBackground = true }.Start();

                        // The port line is split on ';' and then '='; a line such as
                        // proxy=4000;x=4001 gives proxy port 4000 and server port 4001. A
                        // non-numeric part makes int.Parse throw.
                        lastProxyPort = int.Parse(s.Split(';')[0].Split('=')[1]);
                        DebugLogging.Debug(LOGMODULE, "ProxyPort: {0}", lastProxyPort);

                        lastMySQLDPort = int.Parse(s.Split(';')[1].Split('=')[1]);
                        DebugLogging.Debug(LOGMODULE, "MySQLDPort: {0}", lastMySQLDPort);

                        // A new engine gets the long 60-second wait.
                        bool started = PingMySql(lastProxyPort, false);
                        if (!started)
                        {
                            throw new HubDatabaseException("The Data Hub did not start within the timeout period.");
                        }

                        if (mediator != null)
                        {
                            mediator.Port = lastProxyPort;
                            mediator.ServerPort = lastMySQLDPort;
                        }
                    }
                    else
                    {
                        throw new HubDatabaseException("Could not get Data Hub connection data");
                    }

                    DebugLogging.Debug(LOGMODULE, "leaving: HubGuardian.StartGuardian()");
                }
                catch (Exception ex)
                {
                    DebugLogging.Error(LOGMODULE, "error: HubGuardian.StartGuardian(): {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Retries a connection plus "Select 1" on localhost once a second until the deadline: 2
        /// seconds when the engine should already be running, and 60 when it was just launched.
        /// Every exception is treated as not ready yet.
        /// </summary>
        private static Boolean PingMySql(int port, Boolean alreadyStarted)
        {
            DebugLogging.Debug(LOGMODULE, "entered: HubGuardian.PingMySql(): Port {0}", port);
            // The deadline is checked only at the top of the loop, so a slow connection attempt
            // can run past it.
            var connectTimeout = DateTime.Now.AddSeconds(alreadyStarted ? 2 : 60);
            while (DateTime.Now < connectTimeout)
            {
                var connectString = String.Format(@"Server=localhost;Port={0}", port);
                try
                {
                    using (var conn = new MySqlConnection(connectString))
                    {
                        conn.Open();
                        DebugLogging.Debug("PingMySql", "connectString: {0}", connectString);
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "Select 1";
                            cmd.ExecuteScalar();
                            DebugLogging.Debug(LOGMODULE, "leaving: HubGuardian.PingMySql(): true");
                            return true;
                        }
                    }
                }
                catch
                {
                    Thread.Sleep(TimeSpan.FromSeconds(1.0));
                }
            }
            DebugLogging.Debug(LOGMODULE, "leaving: HubGuardian.PingMySql(): false");
            return false;
        }

        public static void TerminateGuardian()
        {
        }
    }
}
