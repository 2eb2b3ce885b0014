// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Db
{
    /// <summary>Tells that a script run in the background has ended, and whether it failed.</summary>
    public partial class ScriptEngineDoneArgs : EventArgs
    {
        public ScriptEngineDoneArgs(ScriptEngine engine, Exception error) { Engine = engine; Error = error; }
        public ScriptEngine Engine { get; private set; }
        public Exception Error { get; private set; }
        public bool Succeeded { get { return Error == null; } }
    }
}
