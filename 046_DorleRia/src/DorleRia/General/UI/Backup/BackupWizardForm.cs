/*
 * A wizard form that docks each added step to fill the form before it is registered.
 */
using Quest.Windows.UI.Wizard;
using Quest.Windows.UI;
using System.Windows.Forms;

namespace DorleRia.General.UI.Backup
{
    public class BackupWizardForm : WizardFormSC
    {
        public override int Add(IWizardStepControl control)
        {
            ((Control)control).Dock = DockStyle.Fill;
            return base.Add(control);
        }

    }
}
