// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    public partial class BaseForm
    {
        /// <summary>The window's help topics, tooltips and shared images (for the designer code).</summary>
        public HelpTopicProvider helpTopicProvider = new HelpTopicProvider();
        public DevExpress.Utils.ToolTipController toolTip = new DevExpress.Utils.ToolTipController();
        public Quest.Toad.Controls.GlobalImageListManager globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager();
    }
}
