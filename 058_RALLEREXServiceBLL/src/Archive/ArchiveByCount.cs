/*
 * Builds a condition that keeps only TriggerValue rows of a table: it reads the current row count
 * and, when there are more rows, selects the oldest surplus ordered by the time column.
 */
using System;

namespace RALLEREXService.BLL.Archive
{
    using log4net;
    using System.Reflection;
    using RALLEREXService.Entity.Archive;

    internal class ArchiveByCount : ArchiveBy
    {
        private readonly ILog log;

        public ArchiveByCount(ArchiveEntity entity) : base(entity)
        {
            this.log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public override string GetArchiveCondition()
        {
            // " 1=2 " matches no rows; it is returned when the table is within the limit or the
            // count query throws.
            string where = " 1=2 ";

            try
            {
                int totalCount = 0;
                totalCount = RALLEREXService.IBLL.BLLAccess.ArchiveBLL.GetTableTotalCount(archiveEntity.DatabaseName, archiveEntity.TableName);
                this.log.Info(string.Format("Table '{0}.{1}' total count: {2}", archiveEntity.DatabaseName, archiveEntity.TableName, totalCount));

                if (totalCount > archiveEntity.TriggerValue)
                {
                    // Example: 1200 rows and TriggerValue 1000 give archiveCount 200, so the
                    // clause becomes " 1=1 order by `ts` asc limit 200", selecting the 200 oldest
                    // rows.
                    int archiveCount = totalCount - archiveEntity.TriggerValue;
                    this.log.Info(string.Format("Table '{0}.{1}' archive rows count: {2}", archiveEntity.DatabaseName, archiveEntity.TableName, archiveCount));
                    where = string.Format(
                                           " 1=1 order by {0} asc limit {1}",
                                           QuoteIdentifier(archiveEntity.TimeColumnName),
                                           archiveCount
                                         );
                }
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }

            return where;
        }
    }
}
