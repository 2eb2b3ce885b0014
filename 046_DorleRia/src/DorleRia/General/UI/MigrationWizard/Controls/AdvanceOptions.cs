// Own code: the panel the migration wizard slides in with the advanced migration options.
using System.Windows.Forms;

namespace DorleRia.General.UI.MigrationWizard.Controls
{
    public class AdvanceOptions : UserControl
    {
        public AdvanceOptions()
        {
            OptionsControl = new MigrationAdvanceOptions();
            OptionsControl.Dock = DockStyle.Fill;
            Controls.Add(OptionsControl);
        }

        public MigrationAdvanceOptions OptionsControl { get; private set; }

        /// <summary>The parameters whose options the panel edits.</summary>
        public CNSParameters LinkParametres
        {
            get { return OptionsControl.LinkParameters; }
            set { OptionsControl.LinkParameters = value; }
        }

        /// <summary>How the panel was closed (OK applies its options).</summary>
        public DialogResult DialogResult { get; set; }
    }
}
