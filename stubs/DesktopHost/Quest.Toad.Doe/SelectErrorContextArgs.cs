// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Doe
{
    public partial class SelectErrorContextArgs : EventArgs
    {
        public SelectErrorContextArgs(ScriptError error) { Error = error; }
        public ScriptError Error { get; private set; }
        public ScriptError ScriptError { get { return Error; } }
        /// <summary>The error whose context is selected.</summary>
        public ScriptError Context { get { return Error; } }
    }
}
