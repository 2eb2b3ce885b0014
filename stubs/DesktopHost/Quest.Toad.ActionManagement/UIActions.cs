// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    /// <summary>The application's own actions a plug-in can handle.</summary>
    public enum UIActions
    {
        Refresh
    }
}
