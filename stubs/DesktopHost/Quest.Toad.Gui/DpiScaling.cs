// Stand-in for the desktop host's DPI helper: sizes designed at 96 dpi scaled to the screen's dpi.
using System.Drawing;

namespace Quest.Toad.Gui
{
    public static class DpiScaling
    {
        private static float? factor;

        public static int Scale(int value)
        {
            if (factor == null)
            {
                try
                {
                    using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
                        factor = g.DpiX / 96f;
                }
                catch (System.Exception)
                {
                    factor = 1f;
                }
            }
            return (int)(value * factor.Value);
        }
    }
}
