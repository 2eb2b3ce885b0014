/*
 * Base for archive actions: the constructor stores the entity and picks its row condition through
 * ArchiveByFactory, which subclasses then use in DoProcess.
 */
namespace RALLEREXService.BLL.Archive
{
    using RALLEREXService.Entity.Archive;

    internal abstract class ArchiveAction
    {
        protected ArchiveEntity archiveEntity;

        protected ArchiveBy archiveBy;

        public ArchiveAction(ArchiveEntity entity)
        {
            this.archiveEntity = entity;
            this.archiveBy = ArchiveByFactory.CreateObject(archiveEntity);
        }

        public abstract void DoProcess();       
    }
}
