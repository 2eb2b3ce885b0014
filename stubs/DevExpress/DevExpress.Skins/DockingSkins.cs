// Stand-in for DevExpress (not served): only the members the parts call - the docking skin of a look and feel (one plain skin here).
using DevExpress.LookAndFeel;

namespace DevExpress.Skins
{
    public static class DockingSkins
    {
        public const string SkinDockWindow = "DockWindow";

        private static readonly Skin skin = new Skin();

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            return skin;
        }
    }
}
