// Stand-in for the desktop application host framework (not in the repository): the members the analytics parts call.
using System;
using System.IO;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>The application's folder under the user's application data, or the folder a run is given with
        /// -datadir=&lt;folder&gt; (the hub scheduler's: the script's connections, variables and log are there).</summary>
        public static string ApplicationDataDirectory
        {
            get
            {
                string dataDir = Array.Find(Environment.GetCommandLineArgs(), a => a.StartsWith("-datadir=", StringComparison.OrdinalIgnoreCase));
                return dataDir != null ? dataDir.Substring("-datadir=".Length).Trim('"') : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quest Software", "Toad Data Point");
            }
        }
    }
}
