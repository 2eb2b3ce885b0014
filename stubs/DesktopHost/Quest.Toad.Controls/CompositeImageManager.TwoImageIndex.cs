// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    public static partial class CompositeImageManager
    {
        /// <summary>The image index of two overlaid images (the rule of the array form: the first image).</summary>
        public static int CompositeImageIndex(int first, int second) { return CompositeImageIndex(new[] { first, second }); }
    }
}
