// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;

namespace Quest.Toad.Gui.Util
{
    /// <summary>The screen's scale against 96 DPI (1.0 at 96 DPI, 2.0 at 192 DPI).</summary>
    public static partial class DpiHelper
    {
        public static float GetDpiScale()
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
                    return g.DpiX / 96f;
            }
            catch (System.Exception)
            {
                return 1f; // no display to ask
            }
        }
    }
}
