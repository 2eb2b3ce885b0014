/*
 * Serves the cloud data services connection type on top of the MySQL provider. A plain
 * CloudDBProvider lists one sub-provider per registered "HUBProvider" facility except ODBC, and
 * gives each a connection category and icon pair chosen by its type string. Subclasses reuse the
 * MySQL sub-provider list instead. Connections are built by reflection from a facility's
 * implementation type. The bundled database mediator is reused from the connection hierarchy or
 * added to it, and connect strings get a lowercased user name and a separate timeout value.
 */
namespace Quest.Toad.CloudDB
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using ConnectionManager;
    using Db;
    using ETL;
    using Grouping;
    using CloudDB.TeamServer;
    using Map;
    using MySQL;
    using Util;
    using ConnectionHierarchy = Quest.Toad.ConnectionManager.ConnectionHierarchy;

	public class CloudDBProvider : MySQLProvider
    {
        /// <summary>
        /// Uses `is`, so a TeamServerConnectMediator or any subclass of it gives false, while null
        /// or any other mediator gives true.
        /// </summary>
        public static bool DatabasesInConnectionManagerFromMediator(CloudDBConnectMediator mediator)
		{
			if (mediator is TeamServerConnectMediator)
			    return false;

            return true;
		}
	
        /// <summary>
        /// Return subproviders for each connection.
        /// </summary>
        public override IEnumerable<IProvider> GetSubProviders()
        {
            // Compares the exact runtime type, so only a plain CloudDBProvider reads the facility
            // list, and any subclass falls back to the MySQL sub-providers. The method is an
            // iterator, so nothing runs until the sequence is enumerated.
            if (this.GetType() != typeof(CloudDBProvider))
            {
                foreach (IProvider provider in base.GetSubProviders())
                {
                    yield return provider;
                }
            }
            else
            {
                // A null facility list yields an empty sequence rather than an error.
                var managers = ProductIdentity.Instance.GetProductSpecificFacilitys("HUBProvider");
                if (managers != null)
                {
                    foreach (var manager in managers)
                    {
                        // The ODBC facility is the only one skipped; every other facility becomes
                        // a sub-provider.
                        if (manager.Name != "ODBC")
                        {
                            yield return this.CreateSubProvider(manager);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Display text comes from the facility description, and the switch keys on the new
        /// sub-provider's Type. A type with no case keeps whatever category and icons
        /// SubProviderBase already set.
        /// </summary>
        private IProvider CreateSubProvider(Facility facility)
        {
            var pr = new SubProviderBase(this, facility.Name);
            pr.DisplayName = facility.Description;
            switch (pr.Type)
            {
                // Each case sets a connection category (NoSQL or Business), a main image index and
                // an overlay index. For example, "HIVE" gives NoSQL with image 908 and overlay
                // 764.
                case "SIMPLE_DB":
                    pr.ConnectionCategory = NoSQLConnectionCategory;
                    pr.ImageIndex = 896;
                    pr.ImageOverlayIndex = 660;
                    break;
                case "DYNAMO_DB":
                    pr.ConnectionCategory = NoSQLConnectionCategory;
                    pr.ImageIndex = 895;
                    pr.ImageOverlayIndex = 915;
                    break;
                case "FORCE":
                    pr.ConnectionCategory = BusinessConnectionCategory;
                    pr.ImageIndex = 906;
                    pr.ImageOverlayIndex = 926;
                    break;
                case "OBIEE":
                    pr.ConnectionCategory = BusinessConnectionCategory;
                    pr.ImageIndex = 904;
                    pr.ImageOverlayIndex = 924;
                    break;
                case "BO_QUERY":
                    pr.ConnectionCategory = BusinessConnectionCategory;
                    pr.ImageIndex = 907;
                    pr.ImageOverlayIndex = 927;
                    break;
                case "HIVE":
                    pr.ConnectionCategory = NoSQLConnectionCategory;
                    pr.ImageIndex = 908;
                    pr.ImageOverlayIndex = 764;
                    break;
                case "SSAS":
                    pr.ConnectionCategory = BusinessConnectionCategory;
                    pr.ImageIndex = 903;
                    pr.ImageOverlayIndex = 922;
                    break;
                case "AZURE":
                    pr.ConnectionCategory = NoSQLConnectionCategory;
                    pr.ImageIndex = 897;
                    pr.ImageOverlayIndex = 932;
                    break;
                case "HBASE":
                    pr.ConnectionCategory = NoSQLConnectionCategory;
                    pr.ImageIndex = 668;
                    pr.ImageOverlayIndex = 661;
                    break;
                case "GOOGLE_ANALYTICS":
                    pr.ConnectionCategory = BusinessConnectionCategory;
                    pr.ImageIndex = 913;
                    pr.ImageOverlayIndex = 916;
                    break;
                case "CASSANDRA":
                    pr.ConnectionCategory = NoSQLConnectionCategory;
                    pr.ImageIndex = 722;
                    pr.ImageOverlayIndex = 723;
                    break;
                case "MONGO":
                    pr.ConnectionCategory = NoSQLConnectionCategory;
                    pr.ImageIndex = 912;
                    pr.ImageOverlayIndex = 765;
                    break;
                case "ODATA":
                    pr.ConnectionCategory = BusinessConnectionCategory;
                    pr.ImageIndex = 914;
                    pr.ImageOverlayIndex = 923;
                    break;
                case "AZUREDATAMARKET":
                    pr.ConnectionCategory = BusinessConnectionCategory;
                    pr.ImageIndex = 909;
                    pr.ImageOverlayIndex = 931;
                    break;
                case "SHAREPOINT":
                    pr.ConnectionCategory = BusinessConnectionCategory;
                    pr.ImageIndex = 934;
                    pr.ImageOverlayIndex = 935;
                    break;
            }

            return pr;
        }
        /// <summary>
        /// Trl also writes this scheme into the TRL it builds for databases kept in the connection
        /// manager.
        /// </summary>
        public override string Scheme { get { return "cloud"; } }

        public override int ImageIndex
        {
            get
            {
                return 799;
            }
        }

        public override int ImageOverlayIndex
        {
            get
            {
                return 800;
            }
        }

        public override string DisplayName
        {
            get
            {
                return "Data Services";
            }
        }

        public override Type ConnectMediatorType
        {
            get
            {
                return typeof(CloudDBConnectMediator);
            }
        }

        public override string Type
        {
            get
            {
                return "Cloud Database";
            }
        }

        /// <summary>
        /// Get CloudDB plugin version
        /// </summary>
        public static string GetVersionString()
        {
            // The path is resolved against the application folder. FileVersionInfo.GetVersionInfo
            // throws FileNotFoundException if the plugin file is absent.
            string dllPath = Global.ResolveAppPath("Plugins\\CloudDB\\ToadCloudDB.dll");
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(dllPath);
            return String.Format("{0}.{1}.{2}",
                                 info.FileMajorPart,
                                 info.FileMinorPart,
                                 info.FileBuildPart);
        }

        internal static Facility ConnectionFacility
        {
            // Every access asks the factory again; nothing is cached here.
            get { return FacilityFactory.GetFacility("Database:Cloud Database/Connection:Cloud Database"); }
        }

        protected override Connection CreateProviderConnection(ConnectMediator options)
        {
            Facility fac = ConnectionFacility;
            Type type = fac.ImplementationType;
            // Needs a public constructor taking exactly (MySQLProvider, MySqlConnectMediator). The
            // provider itself and the caller's mediator are passed in that order.
            var ctor = type.GetConstructor(new Type[] {typeof (MySQLProvider), typeof (MySqlConnectMediator)});
            Connection conn = (Connection)ctor.Invoke(new object[] { this, options });
            return conn;
        }

        public override ConnectMediator ConnectToBundledDatabase(bool sendNotification)
        {
            // The bundled mediator is requested with the given notification flag. It is then
            // checked against the hierarchy so the same connection is not added twice.
            var x = CloudDBConnectMediator.GetBundledDatabaseMediator(sendNotification, false);

            var existing = ConnectionHierarchy.Instance.Find(x, true) as CloudDBConnectMediator;
            if (existing != null)
            {
                // An existing entry is returned in place of the fresh mediator, so callers always
                // get the one already held by the hierarchy.
                x = existing;
            }
            else
            {
                // Otherwise the mediator is wrapped in a host node under its group. Listeners are
                // signalled only when the mediator's Notification flag is set.
                ConnGroupNode group = Global.ConnHierarchy.FindGroup(x);
                Node node = new ConnHostNode(x);
                group.Add(node);
                if (x.Notification)
                {
                    Global.ConnHierarchy.SignalAdded(node);
                }
            }

            return x;
        }

        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider provider)
        {
            //since bundled database isn't per subprovider, no need to initialize here
            var options = CloudDBConnectMediator.GetBundledDatabaseMediator(false, false);
            // The panel always gets a non-notifying bundled mediator and the sub-provider's Type
            // string.
            return new CloudDBConnectionControl(options, provider.Type);
        }

        public override ConnectMediator CreateConnectMediator(IProvider subProvider)
        {
            // Adds nothing; behaviour is the MySQL provider's.
            return base.CreateConnectMediator(subProvider);
        }

        public override string Trl(ConnectMediator connOptions)
        {
            // A direct cast, so a mediator of another type throws InvalidCastException. A null
            // value reaches the base implementation.
            var options = (CloudDBConnectMediator)connOptions;
            if (options != null && options.DatabaseInConnectionManager)
            {
                // When the database lives in the connection manager, the database name becomes the
                // TRL host, with port -1 and the "cloud" scheme.
                var parser = new MySQLTrlParser();
                parser.Host = options.Database;
                parser.Port = -1;
                parser.Scheme = this.Scheme;                
                return parser.Trl;
            }
            else
            {
                return base.Trl(connOptions);
            }            
        }

        public override string ConnectString(ConnectMediator options, bool forceDevArt, int port)
        {
            // This changes the caller's mediator in place, before the base connect string is
            // built, so the lowercased name persists after the call.
            if (options != null && options.UserName != null)
            {
                // lowercase everything from Rebus as RALLEREX can't handle mixed case
                options.UserName = options.UserName.ToLower();
            }
            var cs = base.ConnectString(options, forceDevArt, port);

            // tableau requires at least 60 seconds to connect to RALLEREX, so override the setting used by .Net DbConnection
            cs = cs.Replace(
                string.Format("Connection Timeout={0}", Global.Settings.ConnectionTimeout),
                string.Format("Connection Timeout={0}", Global.Settings.RallerexConnectionTimeout));            
            return cs;
        }
        
        /// <summary>
        /// Default is true; subclasses may override it to report otherwise.
        /// </summary>
        public virtual bool GetIfDatabasesInConnectionManager()
        {
            return true;
        }

        public override IETLFactory GetETLFactory()
        {
			// The facility's Instance must implement IETLFactory, or the cast throws
			// InvalidCastException.
			var factory = FacilityFactory.GetFacility("Database:Cloud Database/ProfilerFactory:Cloud Database");
			return (IETLFactory)factory.Instance;
        }
    }
}
