/*
 * Represents one connected subsystem node and builds its child folders. The display name combines
 * host, optional service name and the connection's short description. CreateTlrCollection adds
 * children by database version and by the beta flag and licence options: connection properties and
 * admin authorities always, the DBA folders only with the DBA option, and the statement cache also
 * with the Xpert option. The pending DDL child is a generic list node built by CreateShowTrl from
 * the static sqlPendingDDL, which Init or GetSQLofPendingDLL must set up first.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subsystem
{
	/// <summary>
	/// Tree node for one subsystem and its child nodes.
	/// </summary>
	public sealed class SubsystemTrl : DB2ObjectTrl, Quest.Toad.Trl.ITrlType
	{
        private static Quest.Toad.Db.Sql sqlPendingDDL;

		/// <summary>
		/// Set once in the constructor and returned by the overridden Name.
		/// </summary>
		private readonly string _name;

		public SubsystemTrl(string trl, IConnection conn) : base (trl, conn)
		{
			// create a unique name by combining the server name with the service name
			// so that toad knows about the different subsystems
			string display;
			display = conn.ConnectOptions.HostName;
			// The service name is read only when the admin DLL can be used; otherwise it stays
			// empty and only the host is shown.
			string serviceName = (DB2.ProviderCommon.DB2Utils.CanUseAdminDll) ? ((DB2ToadConnection)conn).ServiceName : "";
			if (!string.IsNullOrEmpty(serviceName))
			{
				// append the service name
				display = display + ":" + serviceName;
			}
			// E.g. host "zhost", service "5000" and short description "PROD" give "zhost:5000 -
			// PROD".
			_name = display + " - " + conn.ConnectOptions.DescriptionShort;
			// Must follow the _name assignment because Name returns _name, which would otherwise
			// still be null here.
			Description = DB2.DB.DB2Captions.Subsystem + ": " + Name;
			this.ImageIndex = 888;
		}

		public override string Name
		{
			get { return _name; }
		}

		#region Methods

		protected internal override TrlCollection CreateTlrCollection()
		{
			TrlCollection tc = new TrlCollection();
			tc.Add(new ConnectionPropertyTrl(Location + "/CONNECTION", this.Connection));
			// For example, on V10 without beta or the DBA option, but with the Xpert option, the
			// children are CONNECTION, DYNAMICSTATEMENTCACHE and ADMINAUTHORITIES.
			if (this.Connection.Version >= Constants.Versions.V10)
			{
				if (Global.IsBeta || Quest.Toad.Map.MapValidation.CurrToadOptions.Db2ZOSDba)
				{
					tc.Add(new SubsystemParametersTrl(this.Location + "/SYSTEMPARAMETERS", this.Connection));
				}
			}
			if (Global.IsBeta || Quest.Toad.Map.MapValidation.CurrToadOptions.Db2ZOSDba)
			{
				tc.Add(new ThreadDetailTrl(this.Location + "/THREADS", this.Connection));
				tc.Add(new UtilityDetailTrlZos(Location + "/UTILITIES", Connection));
				tc.Add(new PendingObjectsTrlZos(Location + "/PENDINGOBJECTS", Connection));
				if (this.Connection.Version >= Constants.Versions.V10)
				{
					// Built through the static helper, so it relies on sqlPendingDDL having been
					// set by Init.
					tc.Add(PendingDDLTrl(this.Location + "/PENDINGDDL", this.Connection, Description));
				}
			}
			if (Global.IsBeta || Quest.Toad.Map.MapValidation.CurrToadOptions.DB2ZOSXpert || Quest.Toad.Map.MapValidation.CurrToadOptions.Db2ZOSDba)
			{
				tc.Add(new DynamicStatementCachesTrl(this.Location + "/DYNAMICSTATEMENTCACHE", this.Connection));
			}
			tc.Add(new AdminAuthoritiesTrl(this.Location + "/ADMINAUTHORITIES", Connection));
			return tc;
		}

		#endregion

		#region ITrlType Members

		public override bool InSchema
		{
			get { return false; }
		}

		#endregion

        #region TrlHelpers
        public static Quest.Toad.Trl.ITrl PendingDDLTrl(string uri, IConnection conn, string description)
        {
            // Passes sqlPendingDDL as it stands; if Init has not run, the list node gets a null
            // Sql.
            return CreateShowTrl(uri, conn, description, DB2.DB.DB2Captions.PendingDDL, sqlPendingDDL, new ShowTrlCallback(TableColumnViewControl.CreateControl), new CreateTrlCallback(TableColumnViewControl.CreatePendingDDLTrl), new EventHandler(Quest.Toad.DB2.Trl.Subsystem.SubsystemPendingDDLTrl.SubsystemPendingDDLQueryDone));
        }

        /// <summary>
        /// Builds a list node with fixed help settings and attaches the completion handler only
        /// when one is given. Its parameters come from parsing the URI.
        /// </summary>
        public static ShowTrl CreateShowTrl(string uri, IConnection conn, string description, string caption, Sql sql, ShowTrlCallback showCallback, CreateTrlCallback createCallback, EventHandler queryDone)
        {
            ShowListTrl showTrl = new ShowListTrl(uri, conn, showCallback, createCallback);
            showTrl.Sql = sql;
            showTrl.Name = caption;
            showTrl.Description = description;
            showTrl.HelpFile = "TS90.chm";
            showTrl.HelpTopic = "94";
            if (queryDone != null)
            {
                showTrl.QueryDone += queryDone;
            }
            var parser = new TrlParser(uri);
            showTrl.Parameters = new Object[] { parser.DatabaseObject, parser.Schema };
            return showTrl;
        }

        #endregion

        #region SQL statement providers
        public static void Init()
        {
            // SQL for the pending DDL list
            sqlPendingDDL = new Quest.Toad.Db.Sql(typeof(SubsystemTrl), "ShowPendingDDL", "Show Pending DDL", @"
select *
from SYSIBM.SYSPENDINGDDL
for fetch only with UR",
				"DB2ZOS", "10.0");
        }

        /// <summary>
        /// Lazily runs Init on first use, so later callers share the same Sql instance.
        /// </summary>
        public static Sql GetSQLofPendingDLL()
        {
            if (sqlPendingDDL == null)
                Init();
            return sqlPendingDDL;
        }
        #endregion

    }
}
