/*
 * Picks the condition strategy from the entity's ArchiveBy text, exactly "COUNT" or "DAY"; any
 * other value returns null, leaving the action's archiveBy null so the later GetArchiveCondition
 * call throws inside the delete action's catch.
 */
namespace RALLEREXService.BLL.Archive
{
    using RALLEREXService.Entity.Archive;

    internal class ArchiveByFactory
    {
        private const string ARCHIVE_BY_COUNT = "COUNT";
        private const string ARCHIVE_BY_DAY = "DAY";

        public static ArchiveBy CreateObject(ArchiveEntity entity)
        {
            ArchiveBy ret = null;

            if (entity.ArchiveBy == ARCHIVE_BY_COUNT)
            {
                ret = new ArchiveByCount(entity);
            }
            else if (entity.ArchiveBy == ARCHIVE_BY_DAY)
            {
                ret = new ArchiveByDay(entity);
            }

            return ret;
        }
    }
}
