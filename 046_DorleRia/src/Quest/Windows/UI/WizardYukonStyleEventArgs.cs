/*
 * Adds a Script string to the wizard event arguments; it starts empty and ignores null
 * assignments, so it is never null.
 */
namespace Quest.Windows.UI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WizardYukonStyleEventArgs : WizardControlEventArgs
    {
        private string m_script = string.Empty;

        public WizardYukonStyleEventArgs(IWizardStepControl ctl) : base(ctl)
        {
        }

        public string Script
        {
            get
            {
                return this.m_script;
            }
            set
            {
                if (value != null)
                {
                    this.m_script = value;
                }
            }
        }
    }
}
