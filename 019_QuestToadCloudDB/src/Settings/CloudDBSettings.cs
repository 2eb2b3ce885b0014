// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB.Settings
{
    /// <summary>The hub client's settings.</summary>
    public class CloudDBSettings
    {
        private static readonly CloudDBSettings instance = new CloudDBSettings();
        public static CloudDBSettings Instance { get { return instance; } }

        /// <summary>The memory (MB) the local hub's database may use (its InnoDB buffer pool).</summary>
        public int MemoryConfig { get; set; } = 128;
    }
}
