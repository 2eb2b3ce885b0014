/*
 * Lists the artifact types registered for one contributor code. Validate answers 404 when
 * IContributorsDAL has no such contributor, and DoProcess wraps the DAL's list in a
 * ListArtifactType together with its size.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Contributor;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Contributors
{
    public class ListArtifactTypesAction : BaseAction<ListArtifactType>
    {
        private string contributorCode;

        private IContributorsDAL ContributorsDAL { get; set; }

        [InjectionConstructor]
        public ListArtifactTypesAction(IContributorsDAL contributorsDAL)
        {
            ContributorsDAL = contributorsDAL;
        }

        public void InitActionParameters(string contributorCode)
        {
            this.contributorCode = contributorCode;
        }

        protected override bool Validate()
        {
            if (ContributorsDAL.GetSingleContributor(contributorCode) == null)
            {
                throw new RALLEREXException(string.Format("Contributor '{0}' has not been registered yet", contributorCode), HttpStatusCode.NotFound);
            }

            return true;
        }

        protected override void DoProcess()
        {
            Result = new ListArtifactType();
            Result.ArtifactTypes = ContributorsDAL.ListArtifactTypes(contributorCode);
            // Count is copied from the list just fetched: a contributor with three registered
            // types yields Count 3, and an empty list yields 0.
            Result.Count = Result.ArtifactTypes.Count;
        }
    }
}
