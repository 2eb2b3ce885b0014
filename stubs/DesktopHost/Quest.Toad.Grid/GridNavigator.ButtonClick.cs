// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grid
{
    public partial class GridNavigator
    {
        /// <summary>Raised when a navigator button is clicked, before the button's own action (Handled stops it).</summary>
        public event DevExpress.XtraEditors.NavigatorButtonClickEventHandler ButtonClick;

    }
}
