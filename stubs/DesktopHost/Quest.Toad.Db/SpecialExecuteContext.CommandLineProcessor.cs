// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class SpecialExecuteContext
    {
        /// <summary>A context on the connection; the session and chunk are set afterwards.</summary>
        public SpecialExecuteContext(Connection connection) { Connection = connection; }

        /// <summary>Whether the statement is run through the command line processor (not the driver).</summary>
        public bool UseCLP { get; set; }
    }
}
