// Own code: the backup wizard's options page: the backup type, availability, compression and log files.
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI.Backup
{
    public class BPOptions : WizardStepControl
    {
        public eBackupType BackupType { get; set; }
        public eAvailability Availability { get; set; }
        public bool Compress { get; set; }
        public bool IncludeLogFile { get; set; }
    }
}
