// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    /// <summary>Positions of the object type images in the application's image list.</summary>
    public enum ImageIndexes
    {
        Table = 70,
        View = 71,
        Index = 72,
        Sequence = 73,
        RecycleBin = 74,
        // names the DB2 plug-in uses
        Tablespaces,
    }
}
