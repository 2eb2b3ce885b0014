// Stand-in for the desktop application host framework (not in the repository): the members the DB2 parts call.
namespace Quest.Toad.ConnectionManager
{
    public abstract partial class ConnectMediator
    {
        /// <summary>Whether a connection profile's password may be set for this kind of connection.</summary>
        public virtual bool CanSetConnProfilePassword { get { return false; } }
    }
}
