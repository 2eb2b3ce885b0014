/*
 * Rewrites four stored DB2 path settings, the default templates folder, recovery path, LUW utility
 * data directory and load directory, so that the migration source's settings directory becomes the
 * %APPDATADIR% placeholder; null settings are left unset.
 */
using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
    public sealed class DB2Migration : MigrationFacility
    {
        public override void PerformMigration(MigrationCandidate source)
        {
            // Replace is case-sensitive and replaces every occurrence of the directory text.
            if (DB2Settings.Instance.DefaultTemplatesFolder != null)
                DB2Settings.Instance.DefaultTemplatesFolder = DB2Settings.Instance.DefaultTemplatesFolder.Replace(source.SettingsDirectory, "%APPDATADIR%");

            if (DB2Settings.Instance.RecoveryPath != null)
                DB2Settings.Instance.RecoveryPath = DB2Settings.Instance.RecoveryPath.Replace(source.SettingsDirectory, "%APPDATADIR%");

            if (DB2Settings.Instance.LUWSettings.GeneralUtilSettings.DataDirectory != null)
                DB2Settings.Instance.LUWSettings.GeneralUtilSettings.DataDirectory = DB2Settings.Instance.LUWSettings.GeneralUtilSettings.DataDirectory.Replace(source.SettingsDirectory, "%APPDATADIR%");

            if (DB2Settings.Instance.LUWSettings.LoadSettings.DirPath != null)
                DB2Settings.Instance.LUWSettings.LoadSettings.DirPath = DB2Settings.Instance.LUWSettings.LoadSettings.DirPath.Replace(source.SettingsDirectory, "%APPDATADIR%");
        }
    }
}
