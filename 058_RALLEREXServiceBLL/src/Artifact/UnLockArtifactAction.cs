/*
 * Unlocks an artifact. InitActionParameters hands the key to the base action, and DoProcess calls
 * the DAL's UnLockArtifact with the inherited databaseName and objectName.
 */
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class UnLockArtifactAction : BaseArtifactAction<object>
    {
        [InjectionConstructor]
        public UnLockArtifactAction(
            IUserContext userContext,
            IArtifactDAL artifactDal
            ) : base(userContext, null, artifactDal)
        {
            // Clears isNeedCheckLocked, which LockArtifactAction leaves untouched, so the base
            // action's locked check does not apply when unlocking.
            isNeedCheckLocked = false;
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        protected override void SetSupportedTypes()
        {
        }

        protected override void DoProcess()
        {
            ArtifactDal.UnLockArtifact(databaseName, objectName);
        }
    }
}
