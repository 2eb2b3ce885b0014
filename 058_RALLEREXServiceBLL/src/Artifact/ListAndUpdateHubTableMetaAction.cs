/*
 * Runs the DAL's combined list-and-update of hub table metadata under the special user and returns
 * the list it gives. Validate has nothing to check.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class ListAndUpdateHubTableMetaAction : BaseAction<List<HubTableMeta>>
    {
        private IArtifactDAL ArtifactDal { get; set; }


        [InjectionConstructor]
        public ListAndUpdateHubTableMetaAction(IArtifactDAL artifactDal)
        {
            this.ArtifactDal = artifactDal;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            // Set on the injected DAL before the call and left set afterwards.
            this.ArtifactDal.UseSpecialUser = true;
            this.Result = ArtifactDal.ListAndUpdateHubTableMeta();
        }
    }
}
