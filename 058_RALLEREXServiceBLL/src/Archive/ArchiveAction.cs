/*
 * Base class for archive jobs. A subclass implements DoProcess, and the constructor stores the
 * entity and builds its ArchiveBy through ArchiveByFactory.
 */
using RALLEREXService.Entity.Archive;
using RALLEREXService.Entity.Artifact;
using log4net;
using Unity.Attributes;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Archive
{
    abstract class ArchiveAction
    {
        protected ArchiveEntity archiveEntity = null;
        protected ArchiveBy archiveBy;

        public abstract void DoProcess();

        public ArchiveAction(ArchiveEntity entity)
        {
            // A null entity returns early, so archiveEntity stays null and archiveBy is never
            // built.
            if (entity == null)
                return;

            this.archiveEntity = entity;
            this.archiveBy = ArchiveByFactory.CreateObject(entity);
        }
    }
}
