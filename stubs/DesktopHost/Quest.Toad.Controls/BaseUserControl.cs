// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace Quest.Toad.Controls
{
    /// <summary>Base of the application's user controls (help, tooltips and shared images for the designer code).</summary>
    public partial class BaseUserControl : UserControl
    {
        protected IContainer components;
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
        protected DevExpress.Utils.ToolTipController toolTip = new DevExpress.Utils.ToolTipController();
        protected Quest.Toad.Controls.GlobalImageListManager globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager();

        private bool entering;

        /// <summary>Raises Enter once: Mono raises it again when an Enter handler moves the focus to a child (Select).</summary>
        protected override void OnEnter(EventArgs e)
        {
            if (entering) return;
            entering = true;
            try { base.OnEnter(e); }
            finally { entering = false; }
        }
    }
}
