using System;

namespace Quest.Toad.DB2.Settings.LUW
{
    /// <summary>RUNSTATS options of the LUW utility scripts.</summary>
    [Serializable]
    public sealed class RunstatsSettingsLUW
    {
        /// <summary>Whether generated alter scripts end with RUNSTATS on the changed tables.</summary>
        public bool EnableRunstats { get; set; }

        /// <summary>ON KEY COLUMNS.</summary>
        public bool IncKeyCols { get; set; } = true;

        /// <summary>WITH DISTRIBUTION.</summary>
        public bool IncDistr { get; set; }

        /// <summary>AND INDEXES ALL.</summary>
        public bool IncIx { get; set; } = true;

        /// <summary>DETAILED index statistics.</summary>
        public bool IncIxDtld { get; set; }

        /// <summary>Access while RUNSTATS runs: 0 ALLOW WRITE ACCESS, 1 ALLOW READ ACCESS.</summary>
        public int ShrLevel { get; set; }
    }
}
