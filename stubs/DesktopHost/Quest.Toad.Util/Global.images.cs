// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>An image of the shared image list (null when the list has no image at the index).</summary>
        public static Image GetImageListImage(int index)
        {
            return ImageList != null && index >= 0 && index < ImageList.Images.Count ? ImageList.Images[index] : null;
        }
    }
}
