/*
 * Error text for managing a snapshot mid-refresh; {0} takes the snapshot name.
 */
namespace RALLEREXService.Common.Messages
{
    public static class SnapshotMessage
    {
        public const string SNAPSHOT_IS_REFRESHING = "Snapshot '{0}' is refreshing. You cannot manage it until the refresh completes.";
    }
}
