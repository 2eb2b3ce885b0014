/*
 * Loads the archive configuration list from the archive DAL and exposes it as Result after
 * Process; it takes no parameters, so InitActionParameters does nothing.
 */
namespace RALLEREXService.BLL.Archive
{
    using System.Collections.Generic;
    using Unity.Attributes;
    using RALLEREXService.Common;
    using RALLEREXService.IDAL;
    using RALLEREXService.Entity.Archive;

    public class GetArchiveConfigAction : BaseAction<List<ArchiveEntity>>
    {
        private IArchiveDAL ArchiveDal { get; set; }

        [InjectionConstructor]
        public GetArchiveConfigAction(IArchiveDAL archiveDAL)
        {
            // The cast needs the injected DAL to implement IConnectionInfo, or construction throws
            // InvalidCastException; UseSpecialUser is set before any query runs.
            this.ArchiveDal = archiveDAL;
            ((IConnectionInfo)this.ArchiveDal).UseSpecialUser = true;
        }

        public void InitActionParameters()
        {
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            var archives = ArchiveDal.GetArchiveConfig();
            this.Result = archives;
        }
    }
}
