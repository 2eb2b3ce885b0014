/*
 * Supervises a hub and a proxy process and coordinates several guardian instances through one JSON
 * pid file named guardian.lock beside the data folder. Start checks that file: if a live guardian
 * already recorded running processes, this instance merges its own parent into the file's parent
 * list, prints the recorded ports and exits; otherwise it kills recorded leftovers, launches hub
 * and proxy, and writes the file. The primary then polls once a second, reloading the file when
 * its write time changes, and ends when the database server, the proxy or every recorded parent is
 * gone, after which Stop kills children and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using HubGuardian.Extension;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using HubGuardian.Model.Processes;
using HubGuardian.Util;
using System.Threading;
using Process = System.Diagnostics.Process;

namespace HubGuardian.Model
{
    public class Guardian
    {
        /// <summary>
        /// Percentage of physical memory that should be free; below it CheckMemory only logs a
        /// warning.
        /// </summary>
        private const ulong MIN_FREE_MEMORY_RATE = 10;
        private Context ctx;
        private PidFile pidFile;
        private GuardedProcess hub;
        private GuardedProcess proxy;
        private bool started;
        private Logger logger;
        /// <summary>
        /// With RETRY_INTERVAL at one second, opening the pid file is tried for about a minute, and
        /// loading it is tried up to 30 times, each load itself allowing up to 60 open attempts.
        /// </summary>
        private const int OBTAIN_PID_FILE_MAX_TRIES = 60;
        private const int LOAD_PID_FILE_MAX_TRIES = 30;
        private const int RETRY_INTERVAL = 1000;

        /// <summary>
        /// The order matters: the context, with expanded paths, must exist before the logger reads
        /// the log options, and the logger must exist before the hub and proxy objects, which
        /// receive it.
        /// </summary>
        public Guardian(Options options)
        {
            InitContext(options);
            InitLogger();
            logger.Debug(string.Format("create new guardian with options: \n{0}", ctx.Opts));
            logger.Debug("InitPidFile");
            InitPidFile();
            logger.Debug("InitGuardedProcesses");
            InitGuardedProcesses();
            logger.Debug("InitGuardianInfo");
            InitGuardianInfo();
        }

        private void InitGuardianInfo()
        {
            ctx.GuardianProc = Process.GetCurrentProcess();
            // The parent list starts with only the process that launched this guardian; other
            // guardians sharing the pid file add theirs later.
            ctx.ParentPid = ctx.GuardianProc.ParentId();
            ctx.ParentProcs = new int[1] { ctx.ParentPid };
            logger.Debug(String.Format("start guardian {0} by {1}", ctx.GuardianProc.Id, ctx.ParentPid));
            started = false;
        }

        private void InitPidFile()
        {
            pidFile = new PidFile();
            // ExpandPath has already run in InitContext, so environment variables in DataDir are
            // resolved before its parent folder is taken.
            pidFile.Path = Path.Combine(Directory.GetParent(ctx.Opts.DataDir).FullName, pidFile.Name);
        }

        private void InitContext(Options options)
        {
            ctx = new Context(options);
            SetProxyVerbosity();
            ExpandPath();
        }

        private void InitGuardedProcesses()
        {
            hub = new Hub(ctx, logger);
            proxy = new HubProxy(ctx, logger);
        }

        private void InitLogger()
        {
            // When no log file is given, a new file stamped to the millisecond is made in the logs
            // folder, and old logs are cleared on a background task so start-up does not wait for
            // it.
            if (String.IsNullOrEmpty(ctx.Opts.LogFile))
            {
                string logDir = ctx.GetLogsDir();
                Task.Factory.StartNew(() => {
                    Logger.ClearOverdueLogs(logDir);
                });
                string now = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                ctx.Opts.LogFile = Path.Combine(logDir, "guardian_" + now + ".log");
            }
            logger = new Logger(ctx.Opts.LogFile, true);
        }

 

        private void SetProxyVerbosity()
        {
            // A negative verbosity means unset; it becomes 3 when logging is enabled and 2
            // otherwise.
            if (ctx.Opts.ProxyVerbosity < 0)
            {
                ctx.Opts.ProxyVerbosity = ctx.Opts.EnableLogging ? 3 : 2;
            }
        }
        private void ExpandPath()
        {
            ctx.Opts.DataDir = Environment.ExpandEnvironmentVariables(ctx.Opts.DataDir);
            ctx.Opts.ConfDir = Environment.ExpandEnvironmentVariables(ctx.Opts.ConfDir);
            ctx.Opts.SourceDataDir = Environment.ExpandEnvironmentVariables(ctx.Opts.SourceDataDir);
            ctx.Opts.SourceConfDir = Environment.ExpandEnvironmentVariables(ctx.Opts.SourceConfDir);
        }

        public void Run()
        {
            // Disposing the logger here closes it however Run ends, including through the early
            // returns below.
            using (logger)
            {
                try
                {
                    Console.CancelKeyPress += new ConsoleCancelEventHandler(CancelHandler);
                    logger.Debug("Run guardian with pid file " + pidFile.Path);
                    Start();
                    Loop();
                }
                catch (ExistGuardianException)
                {
                    // Another guardian already serves the caller and owns the pid file, so nothing
                    // is stopped.
                    return;
                }
                catch (LoopEndException e)
                {
                    // This is the normal end of Loop: a watched process or every parent exited.
                    logger.Log("[EXIT] " + e.Message);
                }
                catch (Exception e)
                {
                    logger.Log(String.Format("Unexpected error when start guardian (primary:{0})", ctx.IsPrimary), e, true);
                    // discover that what we did not remove an old pid file so cannot stop this process otherwise it will cause CD-2329
                    if (!ctx.IsPrimary)
                    {
                        if (pidFile.Stream == null)
                        {
                            // it's the guardian that did not write the pid file successfully
                            return;
                        }
                    }
                }

                // Reached after a loop end or an unexpected error; Stop kills hub, proxy and the
                // remaining children of the recorded guardian process and deletes the pid file.
                try
                {
                    Stop();
                }
                catch (Exception e)
                {
                    logger.Log("[ERROR] fail to stop guardian", e);
                }
            }
        }

        /// <summary>
        /// Ctrl+C or Ctrl+Break on the console runs the same shutdown that Run performs at its end.
        /// </summary>
        protected void CancelHandler(object sender, ConsoleCancelEventArgs args)
        {
            Stop();
        }

        /// <summary>
        /// Writes JSON such as {"guardian": 100, "mysqld": [200, 3306], "proxy": [300, 8080],
        /// "parents": [50]}, with the host appended to each pair when IncludeHost is set;
        /// LoadPidfile reads a third element as that host.
        /// </summary>
        private void WritePidFile(FileStream pidFileStream)
        {
            var pidInfo = new Dictionary<string, object>();
            if (ctx.Opts.IncludeHost == true)
            {
                pidInfo["guardian"] = ctx.GuardianProc.Id;
                pidInfo["mysqld"] = new object[] { ctx.MysqlProc.Id, ctx.MysqlPort, ctx.MysqlHost };
                pidInfo["proxy"] = new object[] { ctx.ProxyProc.Id, ctx.ProxyPort, ctx.ProxyHost };
                pidInfo["parents"] = ctx.ParentProcs;
            } else
            {
                pidInfo["guardian"] = ctx.GuardianProc.Id;
                pidInfo["mysqld"] = new object[] { ctx.MysqlProc.Id, ctx.MysqlPort };
                pidInfo["proxy"] = new object[] { ctx.ProxyProc.Id, ctx.ProxyPort };
                pidInfo["parents"] = ctx.ParentProcs;
            }

            string contents = JsonConvert.SerializeObject(pidInfo, Formatting.Indented);
            logger.Debug("write pid file with: " + contents);
            try
            {
                StreamWriter pidStreamWriter = new StreamWriter(pidFileStream);
                // Truncating before writing stops the tail of longer old contents from surviving
                // behind the new JSON; the writer is not disposed, so the stream stays open for
                // the caller's using block.
                pidFileStream.SetLength(0);
                pidFileStream.Flush();
                pidStreamWriter.Write(contents);
                pidStreamWriter.Flush();
            }
            catch (Exception e)
            {
                logger.Log("fail to update pid file", e);
                return;
            }
            logger.Debug("pid file " + pidFile.Path + " updated");
        }

        /// <summary>
        /// Returns true when the file is already gone; this process's own handle is closed first
        /// because it would otherwise block the delete.
        /// </summary>
        private bool RemovePidFile()
        {
            logger.Debug("remove pid file " + pidFile.Path);
            if (!File.Exists(pidFile.Path))
            {
                logger.Debug("pid file not exit");
                return true;
            }
            try
            {
                if (pidFile.Stream != null)
                {
                    pidFile.Stream.Close();
                }
                pidFile.Stream = null;
                System.IO.File.Delete(pidFile.Path);
            }
            catch (Exception e)
            {
                logger.Log("fail to remove pid file", e);
                return false;
            }
            logger.Debug("pid file removed");
            return true;
        }

        /// <summary>
        /// Calls ObtainPidFile up to 60 times, one second apart, and returns the first stream
        /// obtained, or null when every attempt failed.
        /// </summary>
        private FileStream RetryObtainPidFile(bool lockFile = false)
        {
            FileStream pidFileStream = ObtainPidFile(lockFile);
            int tries = 1;
            while (pidFileStream == null && tries < OBTAIN_PID_FILE_MAX_TRIES)
            {
                Thread.Sleep(RETRY_INTERVAL);
                tries++;
                logger.Debug(String.Format("try to get pid file {0}/{1} times", tries, OBTAIN_PID_FILE_MAX_TRIES));
                pidFileStream = ObtainPidFile(lockFile);
            }
            return pidFileStream;
        }

        /// <summary>
        /// There are three outcomes. An existing file opened with the lock shares only deletion, so
        /// other guardians opening it fail and retry. An existing file opened without the lock
        /// allows shared reading and writing. A missing file is created exclusively and kept in
        /// pidFile.Stream, which marks this guardian as its creator. Any exception, such as a
        /// sharing violation or losing a creation race, yields null.
        /// </summary>
        private FileStream ObtainPidFile(bool lockFile = false)
        {
            FileStream pidFileStream = null;
            // Cleared first, so a non-null Stream afterwards always means this call created the
            // file.
            pidFile.Stream = null;
            bool fileExist = File.Exists(pidFile.Path);
            logger.Debug(String.Format("check if pid file  {0} exist {1}", pidFile.Path, fileExist));

            try
            {
                if (fileExist)
                {
                    if (lockFile)
                    {
                        pidFileStream = new FileStream(pidFile.Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Delete);
                    }
                    else
                    {
                        pidFileStream = new FileStream(pidFile.Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    }
                }
                else
                {
                    pidFileStream = new FileStream(pidFile.Path, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
                    pidFile.Stream = pidFileStream;
                }
            }
            catch (Exception e)
            {

                logger.Log(e.Message);
                return null;
            }
            logger.Debug("obtain pid file success.");
            return pidFileStream;
        }

        private int[] GetAliveParents(JArray parents)
        {
            var aliveParents = new List<int>();
            foreach (var parent in parents)
            {
                int processId = (int)parent;
                if (ProcessExtensions.ProcessExists(processId))
                {
                    aliveParents.Add(processId);
                }
            }
            return aliveParents.ToArray();
        }

        /// <summary>
        /// Union of the alive parents read from the file and this guardian's own alive parents; the
        /// set removes duplicates.
        /// </summary>
        private int[] CombineParents(int[] exists)
        {
            var combineSet = new System.Collections.Generic.HashSet<int>(exists);
            foreach (var parent in ctx.ParentProcs)
            {
                if (ProcessExtensions.ProcessExists(parent))
                {
                    combineSet.Add(parent);
                }
            }
            return combineSet.ToArray();
        }

        /// <summary>
        /// Stops early on success or once pidFile.Stream is set: when LoadPidfile deleted a stale
        /// file, the next attempt creates a new one, and this guardian then owns it and starts
        /// normally.
        /// </summary>
        private bool RetryLoadPidfile()
        {
            var ret = false;
            int tries = 0;
            do
            {
                if (tries > 0)
                {
                    Thread.Sleep(RETRY_INTERVAL);
                }
                tries += 1;
                logger.Debug(String.Format("try to load pid file {0}/{1} times", tries, LOAD_PID_FILE_MAX_TRIES));
                ret = LoadPidFileWithLock();
            } while (pidFile.Stream == null && ret == false && tries < LOAD_PID_FILE_MAX_TRIES);
            return ret;
        }

        private bool LoadPidFileWithLock()
        {
            FileStream pidFileStream = RetryObtainPidFile(true);
            if (pidFileStream == null)
            {
                return false;
            }
            // A set Stream means the file was missing and was just created here, so there is
            // nothing to load.
            if (pidFile.Stream != null)
            {
                // oh, no. It's my lock
                return false;
            }
            using (pidFileStream)
            {
                return LoadPidfile(pidFileStream);
            }
        }

        /// <summary>
        /// Parses the pid file. Before start it decides whether another live guardian is primary,
        /// and in every case it merges parent ids. It returns true only when a recorded guardian
        /// can be reused or, after start, when the file was read.
        /// </summary>
        private bool LoadPidfile(FileStream pidFileStream)
        {
            Dictionary<string, object> pidInfo = new Dictionary<string, object>();
            try
            {
                StreamReader pidStreamReader = new StreamReader(pidFileStream);
                // The stream may be positioned anywhere, so it is rewound before reading.
                pidFileStream.Seek(0, SeekOrigin.Begin);
                var contents = pidStreamReader.ReadToEnd();
                logger.Debug("read pid file " + contents);
                pidInfo = JsonConvert.DeserializeObject(contents, typeof(Dictionary<string, object>)) as Dictionary<string, object>;
                // Prevent unchecked errors by accessing a weakly-referenced member
                Convert.ToInt32(pidInfo["guardian"]);
            }
            catch (Exception e)
            {
                logger.Log("fail to read pid file " + pidFile.Path, e);
                // Before start, an unreadable file is removed so this guardian can create a fresh
                // one; after start it is left alone.
                if (!started)
                {
                    RemovePidFile();
                }
                return false;
            }

            if (!started)
            {
                //check whether daemon guardian exist
                bool stale = false;
                int pid = Convert.ToInt32(pidInfo["guardian"]);
                // The recorded guardian counts as another primary only when it is a different
                // process that is still running; an id equal to this process, or a dead one, makes
                // this guardian primary.
                if (pid != ctx.GuardianProc.Id && ProcessExtensions.ProcessExists(pid))
                {
                    ctx.IsPrimary = false;
                    ctx.GuardianProc = Process.GetProcessById(pid);
                }
                else
                {
                    ctx.IsPrimary = true;
                }

                //Check whether mysql exist
                try
                {
                    // A new primary kills the processes left by the old guardian; a secondary
                    // adopts them, reading the port and the optional host. Any failure here, such
                    // as a missing key or an exited process, marks the record stale.
                    var mysqldinfo = (JArray)pidInfo["mysqld"];
                    var mysqld = Process.GetProcessById(Convert.ToInt32(mysqldinfo[0]));
                    if (ctx.IsPrimary)
                    {
                        logger.Debug(string.Format("terminate old mysqld {0}", mysqld.Id));
                        mysqld.Kill();
                    }
                    else
                    {
                        ctx.MysqlProc = mysqld;
                        ctx.MysqlPort = Convert.ToInt32(mysqldinfo[1]);
                        if (mysqldinfo.Count == 3)
                        {
                            ctx.MysqlHost = (String)mysqldinfo[2];
                        }
                    }
                }
                catch (Exception e)
                {
                    logger.Log("lockfile is stale for mysqld", e);
                    stale = true;
                }

                //Check whether hubproxy exist
                try
                {
                    var hubproxyinfo = (JArray)pidInfo["proxy"];
                    var hubproxy = Process.GetProcessById(Convert.ToInt32(hubproxyinfo[0]));

                    if (ctx.IsPrimary)
                    {
                        logger.Debug(string.Format("terminate old proxy {0}", hubproxy.Id));
                        hubproxy.Kill();
                    }
                    else
                    {
                        ctx.ProxyProc = hubproxy;
                        ctx.ProxyPort = Convert.ToInt32(hubproxyinfo[1]);
                        if (hubproxyinfo.Count == 3)
                        {
                            ctx.ProxyHost = (String)hubproxyinfo[2];
                        }
                    }
                }
                catch (Exception e)
                {
                    logger.Log("lockfile is stale for proxy", e);
                    stale = true;
                }
                // Primary or stale means there is no reusable set: the file is deleted, and false
                // makes CheckPidFile carry on with a full start.
                if (ctx.IsPrimary || stale)
                {
                    logger.Debug("primary guardian but not started");
                    ctx.IsPrimary = true;
                    ctx.GuardianProc = Process.GetCurrentProcess();
                    RemovePidFile();
                    return false;
                }
            }
            var existParents = GetAliveParents((JArray)pidInfo["parents"]);
            logger.Debug("existing parents " + String.Join(", ", ctx.ParentProcs));
            // If this guardian's parent is already listed, the alive list is adopted. Otherwise
            // the parent is merged in and the file rewritten, which changes its write time and
            // makes the primary's Loop reload the list.
            if (existParents.Contains<int>(ctx.ParentPid))
            {
                ctx.ParentProcs = existParents;
            }
            else
            {
                ctx.ParentProcs = CombineParents(existParents);
                // need to update pid file
                this.WritePidFile(pidFileStream);
            }
            return true;
        }

        /// <summary>
        /// Opens the file without the lock only to learn whether it exists. If this call created
        /// it, start-up continues holding it; otherwise the stream is closed and the contents
        /// loaded, ending in ExistGuardianException when another guardian is reused.
        /// </summary>
        private void CheckPidFile()
        {
            logger.Debug("check pid file " + pidFile.Path);
            FileStream pidFileStream = RetryObtainPidFile();
            if (pidFileStream == null)
            {
                throw new GuardianException("can not open pid file " + pidFile.Path);
            }
            if (pidFile.Stream == null)
            {
                pidFileStream.Dispose();
                bool succ = RetryLoadPidfile();
                if (succ)
                {
                    this.PrintResult();
                    throw new ExistGuardianException();
                }
            }
        }

        private void PrintResult()
        {
            string pidResult = "";
            if (ctx.Opts.IncludeHost == true)
            {
                pidResult = String.Format("proxy={0}:{1};mysqld={2}:{3}", ctx.ProxyHost, ctx.ProxyPort, ctx.MysqlHost, ctx.MysqlPort);
            }
            else
            {
                pidResult = String.Format("proxy={0};mysqld={1}", ctx.ProxyPort, ctx.MysqlPort);
            }
            logger.Log(pidResult, true);
        }


        private void Init()
        {
            hub.Init();
        }

        /// <summary>
        /// The pid file check may end start-up early, and the hub must be initialized and both
        /// processes running before their ids can be written. If loading never reached creation,
        /// the existing file is opened with the lock; otherwise the stream created in CheckPidFile
        /// is written and then closed.
        /// </summary>
        private void Start()
        {
            CheckPidFile();
            CheckMemory();
            Init();
            hub.Run();
            proxy.Run();

            if (pidFile.Stream == null)
            {
                using (var pidFileStream = RetryObtainPidFile(true))
                {
                    WritePidFile(pidFileStream);
                }
            }
            else
            {
                using (var pidFileStream = pidFile.Stream)
                {
                    WritePidFile(pidFile.Stream);
                }
                // Cleared after the using block closed the stream, so Stop and RemovePidFile do
                // not use a disposed stream.
                pidFile.Stream = null;
            }   

            started = true;
            PrintResult();
        }

        private void CheckIsStarted()
        {
            if (!started)
            {
                throw new LoopEndException("guardian is not started");
            }
        }

        private void CheckMysqlStatus()
        {
            if (!ProcessExtensions.ProcessExists(ctx.MysqlProc.Id))
            {
                throw new LoopEndException("mysqld process exited");
            }
        }

        private void CheckHubProxyStatus()
        {
            if (!ProcessExtensions.ProcessExists(ctx.ProxyProc.Id))
            {
                throw new LoopEndException("hubproxy process exited");
            }
        }

        private void CheckParentStatus()
        {
            var parentExists = false;
            foreach (var parent in ctx.ParentProcs)
            {
                if (ProcessExtensions.ProcessExists(parent))
                {
                    parentExists = true;
                    break;
                }
            }
            if (!parentExists)
            {
                throw new LoopEndException("all parent processes exited");
            }
        }

        /// <summary>
        /// Polls once a second against the write time taken after Start wrote the file, so a later
        /// write, such as another guardian adding its parent, triggers a reload.
        /// </summary>
        private void Loop()
        {
            DateTime lastPidWriteTime = File.GetLastWriteTime(pidFile.Path);
            while (true)
            {
                Thread.Sleep(RETRY_INTERVAL);
                var writeTime = File.GetLastWriteTime(pidFile.Path);
                if (DateTime.Compare(writeTime, lastPidWriteTime) != 0)
                {
                    LoadPidFileWithLock();
                    lastPidWriteTime = writeTime;
                    logger.Debug(String.Format("pid file changed at {0}", lastPidWriteTime));
                }

                // Each check throws LoopEndException, which Run logs as the exit reason before
                // stopping.
                CheckIsStarted();
                CheckMysqlStatus();
                CheckHubProxyStatus();
                CheckParentStatus();
            }
        }

        private void Stop()
        {
            logger.Debug(String.Format("stopping guardian {0}", ctx.GuardianProc.Id));
            // The pid file is held open while processes are killed, either through the owned
            // stream or through one obtained with the lock, which blocks other guardians' opens;
            // it is closed before RemovePidFile deletes it.
            using (var pidFileStream = pidFile.Stream != null ? pidFile.Stream : RetryObtainPidFile(true))
            {
                hub.Stop();
                proxy.Stop();

                // Any child of the recorded guardian process still running after the two Stop
                // calls is killed.
                foreach (var childProc in ctx.GuardianProc.GetChildProcesses())
                {
                    if (childProc != null && ProcessExtensions.ProcessExists(childProc.Id))
                    {
                        logger.Debug("stopping child process " + childProc.ProcessName);
                        childProc.Kill();
                    }
                }
            }
            RemovePidFile();
        }

        /// <summary>
        /// Only logs; start-up continues even when free memory is below the threshold.
        /// </summary>
        public void CheckMemory()
        {
            ulong memoryRate = HubGuardian.Util.SystemUtil.GetFreeMemoryRate();
            if (memoryRate < MIN_FREE_MEMORY_RATE)
            {
                logger.Log(String.Format("free memory is not enough {0}%", memoryRate), true);
            }
        }

    }

    /// <summary>
    /// Thrown from CheckPidFile once a running guardian was found and its ports printed; Run then
    /// returns without stopping anything.
    /// </summary>
    [Serializable]
    public class ExistGuardianException : Exception
    {
        public ExistGuardianException()
            : base("Another guardian is running")
        { }
    }

    /// <summary>
    /// Signals a normal end of Loop, carrying the reason.
    /// </summary>
    [Serializable]
    public class LoopEndException : Exception
    {
        public LoopEndException()
        {
        }
        public LoopEndException(string message): base(message)
        {
        }
    }

    [Serializable]
    public class GuardianException : Exception
    {
        public GuardianException() { }
        public GuardianException(string message) : base(message) { }
        public GuardianException(string message, Exception inner) : base(message, inner) { }
        protected GuardianException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Holds the path of guardian.lock and, while this guardian holds the file it created, its open
    /// stream.
    /// </summary>
    public class PidFile
    {
        private string name;
        public FileStream Stream { get; set; }
        public string Name { get => name; }
        public string Path { get; set; }
        public PidFile( )
        {
            name = "guardian.lock";
        }
    }

}
