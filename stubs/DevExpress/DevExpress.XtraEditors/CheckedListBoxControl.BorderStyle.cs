// Stand-in for DevExpress XtraEditors (not served): the DevExpress border styles over the CheckedListBox border.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class CheckedListBoxControl
    {
        private BorderStyles borderStyles;

        public new BorderStyles BorderStyle
        {
            get { return borderStyles; }
            set
            {
                borderStyles = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
    }
}
