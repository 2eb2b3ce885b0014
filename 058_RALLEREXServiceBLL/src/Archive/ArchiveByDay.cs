/*
 * Builds a condition matching rows whose time-column date lies at least TriggerValue days before
 * today, using the MySQL functions DATE_SUB, CURDATE and DATE.
 */
using System;

namespace RALLEREXService.BLL.Archive
{
    using log4net;
    using System.Reflection;
    using RALLEREXService.Entity.Archive;

    internal class ArchiveByDay : ArchiveBy
    {
        private readonly ILog log;

        public ArchiveByDay(ArchiveEntity entity) : base(entity)
        {
            this.log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public override string GetArchiveCondition()
        {
            string where = " 1=2 ";

            try
            {
                where = string.Format(
                                        " 1=1 and DATE_SUB(CURDATE(), INTERVAL {0} DAY) >= DATE({1}) ",
                                        archiveEntity.TriggerValue,
                                        QuoteIdentifier(archiveEntity.TimeColumnName)
                                     );
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }

            return where;
        }
    }
}
