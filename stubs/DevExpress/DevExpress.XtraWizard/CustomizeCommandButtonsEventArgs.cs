// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraWizard
{
    /// <summary>The wizard's command buttons, offered for showing, hiding and renaming before a page is shown.</summary>
    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        public CustomizeCommandButtonsEventArgs(WizardButton prev, WizardButton next, WizardButton cancel, WizardButton finish, BaseWizardPage page)
        {
            PrevButton = prev; NextButton = next; CancelButton = cancel; FinishButton = finish; Page = page;
        }
        public WizardButton PrevButton { get; private set; }
        public WizardButton NextButton { get; private set; }
        public WizardButton CancelButton { get; private set; }
        public WizardButton FinishButton { get; private set; }
        public BaseWizardPage Page { get; private set; }
    }
}
