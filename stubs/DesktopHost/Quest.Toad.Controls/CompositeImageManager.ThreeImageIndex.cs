// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    public static partial class CompositeImageManager
    {
        public static int CompositeImageIndex(int first, int second, int third) { return CompositeImageIndex(new[] { first, second, third }); }
    }
}
