/*
 * One column row of a database object, with its names, object type and field, and with size,
 * required flag and data type all kept as strings.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class GetColumnsEntity
    {
        public string DatabaseName { get; set; }
        public string ObjectName   { get; set; }
        public string ObjectType   { get; set; }
        public string Field        { get; set; }
        public string Size         { get; set; }
        public string Required     { get; set; }
        public string DataType     { get; set; }
    }
}
