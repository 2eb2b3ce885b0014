// Own code: the backup wizard's first page: the database and its backup state.
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI.Backup
{
    public class BPIntroduction : WizardStepControl
    {
        public string Database { get; set; }
        public eDatabaseState DatabaseState { get; set; }
        public System.DateTime LastBackupTime { get; set; }
        public bool AutomaticDatabaseBackup { get; set; }
        public eLoggingType LoggingType { get; set; }
        public bool OnlineBackupAvailable { get; set; }
        public bool TableSpaceBackupAvailable { get; set; }
    }
}
