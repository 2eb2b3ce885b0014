/*
 * Schedules the weekly automatic health check. Trigger reads the HealthCheck.AutoRun server
 * property and, when it is true, Start sets a timer. The timer first fires at the next Sunday
 * 02:00 local time and then every 168 hours. Each tick is skipped while a run is in progress;
 * otherwise it runs the check and sends the result email through EmailDigestManager. The class is
 * reached through the lazily created Instance.
 */
using log4net;
using System;
using System.Reflection;
using System.Threading;
using RALLEREXService.BLL.Email;
using RALLEREXService.IBLL;


namespace RALLEREXService.BLL.HealthCheck
{
    public class HealthCheckRoutine
    {
        protected readonly static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static HealthCheckRoutine instance;
        private Timer t;

        public HealthCheckRoutine()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static HealthCheckRoutine Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new HealthCheckRoutine();
                }
                return instance;
            }
        }

        /// <summary>
        /// Computes the wait until the next Sunday at 02:00 local time. It adds (0 - today's day
        /// number + 7) % 7 days, pins the time to 02:00 and adds a week if that moment has passed.
        /// For example, Wednesday gives (0 - 3 + 7) % 7 = 4 days. On Sunday at 03:00 it gives 0
        /// days, but 02:00 has passed, so the following Sunday is used.
        /// </summary>
        protected static TimeSpan NextSunday2am
        {
            get
            {
                var now = DateTime.Now;
                var daysUntilThursday = ((int)DayOfWeek.Sunday - (int)now.DayOfWeek + 7) % 7;
                var nextThursday = now.AddDays(daysUntilThursday);
                var tomorrow2am = new DateTime(nextThursday.Year, nextThursday.Month, nextThursday.Day, 2, 0, 0);
                if (tomorrow2am.CompareTo(now) < 0)
                    tomorrow2am = tomorrow2am.AddDays(7);
                return tomorrow2am - now;
            }
        }

        public void Trigger()
        {
            log.Info("Try to trigger HealthCheckRoutine.");
            var healthCheckAutoRun = BLLAccess.ServerPropertyBLL.GetPropertyEntity("HealthCheck.AutoRun");
            log.Info(string.Format("HealthCheck.AutoRun = {0}.", healthCheckAutoRun.PropertyValue));
            // Only the value true, in any letter case, starts the routine; any other value leaves
            // it off.
            if (string.Equals(healthCheckAutoRun.PropertyValue, "true", StringComparison.OrdinalIgnoreCase))
            {
                Start();
            }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // 168 hours is one week; after the first tick, runs follow that fixed interval rather
            // than recomputing Sunday 02:00.
            this.t = new Timer(obj =>
            {
                RoutineRunHealthCheck();
            },
           null,
           NextSunday2am,
           new TimeSpan(168, 0, 0));

            log.Info("HealthCheckRoutine started!");
        }

        /// <summary>
        /// Updates the time of the sync.
        /// </summary>
        public void UpdateSyncTimer()
        {
            // Leaves the schedule alone and only logs when Start was never called or Stop has
            // cleared t.
            if (this.t != null)
            {
                this.t.Change(NextSunday2am, new TimeSpan(168, 0, 0));
                log.Info("HealthCheckRoutine updated sync timer.");
            }
            else
            {
                log.Info("HealthCheckRoutine not started!");
            }
        }

       

        /// <summary>
        /// Routines the run health check.
        /// </summary>
        private void RoutineRunHealthCheck()
        {
            // Every exception is caught and logged, so a failing run never escapes the timer
            // callback and the timer keeps its weekly schedule.
            try
            {
                // Run Health Check
                log.Info("HealthCheckRoutine running HealthCheck.");

                // HealthCheckStatusValidate returns false while another run is in progress, so an
                // overlapping tick is skipped rather than queued.
                if (!BLLAccess.HealthCheckBLL.HealthCheckStatusValidate())
                {
                    log.Warn("The HealthCheck is running, this time HealthCheck routine will skip.");
                    return;
                }

                BLLAccess.HealthCheckBLL.HealthCheckRun();

                // Get any errors found with Health Check
                log.Info("HealthCheckRoutine get HealthCheck result and send email to Admin.");

                EmailDigestManager manager = new EmailDigestManager();
                manager.ProcessHealthCheckEmail();

                log.Info("HealthCheckRoutine done!");
            }
            catch (Exception ex)
            {
                log.Error("RunHealthCheck encounters exception: ", ex);
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            if (this.t != null)
            {
                // Stop clears t after disposing it, so a later UpdateSyncTimer only logs instead
                // of changing a disposed timer.
                this.t.Dispose();
                this.t = null;
                log.Info("HealthCheckRoutine stopped!");
            }
        }
    }
}
