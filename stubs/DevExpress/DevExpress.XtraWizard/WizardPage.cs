// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraWizard
{
    /// <summary>An inner page of a wizard.</summary>
    public class WizardPage : BaseWizardPage { }
}
