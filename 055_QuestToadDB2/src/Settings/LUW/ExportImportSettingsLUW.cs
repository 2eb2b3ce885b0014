using System;

namespace Quest.Toad.DB2.Settings.LUW
{
    /// <summary>EXPORT and IMPORT options.</summary>
    [Serializable]
    public sealed class ExportImportSettingsLUW
    {
        /// <summary>File format EXPORT writes and IMPORT reads (DEL, IXF, ASC).</summary>
        public string FileType { get; set; } = "DEL";
    }
}
