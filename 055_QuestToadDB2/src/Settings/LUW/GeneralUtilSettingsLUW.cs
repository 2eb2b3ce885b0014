using System;

namespace Quest.Toad.DB2.Settings.LUW
{
    /// <summary>General LUW utility options.</summary>
    [Serializable]
    public sealed class GeneralUtilSettingsLUW
    {
        /// <summary>Folder the export, import and load files are written to and read from.</summary>
        public string DataDirectory { get; set; }
    }
}
