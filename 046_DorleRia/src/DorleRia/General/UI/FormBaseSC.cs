// Own code: a compare-tool form that carries the compare environment (a CNSInstance).
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
    public class FormBaseSC : FormStyled, ICNSInstantiated
    {
        private object m_oEnvironment;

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
