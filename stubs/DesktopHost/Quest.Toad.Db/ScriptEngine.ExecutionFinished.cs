// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ScriptEngine
    {
        /// <summary>Raised when a script run in the background has finished (with its error, if any).</summary>
        public event ScriptEngineDoneHandler ExecutionFinished;

        protected void OnExecutionFinished(System.Exception error)
        {
            if (ExecutionFinished != null) ExecutionFinished(this, new ScriptEngineDoneArgs(this, error));
        }
    }
}
