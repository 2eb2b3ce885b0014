// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Publishing
{
    /// <summary>Publishes a list of publishing actions to the hub.</summary>
    public partial interface IPublishingEngine
    {
        /// <summary>The results of the last run (empty when nothing was published).</summary>
        string PublishingResults { get; }
    }
}
