// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>Whether the form's property grid may show its category toolbar.</summary>
        protected virtual bool CanUseShowPaletteCategory() { return false; }

        /// <summary>Lets the form run its script itself; false leaves it to the script engine.</summary>
        protected virtual bool HandleScriptExecution(ScriptEngine engine, ScriptInfo script, List<CommandResult> results) { return false; }

        /// <summary>Called once the form is loaded and shown.</summary>
        protected virtual void OnInitializedAndShown() { }
    }
}
