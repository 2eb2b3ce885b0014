// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Dashboard
{
    /// <summary>What a dashboard command bound to a control's event receives: the event's sender, its arguments and the bound parameter.</summary>
    public class SCommandArgs : EventArgs
    {
        public SCommandArgs(object sender, object eventArgs, object commandParameter)
        {
            Sender = sender;
            EventArgs = eventArgs;
            CommandParameter = commandParameter;
        }

        public object Sender { get; private set; }
        public object EventArgs { get; private set; }
        public object CommandParameter { get; private set; }
    }
}
