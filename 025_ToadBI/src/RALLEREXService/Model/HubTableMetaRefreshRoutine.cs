/*
 * A single process-wide instance owns one threading timer. Its callback asks the artifact business
 * layer to list and update the table metadata, then logs how many tables came back. Start creates
 * the timer and Stop disposes it; Stop does nothing when no timer exists.
 */
using System;
using System.Reflection;
using System.Threading;
using log4net;
using RALLEREXService.IBLL;

namespace RALLEREXService.Model
{
    /// <summary>
    /// Keeps hub_table_meta (the size and row count of the hub's tables) up to date: refreshes it
    /// a minute after the start and then every hour.
    /// </summary>
    public class HubTableMetaRefreshRoutine
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly HubTableMetaRefreshRoutine instance = new HubTableMetaRefreshRoutine();

        private Timer timer;

        public static HubTableMetaRefreshRoutine Instance
        {
            get { return instance; }
        }

        public void Start()
        {
            // A System.Threading.Timer fires on thread-pool threads whether or not the previous
            // callback has finished.
            this.timer = new Timer(obj => Refresh(), null, TimeSpan.FromMinutes(1), TimeSpan.FromHours(1));
            log.Info("HubTableMetaRefreshRoutine started!");
        }

        public void Stop()
        {
            if (this.timer != null)
            {
                this.timer.Dispose();
                this.timer = null;
                log.Info("HubTableMetaRefreshRoutine stopped!");
            }
        }

        private static void Refresh()
        {
            try
            {
                var tables = BLLAccess.ArtifactBLL.ListAndUpdateHubTableMeta();
                // A null list is logged as zero tables.
                log.InfoFormat("Hub table meta refreshed for {0} tables.", tables == null ? 0 : tables.Count);
            }
            catch (Exception ex)
            {
                // The exception is swallowed so it never escapes on the timer thread, where an
                // unhandled exception would end the process; the next tick tries again.
                log.Error("Failed to refresh the hub table meta.", ex);
            }
        }
    }
}
