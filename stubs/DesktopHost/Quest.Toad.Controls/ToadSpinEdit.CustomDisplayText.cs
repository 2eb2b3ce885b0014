// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraEditors.Controls;

namespace Quest.Toad.Controls
{
    public partial class ToadSpinEdit
    {
        /// <summary>Lets the owner change the text shown for the value.</summary>
        public event CustomDisplayTextEventHandler CustomDisplayText;
    }
}
