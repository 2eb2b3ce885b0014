// Own code: the window metrics the wizard form lays itself out by.
using System.Windows.Forms;

namespace Quest.Windows.UI
{
    public static class SystemMetrics
    {
        public static int CaptionHeight { get { return SystemInformation.CaptionHeight; } }
        public static int FrameThickness { get { return SystemInformation.FrameBorderSize.Width; } }
    }
}
