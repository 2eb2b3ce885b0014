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
            // OK takes the edited values into the options' settings; either button closes the panel's slider.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel" };
            var ok = new Button { Text = "OK" };
            cancel.Click += (s, e) => Close(DialogResult.Cancel);
            ok.Click += (s, e) => { OptionsControl.SaveUISettings(); Close(DialogResult.OK); };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(buttons);
        }

        private void Close(DialogResult result)
        {
            DialogResult = result;
            var slider = Parent as Quest.Toad.Controls.Slider;
            if (slider != null)
                slider.Close();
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
