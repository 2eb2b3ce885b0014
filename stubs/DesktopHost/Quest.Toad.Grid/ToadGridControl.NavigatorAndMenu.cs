// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
        protected System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
        private GridNavigator _navigator;


        /// <summary>When the filter row is shown (in view mode too, or never).</summary>
        public Quest.Toad.Controls.FilterInViewMode FilterInViewMode { get; set; }
        /// <summary>Whether the grid's own context menu is offered.</summary>
        public bool ShowGridViewMenu { get; set; }
        /// <summary>The record navigator under the grid (its buttons).</summary>
        public GridNavigator Navigator { get { return _navigator ?? (_navigator = new GridNavigator()); } }
    }
}
