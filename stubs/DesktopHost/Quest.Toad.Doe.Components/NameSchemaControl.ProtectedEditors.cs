// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.Doe.Components
{
    public partial class NameSchemaControl
    {
        /// <summary>The name and schema editors and their labels, as a derived designer reaches them.</summary>
        protected TextEdit name { get { return _name; } }
        protected ComboBoxEdit schema { get { return _schema; } }
        protected Control labelName { get { return Controls[0]; } }
        protected Control labelSchema { get { return Controls[1]; } }
    }
}
