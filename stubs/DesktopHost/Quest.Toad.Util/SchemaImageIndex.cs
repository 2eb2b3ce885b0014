// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    /// <summary>Positions of node images in the application's image list.</summary>
    public enum SchemaImageIndex { Sequence = 121, Synonym = 90 }
}
