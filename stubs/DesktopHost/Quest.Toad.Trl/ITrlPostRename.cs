// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>An object that needs SQL run after it is renamed (null: none).</summary>
    public interface ITrlPostRename
    {
        string GetPostRenameSQL(string newname);
    }
}
