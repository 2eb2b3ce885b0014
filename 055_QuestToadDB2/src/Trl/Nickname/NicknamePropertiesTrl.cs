/*
 * Shows the properties of one DB2 nickname as a single-row result with captioned columns. The
 * static Init must run first, because both the constructor and CreateNicknamePropertiesTrl read
 * the shared sqlNicknameProperties field. That field registers one named query with two texts,
 * tagged DB2 8.1 and 9.0. Both paths parse the location into a schema and an object name and pass
 * them as the query's two parameters. SetColumnCaptions relabels the result columns, and
 * GetControl binds a property view control to this node.
 */
using System.Windows.Forms;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Nickname {
	sealed class NicknamePropertiesTrl : DB2BaseSqlTrl, ITrlHelpTopic {
		/// <summary>
		/// Until this runs, sqlNicknameProperties stays null, so every nickname properties node
		/// built earlier would get a null Sql.
		/// </summary>
		public static void Init() {
			sqlNicknameProperties = new Sql(typeof(NicknamePropertiesTrl), "ShowNicknameProperties", "Nickname Properties", strNicknameProperties81, "DB2", "8.1");
			// The added text differs from the 8.1 one only in where OWNER comes from.
			sqlNicknameProperties.Add(strNicknameProperties90, "DB2", "9.0");
		}
		/// <summary>
		/// The location is parsed here so its schema and object name can become the query
		/// parameters.
		/// </summary>
		public NicknamePropertiesTrl( string trl, IConnection conn ) : base(trl, conn) {
			TrlParser parser = new TrlParser(trl);
			Sql = sqlNicknameProperties;
			Name = DB2Captions.Properties;
			m_HelpId = "1003";
			// The order must match the placeholders in the outer WHERE: TABSCHEMA = ? first, then
			// TABNAME = ?.
			Parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}
		#region Query Strings
		/// <summary>
		/// The inner select joins syscat.taboptions to syscat.tables. It pivots the SERVER,
		/// REMOTE_SCHEMA and REMOTE_TABLE option rows into one row per table: each max(case ...
		/// else '') sees the one matching setting plus empty strings, and the empty string sorts
		/// lowest. For example, rows SERVER=S1, REMOTE_SCHEMA=R and REMOTE_TABLE=T collapse into a
		/// single row with those three columns filled. The left join keeps the nickname even when
		/// no syscat.servers row matches, leaving the server columns null.
		/// </summary>
		private static string strNicknameProperties81 = "select NICKNAMES.*, \r\n\t\t\t\t\ts.WRAPNAME,\r\n\t\t\t\t\ts.SERVERNAME,\r\n\t\t\t\t\ts.SERVERTYPE,\r\n\t\t\t\t\ts.SERVERVERSION,\r\n\t\t\t\t\ts.REMARKS  as SERVER_REMARKS\r\n\t\t\t\tfrom \r\n\t\t\t\t\t(select \r\n\t\t\t\t\t\tSYSIBM.RTRIM(t.tabschema) TABSCHEMA, \r\n\t\t\t\t\t\tSYSIBM.RTRIM(t.tabname) TABNAME,\r\n\t\t\t\t\t\tSYSIBM.RTRIM(t.definer) OWNER, \r\n\t\t\t\t\t\tmax(\t\r\n\t\t\t\t\t\tcase o.option \r\n\t\t\t\t\t\t\twhen 'SERVER' then sysibm.varchar(o.setting , 129)\r\n\t\t\t\t\t\t\telse '' \r\n\t\t\t\t\t\tend) as SERVER, \r\n\t\t\t\t\t\tmax(\r\n\t\t\t\t\t\tcase o.option \r\n\t\t\t\t\t\t\twhen 'REMOTE_SCHEMA' then sysibm.varchar(o.setting , 129)\r\n\t\t\t\t\t\t\telse '' \r\n\t\t\t\t\t\tend) as REMOTE_SCHEMA, \r\n\t\t\t\t\t\tmax(\r\n\t\t\t\t\t\tcase o.option \r\n\t\t\t\t\t\t\twhen 'REMOTE_TABLE' then sysibm.varchar(o.setting , 129)\r\n\t\t\t\t\t\t\telse '' \r\n\t\t\t\t\t\tend) as REMOTE_TABLE, \r\n\t\t\t\t\t\tt.create_time,\r\n\t\t\t\t\t\tt.REMARKS,\r\n                        t.DEFINER\r\n\t\t\t\t\tfrom syscat.taboptions o, syscat.tables t \r\n\t\t\t\t\twhere \r\n\t\t\t\t\t\to.option in ('SERVER','REMOTE_SCHEMA','REMOTE_TABLE') \r\n\t\t\t\t\t\tand o.tabschema = t.tabschema \r\n\t\t\t\t\t\tand o.tabname = t.tabname \r\n\t\t\t\t\tgroup by \r\n\t\t\t\t\t\tt.tabschema, t.tabname, t.create_time, t.REMARKS, t.DEFINER\r\n\t\t\t\t\torder by t.tabschema, t.tabname) NICKNAMES \r\n\t\t\t\t\tleft join syscat.servers s\r\n\t\t\t\t\ton ( NICKNAMES.Server = s.SERVERNAME)\r\n\t\t\t\twhere TABSCHEMA = ? and TABNAME = ?\r\n\t\t\t\tFOR FETCH ONLY with UR";

		/// <summary>
		/// OWNER is read from t.owner instead of t.definer, in both the select list and the GROUP
		/// BY. Every non-aggregated column must appear in the GROUP BY.
		/// </summary>
		private static string strNicknameProperties90 = "select NICKNAMES.*, \r\n\t\t\t\t\ts.WRAPNAME,\r\n\t\t\t\t\ts.SERVERNAME,\r\n\t\t\t\t\ts.SERVERTYPE,\r\n\t\t\t\t\ts.SERVERVERSION,\r\n\t\t\t\t\ts.REMARKS  as SERVER_REMARKS\r\n\t\t\t\tfrom \r\n\t\t\t\t\t(select \r\n\t\t\t\t\t\tSYSIBM.RTRIM(t.tabschema) TABSCHEMA, \r\n\t\t\t\t\t\tSYSIBM.RTRIM(t.tabname) TABNAME,\r\n\t\t\t\t\t\tSYSIBM.RTRIM(t.owner) OWNER, \r\n\t\t\t\t\t\tmax(\t\r\n\t\t\t\t\t\tcase o.option \r\n\t\t\t\t\t\t\twhen 'SERVER' then sysibm.varchar(o.setting , 129)\r\n\t\t\t\t\t\t\telse '' \r\n\t\t\t\t\t\tend) as SERVER, \r\n\t\t\t\t\t\tmax(\r\n\t\t\t\t\t\tcase o.option \r\n\t\t\t\t\t\t\twhen 'REMOTE_SCHEMA' then sysibm.varchar(o.setting , 129)\r\n\t\t\t\t\t\t\telse '' \r\n\t\t\t\t\t\tend) as REMOTE_SCHEMA, \r\n\t\t\t\t\t\tmax(\r\n\t\t\t\t\t\tcase o.option \r\n\t\t\t\t\t\t\twhen 'REMOTE_TABLE' then sysibm.varchar(o.setting , 129)\r\n\t\t\t\t\t\t\telse '' \r\n\t\t\t\t\t\tend) as REMOTE_TABLE, \r\n\t\t\t\t\t\tt.create_time,\r\n\t\t\t\t\t\tt.REMARKS,\r\n                        t.OWNER\r\n\t\t\t\t\tfrom syscat.taboptions o, syscat.tables t \r\n\t\t\t\t\twhere \r\n\t\t\t\t\t\to.option in ('SERVER','REMOTE_SCHEMA','REMOTE_TABLE') \r\n\t\t\t\t\t\tand o.tabschema = t.tabschema \r\n\t\t\t\t\t\tand o.tabname = t.tabname \r\n\t\t\t\t\tgroup by \r\n\t\t\t\t\t\tt.tabschema, t.tabname, t.create_time, t.REMARKS, t.OWNER\r\n\t\t\t\t\torder by t.tabschema, t.tabname) NICKNAMES \r\n\t\t\t\t\tleft join syscat.servers s\r\n\t\t\t\t\ton ( NICKNAMES.Server = s.SERVERNAME)\r\n\t\t\t\twhere TABSCHEMA = ? and TABNAME = ?\r\n\t\t\t\tFOR FETCH ONLY with UR";
		#endregion

		private static Sql sqlNicknameProperties;

		#region Public


		/// <summary>
		/// Builds a generic list node instead of this class, shown through ObjectInfoViewControl
		/// and with no child callback. It reuses the same Sql and the same schema-then-object
		/// parameter order.
		/// </summary>
		public static ITrl CreateNicknamePropertiesTrl( string uri, IConnection conn, string description ) {
			ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectInfoViewControl.CreateControl), null);
			TrlParser parser = new TrlParser(uri);
			trl.Sql = sqlNicknameProperties;
			trl.Name = DB2.Common.GlobalString.Properties;
			trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
			return trl;
		}

		/// <summary>
		/// Whatever control CheckControl returns is pointed at this node before it is handed back.
		/// </summary>
		protected override Control GetControl( Control previous ) {
			BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);

			control.Trl = this;
			return control;
		}

		#endregion

		#region Private

		/// <summary>
		/// The keys are the result column names. The unaliased t.create_time comes back from DB2 as
		/// the uppercase CREATE_TIME, and SERVER_REMARKS is the alias given to the servers table's
		/// REMARKS.
		/// </summary>
		protected override void SetColumnCaptions( FastTable table ) {
			// make the columns look pretty
			TrlUtil.SetColumnCaption(table, "TABSCHEMA", DB2Captions.Schema);
			TrlUtil.SetColumnCaption(table, "TABNAME", DB2Captions.Name);
			TrlUtil.SetColumnCaption(table, "OWNER", DB2Captions.Owner);
			TrlUtil.SetColumnCaption(table, "CREATE_TIME", DB2Captions.Created);
			TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Remarks);
			TrlUtil.SetColumnCaption(table, "SERVER", DB2Captions.Server);
			TrlUtil.SetColumnCaption(table, "REMOTE_SCHEMA", DB2Captions.RemoteSchema);
			TrlUtil.SetColumnCaption(table, "REMOTE_TABLE", DB2Captions.RemoteTable);
			TrlUtil.SetColumnCaption(table, "WRAPNAME", DB2Captions.WrapperName);
			TrlUtil.SetColumnCaption(table, "SERVERNAME", DB2Captions.NameOfDataSource);
			TrlUtil.SetColumnCaption(table, "SERVERTYPE", DB2Captions.TypeOfDataSource);
			TrlUtil.SetColumnCaption(table, "SERVERVERSION", DB2Captions.VersionOfDataSource);
			TrlUtil.SetColumnCaption(table, "SERVER_REMARKS", DB2Captions.RemarksOnDataSource);
		}

		/// <summary>
		/// Set once in the constructor and returned as the help topic.
		/// </summary>
		readonly string m_HelpId;
		public string HelpTopic {
			get { return m_HelpId; }
		}

		/// <summary>
		/// The help file name is fixed.
		/// </summary>
		public string HelpFile {
			get {
				return "Toad.chm";
			}
		}
		#endregion
	}
}
