/*
 * Maps an entity's ArchiveAction text to an action object; only the exact, case-sensitive "DELETE"
 * is known, and any other value returns null.
 */
namespace RALLEREXService.BLL.Archive
{
    using RALLEREXService.Entity.Archive;

    internal class ArchiveActionFactory
    {
        private const string ARCHIVE_ACTION_DELETE = "DELETE";

        public static ArchiveAction CreateObject(ArchiveEntity entity)
        {
            ArchiveAction ret = null;

            if (entity.ArchiveAction == ARCHIVE_ACTION_DELETE)
            {
                ret = new ArchiveActionDelete(entity);
            }

            return ret;
        }
    }
}
