// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DataCleansing
{
    /// <summary>Where a (legacy) data cleansing run exports its result.</summary>
    public enum ExportType
    {
        CSV,
        Excel,
        LocalDB,
        Database
    }
}
