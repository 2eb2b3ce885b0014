// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Common
{
    /// <summary>Indexes of the object-type pictures in the application's image list.</summary>
    public enum BaseImages
    {
        Functions = 94
    }
}
