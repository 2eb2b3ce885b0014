// Own code: the backup wizard's schedule page.
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI.Backup
{
    public class BPSchedule : WizardStepControl
    {
    }
}
