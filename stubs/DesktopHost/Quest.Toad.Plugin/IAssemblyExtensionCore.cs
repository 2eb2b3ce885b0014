// Stand-in for the desktop host's plug-in extension: a plug-in assembly's icons (an enum type or a name-to-index map) and their images.
using DevExpress.Utils;

namespace Quest.Toad.Plugin
{
    public interface IAssemblyExtensionCore
    {
        object GetIconsType();
        ImageCollection GetImageList();
    }
}
