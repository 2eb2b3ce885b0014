/*
 * Quartz job that runs one archive pass: it logs to log4net and the console, then takes the
 * ArchiveManager stored under the "archive" key of the job's data map and runs it.
 */
using System;
using System.Threading.Tasks;

namespace RALLEREXService.BLL.Archive
{
    using log4net;
    using Quartz;
    using System.Reflection;
    
    public class ArchiveJob : IJob
    {
        readonly ILog log;

        public ArchiveJob()
        {
            this.log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        async Task IJob.Execute(IJobExecutionContext context)
        {
            try
            {
                log.Info("Archive schedule job starts to execute");
                await Console.Out.WriteLineAsync("Archive schedule job starts to execute");

                // A failed cast or any exception from DoProcess is caught below and only logged,
                // so Quartz never sees the job fail.
                var archiveManager = (ArchiveManager)context.JobDetail.JobDataMap.Get("archive");
                archiveManager.DoProcess();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
