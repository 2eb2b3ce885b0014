// Stand-in for the desktop program's analyst automation (Quest.Toad.Analyst, not here): sending the active
// document to the automation designer (raised for whoever hosts it).
using System;
using Quest.Toad.Util;

namespace Quest.Toad.Analyst
{
    public static partial class AnalystActionManager
    {
        public static event EventHandler<ExternalPluginSendToAutomationEventArgs> SentToAutomation;

        public static void SendActiveFormToAutomation(ExternalPluginSendToAutomationEventArgs e)
        {
            EventHandler<ExternalPluginSendToAutomationEventArgs> handler = SentToAutomation;
            if (handler != null)
                handler(null, e);
        }
    }
}
