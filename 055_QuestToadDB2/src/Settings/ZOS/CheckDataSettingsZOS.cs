using System;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>CHECK DATA options.</summary>
    [Serializable]
    public sealed class CheckDataSettingsZOS
    {
        /// <summary>Whether generated alter scripts add CHECK DATA for tablespaces left in CHECK-pending.</summary>
        public bool EnableCheckData { get; set; }

        /// <summary>Template (or DD name) of the error data set (ERRDDN).</summary>
        public string ErrorOutputTemplate { get; set; }

        /// <summary>Template (or DD name) of the sort input work data set (WORKDDN, first).</summary>
        public string SortInputTemplate { get; set; }

        /// <summary>Template (or DD name) of the sort output work data set (WORKDDN, second).</summary>
        public string SortOutputTemplate { get; set; }

        /// <summary>SORTNUM: number of sort work data sets.</summary>
        public int NumberOfSortDatasets { get; set; }

        /// <summary>SORTDEVT: device type of the sort work data sets.</summary>
        public string DeviceForWorkDatasets { get; set; }
    }
}
