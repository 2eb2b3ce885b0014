// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Gui
{
    /// <summary>A docked tool window of the main window.</summary>
    public partial class ToolWinControl : UserControl
    {
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
        protected DevExpress.Utils.ToolTipController toolTip = new DevExpress.Utils.ToolTipController();
    }
}
