// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class CommandResult
    {
        /// <summary>The schema the statement ran in.</summary>
        public string DefaultSchema { get; set; }
    }
}
