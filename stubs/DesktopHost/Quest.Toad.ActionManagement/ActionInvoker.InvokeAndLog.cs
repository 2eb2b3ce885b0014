// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.SupportBundle;

namespace Quest.Toad.ActionManagement
{
    public partial class ActionInvoker
    {
        /// <summary>Runs the action with the argument.</summary>
        public object Invoke(object args)
        {
            return Invoke(null, args);
        }

        /// <summary>Records that an action ran (in the debug log; no usage statistics are kept here).</summary>
        public static void AppendLogEntry(string actionName, object data = null)
        {
            DebugLogging.Debug("ActionInvoker", "{0}", actionName);
        }
    }
}
