// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB.Utils
{
    /// <summary>Text helpers of the hub client.</summary>
    public static class UtilStrings
    {
    }
}
