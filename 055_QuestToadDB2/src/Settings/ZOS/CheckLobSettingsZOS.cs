using System;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>CHECK LOB options.</summary>
    [Serializable]
    public sealed class CheckLobSettingsZOS
    {
        /// <summary>SORTNUM: number of sort work data sets.</summary>
        public int NumberOfSortDatasets { get; set; }

        /// <summary>SORTDEVT: device type of the sort work data sets.</summary>
        public string DeviceForWorkDatasets { get; set; }
    }
}
