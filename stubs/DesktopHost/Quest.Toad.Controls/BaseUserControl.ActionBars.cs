// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraBars;

namespace Quest.Toad.Controls
{
    public partial class BaseUserControl
    {
        private BarManager _barManager;
        private PopupMenu _popupMenu;

        /// <summary>The bar manager and context menu a viewer's registered actions are put on (made when first asked for).</summary>
        public BarManager BarManager { get { return _barManager ?? (_barManager = new BarManager()); } }
        public PopupMenu PopupMenu { get { return _popupMenu ?? (_popupMenu = new PopupMenu { Manager = BarManager }); } }
        /// <summary>The viewer's own toolbar; none by default.</summary>
        public Bar Toolbar { get { return null; } }
    }
}
