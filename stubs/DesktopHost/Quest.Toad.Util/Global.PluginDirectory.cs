// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>Folder the plug-ins' data files are read from (next to the plug-in assemblies).</summary>
        public static string LazyLoadedPluginDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"); }
        }
    }
}
