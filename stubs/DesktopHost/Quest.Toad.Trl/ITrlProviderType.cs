// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node of a data source: its provider type and a description of its settings.</summary>
    public interface ITrlProviderType
    {
        string ProviderType { get; }
        string ProviderInfo { get; }
    }
}
