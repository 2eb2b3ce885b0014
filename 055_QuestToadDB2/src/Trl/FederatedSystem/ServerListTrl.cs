/*
 * Lists federated servers from SYSCAT.SERVERS, either those under one wrapper or all of them,
 * ordered by server name. The constructor picks the filtered query and binds the database object
 * as the wrapper name when the location has one; otherwise it uses the unfiltered query. Results
 * show in a ServersViewControl. When a query finishes, Done captions the columns and registers
 * every server's child location with the follow-child cache.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
	public sealed class ServerListTrl : DB2FilteredSqlTrl, ITrlType, ITrlShowExtended, ITrlHelpTopic, ITrlImages
	{
		private readonly int imageIndex;
		public ServerListTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			TrlParser tp = new TrlParser(trl);
			Name = Global.GetString("Servers");
            Description = Global.GetString("Servers");

			if (tp.DatabaseObject != null)
			{
				Parameters = new object[]{tp.DatabaseObject};
				Sql = sqlServerList;
			}
			else
			{
				Sql = sqlServerListAll;
			}

			imageIndex = 621;
		}

		public ServerListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlServerListAll;
			imageIndex = 621;
		}

		/// <summary>
		/// The getter always returns DB2Captions.Servers, so the value the constructor assigns to
		/// Name is not what this property reports.
		/// </summary>
		public override string Name => DB2Captions.Servers;

        private static Sql sqlServerList;
		private static Sql sqlServerListAll;

		public static void Init()
		{
			sqlServerList = new Sql(typeof(ServerListTrl), "ShowServers", "Show linked servers", strServerList, "DB2", "8.1");
			sqlServerListAll = new Sql(typeof(ServerListTrl), "ShowServersAll", "Show all linked servers", strServerListAll, "DB2", "8.1");
		}

		private static string strServerList = @"
SELECT SERVERNAME, 
	SERVERTYPE, 
	SERVERVERSION,
	REMARKS 
FROM SYSCAT.SERVERS
WHERE WRAPNAME = ?
ORDER BY SERVERNAME
FOR FETCH ONLY WITH UR";

		private static string strServerListAll = @"
SELECT SERVERNAME, 
	SERVERTYPE, 
	SERVERVERSION,
	REMARKS 
FROM SYSCAT.SERVERS
ORDER BY SERVERNAME		
FOR FETCH ONLY WITH UR";

		#region ITrlShowExtended Members

		public bool InSchema => false;

        #endregion

        #region IServerTrl Members

        public string ParentDescription
		{
			get { return WrapperListTrl.FederatedFolder; }
		}

		public string SubFolder => null;

        #endregion

        /// <summary>
        /// Reuses the previous control when it is already a ServersViewControl, otherwise creates a
        /// new one; either way it is pointed at this node.
        /// </summary>
        public Control Show(Control previous)
		{
			ServersViewControl texv = (previous as ServersViewControl) ?? new ServersViewControl();
			texv.Trl = this;
			return texv;
		}

		Control ITrlShow.Show()
		{
			return Show(null);
		}

		protected override void Done(object sender, EventArgs args)
		{
			FastTable table = FastTable;
			if (table == null)
				return;

			TrlUtil.SetColumnCaption(table, "SERVERNAME", DB2Captions.Server);
			TrlUtil.SetColumnCaption(table, "SERVERTYPE", DB2Captions.Type);
			TrlUtil.SetColumnCaption(table, "SERVERVERSION", DB2Captions.Version);
			TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Comment);

			// The cache is locked before use and released in finally, even if building the paths
			// throws; when it is not a FollowChildCache, nothing is registered. Each path is a
			// ServerTrl location, for example this location plus /SRV1 for a SERVERNAME of 'SRV1
			// '.
			ILiveCache itcev = global::Quest.Toad.Cache.LiveCache.FindAndLockCache(this);
			FollowChildCache itfcc = itcev as FollowChildCache;
			if (itcev != null)
			{
				try
				{
					if (itfcc != null)
					{
						string[] paths = new string[table.Rows.Count];
						int i = 0;
						foreach (FastRow row in table.Rows)
						{
							paths[i] = ServerTrlLocation(row).Location;
							i++;
						}

						itfcc.SetListenPaths(paths);
					}
				}
				finally
				{
					itcev.Release();
				}
			}

			// Base processing runs last, after the captions and listen paths are set.
			base.Done(sender, args);
		}

		/// <summary>
		/// Results are wrapped in FollowChildCache, the cache type Done checks for before it sets
		/// listen paths.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new FollowChildCache(this, data);
		}

		internal ServerTrl ServerTrlLocation(FastRow row)
		{
			return new ServerTrl(Location + "/" + row["SERVERNAME"].ToString().TrimEnd(), Connection);
		}

		public int ImageIndex => imageIndex;

        public int SelectedImageIndex => imageIndex;

        public int StateImageIndex => -1;

        #region ITrlHelpTopic Members

        public string HelpTopic => "36";

        public string HelpFile => "TS90.chm";

        #endregion
	}
}
