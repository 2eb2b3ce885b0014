/*
 * Holds a database and object name with the object's query text.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class GetQueryTextEntity
    {
        public string DatabaseName { get; set; }
        public string ObjectName   { get; set; }
        public string Query        { get; set; }
    }
}
