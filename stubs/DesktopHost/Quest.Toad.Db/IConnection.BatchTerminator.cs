// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        /// <summary>The text that ends a batch in scripts for this connection (e.g. "go").</summary>
        string BatchTerminator { get; }
    }
}
