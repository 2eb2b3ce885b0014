// Stand-in for the desktop application host framework (not in the repository): the members the analytics parts call.
using System;
using System.IO;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>The application's folder under the user's application data.</summary>
        public static string ApplicationDataDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quest Software", "Toad Data Point"); }
        }
    }
}
