/*
 * Lists federated nicknames, either those pointing at one server or all of them, from
 * SYSCAT.TABOPTIONS joined to SYSCAT.TABLES. Init must set both shared static Sql values before
 * construction. The main constructor picks the query, binds the server name and shows rows in a
 * simple grid. It captions the columns when the query completes and turns a row into a NicknameTrl
 * through CreateNicknameTrl.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Nickname;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
	internal sealed class ServerNicknameListTrl : ShowListTrl, ITrlType, ITrlShowExtended, ITrlHelpTopic, ITrlImages
	{
		/// <summary>
		/// Pivots option rows into columns: each option row puts its setting into its own column
		/// and '' into the others, and MAX per table keeps the non-empty value. A table with SERVER
		/// S1, REMOTE_SCHEMA R and REMOTE_TABLE T gives one row: the nickname, its schema, S1, R, T
		/// and the create time. An absent option leaves ''. The outer WHERE then keeps rows whose
		/// SERVER equals the bound name.
		/// </summary>
		private const string strNicknames
			= @"select * from 
              (select sysibm.RTRIM(t.tabname) NICKNAME, sysibm.RTRIM(t.tabschema) SCHEMA, SYSIBM.MAX(case o.option when 
              'SERVER' then SYSIBM.VARCHAR(o.setting , 129) else '' end) as SERVER, SYSIBM.MAX(case o.option when 'REMOTE_SCHEMA' then 
              SYSIBM.VARCHAR(o.setting , 129) else '' end) as REMOTE_SCHEMA, SYSIBM.MAX(case o.option when 'REMOTE_TABLE' then 
              SYSIBM.VARCHAR(o.setting , 129) else '' end) as REMOTE_TABLE, t.create_time from syscat.taboptions o, syscat.tables t 
              where 
              o.option in ('SERVER','REMOTE_SCHEMA','REMOTE_TABLE') and (o.tabschema = t.tabschema) and (o.tabname = t.tabname) 
              group by 
              t.tabschema, t.tabname, t.create_time order by t.tabschema, t.tabname) NICKNAMES 
              WHERE NICKNAMES.SERVER = ?
              for FETCH ONLY with UR	";

		/// <summary>
		/// Returns only SCHEMA and NICKNAME for every table that has a SERVER option; the left join
		/// to SYSCAT.SERVERS keeps nicknames whose server has no matching row there.
		/// </summary>
		private const string strNicknamesAll
			= @"select NICKNAMES.SCHEMA, NICKNAMES.NICKNAME
				from 
					(select 
						SYSIBM.RTRIM(t.tabschema) SCHEMA, 
						SYSIBM.RTRIM(t.tabname) NICKNAME, 
						max(cast(	
						case o.option 
							when 'SERVER' then o.setting 
							else '' 
						end as VARCHAR(256))) as SERVER
					from syscat.taboptions o, syscat.tables t 
					where 
						o.option = 'SERVER' 
						and o.tabschema = t.tabschema 
						and o.tabname = t.tabname 
					group by 
						t.tabschema, t.tabname
					order by t.tabschema, t.tabname) NICKNAMES 
					left join syscat.servers s
					on ( NICKNAMES.Server = s.SERVERNAME)
				FOR FETCH ONLY with UR";

		private static Sql sqlNicknames;
		private static Sql sqlNicknamesAll;

        private readonly int imageIndex;

		public static void Init()
		{
			sqlNicknames = new Sql(typeof(ServerNicknameListTrl), "FederatedServerNicknames", "Federated Server Nicknames", strNicknames, "DB2", "8.1");
			sqlNicknamesAll = new Sql(typeof(ServerNicknameListTrl), "FederatedServerNicknamesAll", "Federated Server Nicknames All", strNicknamesAll, "DB2", "8.1");
		}

		public ServerNicknameListTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Name = GlobalString.Nicknames;
            Description = GlobalString.Nicknames;
			HelpFile = @"Toad.chm";
			HelpTopic = "1003";

			TrlParser parser = new TrlParser(trl);
			// With a database object, Extra[1] is bound when there are two or more extra segments,
			// else DatabaseObject is bound; without one, the unfiltered query runs with no
			// parameters.
			if (parser.DatabaseObject != null)
			{
				Sql = sqlNicknames;
				if (parser.Extra.Length > 1)
					Parameters = new object[] { parser.Extra[1] };
				else
					Parameters = new object[] { parser.DatabaseObject };
			}
			else
				Sql = sqlNicknamesAll;

			ShowCallback = SimpleGridViewControl.CreateControl;
			CreateTrlCallback += CreateNicknameTrl;

			QueryDone += NicknamesQueryDone;
			imageIndex = 206;
		}

		/// <summary>
		/// This overload always uses the unfiltered query and sets nothing else except the image
		/// index.
		/// </summary>
		public ServerNicknameListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlNicknamesAll;
			imageIndex = 206;
		}

		public static void NicknamesQueryDone(object sender, EventArgs e)
		{
			FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
				return;

			TrlUtil.SetColumnCaption(table, "NICKNAME", DB2Captions.Nickname);
			TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);
			TrlUtil.SetColumnCaption(table, "SERVER", DB2Captions.Server);
			TrlUtil.SetColumnCaption(table, "REMOTE_SCHEMA", DB2Captions.RemoteSchema);
			TrlUtil.SetColumnCaption(table, "REMOTE_TABLE", DB2Captions.RemoteTable);
			TrlUtil.SetColumnCaption(table, "CREATE_TIME", DB2Captions.Start);
		}

        /// <summary>
        /// Both schema and nickname are trimmed of trailing blanks before going into the child
        /// location, and Extra is cleared so the list's extra segments are not copied into it.
        /// </summary>
        public static ITrl CreateNicknameTrl(ITrl parent, FastRow row)
        {
            TrlParser parser = new TrlParser(parent);
            parser.Type = "NICKNAME";
            parser.Schema = row["SCHEMA"].ToString().TrimEnd();
            parser.DatabaseObject = row["NICKNAME"].ToString().TrimEnd();
            parser.Extra = null;

            ITrl trl = new NicknameTrl(parser.ToString(), parent.Connection);
            return trl;
        }

		#region ITrlImages Members

		public int ImageIndex => imageIndex;

        public int SelectedImageIndex => imageIndex;

        public int StateImageIndex => -1;

        #endregion

        #region ITrlShowExtended Members

        public bool InSchema => false;

        #endregion

        #region IServerTrl Members

        public string ParentDescription => null;

        public string SubFolder => null;

        #endregion
	}
}
