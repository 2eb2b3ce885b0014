// Stand-in for the desktop host's plug-in loader: a module and its assemblies.
using System.Collections.Generic;

namespace Quest.Toad.Plugin
{
    public class PluginModule
    {
        private readonly List<PluginAssembly> assemblyPaths = new List<PluginAssembly>();

        public string Name { get; set; }

        public IList<PluginAssembly> AssemblyPaths { get { return assemblyPaths; } }
    }
}
