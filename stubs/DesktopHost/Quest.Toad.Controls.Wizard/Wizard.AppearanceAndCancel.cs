// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.ComponentModel;
using DevExpress.Utils;
namespace Quest.Toad.Controls.Wizard
{
    public partial class Wizard
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Whether the Cancel button can be pressed.</summary>
        public bool CancelEnabled { get { return cancel.Enabled; } set { cancel.Enabled = value; } }

        /// <summary>Cancel-close notice of the wizard's form (the stand-in closes on Cancel without asking).</summary>
        public event CancelEventHandler CloseFromCancel;

    }
}
