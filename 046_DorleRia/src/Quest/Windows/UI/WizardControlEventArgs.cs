/*
 * Carries the step involved in a wizard event, its neighbours, the direction and the validation
 * mode. Handlers can veto through Cancel. Setting Valid also sets Validated, so a caller can tell
 * "no answer" apart from "answered false".
 */
namespace Quest.Windows.UI
{
    using System;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WizardControlEventArgs : EventArgs
    {
        private bool m_validated;
        private bool m_valid;
        public bool Cancel;
        public IWizardStepControl Control;
        public IWizardStepControl PreviousControl;
        public IWizardStepControl NextControl;
        public WizardDirection Direction;
        public ValidationMode ValidationMode;

        public WizardControlEventArgs(IWizardStepControl ctl)
        {
            this.Control = ctl;
        }

        public bool Validated =>
            this.m_validated;

        public bool Valid
        {
            get
            {
                return this.m_valid;
            }
            // Any assignment, including false, marks the arguments as validated.
            set
            {
                this.m_valid = value;
                this.m_validated = true;
            }
        }
    }
}
