// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraWizard
{
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
}
