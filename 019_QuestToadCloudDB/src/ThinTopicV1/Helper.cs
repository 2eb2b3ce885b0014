// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB.ThinTopicV1
{
    /// <summary>Helpers the publishing wizard imports (none of them called).</summary>
    public static class Helper
    {
    }
}
