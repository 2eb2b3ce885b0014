// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Enums
{
    /// <summary>What an object editor does: create a new object, one like an existing one, or alter one.</summary>
    public enum EnumActionType
    {
        Create,
        CreateLike,
        Alter
    }
}
