// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Indexes of the main window's images in the global image list.</summary>
    public enum MainIcons
    {
        Folder = 1, Interface = 130, Login = 131
    }
}
