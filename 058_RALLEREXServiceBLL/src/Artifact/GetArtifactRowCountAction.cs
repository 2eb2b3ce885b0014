/*
 * Returns the row count of a snapshot or dataset artifact. The constructor points both DALs at
 * their internal port, and InitActionParameters drops the manage and lock checks. DoProcess wraps
 * the single count call in an ArtifactRowCount.
 */
using Unity.Attributes;
using ToadBIIdentityService;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using RALLEREXService.Common;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactRowCountAction : BaseArtifactAction<ArtifactRowCount>
    {
        [InjectionConstructor]
        public GetArtifactRowCountAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal)
        {
            // Set in the constructor, so every call this action makes through either DAL uses the
            // internal port; both injected DALs are dereferenced here and must not be null.
            UserDal.UseInternalPort = true;
            ArtifactDal.UseInternalPort = true;
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            isNeedCheckManage = false;
            isNeedCheckLocked = false;
        }

        protected override void SetSupportedTypes()
        {
            // Only snapshots and datasets are listed as supported for a row count.
            SupportedTypes = new System.Collections.Generic.List<string>
            {
                RALLEREXConstants.SNAPSHOT,
                RALLEREXConstants.DATASET
            };
        }

        protected override void DoProcess()
        {
            ArtifactRowCount artifactRowCount = new ArtifactRowCount();
            artifactRowCount.RowCount = ArtifactDal.GetArtifactRowCount(databaseName, objectName);
            Result = artifactRowCount;
        }
    }
}
