// Own code: the migration wizard's page of how to run the migration (now or as a script, report), over the
// execution options control.
using System.Windows.Forms;

namespace DorleRia.General.UI.MigrationWizard.Pages
{
    public class MigrationExecutionOptionsPage : WizardBaseSC
    {
        private readonly MigrationExecutionOptionsCtrl m_options = new MigrationExecutionOptionsCtrl { Dock = DockStyle.Fill };

        public MigrationExecutionOptionsPage(CNSParameters link) : base(link)
        {
            Controls.Add(m_options);
        }

        public MigrationExecutionOptionsCtrl MigrationOptions { get { return m_options; } }
    }
}
