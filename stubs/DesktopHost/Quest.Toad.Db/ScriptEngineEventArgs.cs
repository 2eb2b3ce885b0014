// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Db
{
    /// <summary>A command's result that a script run reports.</summary>
    public partial class ScriptEngineEventArgs : EventArgs
    {
        public ScriptEngineEventArgs(CommandResult result) { Result = result; }
        public CommandResult Result { get; private set; }
    }
}
