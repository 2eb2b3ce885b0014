// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Debugger
{
    /// <summary>Asks how to run a program (its parameter values); the host's dialog is not here: the program is run without parameters.</summary>
    public static partial class DebugStartControl
    {
        /// <summary>The run of the first node (null when there is none).</summary>
        public static DebugStart RunStart(ITrl[] trls)
        {
            if (trls == null || trls.Length == 0 || trls[0] == null)
                return null;
            ITrl trl = trls[0];
            return new DebugStart(trl) { Code = "EXEC " + TrlScheme.ObjectName(trl), Parameters = new System.Data.IDataParameter[0] };
        }
    }
}
