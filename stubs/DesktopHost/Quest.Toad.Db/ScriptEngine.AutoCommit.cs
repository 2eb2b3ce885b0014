// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ScriptEngine
    {
        /// <summary>Commit mode the engine runs its statements in.</summary>
        public AutoCommitEnum AutoCommit { get; set; } = AutoCommitEnum.AutoCommitOn;
    }
}
