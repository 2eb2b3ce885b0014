// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Util
{
    /// <summary>A plug-in's request to the automation designer to build a script from its module's settings
    /// (for example a DB2 server compare project file).</summary>
    public class ExternalPluginSendToAutomationEventArgs : EventArgs
    {
        public ExternalPluginSendToAutomationEventArgs(string moduleName, string settings)
        {
            ModuleName = moduleName;
            Settings = settings;
        }

        /// <summary>The plug-in module the request comes from.</summary>
        public string ModuleName { get; private set; }

        /// <summary>The module's settings (its project file).</summary>
        public string Settings { get; private set; }

        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(ModuleName); }
        }
    }
}
