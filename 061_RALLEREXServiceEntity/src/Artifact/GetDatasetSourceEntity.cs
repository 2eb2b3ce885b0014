/*
 * Holds a database and object name with the object's data source.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class GetDatasetSourceEntity
    {
        public string DatabaseName { get; set; }
        public string ObjectName { get; set; }
        public string DataSource { get; set; }
    }
}
