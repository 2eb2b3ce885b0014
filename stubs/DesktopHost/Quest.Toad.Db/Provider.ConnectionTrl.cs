// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.ConnectionManager;
namespace Quest.Toad.Db
{
    public partial class Provider
    {
        /// <summary>The TRL that names a connection (provider, host, user), as documents save it.</summary>
        public static string ConnectionTrl(ConnectMediator mediator)
        {
            return mediator == null ? null : "connection://" + mediator.GetType().Name + "/" + mediator.Host + "/" + mediator.ToString();
        }
    }
}
