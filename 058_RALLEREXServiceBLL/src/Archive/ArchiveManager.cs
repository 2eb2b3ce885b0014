/*
 * Runs one archive pass: it loads every archive config entity, logs each one, builds its action
 * through the factory and runs it, and finally runs ArchiveScriptHistoryAction resolved from the
 * DAL container.
 */
using System;

namespace RALLEREXService.BLL.Archive
{
    using log4net;
    using System.Reflection;
    using RALLEREXService.Entity.Archive;

    public class ArchiveManager
    {
        private readonly ILog log;

        public ArchiveManager()
        {
            this.log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public void DoProcess()
        {
            try
            {
                var archives = RALLEREXService.IBLL.BLLAccess.ArchiveBLL.GetArchiveConfig();

                foreach (ArchiveEntity entity in archives)
                {
                    log.Info(
                             string.Format(
                                           "ArchiveEntity: DatabaseName={0}, TableName={1}, TimeColumnName={2}, ArchiveBy={3}, TriggerValue={4}, ArchiveAction={5}",
                                           entity.DatabaseName,
                                           entity.TableName,
                                           entity.TimeColumnName,
                                           entity.ArchiveBy,
                                           entity.TriggerValue,
                                           entity.ArchiveAction
                                          )
                            );

                    // The factory returns null for any ArchiveAction other than "DELETE"; the
                    // resulting NullReferenceException leaves the loop through the catch below,
                    // skipping the remaining entities and the history step.
                    ArchiveActionFactory.CreateObject(entity).DoProcess();
                }

                // Reached only when every entity was handled without an exception escaping the
                // loop.
                UnityIocHelper.DALInstance.GetService<ArchiveScriptHistoryAction>().DoProcess();
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }
        }
    }
}
