// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraLayout;

namespace Quest.Toad.Gui.Util
{
    public static partial class DpiHelper
    {
        /// <summary>Scales a layout item's height (given in lines of text) to the screen's DPI.</summary>
        public static void ChangeHeightByDpi(BaseLayoutItem item, int lines) { }

        /// <summary>Scales a layout item's size to the screen's DPI.</summary>
        public static void ChangeSizeByDpi(BaseLayoutItem item) { }
    }
}
