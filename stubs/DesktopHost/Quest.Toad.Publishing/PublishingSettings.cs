// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Publishing
{
    /// <summary>The last publishing choices of a document.</summary>
    public class PublishingSettings
    {
        /// <summary>The connection (mediator XML) last published to.</summary>
        public string LastPublishedDestination { get; set; }
    }
}
