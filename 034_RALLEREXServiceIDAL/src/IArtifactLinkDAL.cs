/*
 * Declares the link and blob calls for artifacts, each keyed by object name alone, with no
 * database name; IArtifactDAL inherits them.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;

namespace RALLEREXService.IDAL
{
    public interface IArtifactLinkDAL : IConnectionInfo
    {
        List<ArtifactLink> GetArtifactLinks(string objectName);

        void CreateArtifactLink(ArtifactLinkEntity artifactLink);

        void RemoveArtifactLink(ArtifactLinkEntity artifactLink);

        void RemoveAllArtifactLink(string objectName);

        List<ArtifactBlob> GetArtifactBlob(string objectName);

        void UpdateArtifactBlob(ArtifactBlob artifactBlob);

        void CreateArtifactBlobStore(ArtifactBlobStore artifactBlob);

        void CreateArtifactBlobStoreConcat(ArtifactBlobStoreConcat artifactBlob);

        /// <summary>
        /// The only create call here that returns a value, a string.
        /// </summary>
        string CreateArtifactBlob(ArtifactBlob artifactBlob);
    }
}
