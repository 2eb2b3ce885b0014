// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;

namespace DevExpress.XtraWizard
{
    /// <summary>Designer code brackets the wizard's set-up with BeginInit/EndInit (the hub client's publishing wizard).</summary>
    public partial class WizardControl : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
