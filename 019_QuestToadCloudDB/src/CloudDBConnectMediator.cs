// The hub client's own code, missing from the sources; written from its callers.
using System;
using Quest.Toad.ConnectionManager;
using Quest.Toad.MySQL;

namespace Quest.Toad.CloudDB
{
    /// <summary>
    /// The settings of a hub connection ("Data Services"): a MySQL-protocol session to the hub, either to the
    /// local (bundled) hub the guardian starts or to a hub server, optionally for one hub data source kept in the
    /// connection manager (DatabaseInConnectionManager) with its settings XML (Configuration).
    /// </summary>
    public class CloudDBConnectMediator : MySqlConnectMediator
    {
        /// <summary>The user of the local hub.</summary>
        public const string BundledUser = "root";

        /// <summary>A hub connection is not a notifying connection unless made one (team server connections are, see CloudDBConnection).</summary>
        public CloudDBConnectMediator()
        {
            Notification = false;
        }

        public override string ProviderType { get { return "Cloud Database"; } }

        /// <summary>The hub data source is listed in the connection manager as a connection of its own.</summary>
        public bool DatabaseInConnectionManager { get; set; }

        /// <summary>This mediator connects to the local hub the guardian starts.</summary>
        public bool IsBundledDatabase { get; set; }

        /// <summary>The data source's settings XML, as the hub keeps it.</summary>
        public string Configuration { get; set; }

        /// <summary>The data source must be created again on the hub (its settings changed).</summary>
        public bool NeedRecreate { get; set; }

        /// <summary>
        /// The mediator of the local hub: the hub engine on this machine, whose port the guardian reports when the
        /// connection starts it.
        /// </summary>
        public static CloudDBConnectMediator GetBundledDatabaseMediator(bool sendNotification, bool visible)
        {
            return new CloudDBConnectMediator
            {
                Host = "127.0.0.1",
                UserName = BundledUser,
                Protocol = MySqlProtocolType.HubEngine,
                IsBundledDatabase = true,
                Notification = sendNotification,
                Visible = visible,
            };
        }

        protected override bool IsEqualInternal(ConnectMediator mediator)
        {
            var other = mediator as CloudDBConnectMediator;
            if (other == null) return false;
            if (IsBundledDatabase || other.IsBundledDatabase) return IsBundledDatabase == other.IsBundledDatabase;
            return base.IsEqualInternal(mediator) && DatabaseInConnectionManager == other.DatabaseInConnectionManager;
        }

        protected override void CopyInternal(ConnectMediator source)
        {
            base.CopyInternal(source);
            var other = source as CloudDBConnectMediator;
            if (other == null) return;
            DatabaseInConnectionManager = other.DatabaseInConnectionManager;
            IsBundledDatabase = other.IsBundledDatabase;
            Configuration = other.Configuration;
            NeedRecreate = other.NeedRecreate;
        }
    }
}
