// Own code: the backup wizard's performance page: parallelism and buffers for the number of destinations.
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI.Backup
{
    public class BPPerfomance : WizardStepControl
    {
        public int Parallelism { get; set; }
        public int NumberOfBuffers { get; set; }
        public int SizeOfBuffers { get; set; }
        public int NumberOfBackupDestinations { get; set; }
    }
}
