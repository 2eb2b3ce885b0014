// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    /// <summary>The captions of the name and schema fields of an editor.</summary>
    public enum EnumNameSchemaColumnLabels { Name, Schema }
}
