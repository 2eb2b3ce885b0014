// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>A hub object shown in the hub's folders.</summary>
    public interface ITrlRALLEREXFolder
    {
        bool AvailableInSchema(string schema);
        bool SupportsAllSchemas { get; }
        bool SupportsColumnCategories { get; }
        string SubFolderSplitter { get; }
        string CurrentFolder { get; }
        int? CurrentFolderIdentifier { get; }
        bool InSecuredFolder { get; set; }
        string[] AllFolders { get; set; }
    }
}
