/*
 * Returns the running snapshots reported by the artifact DAL. Built without user context or user
 * DAL, it flags the DAL with UseSpecialUser in the constructor, accepts any request in Validate,
 * and stores the DAL's list as Result in DoProcess; no supported types are set.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetRunningSnapshotsAction : BaseArtifactAction<List<RunningObject>>
    {
        [InjectionConstructor]
        public GetRunningSnapshotsAction(IArtifactDAL artifactDal) : base(null, null, artifactDal)
        {
            ArtifactDal = artifactDal;
            ArtifactDal.UseSpecialUser = true;
        }

        protected override void SetSupportedTypes()
        {

        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            List<RunningObject> result = new List<RunningObject>();
            result = ArtifactDal.GetRunningSnapshots();
            Result = result;
        }
    }
}
