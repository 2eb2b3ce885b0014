// Own code: the check box style of the compare tool's option panels.
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DorleRia.Schema.Controls
{
    public class FBCheckBox : CheckEdit
    {
        /// <summary>The check style the tool's check boxes and radio buttons share.</summary>
        public const CheckStyles defaultCheckBoxCheckStyle = CheckStyles.Standard;
    }
}
