// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraWizard
{
    /// <summary>The last page of a wizard.</summary>
    public class CompletionWizardPage : BaseWizardPage
    {
        public string FinishText { get; set; }
        public string ProceedText { get; set; }
    }
}
