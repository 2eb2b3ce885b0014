// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe.Components
{
    /// <summary>What an object editor is doing with its object; Alter at zero is the default.</summary>
    public enum EnumActionType
    {
        Alter = 0,
        Create,
        CreateLike,
        Copy,
        AlterTable,
        CopyTable,
        Drop,
        New,
        View,
        Search,
        None
    }
}
