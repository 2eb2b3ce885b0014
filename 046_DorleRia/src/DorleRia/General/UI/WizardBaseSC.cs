// Own code: a page of the compare tool's wizards, bound to the compare parameters.
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI
{
    public class WizardBaseSC : WizardStepControl, IGUIDHelper
    {
        public WizardBaseSC()
        {
        }

        public WizardBaseSC(CNSParameters link)
        {
            LinkParameters = link;
        }

        public virtual CNSParameters LinkParameters { get; set; }

        /// <summary>The page's identity (IGUIDHelper), set by each page.</summary>
        public virtual string GUID { get; set; }

        /// <summary>Fills the page from the parameters when the wizard shows it.</summary>
        public virtual void Init()
        {
        }
    }
}
