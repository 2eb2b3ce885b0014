// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraWizard
{
    /// <summary>A page change about to happen: Page may be set to another page, Cancel stops it.</summary>
    public class WizardPageChangingEventArgs : WizardPageChangedEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) : base(prevPage, page, direction) { }
        public bool Cancel { get; set; }
        public new BaseWizardPage Page { get { return base.Page; } set { SetPage(value); } }
    }
}
