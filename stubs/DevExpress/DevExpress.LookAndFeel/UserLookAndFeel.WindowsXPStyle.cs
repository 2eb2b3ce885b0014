// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.LookAndFeel
{
    public partial class UserLookAndFeel
    {
        public bool UseWindowsXPTheme { get; set; }
        public void SetDefaultStyle() { Style = LookAndFeelStyle.Skin; UseWindowsXPTheme = false; }
        public void SetWindowsXPStyle() { UseWindowsXPTheme = true; }
    }
}
