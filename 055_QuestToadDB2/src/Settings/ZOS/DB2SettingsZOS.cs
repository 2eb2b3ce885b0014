/*
 * Gathers the DB2 z/OS option groups into one serializable settings object, found through the
 * inherited GetInstance by type. Every group is created up front, so a new instance exposes no
 * null group until a setter replaces one.
 */
using System;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>The DB2 z/OS options (module "DB2ZOS"): utility and real-time statistics settings.</summary>
    [Serializable]
    public sealed class DB2SettingsZOS : ModuleSettings
    {
        public const string SettingId = "DB2ZOS";

        /// <summary>
        /// Hides the base Instance member. The cast fails with InvalidCastException if GetInstance
        /// yields an object of another type.
        /// </summary>
        public new static DB2SettingsZOS Instance
        {
            get { return (DB2SettingsZOS)GetInstance(typeof(DB2SettingsZOS)); }
        }

        public AllUtilSettingsZOS AllUtilSettings { get; set; } = new AllUtilSettingsZOS();
        public RunstatsSettingsZOS RunstatsSettings { get; set; } = new RunstatsSettingsZOS();
        /// <summary>
        /// This property shares its name with its type, as ImageCopySettingsZOS and
        /// RTSThresholdSettingsZOS also do. C# resolves each use to the property or to the type by
        /// context.
        /// </summary>
        public ReorgSettingsZOS ReorgSettingsZOS { get; set; } = new ReorgSettingsZOS();
        public RTSThresholdSettingsZOS RTSThresholdSettingsZOS { get; set; } = new RTSThresholdSettingsZOS();
        public LoadSettingsZOS LoadSettings { get; set; } = new LoadSettingsZOS();
        public CheckDataSettingsZOS CheckDataSettings { get; set; } = new CheckDataSettingsZOS();
        public LoadUnloadSettingsZOS LoadUnloadSettings { get; set; } = new LoadUnloadSettingsZOS();
        public ImageCopySettingsZOS ImageCopySettingsZOS { get; set; } = new ImageCopySettingsZOS();
        public CheckLobSettingsZOS CheckLobSettings { get; set; } = new CheckLobSettingsZOS();
        public UtilityExecutionSettingsZOS UtilityExecutionSettings { get; set; } = new UtilityExecutionSettingsZOS();
    }
}
