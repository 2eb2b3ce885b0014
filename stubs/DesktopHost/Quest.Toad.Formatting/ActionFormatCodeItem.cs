// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraBars;

namespace Quest.Toad.Formatting
{
    /// <summary>The "Format code" toolbar button of script views.</summary>
    public static partial class ActionFormatCodeItem
    {
        public static BarItem CreateFormatCodeControl() { return new BarButtonItem { Caption = Quest.Toad.Util.Global.GetString("Format Code") }; }
    }
}
