// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Controls
{
    /// <summary>Makes an image index from overlaid images (the first image here).</summary>
    public static partial class CompositeImageManager
    {
        public static int CompositeImageIndex(int[] images) { return images == null || images.Length == 0 ? -1 : images[0]; }
    }
}
