/*
 * Samples machine and process resource usage every five minutes on a background thread and stores
 * it through ArtifactBLL. Start launches DoWork, which waits half a minute, resolves the install
 * path and two drive letters into fields, and then loops over three collectors that share one
 * timestamp per cycle. CollectResourceUsageInfo maps mysqld, hubproxy and hubodbc to
 * performance-counter instances by matching their executable path against the install path. It
 * then reads server, disk and per-process counters and saves seventeen named rows with units. The
 * other collectors store the running snapshots and scripts, and write the MySQL process list to a
 * dedicated logger. The sampling helpers log their failures and return 0 or an empty string, so a
 * failed reading does not stop a cycle.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using log4net;
using log4net.Config;
using System.Reflection;
using log4net.Repository.Hierarchy;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.ServiceModel;
using System.Configuration;

using ToadComunicationService;
using RALLEREXService;
using RALLEREXService.Model;
using RALLEREXService.DBConnector;
using RALLEREXService.BLL.ActiveDirectory;
using System.Collections.Generic;

namespace ToadBI.AppServer
{
    /// <summary>
    /// Singleton: the constructor is private and the static field is initialised eagerly, so
    /// Instance returns that one object; the null check in the getter matters only if the field
    /// were reset.
    /// </summary>
    class StatusMonitor
    {
        private static StatusMonitor instance = new StatusMonitor();
        public static StatusMonitor Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StatusMonitor();
                }

                return instance;
            }
        }

        /// <summary>
        /// Delay between cycles in milliseconds. A cycle lasts this long plus the sampling time,
        /// which includes a one-second server CPU wait and half a second for each process whose
        /// counter instance was found.
        /// </summary>
        private int FiveMinutes = 5 * 60 * 1000;
        /// <summary>
        /// Delay in milliseconds between Start and the first lookup and sample.
        /// </summary>
        private int HalfMinute = 30 * 1000;

        /// <summary>
        /// Single drive letters such as "C", filled once by DoWork. A letter is empty when its
        /// lookup failed, and the disk readings for that drive then come back as 0.
        /// </summary>
        private string systemDiskLeter;
        private string rallerexDataDiskLeter;
        /// <summary>
        /// Directory one level above the assembly's folder. Process lookups accept only executables
        /// whose path starts with this prefix.
        /// </summary>
        private string rallerexInstallPath;

        private readonly ILog log = null;
        /// <summary>
        /// Separately named logger used only for the MySQL process-list dump, so those entries can
        /// be routed apart from ordinary log output.
        /// </summary>
        private readonly ILog logMysqlProcessList = null;


        private StatusMonitor()
        {
            this.log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            this.logMysqlProcessList = LogManager.GetLogger("ToadBIAppServerMysqlProcessList");
        }

        /// <summary>
        /// Runs DoWork on a new background thread, so the loop never keeps the process alive. Each
        /// call starts another independent loop; WindowsService.AsyncStartUp calls it once.
        /// </summary>
        public void Start()
        {
            Thread thread = new Thread(new ThreadStart(DoWork));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The try wraps the whole loop. The helpers catch their own errors, but anything that does
        /// escape, such as a failure in GetRallerexInstallPath, is logged and ends the thread for
        /// good.
        /// </summary>
        private void DoWork()
        {
            try
            {
                Thread.Sleep(HalfMinute);

                // Must run before the collectors, because GetRallerexProcessInstanceName matches
                // processes by this path prefix.
                rallerexInstallPath = GetRallerexInstallPath();

                // The letters are resolved only once, so a change to the data folder setting takes
                // effect only after a restart.
                systemDiskLeter = GetSystemDiskLeter();
                rallerexDataDiskLeter = GetRallerexDataDiskLeter();
                

                while (true)
                {
                    // One timestamp per cycle is passed to every collector, so all rows from the
                    // same cycle share the same RecordTime.
                    DateTime recordTime = DateTime.Now;
                    // Each collector catches its own exceptions, so a failure in one still lets
                    // the others run and the loop continue.
                    CollectResourceUsageInfo(recordTime);
                    CollectRunningObjectsInfo(recordTime);
                    CollectMysqlProcessListInfo(recordTime);
                    
                    Thread.Sleep(FiveMinutes);
                }
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }
        }

        /// <summary>
        /// Builds one ResourceUsage row per metric and saves them in a single call. A reading that
        /// fails is stored as 0 rather than aborting the batch, but an exception before the save
        /// loses the whole batch for this cycle.
        /// </summary>
        private void CollectResourceUsageInfo(DateTime recordTime)
        {
            try
            {
                // get ToadBIHub process instance names
                string mysqld = "mysqld";
                string hubproxy = "hubproxy";
                string hubodbc = "hubodbc";
                string webserver = "RALLEREX.Web";
                string appserver = "ToadBIAppServer";

                // Instance names are looked up again every cycle because performance-counter
                // instance names such as mysqld#1 are reassigned as processes with the same name
                // start and exit.
                string mysqlInstanceName = GetRallerexProcessInstanceName(mysqld);
                string proxyInstanceName = GetRallerexProcessInstanceName(hubproxy);
                string odbcInstanceName = GetRallerexProcessInstanceName(hubodbc);
                // The web and app server names are used directly as counter instance names,
                // without the PID and install-path check applied to the other three processes.
                string webserverInstanceName = webserver;
                string appserverInstanceName = appserver;

                // get server usage
                float serverCPUUsage = GetServerCPUUsage();
                float serverTotalMemorySize = GetServerTotalMemorySize();
                float serverFreeMemorySize = GetServerFreeMemorySize();

                // get disk usage
                float systemDiskTotalSize = GetDiskTotalSize(systemDiskLeter);
                float systemDiskFreeSize = GetDiskFreeSize(systemDiskLeter);
                float rallerexDataDiskTotalSize = GetDiskTotalSize(rallerexDataDiskLeter);
                float rallerexDataDiskFreeSize = GetDiskFreeSize(rallerexDataDiskLeter);

                // get memory usage
                float mysqldUsedSize = GetProcessMemoryUsed(mysqlInstanceName, mysqld);
                float proxyUsedSize = GetProcessMemoryUsed(proxyInstanceName, hubproxy);
                float odbcUsedSize = GetProcessMemoryUsed(odbcInstanceName, hubodbc);
                float webserverUsedSize = GetProcessMemoryUsed(webserverInstanceName, webserver);
                float appserverUsedSize = GetProcessMemoryUsed(appserverInstanceName, appserver);

                // get process CPU usage
                float mysqldProcUsage = GetProcessCPUUsage(mysqlInstanceName, mysqld);
                float proxyProcUsage = GetProcessCPUUsage(proxyInstanceName, hubproxy);
                float odbcProcUsage = GetProcessCPUUsage(odbcInstanceName, hubodbc);
                float webserverProcUsage = GetProcessCPUUsage(webserverInstanceName, webserver);
                float appserverProcUsage = GetProcessCPUUsage(appserverInstanceName, appserver);

                // save to DB

                List<RALLEREXService.Entity.Artifact.ResourceUsage> entities = new List<RALLEREXService.Entity.Artifact.ResourceUsage>();
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "server_cpu_usage", Value = serverCPUUsage, Unit = "%"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "server_memory_total", Value = serverTotalMemorySize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "server_memory_free", Value = serverFreeMemorySize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "system_disk_total", Value = systemDiskTotalSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "system_disk_free", Value = systemDiskFreeSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "rallerex_data_disk_total", Value = rallerexDataDiskTotalSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "rallerex_data_disk_free", Value = rallerexDataDiskFreeSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "mysqld_memory_used", Value = mysqldUsedSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "hubproxy_memory_used", Value = proxyUsedSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "hubodbc_memory_used", Value = odbcUsedSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "webserver_memory_used", Value = webserverUsedSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "appserver_memory_used", Value = appserverUsedSize, Unit = "MB"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "mysqld_cpu_usage", Value = mysqldProcUsage, Unit = "%"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "hubproxy_cpu_usage", Value = proxyProcUsage, Unit = "%"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "hubodbc_cpu_usage", Value = odbcProcUsage, Unit = "%"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "webserver_cpu_usage", Value = webserverProcUsage, Unit = "%"});
                entities.Add(new RALLEREXService.Entity.Artifact.ResourceUsage() { RecordTime = recordTime, KeyName = "appserver_cpu_usage", Value = appserverProcUsage, Unit = "%"});

                RALLEREXService.IBLL.BLLAccess.ArtifactBLL.SaveResourceUsage(entities);
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }            
        }

        /// <summary>
        /// Merges running snapshots and scripts into one list, stamps them with this cycle's time
        /// and saves them. A null list from either query is treated as empty, and an empty list is
        /// still passed to SaveRunningObject.
        /// </summary>
        private void CollectRunningObjectsInfo(DateTime recordTime)
        {
            try
            {
                List<RALLEREXService.Entity.Artifact.RunningObject> snapshots = RALLEREXService.IBLL.BLLAccess.ArtifactBLL.GetRunningSnapshots();
                List<RALLEREXService.Entity.Artifact.RunningObject> scripts = RALLEREXService.IBLL.BLLAccess.ArtifactBLL.GetRunningScripts();
                List<RALLEREXService.Entity.Artifact.RunningObject> entities = new List<RALLEREXService.Entity.Artifact.RunningObject>();

                if (snapshots != null)
                {
                    entities.AddRange(snapshots);
                }

                if (scripts != null)
                {
                    entities.AddRange(scripts);
                }

                // RecordTime is overwritten on the returned objects themselves, replacing whatever
                // time they carried.
                foreach (var entity in entities)
                {
                    entity.RecordTime = recordTime;
                }

                RALLEREXService.IBLL.BLLAccess.ArtifactBLL.SaveRunningObject(entities);
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }
        }

        /// <summary>
        /// Writes the current MySQL process list as one multi-line text log entry; it is not stored
        /// through ArtifactBLL.
        /// </summary>
        private void CollectMysqlProcessListInfo(DateTime recordTime)
        {
            try
            {
                System.Text.StringBuilder description = new System.Text.StringBuilder();
                // The quoted hyphens keep the date separator literal whatever the current
                // culture's separator is.
                description.AppendLine(string.Format("[MysqlProcessList] recordTime=[{0}]",recordTime.ToString("yyyy'-'MM'-'dd HH:mm:ss")));
                description.AppendLine("ID   |   USER    |   HOST    |   DB  |   COMMAND    |    TIME    |   STATE   |   INFO");

                // A null result makes the foreach throw. The catch logs it, and nothing is written
                // for this cycle.
                List<RALLEREXService.Entity.Artifact.MysqlProcessEntity> entities = RALLEREXService.IBLL.BLLAccess.ArtifactBLL.GetMysqlProcessListInfo();
                foreach (RALLEREXService.Entity.Artifact.MysqlProcessEntity entity in entities)
                {
                    description.AppendLine(string.Format("{0}   |   {1}    |   {2}    |   {3}  |   {4}    |    {5}    |   {6}   |   {7}", entity.Id,entity.User,entity.Host,entity.Db,entity.Command,entity.Time,entity.State,entity.Info));
                }

                // The whole table goes out as a single entry, so the lines from one cycle stay
                // together in the log.
                logMysqlProcessList.Info(description.ToString());
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }
        }

        #region "server resource usage info"

        /// <summary>
        /// Reads the machine-wide _Total processor counter. The first NextValue of a rate counter
        /// has no earlier sample and returns 0, so the counter is read once, the thread waits a
        /// second, and the second read gives the average over that second. The result is rounded to
        /// one decimal, so 23.46 becomes 23.5. Any failure returns 0.
        /// </summary>
        private float GetServerCPUUsage()
        {
            double cpuUsage = 0;
            try
            {
                System.Diagnostics.PerformanceCounter pc = new System.Diagnostics.PerformanceCounter();
                pc.CategoryName = "Processor";
                pc.CounterName = "% Processor Time";
                pc.InstanceName = "_Total";
                pc.NextValue();
                System.Threading.Thread.Sleep(1000);
                cpuUsage = Math.Round(pc.NextValue(),1);
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }

            return (float)cpuUsage;
        }

        /// <summary>
        /// Reads one property of the Win32_OperatingSystem WMI class. Its memory figures are in
        /// kilobytes, so they are divided by 1024 and rounded to whole megabytes: 16777216 KB
        /// becomes 16384 MB. If several rows came back the last one wins, and any failure returns
        /// 0.
        /// </summary>
        private float GetSpecificMemorySize(string type)
        {
            double memorySize = 0;
            try
            {
                System.Management.ManagementObjectSearcher search = new System.Management.ManagementObjectSearcher(new System.Management.ObjectQuery("SELECT * FROM Win32_OperatingSystem"));
                foreach (var row in search.Get())
                {
                    memorySize = Math.Round(Convert.ToDouble(((System.Management.ManagementObject)row)[type])/1024.0,0);
                }
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }

            return (float)memorySize;
        }

        private float GetServerTotalMemorySize()
        {
            return this.GetSpecificMemorySize("TotalVisibleMemorySize");
        }

        private float GetServerFreeMemorySize()
        {
            return this.GetSpecificMemorySize("FreePhysicalMemory");
        }

        /// <summary>
        /// Total size of the named drive in whole megabytes: bytes divided by 1048576 (2^20) and
        /// rounded, so 500107862016 bytes gives 476940 MB. An empty or unknown drive name throws
        /// inside the try and yields 0.
        /// </summary>
        private float GetDiskTotalSize(string driveName)
        {
            double totalSize = 0;
            try
            {
                System.IO.DriveInfo driveInfo = new System.IO.DriveInfo(driveName);
                totalSize = Math.Round(driveInfo.TotalSize/1048576.0,0);
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }

            return (float)totalSize;
        }

        /// <summary>
        /// Same conversion as GetDiskTotalSize, applied to TotalFreeSpace, which counts all free
        /// space on the volume regardless of per-user quotas.
        /// </summary>
        private float GetDiskFreeSize(string driveName)
        {
            double freeSize = 0;
            try
            {

                System.IO.DriveInfo driveInfo = new System.IO.DriveInfo(driveName);
                freeSize = Math.Round(driveInfo.TotalFreeSpace / 1048576.0, 0);
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }

            return (float)freeSize;
        }

        /// <summary>
        /// Private working set of one counter instance in megabytes with one decimal, so 268435456
        /// bytes gives 256.0. That counter reports an instantaneous value, so a single NextValue is
        /// enough, unlike the CPU readers. processName is used only in the log message.
        /// </summary>
        private float GetProcessMemoryUsed(string instanceName, string processName)
        {
            if(string.IsNullOrEmpty(instanceName))
            {
                this.log.Info(string.Format("GetProcessMemoryUsed(): Process [{0}] not running.", processName));
                return 0.0f;
            }

            double memoryUsed = 0;
            try
            {
                //Process	Working Set - Private
                System.Diagnostics.PerformanceCounter pc = new System.Diagnostics.PerformanceCounter("Process", "Working Set - Private", instanceName);
                memoryUsed = Math.Round(pc.NextValue()/1048576.0f,1);
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }

            return (float)memoryUsed;
        }

        /// <summary>
        /// Per-process processor time is summed across cores and can exceed 100. Dividing by
        /// ProcessorCount puts it on the same 0-100 scale as the server figure, so 150 on a 4-core
        /// machine gives 37.5. Like the server reader, it needs two samples, here taken half a
        /// second apart.
        /// </summary>
        public float GetProcessCPUUsage(string instanceName, string processName)
        {
            if(string.IsNullOrEmpty(instanceName))
            {
                this.log.Info(string.Format("GetProcessCPUUsage(): Process [{0}] not running.", processName));
                return 0.0f;
            }
            
            double cpuUsage = 0;
            try
            {
                System.Diagnostics.PerformanceCounter pc = new System.Diagnostics.PerformanceCounter("Process", "% Processor Time", instanceName);
                pc.NextValue();
                System.Threading.Thread.Sleep(500);
                cpuUsage = Math.Round(pc.NextValue()/System.Environment.ProcessorCount,1);
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }

            return (float)cpuUsage;
        }

        #endregion

        #region "base info"

        /// <summary>
        /// Takes the first character of the system folder path, so C:\Windows\system32 gives "C".
        /// Returns an empty string on failure.
        /// </summary>
        public string GetSystemDiskLeter()
        {
            string leter = string.Empty;
            try
            {
                leter = Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0,1);
                this.log.Info(string.Format("GetSystemDiskLeter(): {0}",leter));
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }
            return leter;
        }

        /// <summary>
        /// Takes the first character of the AppServer_Data_Folder setting, so the setting needs to
        /// start with a drive letter. A missing setting throws inside the try and returns an empty
        /// string, which later makes the data disk readings 0.
        /// </summary>
        private string GetRallerexDataDiskLeter()
        {
            string leter = string.Empty;
            try
            {
                leter = ConfigurationManager.AppSettings["AppServer_Data_Folder"].Substring(0,1);
                this.log.Info(string.Format("GetRallerexDataDiskLeter(): {0}",leter));
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }
            return leter;
        }

        /// <summary>
        /// Returns the parent of the directory that holds the executing assembly, taken from its
        /// CodeBase URI with escapes such as %20 decoded. There is no try here, so a failure
        /// reaches DoWork's catch and stops monitoring.
        /// </summary>
        private string GetRallerexInstallPath()
        {
            Uri codeBase = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            DirectoryInfo directoryinfo = Directory.GetParent(Uri.UnescapeDataString(codeBase.AbsolutePath));
            return directoryinfo.Parent.FullName;
        }

        /// <summary>
        /// Maps a process name to the performance-counter instance of the copy installed under
        /// rallerexInstallPath, which must already be set. Among the processes with that name, the
        /// first whose executable path starts with the install path is chosen. Every Process
        /// counter instance starting with the name (mysqld, mysqld#1, and so on) is then opened
        /// read-only, and the one whose ID Process equals that PID is returned. Returns empty when
        /// nothing matches. An exception while reading any candidate's MainModule ends the search
        /// and also returns empty.
        /// </summary>
        private string GetRallerexProcessInstanceName(string processName)
        {
            string strInstanceName = string.Empty;
            try
            {
                System.Diagnostics.Process[] procarry = System.Diagnostics.Process.GetProcessesByName(processName);
                if(procarry.Length == 0)
                {
                    this.log.Info(string.Format("GetRallerexProcessInstanceName(): Process [{0}] not running.", processName));
                    return string.Empty;
                }

                System.Diagnostics.Process specificProcess = null;
                foreach(System.Diagnostics.Process proc in procarry)
                {
                    if(proc.MainModule.FileName.StartsWith(rallerexInstallPath))
                    {
                        specificProcess = proc;
                        break;
                    }
                }

                if(specificProcess == null)
                {
                    this.log.Info(string.Format("GetRallerexProcessInstanceName(): Cant't find process [{0}] in path [{1}].", processName,rallerexInstallPath));
                    return string.Empty;
                }
                
                System.Diagnostics.PerformanceCounterCategory perfCategoryCPU = new System.Diagnostics.PerformanceCounterCategory("Process");
                // The prefix filter can also match other processes whose names start the same way;
                // the PID comparison below rejects them.
                foreach (string inst in perfCategoryCPU.GetInstanceNames().Where(inst => inst.StartsWith(processName, StringComparison.OrdinalIgnoreCase)).ToArray())
                {
                    using (System.Diagnostics.PerformanceCounter val = new System.Diagnostics.PerformanceCounter("Process", "ID Process", inst, true))
                    {
                        if ((int)val.RawValue == specificProcess.Id)
                        {
                            strInstanceName = inst;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
               this.log.Error(ex);
            }

            return strInstanceName;
        }

        #endregion
    }
}
