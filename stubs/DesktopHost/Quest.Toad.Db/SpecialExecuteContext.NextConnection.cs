// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class SpecialExecuteContext
    {
        /// <summary>The connection the script goes on with after this statement (a CONNECT to another connection); null keeps the current one.</summary>
        public Connection NextConnection { get; set; }
    }
}
