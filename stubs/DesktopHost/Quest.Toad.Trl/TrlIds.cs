// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Indexes of object type images in the global image list.</summary>
    public enum TrlIds
    {
        Default = 140, Datatype = 141
    }
}
