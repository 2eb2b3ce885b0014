using System;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>RUNSTATS options of the z/OS utility scripts.</summary>
    [Serializable]
    public sealed class RunstatsSettingsZOS
    {
        /// <summary>Whether generated alter scripts end with RUNSTATS on the changed tablespaces.</summary>
        public bool EnableRunstats { get; set; }

        /// <summary>Whether RUNSTATS always includes INDEX (ALL).</summary>
        public bool AlwaysCollectIndexStatistics { get; set; }
    }
}
