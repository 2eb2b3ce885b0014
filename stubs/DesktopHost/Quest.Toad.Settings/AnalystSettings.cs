// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;

namespace Quest.Toad.Settings
{
    /// <summary>The analyst options of the desktop program.</summary>
    public class AnalystSettings
    {
        private static readonly AnalystSettings instance = new AnalystSettings();

        public static AnalystSettings Instance { get { return instance; } }

        /// <summary>The folder the Project Manager keeps its files in.</summary>
        public string ProjectManagerDirectory { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Toad Data Point Projects");
    }
}
