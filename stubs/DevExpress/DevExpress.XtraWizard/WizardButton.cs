// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    /// <summary>One of the wizard's command buttons.</summary>
    public class WizardButton
    {
        private readonly Button button;
        public WizardButton(Button button) { this.button = button; }
        public bool Visible { get { return button.Visible; } set { button.Visible = value; } }
        public bool Enabled { get { return button.Enabled; } set { button.Enabled = value; } }
        public string Text { get { return button.Text; } set { button.Text = value; } }
        public Point Location { get { return button.Location; } }
        public Button Button { get { return button; } }
    }
}
