// Stand-in for the desktop host's report images: the icons of the report designer toolbar, in FormattingExtension.Icons order.
using DevExpress.Utils;

namespace Quest.Toad.ObjectView
{
    public static class ReportImages
    {
        public static ImageCollection GetImages()
        {
            return new ImageCollection();
        }
    }
}
