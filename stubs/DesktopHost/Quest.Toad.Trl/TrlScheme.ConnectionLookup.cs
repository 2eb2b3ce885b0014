// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;
namespace Quest.Toad.Trl
{
    public partial class TrlScheme
    {
        /// <summary>Whether objects of the scheme live on a database connection.</summary>
        public virtual bool NeedConnection { get { return true; } }
        /// <summary>The open connection a saved connection TRL names, or null when none is open.</summary>
        public static IConnection ResolveConnection(string connectionTrl, bool connect)
        {
            var current = Quest.Toad.Util.Global.CurrentConnection;
            if (current == null) return null;
            var mediator = current.ConnectOptions as Quest.Toad.ConnectionManager.ConnectMediator;
            return mediator != null && Provider.ConnectionTrl(mediator) == connectionTrl ? current : null;
        }
    }
}
