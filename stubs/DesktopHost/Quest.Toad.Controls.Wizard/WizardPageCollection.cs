// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.ObjectModel;

namespace Quest.Toad.Controls.Wizard
{
    public class WizardPageCollection : Collection<WizardPage>
    {
        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage page in pages)
                Add(page);
        }
    }
}
