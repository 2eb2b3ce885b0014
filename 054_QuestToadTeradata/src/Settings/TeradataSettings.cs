using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Quest.Toad.Settings;

namespace Quest.Toad.Teradata.Settings
{
    /// <summary>
    /// Options of the Teradata plug-in.
    /// </summary>
    [Serializable()]
    public sealed class TeradataSettings : ModuleSettings
    {
        public const string SettingId = "Teradata";

        public TeradataSettings() : base()
        {
        }

        public TeradataSettings(SerializationInfo sinfo, StreamingContext sc)
            : base(sinfo, sc)
        {
        }

        public static new TeradataSettings Instance
        {
            get { return (TeradataSettings)ModuleSettings.GetInstance(typeof(TeradataSettings)); }
        }

        /// <summary>
        /// Lists objects from the DBC ...V views (every object) instead of the ...VX views (only
        /// those the user holds rights on).
        /// </summary>
        [DefaultValue(false)]
        public bool UseNonXView { get; set; }
    }
}
