// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace Quest.Toad.Gui
{
    /// <summary>Base of the application's dialogs.</summary>
    public partial class BaseDialogForm : Form
    {
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
        protected DevExpress.Utils.ToolTipController toolTip = new DevExpress.Utils.ToolTipController();
        protected Quest.Toad.Controls.GlobalImageListManager globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager();
        public BaseDialogForm() { StartPosition = FormStartPosition.CenterParent; }
    }
}
