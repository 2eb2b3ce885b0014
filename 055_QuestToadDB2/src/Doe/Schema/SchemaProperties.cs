using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Schema
{
    /// <summary>A schema in the schema editor: its name, owner (AUTHORIZATION) and comment.</summary>
    public sealed class SchemaProperties : BaseObjectProperties
    {
        [GlobalizedName("Name"), GlobalizedCategory("General"), PropertyOrder(1)]
        public string Name { get; set; }

        [GlobalizedName("Authorization"), GlobalizedCategory("General"), PropertyOrder(2)]
        public string AuthorizationName { get; set; }

        [GlobalizedName("Comment"), GlobalizedCategory("General"), PropertyOrder(3)]
        public string Comment { get; set; }
    }
}
