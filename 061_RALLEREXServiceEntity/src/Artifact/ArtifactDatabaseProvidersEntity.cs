/*
 * Holds the name of one artifact database provider.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class ArtifactDatabaseProvidersEntity
    {
        public string ProviderName { get; set; }
    }
}
