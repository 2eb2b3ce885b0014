// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;
using System.Reflection;

namespace Quest.Toad.Loading
{
    /// <summary>The host's plug-in assembly loader: finds a plug-in assembly by name.</summary>
    public partial class AssemblyLoader
    {
        /// <summary>
        /// The loaded assembly of that name ("ToadDB2" or "ToadDB2.dll"); with load set, one found
        /// next to the application or under its Plugins folder is loaded. Null when there is none.
        /// </summary>
        public Assembly GetAssembly(string name, bool load = false)
        {
            string simple = name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) : name;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (string.Equals(assembly.GetName().Name, simple, StringComparison.OrdinalIgnoreCase))
                    return assembly;
            }
            if (!load)
                return null;
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string dir in new[] { baseDir, Path.Combine(baseDir, "Plugins") })
            {
                if (!Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.GetFiles(dir, simple + ".dll", SearchOption.AllDirectories))
                    return Assembly.LoadFrom(file);
            }
            return null;
        }
    }
}
