// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ScriptEngine
    {
        /// <summary>Runs one statement (not split); its result, with the error it raised if any.</summary>
        public CommandResult ExecuteStatement(string statement)
        {
            var results = ExecuteScript(statement);
            CommandResult r = results.Count > 0 ? results[0] : new CommandResult(statement, 0, null);
            r.Connection = Connection;
            if (r.Exception != null) throw r.Exception;
            return r;
        }
    }
}
