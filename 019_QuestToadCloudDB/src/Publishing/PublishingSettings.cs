// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Publishing;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>The publishing choices the wizard remembers between runs (for the session).</summary>
    public class PublishingSettings
    {
        private static readonly PublishingSettings instance = new PublishingSettings();
        public static PublishingSettings Instance { get { return instance; } }

        /// <summary>The mediator XML of the hub connection last published to.</summary>
        public string LastPublishedDestination { get; set; }
        public string LastDestinationDesc { get; set; }
        public int LastFolderIndex { get; set; }
        public int LastSharingSetting { get; set; }
        public bool LastPublicCanManageChecked { get; set; }
        public VisibilityObject[] LastAlreadySharedList { get; set; } = new VisibilityObject[0];
        public bool LastOverwrite { get; set; }
        public ObjectType LastPublishingType { get; set; }
    }
}
