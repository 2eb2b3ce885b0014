// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>Whether hidden tool windows show when the mouse is over their tab.</summary>
        public bool AutoHideShowOnMouseHover { get; set; }

        /// <summary>The files opened lately, newest last.</summary>
        public List<string> RecentFiles { get; } = new List<string>();
    }
}
