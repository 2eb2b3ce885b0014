// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors;

namespace DevExpress.XtraWizard
{
    /// <summary>One of the wizard's command buttons (a child control of the wizard).</summary>
    public class WizardButton : BaseButton
    {
    }
}
