using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using Quartz;
using RALLEREXService.BLL.Schedule;
using RALLEREXService.Common.Config;

namespace RALLEREXService.BLL.ActiveDirectory
{
    /// <summary>
    /// Holds the AD domains the server knows: the saved (V2) domains, each in its own folder under
    /// BaseFolder with its sync schedule, and the in-memory (V1, "DSGV1-") domains a browse adds.
    /// </summary>
    public class ADDomainManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string SyncJobGroup = "ADDomainSyncGroup";

        private static readonly Lazy<ADDomainManager> instance = new Lazy<ADDomainManager>(() => new ADDomainManager());

        private readonly Dictionary<string, ADDomain> domains = new Dictionary<string, ADDomain>(StringComparer.OrdinalIgnoreCase);

        private readonly object domainsLock = new object();

        public static ADDomainManager Instance
        {
            get { return instance.Value; }
        }

        /// <summary>
        /// The folder that holds one folder per saved domain.
        /// </summary>
        public static string BaseFolder
        {
            get { return Path.Combine(DBConfig.DataFolder, "appserver", "ADDomains"); }
        }

        /// <summary>
        /// The domain with that name, or null.
        /// </summary>
        public ADDomain this[string domainName]
        {
            get
            {
                lock (domainsLock)
                {
                    return domainName != null && domains.TryGetValue(domainName, out ADDomain domain) ? domain : null;
                }
            }
        }

        public IEnumerable<ADDomain> Domains
        {
            get
            {
                lock (domainsLock)
                {
                    return domains.Values.ToList();
                }
            }
        }

        public bool DomainExists(string domainName)
        {
            return this[domainName] != null;
        }

        /// <summary>
        /// Loads the saved domains from their folders; a folder that cannot be read is logged and
        /// skipped.
        /// </summary>
        public void LoadDomains()
        {
            if (!Directory.Exists(BaseFolder))
            {
                return;
            }

            foreach (string folder in Directory.GetDirectories(BaseFolder))
            {
                try
                {
                    var domain = new ADDomain(folder);
                    lock (domainsLock)
                    {
                        domains[domain.Name] = domain;
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Failed to load the AD domain from '" + folder + "'", ex);
                }
            }
        }

        public void AddV1Domain(string domainName, string username, string password, string authTicket)
        {
            var domain = new ADDomain(domainName, username, password, authTicket);
            lock (domainsLock)
            {
                domains[domainName] = domain;
            }
        }

        public void AddV2Domain(string domainName, string username, string password, Entity.Schedule.ArtifactSchedule schedule)
        {
            var domain = new ADDomain(domainName, username, password, schedule);
            lock (domainsLock)
            {
                domains[domain.Name] = domain;
            }
        }

        /// <summary>
        /// Forgets the domain, stops its sync schedule and deletes its folder.
        /// </summary>
        public void DeleteDomain(string domainName)
        {
            ADDomain domain;
            lock (domainsLock)
            {
                if (!domains.TryGetValue(domainName, out domain))
                {
                    return;
                }
                domains.Remove(domainName);
            }

            StopSchedule(domain.Name);
            domain.Dispose();
        }

        /// <summary>
        /// Starts (or restarts) the sync schedule of a saved domain.
        /// </summary>
        public static void StartSchedule(ADDomain domain)
        {
            if (domain.Schedule == null)
            {
                return;
            }

            RALLEREXScheduleExecutor.StartScheduler(domain.Schedule, typeof(ADDomainSyncJob),
                new Dictionary<string, object> { { "domain", domain } }, domain.Name, SyncJobGroup);
        }

        /// <summary>
        /// Recomputes the next sync times, after the machine's clock has changed.
        /// </summary>
        public void RescheduleTriggers()
        {
            RALLEREXScheduleExecutor.RescheduleJobs(Domains.Where(d => d.Schedule != null).Select(d => d.Name).ToList(), SyncJobGroup);
        }

        private static async void StopSchedule(string domainName)
        {
            try
            {
                IScheduler scheduler = await new Quartz.Impl.StdSchedulerFactory().GetScheduler();
                await scheduler.UnscheduleJob(new TriggerKey(domainName, SyncJobGroup));
            }
            catch (Exception ex)
            {
                log.Error("Failed to stop the sync schedule of domain " + domainName, ex);
            }
        }
    }

    /// <summary>
    /// A scheduled sync of one saved domain.
    /// </summary>
    public class ADDomainSyncJob : IJob
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        Task IJob.Execute(IJobExecutionContext context)
        {
            try
            {
                ((ADDomain)context.JobDetail.JobDataMap.Get("domain")).StartSync();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return Task.CompletedTask;
        }
    }
}
