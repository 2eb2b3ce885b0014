// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Publishing
{
    public partial class PublishingWizardAero
    {
        /// <summary>Publishes one node (as PublishObject of a list of one).</summary>
        public static bool PublishObject(object sender, ITrl trl)
        {
            return PublishObject(sender, new ITrl[] { trl });
        }
    }
}
