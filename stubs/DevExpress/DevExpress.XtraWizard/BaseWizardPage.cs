// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    /// <summary>A page of a WizardControl.</summary>
    public class BaseWizardPage : Panel
    {
        public bool AllowFinish { get; set; }
        public bool AllowNext { get; set; } = true;
        public bool AllowBack { get; set; } = true;
        public bool AllowCancel { get; set; } = true;
        public string DescriptionText { get; set; }
    }
}
