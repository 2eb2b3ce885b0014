// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ScriptEngine
    {
        /// <summary>The result text of a statement that ran without returning rows.</summary>
        public static string SuccessMessage() { return "Command executed successfully."; }
    }
}
