// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB
{
    public static class ArtifactTypeExtensions
    {
        /// <summary>The browser icon of an artifact type.</summary>
        public static int GetArtifactImageIndex(this string artifactType) { return Trl.CloudDBScheme.GetArtifactImageIndex(artifactType); }
    }
}
