// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.CloudDB.TeamServer
{
    /// <summary>
    /// The settings of a connection to a hub server (Intelligence Central) rather than the local hub: its proxy and
    /// app server ports, Windows (AD) or hub authentication, and the details of a user to register.
    /// </summary>
    public class TeamServerConnectMediator : CloudDBConnectMediator
    {
        public const int DefaultAppServerPort = 8066;

        public override string ProviderType { get { return "TeamServer"; } }

        /// <summary>The port of the hub's app server (REST).</summary>
        public int AppServerPort { get; set; } = DefaultAppServerPort;
        /// <summary>The port of the hub's proxy, as the app server reports it.</summary>
        public int TeamServerProxyPort { get; set; }
        /// <summary>The port the user gave.</summary>
        public int ProxyPort { get { return Port; } set { Port = value; } }
        /// <summary>Sign in with the Windows account.</summary>
        public bool UseADAuthentication { get; set; }
        public string Domain { get; set; }
        /// <summary>Register the user on the hub before connecting.</summary>
        public bool CreateNewUser { get; set; }
        public string FullName { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>The mediator was saved by an older version.</summary>
        public bool IsItOldMediator { get; set; }


        protected override void CopyInternal(ConnectMediator source)
        {
            base.CopyInternal(source);
            var other = source as TeamServerConnectMediator;
            if (other == null) return;
            AppServerPort = other.AppServerPort;
            TeamServerProxyPort = other.TeamServerProxyPort;
            UseADAuthentication = other.UseADAuthentication;
            Domain = other.Domain;
            CreateNewUser = other.CreateNewUser;
            FullName = other.FullName;
            EmailAddress = other.EmailAddress;
            IsItOldMediator = other.IsItOldMediator;
        }
    }
}
