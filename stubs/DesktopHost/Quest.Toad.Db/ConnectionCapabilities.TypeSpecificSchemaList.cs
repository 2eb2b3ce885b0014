// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ConnectionCapabilities
    {
        /// <summary>Whether the schema list under an object type folder lists only the schemas holding objects of that type.</summary>
        public bool TypeSpecificSchemaList { get; set; }
    }
}
