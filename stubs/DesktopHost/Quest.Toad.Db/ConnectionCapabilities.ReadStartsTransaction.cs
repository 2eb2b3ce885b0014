// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ConnectionCapabilities
    {
        /// <summary>Whether reading data opens a transaction on the server.</summary>
        public bool ReadStartsTransaction { get; set; }
    }
}
