// Own code: the wizard control of the compare tool, carrying the compare environment.
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
    public class WizardControlSC : Quest.Windows.UI.WizardControl, IWizardControlSC
    {
        private object m_oEnvironment;

        public WizardControlSC()
        {
        }

        public WizardControlSC(Quest.Windows.UI.WizardMode mode) : base(mode)
        {

        }

        public object GetInstance()
        {
            return m_oEnvironment;
        }

        public void SetInstance(object oEnvironment)
        {
            m_oEnvironment = oEnvironment;
        }
    }
}
