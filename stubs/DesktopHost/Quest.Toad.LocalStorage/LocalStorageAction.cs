// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.LocalStorage
{
    /// <summary>How rows go into a local storage table.</summary>
    public enum LocalStorageAction
    {
        Insert,
        Replace,
        Append
    }
}
