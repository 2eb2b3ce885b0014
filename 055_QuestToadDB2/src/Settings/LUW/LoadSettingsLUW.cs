using System;

namespace Quest.Toad.DB2.Settings.LUW
{
    /// <summary>LOAD options.</summary>
    [Serializable]
    public sealed class LoadSettingsLUW
    {
        /// <summary>Folder of the LOAD input and message files.</summary>
        public string DirPath { get; set; }
    }
}
