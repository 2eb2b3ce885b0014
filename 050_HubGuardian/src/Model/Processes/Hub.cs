/*
 * Prepares and runs a local mysqld with the hub plugin. Init picks the first step that applies: an
 * existing data folder is kept, otherwise data is migrated from an old datahub. If neither
 * applies, a fresh data dir is initialised, and a temporary server installs the plugin and is
 * stopped. Run starts the real server on a free port, repairs the mysql system tables, and runs
 * mysql_upgrade when the recorded data version does not match the binary, restarting afterwards.
 * It then stores the host, port and process in the shared Context, where HubConf and HubProxy read
 * them, before any configuration scripts run.
 */
using System;
using System.IO;
using System.Collections.Generic;
using HubGuardian.Util;
using HubGuardian.Extension;
using HubGuardian.Model.Processes;

namespace HubGuardian.Model.Processes
{
    /// <summary>
    /// Hub mysqld process management
    /// </summary>
    public class Hub : GuardedProcess
    {
        /// <summary>
        /// Seconds StartMysqld keeps pinging before giving up; tripled to 180 when the debug option
        /// is set.
        /// </summary>
        private const int MYSQL_START_WAITING_TIME = 60;
        /// <summary>
        /// Seconds StopMysqld waits for the process to disappear after a shutdown request.
        /// </summary>
        private const int MYSQL_STOP_WAITING_TIME = 60;
        /// <summary>
        /// Subfolder names that OldDataHubPath must contain for migration to happen.
        /// </summary>
        public const string HubConfFolder = "conf";
        public const string HubDataFolder = "data";
        private readonly Context ctx;
        private readonly Logger logger;

        public Hub(Context ctx, Logger logger)
        {
            this.ctx = ctx;
            this.logger = logger;
        }

        /// <summary>
        /// Run mysqld
        /// </summary>
        public void Run()
        {
            int port;
            System.Diagnostics.Process proc;

            var rs = StartHub(out port, out proc);
            if (!rs)
            {
                return;
            }

            // Stored before ConfigureHub, because HubConf reads the port from the context in its
            // constructor; ctx.MysqlHost was already set by StartMysqld.
            ctx.MysqlPort = port;
            ctx.MysqlProc = proc;

            //do hub config
            ConfigureHub();
        }

        private bool InitialiseDataDir()
        {
            logger.Log("begin to initialize mysql data dir ...");

            // Success is judged only by whether the data dir exists afterwards; the command's
            // output is ignored. The lower-case-table-names=2 value is repeated in every later
            // start of this data dir in this class.
            string dbHosting = Path.Combine(ctx.Opts.MysqlPath, @"mysqld.exe");
            string args = "--datadir=\"" + ctx.Opts.DataDir + "\" ";
            args += "--initialize-insecure ";
            args += "--lower-case-table-names=2 ";

            ProcessUtil.ExecuteCommand(logger, dbHosting, args, null, out _);

            if (Directory.Exists(ctx.Opts.DataDir))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// prepare hub data & conf files
        /// </summary>
        public void Init()
        {
            // If the data dir already exists, both migration and the conf dir check are skipped. A
            // successful migration also skips them.
            if (IsDatahubFolderExist())
            {
                return;
            }

            if (IsDataMigrationHappen())
            {
                return;
            }

            CheckHubDataDir();
            CheckConfDir();
        }

        private void CheckConfDir()
        {
            //check and create conf dir
            logger.Debug("check if need to create conf dir " + ctx.Opts.ConfDir);
            if (!Directory.Exists(ctx.Opts.ConfDir))
            {
                logger.Debug("create conf dir");
                Directory.CreateDirectory(ctx.Opts.ConfDir);
            }
        }


        private bool IsDatahubFolderExist()
        {
            //check and choose custom or default data folder
            logger.Debug("check if datahub dir is already existed...");
            if (Directory.Exists(ctx.Opts.DataDir))
            {
                logger.Log("target datahub folder already exist!");
                return true;
            }

            return false;
        }


        private bool IsDataMigrationHappen()
        {
            logger.Log("check if need to do data migration ...");

            //add old datahub check logic, if got it, then copy data, conf
            if (string.IsNullOrEmpty(ctx.Opts.OldDataHubPath) == false && //user enable this feature
                Directory.Exists(Path.Combine(ctx.Opts.OldDataHubPath, HubConfFolder)) && //user's conf folder path is on
                Directory.Exists(Path.Combine(ctx.Opts.OldDataHubPath, HubDataFolder))) //user's data folder path is on
            {
                logger.Log("begin to do data migration ...");
                // The InnoDB ib_logfile0 and ib_logfile1 files from the old data folder are left
                // out of the copy.
                var excludeFiles = new List<string>();
                excludeFiles.Add(Path.Combine(ctx.Opts.OldDataHubPath, HubDataFolder, "ib_logfile0"));
                excludeFiles.Add(Path.Combine(ctx.Opts.OldDataHubPath, HubDataFolder, "ib_logfile1"));
                FileUtil.CopyExceptSomeFiles(Path.Combine(ctx.Opts.OldDataHubPath, HubDataFolder), ctx.Opts.DataDir, excludeFiles);
                // The source data files are copied into the same DataDir after the old data, and
                // the old conf folder goes to ConfDir.
                FileUtil.Copy(ctx.Opts.SourceDataDir, ctx.Opts.DataDir);
                FileUtil.Copy(Path.Combine(ctx.Opts.OldDataHubPath, HubConfFolder), ctx.Opts.ConfDir);
                logger.Log("data migration is over");

                return true;
            }
            else
            {
                logger.Log("won't do any data migration, old datahub path doesn't exist or is not a valid datahub folder");
                return false;
            }
        }


        /// <summary>
        /// Throws GuardianException when initialisation leaves no data dir, which stops Init before
        /// CheckConfDir runs.
        /// </summary>
        private void CheckHubDataDir()
        {
            //check and create fresh data dir
            logger.Debug("check if need to create data dir " + ctx.Opts.DataDir);

            if (Directory.Exists(ctx.Opts.DataDir))
            {
                return;
            }

            logger.Log("generate fresh new data folder...");
            if (InitialiseDataDir())
            {
                logger.Debug("new data dir has been created, install hub engine...");
                //add hub engine
                InstallHubEngine();
            }
            else
            {
                throw new GuardianException("mysqld data init failed");
            }
        }

        /// <summary>
        /// Starts a temporary mysqld with only the base options and lower-case-table-names=2. It
        /// then installs the hub plugin through mysql.exe as root without a password, which
        /// --initialize-insecure leaves in place, and shuts that server down again.
        /// </summary>
        private void InstallHubEngine()
        {
            logger.Log("begin to install hub engine ...");
            int port;
            System.Diagnostics.Process proc;
            StartMysqld(out port, out proc, "--lower-case-table-names=2 ");
            var dbHosting = Path.Combine(ctx.Opts.MysqlPath, @"mysql.exe");
            var args = "--port=" + port.ToString() + " ";
            args += "--user=root ";
            args += "-e \"INSTALL PLUGIN hub SONAME 'ha_hub.dll'\" ";
            ProcessUtil.ExecuteCommand(logger, dbHosting, args, null, out _);
            StopMysqld(port, proc.Id);
        }


        private bool StartMysqld(out int port, out System.Diagnostics.Process proc, string args = "",
            Dictionary<string, string> envs = null)
        {
            string dbHosting = Path.Combine(ctx.Opts.MysqlPath, @"mysqld.exe");

            port = NetworkUtil.GetFreeTcpPort();
            ctx.MysqlHost = "127.0.0.1";

            string myArgs = "";
            myArgs += "--port=" + port.ToString() + " ";
            myArgs += "--datadir=\"" + ctx.Opts.DataDir + "\" ";
            myArgs += "--bind-address=" + ctx.MysqlHost + " ";
            myArgs += args;

            proc = ProcessUtil.StartProcess(logger, dbHosting, myArgs, envs, out _, false);

            logger.Debug(string.Format("start mysqld {0}:{1}", ctx.MysqlHost, port));

            //test hub connectivity every 500ms to ensure it's started
            logger.Debug("Ping Mysql");
            var mysqlStartWaitingTime = ctx.Opts.Debug ? MYSQL_START_WAITING_TIME * 3 : MYSQL_START_WAITING_TIME;
            var start = DateTime.Now;
            bool result = false;
            // The ping is evaluated before the time check, so at least one ping always happens.
            // With 60 seconds and quick pings, that is roughly 120 attempts.
            while ((!(result = PingMysql(port))) && (DateTime.Now - start).TotalSeconds < mysqlStartWaitingTime)
            {
                System.Threading.Thread.Sleep(500);
            }
            logger.Log(string.Format("ping mysqld result: {0}", result));
            if (!result && proc != null && !proc.HasExited)
            {
                proc.Kill();
            }

            return result;
        }

        /// <summary>
        /// Builds the full option set for the real server, then delegates to StartMysqld. The
        /// environment dictionary stays empty.
        /// </summary>
        private bool StartMysqldFormally(out int port, out System.Diagnostics.Process proc)
        {
            logger.Log("begin to start mysqld formally ...");
            string myArgs = "";
            Dictionary<string, string> myEnvs = new Dictionary<string, string>();
            myArgs += "--user=" + ctx.Opts.MysqlUser + " ";
            myArgs += "--lower-case-table-names=2 ";
            myArgs += "--hub-configuration-path=\"" + ctx.Opts.ConfDir + "\" ";
            myArgs += "--max-length-for-sort-data=8388608 ";
            myArgs += "--event-scheduler=on ";
            myArgs += "--default-storage-engine=myisam ";
            myArgs += "--sql_mode=NO_ENGINE_SUBSTITUTION ";
            myArgs += "--log_timestamps=SYSTEM ";
            myArgs += "--skip-ssl ";
            myArgs += "--innodb_file_format=Barracuda ";

            if (ctx.Opts.EnableLogging)
            {
                myArgs += "--general-log=1 ";
                myArgs += "--log-output=FILE ";
                myArgs += "--general-log-file=\"" + Path.Combine(ctx.Opts.ConfDir, "mysqld.log") + "\" ";
            }

            // A given tmpdir is created if missing; otherwise a fresh temporary directory is used
            // on every start.
            if (!string.IsNullOrEmpty(ctx.Opts.Tmpdir))
            {
                if (!Directory.Exists(ctx.Opts.Tmpdir))
                {
                    Directory.CreateDirectory(ctx.Opts.Tmpdir);
                    logger.Log("create tempdir " + ctx.Opts.Tmpdir);
                }
                logger.Log("write tempdir " + ctx.Opts.Tmpdir);
                myArgs += "--tmpdir=\"" + ctx.Opts.Tmpdir + "\" ";
            }
            else
            {
                var tmpdir = FileUtil.GetTemporaryDirectory();
                logger.Log("create tempdir " + tmpdir);
                myArgs += "--tmpdir=\"" + tmpdir + "\" ";
            }

            myArgs += "--innodb_buffer_pool_size=" + ctx.Opts.InnodbBufferPoolSize + " ";
            myArgs += "--innodb_buffer_pool_instances=1 ";

            return StartMysqld(out port, out proc, myArgs, myEnvs);
        }

        /// <summary>
        /// Stops the server by its current port and pid, then starts it on a newly picked free
        /// port. The ref parameters hand the new port and process back to StartHub.
        /// </summary>
        private bool restartMysqld(ref int port, ref System.Diagnostics.Process proc)
        {
            StopMysqld(port, proc.Id);
            return StartMysqldFormally(out port, out proc);
        }

        /// <summary>
        /// Repair and upgrade both need a running server, so they come after the first start.
        /// Returns false when the first start or the post-upgrade restart fails; the repair and
        /// upgrade results do not affect it.
        /// </summary>
        private bool StartHub(out int port, out System.Diagnostics.Process proc)
        {
            logger.Debug("Start Hub");

            var started = StartMysqldFormally(out port, out proc);
            if (!started)
            {
                return false;
            }

            //try to repair mysql system data if startup fails
            RepairHubSystemData(port);

            //upgrade if need
            if (UpgradeMysqlData(port))
            {
                logger.Log("restart mysqld after upgraded ...");
                //restart after upgraded
                started = restartMysqld(ref port, ref proc);
            }
            return started;
        }

        /// <summary>
        /// Runs mysqlcheck with --auto-repair on the mysql database as root; its output is ignored.
        /// </summary>
        private void RepairHubSystemData(int port)
        {
            var dbHosting = Path.Combine(ctx.Opts.MysqlPath, @"mysqlcheck.exe");

            var args = " --user=root";
            args += " --port=" + port.ToString();
            args += " --auto-repair";
            args += " --databases mysql";

            ProcessUtil.ExecuteCommand(logger, dbHosting, args, null, out _);
        }

        /// <summary>
        /// mysql server ping mysql
        /// use the mysqladmin application
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private bool PingMysql(int port)
        {
            // Succeeds when mysqladmin's output contains "alive" in any case, as in "mysqld is
            // alive".
            var dbHosting = Path.Combine(ctx.Opts.MysqlPath, @"mysqladmin.exe");

            var args = "--protocol=TCP ";
            args += "--port=" + port.ToString() + " ";
            args += "--user=root ";
            args += "--silent ";
            args += "ping ";

            string output;
            ProcessUtil.ExecuteCommand(logger, dbHosting, args, null, out output);

            if (output.ToLower().Contains("alive")) //match phrase mysqld is alive
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// read mysql update info from /data/mysql_upgrade_info
        /// </summary>
        /// <returns></returns>
        private string GetMysqlUpgradeInfo()
        {
            // Returns null when the file is absent, otherwise its trimmed text.
            string info = null;
            var file = Path.Combine(ctx.Opts.DataDir, "mysql_upgrade_info");
            if (File.Exists(file))
            {
                info = File.ReadAllText(file); //e.g. '8.0.25'
                if (!string.IsNullOrEmpty(info))
                {
                    info = info.Trim();
                }
            }

            return info;
        }

        /// <summary>
        /// Get mysqld version
        /// </summary>
        /// <returns></returns>
        private string GetMysqlVersion()
        {
            var dbHosting = Path.Combine(ctx.Opts.MysqlPath, @"mysqld.exe");

            var args = "--version";

            string res;
            ProcessUtil.ExecuteCommand(logger, dbHosting, args, null, out res);

            return res;
        }

        /// <summary>
        /// Requests a shutdown through mysqladmin, then polls every 500 ms, for up to 60 seconds,
        /// for the process id to vanish. span stays zero when the process is already gone at the
        /// first check, which counts as a normal stop. A timeout is only logged, and the process is
        /// not killed here.
        /// </summary>
        private void StopMysqld(int port, int pid)
        {
            var mysqladmin = Path.Combine(ctx.Opts.MysqlPath, @"mysqladmin.exe");

            var args = " --user=root";

            args += " shutdown";
            args += " --port=" + port.ToString();
            args += " --protocol=TCP";

            ProcessUtil.ExecuteCommand(logger, mysqladmin, args, null, out _);

            var start = DateTime.Now;
            var span = TimeSpan.Zero;
            while (ProcessExtensions.ProcessExists(pid) && ((span = (DateTime.Now - start)).TotalSeconds < MYSQL_STOP_WAITING_TIME))
            {
                System.Threading.Thread.Sleep(500);
            }

            if (span.TotalSeconds > MYSQL_STOP_WAITING_TIME)
            {
                logger.Log("mysqld can't stop within " + MYSQL_STOP_WAITING_TIME.ToString() + " seconds");
                return;
            }

            logger.Log("Hub stopped normally");
        }

        /// <summary>
        /// Defaults to needing an upgrade; it says no only when both values are known and the
        /// version text contains "Ver " plus the recorded info. For example, info X and output
        /// containing "Ver X" means no upgrade, while a missing info file means upgrade.
        /// </summary>
        private bool NeedUpgrade()
        {
            bool res = true;
            logger.Debug("GetMysqlUpgradeInfo");
            var info = GetMysqlUpgradeInfo();
            logger.Debug("result: " + info);
            logger.Debug("GetMysqlVersion");
            var version = GetMysqlVersion();
            logger.Debug("result: " + version);

            if (!string.IsNullOrEmpty(info) &&
                !string.IsNullOrEmpty(version) &&
                version.Contains("Ver " + info))
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Mysql server upgrade. use `mysql_upgrade` application
        /// </summary>
        /// <param name="port"></param>
        private bool UpgradeMysqlData(int port)
        {
            // Returns true once mysql_upgrade has been run, whatever the tool reported, so
            // StartHub always restarts after it.
            if (!NeedUpgrade())
            {
                logger.Debug("Mysql no need upgrade");
                return false;
            }

            logger.Log("Upgrade Mysql Data");
            var dbHosting = Path.Combine(ctx.Opts.MysqlPath, @"mysql_upgrade.exe");

            var args = "--protocol=TCP ";
            args += "--port=" + port.ToString() + " ";
            args += "--user=root ";

            ProcessUtil.ExecuteCommand(logger, dbHosting, args, null, out _);

            return true;
        }

        /// <summary>
        /// On any failure ctx.MysqlProc is cleared before the rethrow, so a later Stop sees no
        /// running mysqld and does not shut it down.
        /// </summary>
        private void ConfigureHub()
        {
            logger.Debug("Configure Hub");
            if (ctx.Opts.ConfigureHub && Directory.Exists(ctx.Opts.SourceConfDir))
            {
                try
                {
                    logger.Log("configure hub from source conf dir " + ctx.Opts.SourceConfDir);
                    var conf = new HubConf(ctx, logger);
                    if (ctx.Opts.NoUpdate)
                    {
                        conf.CreateConf();
                    }
                    else
                    {
                        conf.UpdateConf();
                    }
                }
                catch (Exception e)
                {
                    ctx.MysqlProc = null;
                    logger.Log("fail to configure hub", e);
                    throw new GuardianException("hub config error", e);
                }
            }
        }

        /// <summary>
        /// Returns early when Run never stored a process or the process is gone. Shutdown errors
        /// are logged and not rethrown.
        /// </summary>
        public void Stop()
        {
            if (ctx.MysqlProc == null || !ProcessExtensions.ProcessExists(ctx.MysqlProc.Id))
            {
                logger.Debug("no running mysqld");
                return;
            }

            logger.Log("stopping hub...");
            try
            {
                StopMysqld(ctx.MysqlPort, ctx.MysqlProc.Id);
            }
            catch (Exception e)
            {
                logger.Log("Fail to stop mysqld", e);
            }
        }
    }
}
