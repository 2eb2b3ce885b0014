// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.ObjectModel;

namespace DevExpress.XtraWizard
{
    /// <summary>The pages of a WizardControl, in order.</summary>
    public class WizardPageCollection : Collection<BaseWizardPage>
    {
        private readonly WizardControl owner;
        public WizardPageCollection(WizardControl owner) { this.owner = owner; }
        public void AddRange(BaseWizardPage[] pages) { foreach (var p in pages) Add(p); }
        protected override void InsertItem(int index, BaseWizardPage item)
        {
            base.InsertItem(index, item);
            owner.PageAdded(item);
        }
    }
}
