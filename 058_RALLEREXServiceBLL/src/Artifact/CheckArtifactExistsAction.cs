/*
 * Answers an existence query for an artifact key. The constructor takes only the artifact DAL and
 * clears the base action's manage and locked flags, and DoProcess fills Result.
 */
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class CheckArtifactExistsAction : BaseArtifactAction<ArtifactExists>
    {
        [InjectionConstructor]
        public CheckArtifactExistsAction(
            IArtifactDAL artifactDal
            ) : base(null, null, artifactDal)
        {
            isNeedCheckManage = false;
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
            // Set with no lookup of its own, so this method never produces IsExists false.
            Result = new ArtifactExists { IsExists = true };
        }
    }
}
