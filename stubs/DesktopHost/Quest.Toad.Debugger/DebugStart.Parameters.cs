// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Debugger
{
    public partial class DebugStart
    {
        /// <summary>The parameters the program is run with (their values as the user entered them).</summary>
        public IDataParameter[] Parameters { get; set; }
    }
}
