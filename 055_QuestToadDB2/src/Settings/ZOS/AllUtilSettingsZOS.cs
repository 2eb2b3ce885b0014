using System;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>Options every z/OS utility script uses.</summary>
    [Serializable]
    public sealed class AllUtilSettingsZOS
    {
        /// <summary>Whether generated alter scripts may copy data through temporary tables.</summary>
        public bool UseTempTables { get; set; }

        /// <summary>Whether generated alter scripts add the REORG the change needs.</summary>
        public bool UseReorg { get; set; }
    }
}
