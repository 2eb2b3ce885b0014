// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Util
{
    /// <summary>The application's shared image list (blank images stand in for the product icons).</summary>
    public static partial class GlobalImageList
    {
        public const int ImageCount = 1200;

        public static ImageList Create()
        {
            var list = new ImageList { ImageSize = new Size(16, 16) };
            var blank = new Bitmap(16, 16);
            for (int i = 0; i < ImageCount; i++) list.Images.Add(blank);
            return list;
        }
    }
}
