using System;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>CHECK DATA options.</summary>
    [Serializable]
    public sealed class CheckDataSettingsZOS
    {
        /// <summary>Whether generated alter scripts add CHECK DATA for tablespaces left in CHECK-pending.</summary>
        public bool EnableCheckData { get; set; }
    }
}
