/*
 * Registers the archive job with the scheduler: it builds a one-entry schedule that repeats every
 * day from today's midnight, and passes ArchiveJob together with a new ArchiveManager under the
 * "archive" key, which the job reads back from its data map.
 */
using System;

namespace RALLEREXService.BLL.Archive
{
    using log4net;
    using System.Collections.Generic;
    using System.Reflection;
    using RALLEREXService.BLL.Schedule;
    using RALLEREXService.Entity.Schedule;

    public class ArchiveScheduler
    {
        public static void StartSchedule()
        {
            var log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            try
            {
                log.Info("Call ArchiveScheduler.StartSchedule()");

                // Midnight of the current local date, so when the service starts at 14:00 the
                // start time already lies earlier that same day.
                DateTime dt = new DateTime(
                                            DateTime.Now.Year, 
                                            DateTime.Now.Month, 
                                            DateTime.Now.Day, 
                                            0, 
                                            0, 
                                            0
                                          );

                var data = new ArtifactScheduleInfo
                {
                    RepeatTimeUnit = "DAY",
                    RepeatQuantity = "1",
                    StartAt = dt.ToString()
                };

                ArtifactSchedule plan = new ArtifactSchedule()
                {
                    Schedules = { data }
                };
                
                // "ArchiveJob" and "ArchiveGroup" name the job and its group; any exception from
                // building or starting the schedule is logged here and not rethrown.
                RALLEREXScheduleExecutor.StartScheduler(
                                                   plan, 
                                                   typeof(ArchiveJob), 
                                                   new Dictionary<string, object>() { { "archive", new ArchiveManager() } }, 
                                                   "ArchiveJob", 
                                                   "ArchiveGroup"
                                                  );
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
