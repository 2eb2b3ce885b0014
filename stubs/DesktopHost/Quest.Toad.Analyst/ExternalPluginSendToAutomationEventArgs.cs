// Stand-in for the desktop program's analyst automation (Quest.Toad.Analyst, not here): a file a plug-in hands
// to the automation designer.
using System;

namespace Quest.Toad.Analyst
{
    public partial class ExternalPluginSendToAutomationEventArgs : EventArgs
    {
        public ExternalPluginSendToAutomationEventArgs(string pluginName, string fileName)
        {
            PluginName = pluginName;
            FileName = fileName;
        }

        public string PluginName { get; private set; }
        public string FileName { get; private set; }
    }
}
