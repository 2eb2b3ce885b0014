/*
 * Watches automation scripts. StartScriptMonitor registers MonitorScriptJob with a daily schedule
 * at 07:00. Each run calls GetHangingScript, which flags RUNNING scripts whose current run has
 * lasted longer than a multiple of their longest recent completed run. When the
 * ui.AutomationScript.KillHangScript setting is true, the job asks the automation service to
 * force-kill each flagged script. GetNotRunScript separately reports scheduled scripts with no
 * execution since their latest scheduled start, which CalculateLastScheduleStartTime works out.
 */
using log4net;
using Quartz;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data.Common;
using RALLEREXService.BLL.Schedule;
using RALLEREXService.BLL.ToadAutomationService;
using RALLEREXService.Common;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.Entity.Setting;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.User;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using ToadBIIdentityService;
using System.Threading.Tasks;

namespace RALLEREXService.BLL.Script
{
    public static class ScriptMonitor
    {
        /// <summary>
        /// Number of recent completed executions read per script to find its normal run time.
        /// </summary>
        private const int SCRIPT_EXECUTION_HISTORY_LIMIT = 50;
        public static List<AutomationScript> GetHangingScript(IArtifactDAL dao, ISetting settingDal)
        {
            var result = new List<AutomationScript>();

            // Get all Running scripts
            List<AutomationScript> execSCList = dao.GetAutomationScriptsByStatus(ExecutionStatus.RUNNING);

            int x_TIME_OF_THRESHOLD = GetXTimeOfThreshold(settingDal);
            foreach (var script in execSCList)
            {
                List<ScriptExecution> executions = dao
                    .GetExecutions(script.Owner, script.ScriptId, ScriptMonitor.SCRIPT_EXECUTION_HISTORY_LIMIT, ExecutionStatus.DONE);

                // Ends as the longest duration among those executions.
                TimeSpan executionTimeSpan = TimeSpan.Zero;
                foreach (ScriptExecution item in executions)
                {
                    TimeSpan itemTimeSpan = item.ExecutionEnd - item.ExecutionStart;
                    executionTimeSpan = executionTimeSpan > itemTimeSpan ? executionTimeSpan : itemTimeSpan;
                }

                // Scripts with no completed history, or only zero-length runs, have no baseline
                // and are never flagged.
                if (executionTimeSpan == TimeSpan.Zero)
                {
                    continue;
                }

                TimeSpan? takingTime = DateTime.Now - script.ExecutionStartTime;
                // Example: a longest past run of 10 minutes and a factor of 5 give a 50-minute
                // threshold, so a run that started 51 minutes ago is flagged.
                TimeSpan threshold = TimeSpan.FromTicks(executionTimeSpan.Ticks * x_TIME_OF_THRESHOLD);

                if (takingTime > threshold)
                {
                    result.Add(script);
                }
            }
            return result;
        }

        private static int GetXTimeOfThreshold(ISetting dao)
        {
            // The factor defaults to 5, and a setting of 1 or below also falls back to 5, so "3"
            // gives 3 but "1" gives 5. A non-numeric value makes int.Parse throw, and the job's
            // catch logs it.
            int defValue = 5;
            var propertyEntity = dao.GetSingleInternal("ui.AutomationScript.XTimeOfThreshold");
            if (propertyEntity != null)
            {
                var v = int.Parse(propertyEntity.PropertyValue, CultureInfo.InvariantCulture);
                defValue = v > 1 ? v : defValue;
            }
            return defValue;
        }

        public static List<AutomationScript> GetNotRunScript(IArtifactDAL dao)
        {
            var result = new List<AutomationScript>();

            // Get all not Running scripts
            List<AutomationScript> noRunSCList = dao.GetNotRunningScheduleScripts();

            DateTime currentTime = DateTime.Now;
            foreach (var script in noRunSCList)
            {
                DateTime lastScheduledStartTime = CalculateLastScheduleStartTime(script.Schedules, currentTime);
                // CalculateLastScheduleStartTime hands back its base time unchanged when no
                // schedule has started yet.
                if (lastScheduledStartTime == currentTime)
                {
                    // There are no valid schedules
                    continue;
                }

                // The script is reported when the execution query for its last scheduled start
                // returns nothing.
                if (dao.GetExecutions(script.Owner, script.ScriptId, null, null, lastScheduledStartTime).Count == 0)
                {
                    result.Add(script);
                }
            }
            return result;
        }

        private static DateTime CalculateLastScheduleStartTime(List<AutomationScriptSchedule> schedules, DateTime baseTime)
        {
            DateTime result = baseTime;

            for (int i = 0; i < schedules.Count(); i++)
            {
                AutomationScriptSchedule entry = schedules[i];

                DateTime newDate;
                DateTime buildDate = entry.StartAt;

                // Steps forward from StartAt until the next step would reach baseTime. newDate is
                // left at the last occurrence before baseTime, or at StartAt itself when StartAt
                // is not earlier. Example: StartAt 08:00, every 2 hours, base 13:30 goes 08:00,
                // 10:00, 12:00 and stops because 14:00 is not earlier, so newDate is 12:00.
                do
                {
                    newDate = buildDate;

                    switch (entry.RepeatTimeUnit)
                    {
                        case RepeatTimeUnit.DAY:
                            buildDate = newDate.AddDays(entry.RepeatQuantity); break;
                        case RepeatTimeUnit.HOUR:
                            buildDate = newDate.AddHours(entry.RepeatQuantity); break;
                        case RepeatTimeUnit.MINUTE:
                            buildDate = newDate.AddMinutes(entry.RepeatQuantity); break;
                        case RepeatTimeUnit.MONTH:
                            buildDate = newDate.AddMonths(entry.RepeatQuantity); break;
                        case RepeatTimeUnit.WEEK:
                            buildDate = newDate.AddDays(entry.RepeatQuantity * 7); break;
                    }
                }
                while (buildDate < baseTime);

                // Schedules whose StartAt still lies after baseTime are excluded here.
                if (newDate <= baseTime)
                {
                    // The first qualifying schedule overwrites the baseTime seed;
                    // later ones replace the result only when they are later.
                    if (result == baseTime)
                    {
                        result = newDate;
                    }
                    else if (newDate > result)
                    {
                        result = newDate;
                    }
                }
            }

            return result;
        }


        public static void StartScriptMonitor()
        {
            // Only the time of day, 07:00 local, is passed on as a long time string, together with
            // a one-day repeat.
            DateTime startTime = DateTime.Today.AddHours(7);
            ArtifactScheduleInfo everydaySchedule = new ArtifactScheduleInfo
            {
                RepeatTimeUnit = "DAY",
                RepeatQuantity = "1",
                StartAt = startTime.ToLongTimeString()
            };
            ArtifactSchedule schedule = new ArtifactSchedule
            {
                Schedules = { everydaySchedule }
            };
            // The job and group names identify this job to the scheduler; no job data is passed.
            RALLEREXScheduleExecutor.StartScheduler(schedule, typeof(MonitorScriptJob), new Dictionary<string, object>(), "MonitorScriptJob", "MonitorScriptGroup");
        }
    }

    public class MonitorScriptJob : IJob
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        async Task IJob.Execute(IJobExecutionContext context)
        {
            try
            {
                var dao = UnityIocHelper.DALInstance.GetService<IArtifactDAL>();
                var ISetting = UnityIocHelper.DALInstance.GetService<ISetting>();
                // Killing needs both hanging scripts and a KillHangScript setting of true;
                // otherwise the scripts are only detected. A setting value other than "true" or
                // "false" makes bool.Parse throw into the catch.
                List<AutomationScript> killScripts = ScriptMonitor.GetHangingScript(dao, ISetting);
                if (killScripts.Any())
                {
                    var ks = ISetting.GetSingleInternal("ui.AutomationScript.KillHangScript");
                    if (ks != null && bool.Parse(ks.PropertyValue))
                    {
                        // A single client serves every kill request in this run.
                        IToadAutomationService automationServiceClient = ConstructAutomationServiceClient(dao.GetToadAutomationServicURLInternal());
                        foreach (var script in killScripts)
                        {
                            log.Info($"Killing script: {script.Owner}.{script.ScriptId}, {script.Name}");
                            // The request names ScriptMonitor as the acting user and sets
                            // ForceToKill.
                            ScriptIdentifier destinationSrc = new ScriptIdentifier
                            {
                                Owner = script.Owner,
                                ScriptId = script.ScriptId,
                                UserName = "ScriptMonitor",
                                ForceToKill = true
                            };
                            automationServiceClient.KillRunningScript(destinationSrc);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a single kill call, ends this run and is only
                // logged. The remaining scripts wait for the next run, and the job itself returns
                // normally.
                log.Error(ex);
            }
        }

        public static IToadAutomationService ConstructAutomationServiceClient(string serviceUrl)
        {
            // Accept only certificates that pass validation; the handler is added once to the
            // process-wide callback, however often a client is built.
            ServicePointManager.ServerCertificateValidationCallback -= AcceptValidCertificate;
            ServicePointManager.ServerCertificateValidationCallback += AcceptValidCertificate;

            ToadAutomationServiceClient client = new ToadAutomationServiceClient();
            // Without a URL the client keeps the endpoint and credentials of its default
            // configuration.
            if (!string.IsNullOrEmpty(serviceUrl))
            {
                client.Endpoint.Address = new EndpointAddress(serviceUrl);
                client.ClientCredentials.UserName.UserName = SpecialHubUser.Policy.GetUsername();
                client.ClientCredentials.UserName.Password = ToadBIIdentityService.Utils.DecryptAutomationPassword();
            }

            return client;
        }

        private static bool AcceptValidCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            // Accepts the server certificate only when no SSL policy error was reported.
            return error == SslPolicyErrors.None;
        }
        
    }
}
