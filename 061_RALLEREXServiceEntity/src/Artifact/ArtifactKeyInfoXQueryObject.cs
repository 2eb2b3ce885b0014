/*
 * A plain holder for the three identity fields, named in snake_case.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class ArtifactKeyInfoXQueryObject
    {
        public string database_name { get; set; }
        public string object_name { get; set; }
        public string object_type { get; set; }
    }
}
