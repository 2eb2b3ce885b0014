// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class DebugExecutionArgs
    {
        /// <summary>A move of the run in its innermost frame.</summary>
        public DebugExecutionArgs(CodeLocation location, ExecutionState state) : this(location, state, 0) { }
    }
}
