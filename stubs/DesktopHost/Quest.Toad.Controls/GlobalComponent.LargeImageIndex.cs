// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    public partial class GlobalComponent
    {
        /// <summary>The index in the large image list of the image with that index in the small list (the same list here).</summary>
        public int LargeImageIndex(int imageIndex) { return imageIndex; }
    }
}
