/*
 * Returns who last modified an artifact and when, as an ArtifactModifiedInfo result.
 * InitActionParameters must run first; it keys the base action and turns off the manage-right and
 * lock checks. DoProcess then copies ModifiedBy and ModifiedAt from the artifact that the base
 * class holds.
 */
using Unity.Attributes;
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Extensions;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactModifiedAction : BaseArtifactAction<ArtifactModifiedInfo>
    {
        [InjectionConstructor]
        public GetArtifactModifiedAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            // Only modification fields are read, so the base manage-right and lock checks are
            // switched off for this action.
            isNeedCheckManage = false;
            isNeedCheckLocked = false;
        }
        protected override void SetSupportedTypes()
        {
        }

        protected override void DoProcess()
        {
            var info = new ArtifactModifiedInfo();
            ArtifactDal.GetSingle(databaseName, objectName);
            // Null is turned into an empty string, so neither result field is ever null.
            info.ModifiedBy = string.IsNullOrEmpty(artifact.ModifiedBy) ? string.Empty : artifact.ModifiedBy;
            info.ModifiedAt = string.IsNullOrEmpty(artifact.ModifiedAt) ? string.Empty : artifact.ModifiedAt;
            Result = info;
        }

    }
}
