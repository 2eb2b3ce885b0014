// Stand-in for DevExpress XtraEditors (not served): a button that stays pressed (a WinForms CheckBox in button style).
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class CheckButton : CheckBox
    {
        public CheckButton() { Appearance = System.Windows.Forms.Appearance.Button; }
    }
}
