/*
 * Behind BLLAccess.ContributorsBLL. The three register calls return nothing, artifact types are
 * listed per contributor code, and an icon is read back by ArtifactTypeKey.
 */
using RALLEREXService.Entity.Contributor;

namespace RALLEREXService.IBLL
{
    public interface IContributorsBLL
    {
        void RegisterContributor(ContributorEntity contributor);

        void RegisterArtifactType(ArtifactType contributorType);

        void RegisterArtifactTypeIcon(ArtifactTypeIcon contributorType);

        ListArtifactType ListArtifactTypes(string contributorCode);

        ArtifactTypeIcon GetArtifactTypeIcon(ArtifactTypeKey artifactTypeKey);
    }
}
