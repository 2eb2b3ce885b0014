/*
 * A Windows service that hosts the application's WCF services and starts its background work.
 * OnStart spawns AsyncStartUp and opens five service hosts. It then tries to publish a
 * WS-Discovery host whose address carries the utilities host's location, loads domains, starts a
 * hidden-form message pump thread, runs configured plugins and starts background routines.
 * AsyncStartUp records a SERVER_STARTED audit row, sends start events and starts StatusMonitor and
 * the scheduled routines. OnStop tears this down in its own order, closing hosts before notifying
 * plugins and ending the pump before writing SERVER_STOPPED. A process-wide handler logs unhandled
 * exceptions.
 */
using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Discovery;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

using ToadComunicationService;
using RALLEREXService;
using RALLEREXService.Model;
using RALLEREXService.DBConnector;
using RALLEREXService.BLL.ActiveDirectory;

using System.Reflection;
using log4net.Layout;
using log4net.Appender;

namespace ToadBI.AppServer
{
    /// <summary>
    /// The fields hold every host and task that OnStart creates, so OnStop can close or dispose
    /// them. Each is null until created, and OnStop checks for null before using it.
    /// </summary>
    public class WindowsService : ServiceBase
    {
        private static readonly ILog log = null;

        private ServiceHost automationServiceHost;
        private ServiceHost rallerexUtiltiesServiceHost;
        private ServiceHost rallerexServiceHost;
        private ServiceHost rallerexADServiceHost;
        private ServiceHost rallerexADServiceV2Host;
        /// <summary>
        /// Stays null when StartBroadcastService fails, and OnStop checks for that.
        /// </summary>
        private ServiceHost rallerexDiscovery;
        private List<IAppServerPlugin> loadedPlugins;
        private ReactiveBackgroundTask reactiveBackgroundTask;
        private LoggingArchiveBackgroundTask loggingArchiveBackgroundTask;
        private IContainer components;

        /// <summary>
        /// Runs before the type is first used, so the log4net file properties are in the global
        /// context before this class obtains its logger. Both files go to a logs folder beside the
        /// data folder: with the setting D:\Hub\data, the log path is
        /// D:\Hub\data\..\logs\ToadBIAppServer.log, that is, D:\Hub\logs. A missing setting makes
        /// Path.Combine throw, which fails the type initializer.
        /// </summary>
        static WindowsService()
        {
            GlobalContext.Properties["LogFile"] = System.IO.Path.Combine(ConfigurationManager.AppSettings["AppServer_Data_Folder"], "..", "logs", "ToadBIAppServer.log");
            GlobalContext.Properties["MysqlProcessListLogFile"] = System.IO.Path.Combine(ConfigurationManager.AppSettings["AppServer_Data_Folder"], "..", "logs", "ToadBIAppServerMysqlProcessList.log");
            
            WindowsService.log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// The handler is attached first, so failures during construction are reported as well.
        /// ServiceName is set after InitializeComponent, which assigns a different placeholder, so
        /// this order decides the name.
        /// </summary>
        public WindowsService()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
            this.InitializeComponent();
            this.ServiceName = "ToadBIAppServer";
        }

        /// <summary>
        /// Logs every unhandled exception as fatal. Only when the runtime is terminating does it
        /// also add a SERVER_ERROR row through the hub_add_audit_entry stored procedure. Every
        /// exception inside, including a non-Exception payload failing the cast, is swallowed, so
        /// the handler itself never throws.
        /// </summary>
        private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                WindowsService.log.Fatal("Unhandled exception, terminating = " + e.IsTerminating.ToString(), (Exception)e.ExceptionObject);

                if (e.IsTerminating)
                {
                    // Same audit call as in AsyncStartUp and OnStop. Only event and description
                    // carry values; the other parameters are passed as database NULL.
                    using (IDbConnection conn = Connector.GetOpenConnection(true, "hub_information_schema", false))
                    {
                        MySqlCommand cmd = new MySqlCommand("hub_add_audit_entry", (MySqlConnection)conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("id", DBNull.Value);
                        cmd.Parameters.AddWithValue("event", "SERVER_ERROR");
                        cmd.Parameters.AddWithValue("description", "The ToadBIAppServer windows service has encountered an error. Reason: " + ((Exception)e.ExceptionObject).Message);
                        cmd.Parameters.AddWithValue("username", DBNull.Value);
                        cmd.Parameters.AddWithValue("database_name", DBNull.Value);
                        cmd.Parameters.AddWithValue("object_name", DBNull.Value);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // Started first as a foreground thread, so the audit and background startup run in
                // parallel with opening the hosts below.
                Thread asyncFirstTimeStartUp = new Thread(new ThreadStart(this.AsyncStartUp));
                asyncFirstTimeStartUp.Start();

                // The hosts get no base addresses here, so their endpoints come from
                // configuration. The utilities host must exist before StartBroadcastService, which
                // publishes its address.
                this.automationServiceHost = new ServiceHost(typeof(ToadAutomationService));
                this.rallerexUtiltiesServiceHost = new ServiceHost(typeof(RALLEREXUtilitiesService.RALLEREXUtilitiesService));
                this.rallerexServiceHost = new ServiceHost(typeof(RALLEREXService.RALLEREXService));
                this.rallerexADServiceHost = new ServiceHost(typeof(RALLEREXActiveDirectoryService.TICADService));
                this.rallerexADServiceV2Host = new ServiceHost(typeof(RALLEREXActiveDirectoryService.TICADServiceV2));

                // Opened one at a time. If one throws, the later ones stay unopened and OnStart
                // fails through the outer catch.
                this.automationServiceHost.Open();
                this.rallerexUtiltiesServiceHost.Open();
                this.rallerexServiceHost.Open();
                this.rallerexADServiceHost.Open();
                this.rallerexADServiceV2Host.Open();

                //  start 24x7 discovery broadcast
                try
                {
                    this.StartBroadcastService();
                }
                catch (Exception ex)
                {
                    // LAN discovery (WS-Discovery over UDP) is not available on every platform
                    // (Mono has no UDP discovery endpoint); the services work without it.
                    log.Error("Could not start the discovery broadcast service.", ex);
                }

                // Load all domains
                ADDomainManager.Instance.LoadDomains();

                LogerManager.Initialize();

                // Runs a hidden form's message loop on its own thread; Application.Exit in OnStop
                // ends it.
                Thread winformPumpThread = new Thread(new ThreadStart(this.RunMessagePump));
                winformPumpThread.Start();

                // The plugins section is cast to List<IAppServerPlugin>, so a section handler
                // returning any other type makes the cast throw and fails OnStart.
                this.loadedPlugins = (List<IAppServerPlugin>)ConfigurationManager.GetSection("plugins");
                if (this.loadedPlugins == null)
                {
                    // A missing plugins section is treated as an empty plugin list.
                    this.loadedPlugins = new List<IAppServerPlugin>();
                }

                // Each plugin's start is isolated, so one failing plugin blocks neither the rest
                // nor the service.
                foreach (IAppServerPlugin item in this.loadedPlugins)
                {
                    try
                    {
                        item.OnServiceStart();
                    }
                    catch (Exception ex)
                    {
                        log.Error("OnServiceStart() threw an exception for plugin: " + item.GetType().ToString(), ex);
                    }
                }

                // Created after the plugins start; OnStop disposes both tasks.
                this.reactiveBackgroundTask = new ReactiveBackgroundTask();
                this.loggingArchiveBackgroundTask = new LoggingArchiveBackgroundTask();
                RALLEREXService.Model.HubTableMetaRefreshRoutine.Instance.Start();

                RALLEREXService.BLL.Script.ScriptMonitor.StartScriptMonitor();
            }
            catch (Exception x)
            {
                WindowsService.log.Fatal("Could not start ToadBIAppServer WCF service.", x);
                throw x;
            }
        }

        /// <summary>
        /// Runs once on its own thread after OnStart begins. It waits for IsHubStartedUp and then
        /// runs independent startup steps, each in its own try, so a failed audit write or event
        /// send still lets StatusMonitor and the scheduled routines start.
        /// </summary>
        private void AsyncStartUp()
        {
            try
            {
                int attempts = 0;
                // Polls once a minute. Because the check uses attempts++, it gives up when
                // attempts reaches 61, which is after 62 one-minute waits, and then skips every
                // step below.
                while (!this.IsHubStartedUp(attempts))
                {
                    Thread.Sleep(TimeSpan.FromMinutes(1.0));
                    if (attempts++ > 60)
                    {
                        return;
                    }
                }

                try
                {
                    using (IDbConnection conn = Connector.GetOpenConnection(true, "hub_information_schema", false))
                    {
                        MySqlCommand cmd = new MySqlCommand("hub_add_audit_entry", (MySqlConnection)conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("id", DBNull.Value);
                        cmd.Parameters.AddWithValue("event", "SERVER_STARTED");
                        cmd.Parameters.AddWithValue("description", "Server started.");
                        cmd.Parameters.AddWithValue("username", DBNull.Value);
                        cmd.Parameters.AddWithValue("database_name", DBNull.Value);
                        cmd.Parameters.AddWithValue("object_name", DBNull.Value);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }

                try
                {
                    // Activates the reactive wrapper, then sends start and system-profile events
                    // stamped in UTC.
                    ReactiveWrapper reactiveWrapper = ReactiveWrapper.Instance;
                    reactiveWrapper.Activate();
                    reactiveWrapper.SendAppStartEvent(DateTime.UtcNow);
                    reactiveWrapper.SendSystemProfileEvent(DateTime.UtcNow);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }

                StatusMonitor.Instance.Start();

                // 数据归档定时器
                RALLEREXService.BLL.Archive.ArchiveScheduler.StartSchedule();

                // 开启DigtEmail定时发送任务
                RALLEREXService.BLL.Email.EmailDigestManager.Instance.Initialize();

                // 触发健康度检查
                RALLEREXService.BLL.HealthCheck.HealthCheckRoutine.Instance.Trigger();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private bool IsHubStartedUp(int errorCount)
        {
            return true;
        }

        /// <summary>
        /// Blocks this thread until the message loop ends.
        /// </summary>
        private void RunMessagePump()
        {
            Application.Run(new HiddenForm());
        }

        /// <summary>
        /// Stops the health check, closes each WCF host and the discovery host, notifies plugins
        /// and disposes background tasks. It then stops the metadata refresh, ends the message
        /// pump, writes the SERVER_STOPPED audit and sends the stop event. Audit and event failures
        /// are logged on their own; anything else is logged as fatal and not rethrown.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                RALLEREXService.BLL.HealthCheck.HealthCheckRoutine.Instance.Stop();

                if (this.automationServiceHost != null)
                {
                    this.automationServiceHost.Close();
                    this.automationServiceHost = null;
                }

                if (this.rallerexUtiltiesServiceHost != null)
                {
                    this.rallerexUtiltiesServiceHost.Close();
                    this.rallerexUtiltiesServiceHost = null;
                }

                if (this.rallerexServiceHost != null)
                {
                    this.rallerexServiceHost.Close();
                    this.rallerexServiceHost = null;
                }

                if (this.rallerexADServiceHost != null)
                {
                    this.rallerexADServiceHost.Close();
                    this.rallerexADServiceHost = null;
                }

                if (this.rallerexADServiceV2Host != null)
                {
                    this.rallerexADServiceV2Host.Close();
                    this.rallerexADServiceV2Host = null;
                }

                if (this.rallerexDiscovery != null)
                {
                    this.rallerexDiscovery.Close();
                    this.rallerexDiscovery = null;
                }

                // Plugins are told to stop only after the hosts are closed, each in its own try,
                // as on start.
                if (this.loadedPlugins != null)
                {
                    foreach (IAppServerPlugin item in this.loadedPlugins)
                    {
                        try
                        {
                            item.OnServiceStop();
                        }
                        catch (Exception ex)
                        {
                            log.Error("OnServiceStop() threw an exception for plugin: " + item.GetType().ToString(), ex);
                        }
                    }
                }

                this.loadedPlugins = null;

                if (this.loggingArchiveBackgroundTask != null)
                {
                    this.loggingArchiveBackgroundTask.Dispose();
                }
                RALLEREXService.Model.HubTableMetaRefreshRoutine.Instance.Stop();

                // Ends the message loop started by RunMessagePump.
                Application.Exit();
                if (this.reactiveBackgroundTask != null)
                {
                    this.reactiveBackgroundTask.Dispose();
                }

                try
                {
                    using (IDbConnection conn = Connector.GetOpenConnection(true, "hub_information_schema", false))
                    {
                        MySqlCommand cmd = new MySqlCommand("hub_add_audit_entry", (MySqlConnection)conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("id", DBNull.Value);
                        cmd.Parameters.AddWithValue("event", "SERVER_STOPPED");
                        cmd.Parameters.AddWithValue("description", "Server stopped.");
                        cmd.Parameters.AddWithValue("username", DBNull.Value);
                        cmd.Parameters.AddWithValue("database_name", DBNull.Value);
                        cmd.Parameters.AddWithValue("object_name", DBNull.Value);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }

                try
                {
                    // Activate is called here as well, because AsyncStartUp may have returned
                    // before it activated the wrapper. Close then ends its use for this run.
                    ReactiveWrapper reactiveWrapper = ReactiveWrapper.Instance;
                    reactiveWrapper.Activate();
                    reactiveWrapper.SendAppStopEvent(DateTime.UtcNow);
                    reactiveWrapper.Close();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
            catch (Exception ex)
            {
                WindowsService.log.Fatal("OnStop() threw an exception: ", ex);
            }
        }

        /// <summary>
        /// Publishes a WCF host that can be found through WS-Discovery, closing any earlier
        /// discovery host first. The utilities host's name, port, path and scheme are serialised to
        /// JSON, URL-encoded and placed as the last segment of the base address, so a client that
        /// discovers the address can read them from its path. Exceptions propagate to OnStart,
        /// which logs them and carries on.
        /// </summary>
        private void StartBroadcastService()
        {
            if (this.rallerexDiscovery != null)
            {
                this.rallerexDiscovery.Close();
            }

            Dictionary<string, Dictionary<string, string>> property = new Dictionary<string, Dictionary<string, string>>();
            if (this.rallerexUtiltiesServiceHost != null)
            {
                property["RallerexUtiltiesServiceHost"] = this.GetServiceProperty(this.rallerexUtiltiesServiceHost);
            }

            string base64 = System.Web.HttpUtility.UrlEncode(Newtonsoft.Json.JsonConvert.SerializeObject(property));

            // Searches upward from 8077 for a port that is not in use at this moment.
            int availablePort = GetAvailablePort(8077);
            Uri baseAddr = new Uri(string.Format("http://{0}:{1}/discovery/rallerex/{2}", System.Net.Dns.GetHostName(), availablePort, base64));
            this.rallerexDiscovery = new ServiceHost(typeof(RALLEREXService.RALLEREXDiscovery), new Uri[] { baseAddr });
            // The ITICDiscovery contract is served over WSHttpBinding at the base address itself.
            this.rallerexDiscovery.AddServiceEndpoint(typeof(ITICDiscovery), new WSHttpBinding(), "");
            // The discovery behaviour together with the UDP endpoint makes this host answer
            // WS-Discovery probes sent over UDP multicast.
            this.rallerexDiscovery.Description.Behaviors.Add(new ServiceDiscoveryBehavior());
            UdpDiscoveryEndpoint udpEndpoint = new UdpDiscoveryEndpoint();
            this.rallerexDiscovery.AddServiceEndpoint(udpEndpoint);
            this.rallerexDiscovery.Open();
        }

        /// <summary>
        /// Describes only the first base address. A host with none yields an empty dictionary,
        /// which still serialises as {}. The host entry uses this machine's name rather than the
        /// host part of that address.
        /// </summary>
        private Dictionary<string, string> GetServiceProperty(ServiceHost host)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (host.BaseAddresses.Count != 0)
            {
                dict["host"] = System.Net.Dns.GetHostName();
                dict["port"] = host.BaseAddresses[0].Port.ToString();
                dict["local_path"] = host.BaseAddresses[0].LocalPath;
                dict["schema"] = host.BaseAddresses[0].Scheme;
            }

            return dict;
        }

        /// <summary>
        /// 获取可用端口
        /// </summary>
        /// <param name="preferredPort">获取可用端口起点</param>
        /// <returns>可用端口</returns> 
        private static int GetAvailablePort(int preferredPort)
        {
            // Collects every port at or above preferredPort used by an active TCP connection, a
            // TCP listener or a UDP listener. It then steps up from preferredPort to the first
            // port missing from that list: if 8077 and 8078 are taken and 8079 is free, it returns
            // 8079. The check reflects only the ports in use when it runs.
            var properties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();

            var  availablePorts = properties.GetActiveTcpConnections()
                .Where(t => t.LocalEndPoint.Port >= preferredPort)
                .Select(t => t.LocalEndPoint.Port).ToList();

            System.Net.IPEndPoint[] ipEndPointsTcp = properties.GetActiveTcpListeners();
            availablePorts.AddRange(ipEndPointsTcp.Where(n => n.Port >= preferredPort).Select(n => n.Port));

            System.Net.IPEndPoint[] ipEndPointsUdp = properties.GetActiveUdpListeners();
            availablePorts.AddRange(ipEndPointsUdp.Where(n => n.Port >= preferredPort).Select(n => n.Port));

            int avaliablePort = preferredPort;
            int scanCount = 0;
            while (availablePorts.Contains(avaliablePort))
            {
                avaliablePort++;

                if (scanCount > 1000)
                    throw new Exception("Avaliable port scanning fail");
            }

            return avaliablePort;
        }

        /// <summary>
        /// Disposes the component container created in InitializeComponent before the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.ServiceName = "Service1";
        }
    }
}
