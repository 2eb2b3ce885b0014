// Stand-in for DevExpress XtraEditors (not served): an editor control with an edit value.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class BaseEdit : Control
    {
        /// <summary>Checks the edited value and takes it (true when it is valid).</summary>
        public virtual bool DoValidate()
        {
            return true;
        }
    }
}
