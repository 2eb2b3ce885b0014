// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class DebugClient
    {
        /// <summary>Raised when a debug run ended.</summary>
        public static event System.EventHandler<DebugExecutionArgs> Finished;
        public static void ExecutionFinished(object sender, DebugExecutionArgs args) { Finished?.Invoke(sender, args); }
        /// <summary>Shows a result the debugged code returned (raised for the debugger window).</summary>
        public static event System.EventHandler<Quest.Toad.Db.ScriptEngineEventArgs> CommandResult;
        public static void ShowCommandResultCallback(object sender, Quest.Toad.Db.ScriptEngineEventArgs args) { CommandResult?.Invoke(sender, args); }
    }
}
