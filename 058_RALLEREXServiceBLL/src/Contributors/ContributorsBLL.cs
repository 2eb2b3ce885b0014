/*
 * Business-layer entry point for contributor operations. Each public method resolves the matching
 * action class from UnityIocHelper.DALInstance and hands it the request object through
 * InitActionParameters. It then calls Process and, for the two queries, returns the action's
 * Result. All checks and DAL calls live in the action classes, so this class holds no state of its
 * own.
 */
using RALLEREXService.Entity.Contributor;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.Contributors
{
    public class ContributorsBLL : IContributorsBLL
    {
        public void RegisterContributor(ContributorEntity contributor)
        {
            RegisterContributorAction action = UnityIocHelper.DALInstance.GetService<RegisterContributorAction>();
            // The action keeps its parameter in a field that Validate and DoProcess read, so
            // InitActionParameters must run on this same instance before Process.
            action.InitActionParameters(contributor);
            action.Process();
        }

        public void RegisterArtifactType(ArtifactType contributorType)
        {
            RegisterArtifactTypeAction action = UnityIocHelper.DALInstance.GetService<RegisterArtifactTypeAction>();
            action.InitActionParameters(contributorType);
            action.Process();
        }

        public void RegisterArtifactTypeIcon(ArtifactTypeIcon contributorType)
        {
            RegisterArtifactTypeIconAction action = UnityIocHelper.DALInstance.GetService<RegisterArtifactTypeIconAction>();
            action.InitActionParameters(contributorType);
            action.Process();
        }

        public ListArtifactType ListArtifactTypes(string contributorCode)
        {
            ListArtifactTypesAction action = UnityIocHelper.DALInstance.GetService<ListArtifactTypesAction>();
            action.InitActionParameters(contributorCode);
            action.Process();

            return action.Result;
        }

        public ArtifactTypeIcon GetArtifactTypeIcon(ArtifactTypeKey artifactTypeKey)
        {
            GetArtifactTypeIconAction action = UnityIocHelper.DALInstance.GetService<GetArtifactTypeIconAction>();
            action.InitActionParameters(artifactTypeKey);
            action.Process();

            // This can be null for a key whose ContributorName is empty, because
            // GetArtifactTypeIconAction then neither checks the contributor nor throws on a
            // missing icon.
            return action.Result;
        }
    }
}
