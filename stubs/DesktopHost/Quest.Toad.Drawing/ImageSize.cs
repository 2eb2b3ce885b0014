// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Drawing
{
    /// <summary>An image size a control's images are kept in (for a range of screen resolutions).</summary>
    public class ImageSize
    {
        public ImageSize(int minDpi, int maxDpi, int width, int height) { MinDpi = minDpi; MaxDpi = maxDpi; Width = width; Height = height; }

        public int MinDpi { get; private set; }
        public int MaxDpi { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
