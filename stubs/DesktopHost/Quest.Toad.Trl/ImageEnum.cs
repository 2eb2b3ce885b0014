// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Indexes of common node images in the application's global image list.</summary>
    public enum ImageEnum
    {
        Function = 112, DLL = 120, ForeignKey = 58, Event = 90
    }
}
