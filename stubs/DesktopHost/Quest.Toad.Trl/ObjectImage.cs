// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Image indexes of object kinds in the host's image list.</summary>
    public enum ObjectImage { MSASQuery = 903 }
}
