/*
 * Pairs an artifact identity with a single tag string held in a public field.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class ArtifactTagEntity : ArtifactKey
    {
        public string Tag;
    }
}
