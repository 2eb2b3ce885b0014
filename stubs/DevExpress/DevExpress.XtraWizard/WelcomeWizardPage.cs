// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraWizard
{
    /// <summary>The first page of a wizard.</summary>
    public class WelcomeWizardPage : BaseWizardPage
    {
        public string IntroductionText { get; set; }
        public string ProceedText { get; set; }
    }
}
