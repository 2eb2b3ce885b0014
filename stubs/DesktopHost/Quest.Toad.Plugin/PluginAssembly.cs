// Stand-in for the desktop host's plug-in loader: an assembly of a plug-in module and where its images start in the shared image list.
using System.Reflection;

namespace Quest.Toad.Plugin
{
    public class PluginAssembly
    {
        public PluginAssembly(Assembly assembly, int firstImageIndex)
        {
            Assembly = assembly;
            FirstImageIndex = firstImageIndex;
        }

        public Assembly Assembly { get; private set; }

        public int FirstImageIndex { get; private set; }

        /// <summary>The index in the shared image list of the assembly's image number index.</summary>
        public int GetImageIndex(int index)
        {
            return FirstImageIndex + index;
        }
    }
}
