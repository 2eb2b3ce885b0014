// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraWizard
{
    public class WizardPageChangedEventArgs : EventArgs
    {
        private BaseWizardPage page;
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage;
            this.page = page;
            Direction = direction;
        }
        public BaseWizardPage PrevPage { get; private set; }
        public BaseWizardPage Page { get { return page; } }
        public Direction Direction { get; private set; }
        protected void SetPage(BaseWizardPage value) { page = value; }
    }
}
