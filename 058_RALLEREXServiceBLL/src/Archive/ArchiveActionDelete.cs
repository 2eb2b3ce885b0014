/*
 * Deletes the rows an entity's archive condition selects: it builds a delete statement from the
 * quoted database and table names plus that condition, logs it, and runs it through the archive
 * BLL. Any exception is logged and swallowed, so a failing table does not stop the caller's loop
 * over entities.
 */
using System;

namespace RALLEREXService.BLL.Archive
{
    using log4net;
    using System.Reflection;
    using RALLEREXService.Entity.Archive;

    internal class ArchiveActionDelete : ArchiveAction
    {
        protected readonly ILog log;

        public ArchiveActionDelete(ArchiveEntity entity)
            : base(entity)
        {
            this.log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public override void DoProcess()
        {
            try
            {
                this.log.Info("ArchiveActionDelete Start");

                // Example: "delete from `db`.`t` where 1=1 order by `ts` asc limit 200"; when
                // ArchiveByCount finds nothing to remove the condition is " 1=2 ", so the
                // statement runs but deletes no rows.
                string sql = string.Format(
                                            "delete from {0}.{1} where {2}", 
                                            ArchiveBy.QuoteIdentifier(archiveEntity.DatabaseName), 
                                            ArchiveBy.QuoteIdentifier(archiveEntity.TableName), 
                                            archiveBy.GetArchiveCondition()
                                          );
                this.log.Info(string.Format("ArchiveActionDelete SQL='{0}'", sql));

                RALLEREXService.IBLL.BLLAccess.ArchiveBLL.DoDelete(sql);

                this.log.Info("ArchiveActionDelete End");
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }
        }
    }
}
