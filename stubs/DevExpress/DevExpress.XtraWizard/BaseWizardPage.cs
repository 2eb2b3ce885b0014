// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    /// <summary>A page of a WizardControl.</summary>
    public class BaseWizardPage : Panel
    {
        private bool allowFinish;
        /// <summary>Whether Finish is enabled on this page; the wizard's buttons follow it.</summary>
        public bool AllowFinish { get { return allowFinish; } set { allowFinish = value; (Parent as WizardControl)?.UpdateButtons(); } }
        public bool AllowNext { get; set; } = true;
        public bool AllowBack { get; set; } = true;
        public bool AllowCancel { get; set; } = true;
        public string DescriptionText { get; set; }
    }
}
