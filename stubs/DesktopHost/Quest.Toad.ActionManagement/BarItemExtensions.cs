// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraBars;

namespace Quest.Toad.ActionManagement
{
    public static class BarItemExtensions
    {
        /// <summary>The action entry a toolbar or menu item runs.</summary>
        public static UIActionEntry GetUIActionEntry(this BarItem item) { return UIActionEntry.GetUIActionEntry(item); }
    }
}
