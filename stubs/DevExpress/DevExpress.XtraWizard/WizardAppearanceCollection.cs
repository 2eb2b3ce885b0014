// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    /// <summary>The look of a wizard's parts.</summary>
    public class WizardAppearanceCollection
    {
        public AppearanceObject Page { get; } = new AppearanceObject();
    }
}
