// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        /// <summary>Whether each statement commits on its own (Connection.AutoCommit).</summary>
        bool AutoCommit { get; set; }
    }
}
