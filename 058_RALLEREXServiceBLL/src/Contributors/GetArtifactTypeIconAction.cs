/*
 * Fetches the icon for an artifact type key through IContributorsDAL and reports missing data as a
 * 404 RALLEREXException. The contributor check in Validate and the missing-icon check in DoProcess
 * both apply only when the key carries a ContributorName. With an empty name, the DAL result is
 * passed back as is, null included.
 */
using System.Globalization;
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Contributor;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Contributors
{
    public class GetArtifactTypeIconAction : BaseAction<ArtifactTypeIcon>
    {
        private IContributorsDAL ContributorsDAL { get; set; }

        private ArtifactTypeKey artifactTypeKey;

        [InjectionConstructor]
        public GetArtifactTypeIconAction(IContributorsDAL contributorsDAL)
        {
            ContributorsDAL = contributorsDAL;
        }

        public void InitActionParameters(ArtifactTypeKey artifactTypeKey)
        {
            this.artifactTypeKey = artifactTypeKey;
        }

        protected override bool Validate()
        {
            var contributor = artifactTypeKey.ContributorName;

            // A null or empty ContributorName skips the registration lookup entirely.
            if (string.IsNullOrEmpty(contributor))
            {
                return true;
            }

            if (ContributorsDAL.GetSingleContributor(contributor) == null)
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "Contributor '{0}' has not been registered yet", artifactTypeKey.ContributorName), HttpStatusCode.NotFound);
            }

            return true;
        }

        protected override void DoProcess()
        {
            Result = ContributorsDAL.GetArtifactTypeIcon(artifactTypeKey);

            // Example: for the key (contributor "ci", type "build") with no stored icon, this
            // throws a 404 naming "build". The same key with an empty contributor returns null
            // instead.
            if (!string.IsNullOrEmpty(artifactTypeKey.ContributorName) && Result == null)
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "Artifact type '{0}' has not been registered yet", artifactTypeKey.ArtifactType), HttpStatusCode.NotFound);
            }
        }
    }
}
