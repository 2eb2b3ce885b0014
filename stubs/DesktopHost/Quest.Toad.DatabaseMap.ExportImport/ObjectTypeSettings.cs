// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseMap.ExportImport
{
    /// <summary>An object type chosen for a saved database map.</summary>
    public class ObjectTypeSettings
    {
        public string ObjectType { get; set; }
    }
}
