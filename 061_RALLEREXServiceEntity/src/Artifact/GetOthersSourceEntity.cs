/*
 * Holds a database and object name with the object's config string.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class GetOthersSourceEntity
    {
        public string DatabaseName { get; set; }
        public string ObjectName { get; set; }
        public string Config { get; set; }
    }
}
