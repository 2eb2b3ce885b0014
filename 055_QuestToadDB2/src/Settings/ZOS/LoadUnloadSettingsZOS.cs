using System;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>UNLOAD and LOAD data set options.</summary>
    [Serializable]
    public sealed class LoadUnloadSettingsZOS
    {
        /// <summary>TEMPLATE name of the UNLOAD data set.</summary>
        public string UnloadTemplate { get; set; }
    }
}
