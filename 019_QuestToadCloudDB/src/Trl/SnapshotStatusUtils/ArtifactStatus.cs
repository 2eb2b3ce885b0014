// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB.Trl.SnapshotStatusUtils
{
    /// <summary>The refresh state of a snapshot as the information tab shows it.</summary>
    public class ArtifactStatus
    {
        public string Status { get; set; }
        public string StatusReason { get; set; }
        public string LastRefresh { get; set; }
        public string NextRefresh { get; set; }
    }
}
