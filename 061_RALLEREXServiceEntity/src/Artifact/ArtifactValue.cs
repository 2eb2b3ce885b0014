/*
 * Pairs an artifact identity with one value of the caller-chosen type T.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class ArtifactValue<T> : ArtifactKey
    {
        public T Value;
    }
}
