// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    public partial class BaseUserImageListControl
    {
        // The designer code of derived controls sets help topics, images and hints through these.
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
        protected DevExpress.Utils.ToolTipController toolTip = new DevExpress.Utils.ToolTipController();
        protected Quest.Toad.Controls.GlobalImageListManager globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager();
    }
}
