/*
 * Collects the DB2 LUW option groups into one serializable settings object. Its Instance property
 * looks the object up through the inherited GetInstance by its own type. Every group starts as a
 * new object, so a freshly built instance never has a null group.
 */
using System;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Settings.LUW
{
    /// <summary>The DB2 LUW options (module "DB2LUW"): utility, space administration and exception settings.</summary>
    [Serializable]
    public sealed class DB2SettingsLUW : ModuleSettings
    {
        public const string SettingId = "DB2LUW";

        /// <summary>
        /// Hides the base Instance member. It casts whatever GetInstance returns for this type, so
        /// a result of another type throws InvalidCastException.
        /// </summary>
        public new static DB2SettingsLUW Instance
        {
            get { return (DB2SettingsLUW)GetInstance(typeof(DB2SettingsLUW)); }
        }

        /// <summary>
        /// Because DB2SettingsLUW is marked [Serializable], binary serialization needs each group
        /// type to be serializable too. A setter can replace a group, including with null.
        /// </summary>
        public AllUtilSettingsLUW AllUtilSettings { get; set; } = new AllUtilSettingsLUW();
        public RunstatsSettingsLUW RunstatsSettings { get; set; } = new RunstatsSettingsLUW();
        public GeneralUtilSettingsLUW GeneralUtilSettings { get; set; } = new GeneralUtilSettingsLUW();
        public LoadSettingsLUW LoadSettings { get; set; } = new LoadSettingsLUW();
        public ExportImportSettingsLUW ExportImportSettings { get; set; } = new ExportImportSettingsLUW();
        public SpaceAdminSettingsLUW SpaceAdminSettings { get; set; } = new SpaceAdminSettingsLUW();
        public SpaceExceptionsSettingsLUW SpaceExceptionsSettings { get; set; } = new SpaceExceptionsSettingsLUW();
        public SetIntegritySettingsLUW SetIntegritySettings { get; set; } = new SetIntegritySettingsLUW();
    }
}
