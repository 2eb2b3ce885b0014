// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Drw
{
    /// <summary>Image indexes of object kinds in the shared image list.</summary>
    public enum ImageType
    {
        PROCEDURE = 2000
    }
}
