// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>A field of a hub data-source object: its remote name and categories, type, and where it lands locally.</summary>
    public class AuxFieldData
    {
        public string RemoteFieldName { get; set; }
        public string[] RemoteCategories { get; set; } = new string[0];
        public string DataType { get; set; } = "varchar(255)";
        public int Size { get; set; }
        public int Scale { get; set; }
        /// <summary>The default filter value of a parameterized field (null: none).</summary>
        public string Parameter { get; set; }
        public string LocalFieldName { get; set; }
        public string LocalDataObject { get; set; }
        /// <summary>The field belongs to the object's nested table.</summary>
        public bool SubTable { get; set; }
        public bool AllowNulls { get; set; } = true;
    }
}
