// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Threading;

namespace Quest.Toad.Plugin
{
    public static partial class Plugin
    {
        /// <summary>A background thread for work a plug-in starts with an argument (it ends with the application).</summary>
        public static Thread CreateThread(ParameterizedThreadStart start)
        {
            return new Thread(start) { IsBackground = true };
        }
    }
}
