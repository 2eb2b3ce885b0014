/*
 * Builds the browser nodes for DB2 federated objects: wrappers with their properties, options and
 * servers, and the user mappings of a server. Each query-backed node copies a static Sql object
 * into its Sql property, and that object stays null until the class's static Init has run, so Init
 * must come before construction. Query parameters come from the node's location string as split by
 * TrlParser. List nodes turn each result row into a child node by building a new location from the
 * parent's parsed parts, and object nodes build their fixed child nodes in CreateTlrCollection and
 * produce DROP statements from their location.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
	/// <summary>
	/// Grid of every option set on one user mapping, read from SYSCAT.USEROPTIONS for a single
	/// authorization id and server pair.
	/// </summary>
	internal sealed class UserMappingOptionsTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		/// <summary>
		/// FOR FETCH ONLY WITH UR opens a read-only cursor at uncommitted-read isolation, so
		/// browsing the catalog takes no row locks; the other catalog queries below use the same
		/// clause.
		/// </summary>
		const string StrUserMappingOptions = @"
SELECT DISTINCT AUTHID, SERVERNAME, OPTION, SETTING
FROM SYSCAT.USEROPTIONS
WHERE AUTHID = ?
    AND SERVERNAME = ?
FOR FETCH ONLY WITH UR";

		static Sql _sqlUserMappingOptions;

		public UserMappingOptionsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlUserMappingOptions;
			Name = DB2Captions.Options;

			// The order matches the placeholders: AUTHID first, then SERVERNAME.
			// CreateUserMappingTrl stores the authorization id as the database object and the
			// server as the first extra part, so the location must carry at least one extra part.
			Parameters = new object[] { this.Parser.DatabaseObject, this.Parser.Extra[0] };
		}

		public static void Init()
		{
			_sqlUserMappingOptions = new Sql(typeof(UserMappingOptionsTrl), "UserMappingOptions", "User Mapping Options", StrUserMappingOptions,
				 "DB2", "8.1");
		}

		protected override Control GetControl(Control previous)
		{
			// An existing grid control is reused and rebound to this node; any other previous
			// control is replaced with a new grid.
			BaseGridViewControl ctrl = previous as BaseGridViewControl ?? new BaseGridViewControl();
			ctrl.Trl = this;
			return ctrl;
		}

		protected override void SetColumnCaptions(FastTable table)
		{
			table.Columns["OPTION"].Caption = DB2Captions.Option;
			table.Columns["SETTING"].Caption = DB2Captions.Value;
		}

		public string HelpTopic { get { return "1003"; } }

		public string HelpFile { get { return "Toad.chm"; } }
	}

	internal sealed class UserMappingPropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
        /// <summary>
        /// The OPTION filter keeps only the REMOTE_AUTHID row, so the property view shows the local
        /// id, the server and the remote id mapped to them.
        /// </summary>
        const string StrUserMappingProperty = "\r\nSELECT DISTINCT AUTHID, SERVERNAME, SETTING\r\nFROM SYSCAT.USEROPTIONS\r\nWHERE OPTION = 'REMOTE_AUTHID'\r\nAND AUTHID = ?  \r\nAND SERVERNAME = ?\t\t\t\r\nFOR FETCH ONLY WITH UR";

		static Sql _sqlUserMappingProperty;

		public UserMappingPropertyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlUserMappingProperty;
			Name = DB2Captions.Properties;

			Parameters = new object[] { this.Parser.DatabaseObject, this.Parser.Extra[0] };
		}

		public static void Init()
		{
			_sqlUserMappingProperty = new Sql(typeof(UserMappingPropertyTrl), "UserMappingProperty", "User Mapping Property", StrUserMappingProperty,
				 "DB2", "8.1");
		}

		protected override Control GetControl(Control previous)
		{
			BasePropertyViewControl ctrl = BasePropertyViewControl.CheckControl(this, previous);
			ctrl.Trl = this;
			return ctrl;
		}

		protected override void SetColumnCaptions(FastTable table)
		{
			// Captions are set by column name and do not depend on the column order of the select
			// list.
			TrlUtil.SetColumnCaption(table, "AUTHID", DB2Captions.LocalAuthorizationID);
            TrlUtil.SetColumnCaption(table, "SERVERNAME", DB2Captions.Server);
			TrlUtil.SetColumnCaption(table, "SETTING", DB2Captions.RemoteAuthorizationID);
		}

		public string HelpTopic { get { return "1003"; } }

		public string HelpFile { get { return "Toad.chm"; } }
	}

	/// <summary>
	/// Node for one user mapping. Its name is the local authorization id and its server is the
	/// first extra part of the location.
	/// </summary>
	public sealed class UserMappingTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlHelpTopic
	{
		readonly TrlParser _parser;

		public UserMappingTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
            // The location is parsed once here, so AuthorizationName and Server always read the
            // parts captured at construction.
            _parser = new TrlParser(Location);
			ImageIndex = 626;
		}

		public override string Description
		{
			get { return Global.GetString("User Mapping {0}", Name); }
			set { }
		}

		public override string Name
		{
			get { return AuthorizationName; }
		}

		protected internal override TrlCollection CreateTlrCollection()
		{
            // Child order is the display order: properties, options, then script history. Each
            // query child gets its own sub-location and parses the same id and server from it.
            var trls = new ITrl[]
                {
                    new UserMappingPropertyTrl(Location + "/PROPERTIES", Connection),
				    new UserMappingOptionsTrl(Location + "/OPTIONS", Connection),
				    DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
   				};
			
            return new TrlCollection(trls);
		}

		public string AuthorizationName
		{
			get
			{
				return _parser.DatabaseObject;
			}
		}

		public string Server
		{
			get
			{
				return _parser.Extra[0];
			}
		}

		public override bool InSchema
		{
			get
			{
				return false;
			}
		}

        /// <summary>
        /// PUBLIC and USER are left bare so DB2 reads them as keywords, and the match ignores case.
        /// Any other id is double-quoted to keep its exact case. For example, bob on SRV1 gives
        /// DROP USER MAPPING FOR "bob" SERVER SRV1 followed by the connection's terminator, while
        /// public gives FOR public. The server name goes in as stored, without quoting.
        /// </summary>
        public string GetDropSql(object options)
        {
            var authid = AuthorizationName;
            switch (authid.ToUpperInvariant())
            {
                case "PUBLIC":
                case "USER":
                    break;
                default:
                    authid = DB2TrlParser.DoubleQuote(authid);
                    break;
            }
            return string.Format("DROP USER MAPPING FOR {0} SERVER {1}{2}", authid, Server, Connection.StatementTerminator);
        }

		public string HelpTopic { get { return "1003"; } }
	}

	/// <summary>
	/// Lists the user mappings defined for one server, one row per authorization id with its remote
	/// id, and opens a UserMappingTrl for the chosen row.
	/// </summary>
	internal sealed class UserServerMappingListTrl : ShowListTrl, ITrlType, ITrlShowExtended, ITrlShow, ITrlHelpTopic, ITrlImages
	{
		static Sql sqlUserMapping;
		readonly int imageIndex;

		private static string strUserMapping =
			"SELECT DISTINCT AUTHID, SETTING " +
			"FROM SYSCAT.USEROPTIONS WHERE OPTION = 'REMOTE_AUTHID' AND SERVERNAME = ? ORDER BY AUTHID " +
			"FOR FETCH ONLY WITH UR";

		public static void Init()
		{
			sqlUserMapping = new Sql(
				typeof (UserMappingTrl),
				"UserMapping",
                "User Mapping",
				strUserMapping, "DB2", "8.1");
		}

		public UserServerMappingListTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlUserMapping;
			Name = DB2Captions.UserMappings;

			TrlParser parser = new TrlParser(trl);
			if (parser.Extra.Length > 1)
			{
				// The value compared with SERVERNAME is taken from the second extra part when the
				// location has one, and from the database object part otherwise.
				Parameters = new object[] { parser.Extra[1], parser.Extra[1], parser.Extra[1] };
			}
			else
			{
				Parameters = new object[] { parser.DatabaseObject, parser.DatabaseObject, parser.DatabaseObject };
			}

	        // Three hooks are set here: the grid is built by the shared simple grid factory, each
	        // row becomes a child node through CreateUserMappingTrl, and captions are applied
	        // after each query finishes.
	        this.ShowCallback = new ShowTrlCallback(Quest.Toad.DB2.Dov.SimpleGridViewControl.CreateControl);

			CreateTrlCallback += UserServerMappingListTrl.CreateUserMappingTrl;
			QueryDone += UserMappingQueryDone;
            imageIndex = 626;
		}

        /// <summary>
        /// This overload only sets the query and image. It sets no parameters, name, callbacks or
        /// captions.
        /// </summary>
        public UserServerMappingListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlUserMapping;
            imageIndex = 626;
        }

		/// <summary>
		/// Worked example: for a parent whose database object is SRV1 and a row whose AUTHID is
		/// "BOB  ", the child location has type USERMAPPING, extra part SRV1 and database object
		/// BOB. Extra must be assigned before DatabaseObject is overwritten, because it copies the
		/// parent's database object.
		/// </summary>
		public static ITrl CreateUserMappingTrl(ITrl parent, FastRow row)
		{
			TrlParser parser = new TrlParser(parent);
			parser.Type = "USERMAPPING";
			parser.Extra = new string[] { parser.DatabaseObject };
            
            // Trailing blanks are trimmed from the catalog value so the name in the location
            // matches the id used in later queries.
            parser.DatabaseObject = row["AUTHID"].ToString().TrimEnd();
			
			ITrl trl = new UserMappingTrl(parser.ToString(), parent.Connection);
			return trl;
		}

		public static void UserMappingQueryDone(object sender, System.EventArgs e)
		{
			// Returns without change when the sender holds no data table.
			FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
				return;

			TrlUtil.SetColumnCaption(table, "AUTHID", DB2Captions.Name);
			TrlUtil.SetColumnCaption(table, "SETTING", DB2Captions.RemoteAuthorizationID);
		}

		public int ImageIndex
		{
			get { return this.imageIndex; }
		}

		public int SelectedImageIndex
		{
			get { return this.imageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		public bool InSchema
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The shared Federated folder name groups this list with the wrapper and server lists.
		/// </summary>
		public string ParentDescription
		{
			get
			{
				return WrapperListTrl.FederatedFolder;
			}
		}

		public string SubFolder
		{
			get
			{
				return null;
			}
		}
	}

	/// <summary>
	/// Filterable list of every wrapper in the database. The doubled-brace markers in the query
	/// text are expanded by the base class, and the inner select keeps the column order that
	/// ExtraColumnsAvailable depends on.
	/// </summary>
	public sealed class WrapperListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlHelpTopic
	{
		/// <summary>
		/// Shared by the federated list nodes as their ParentDescription.
		/// </summary>
		public static readonly string FederatedFolder = "Federated";

		readonly int imageIndex;

		const string strWrappers =
			"select {{Count(Start)}} * {{Count(End)}} from (select WRAPNAME, WRAPTYPE, WRAPVERSION, LIBRARY, REMARKS\r\n\t\t\t\tfrom syscat.wrappers\r\n\t\t\t{{Filter}} ) a\r\n\t\t\t{{Count(Start)}} ORDER BY WRAPNAME {{Count(End)}}\r\n\t\t\tfor fetch only WITH UR ";

		static Sql sqlWrappers;

		public WrapperListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlWrappers;
			imageIndex = 522;
		}

		public WrapperListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		public override string Name
		{
			get { return DB2Captions.Wrappers; }
		}

		public static void Init()
		{
			sqlWrappers = new Sql(typeof(WrapperListTrl), "ShowWrappers",
				"All wrappers in a database",
				strWrappers, "DB2", "8.1");
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			// Column 0 is WRAPNAME. It is trimmed and passed through TrlParser.Encode before being
			// appended as the child's path segment, and WrapperTrl later reads it back as the
			// database object.
			return new WrapperTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()),Connection);
		}

		public int ImageIndex
		{
			get
			{
				return this.imageIndex;
			}
		}

		public int SelectedImageIndex
		{
			get
			{
				return this.imageIndex;
			}
		}

		public int StateImageIndex
		{
			get
			{
				return -1;
			}
		}

		public bool InSchema
		{
			get
			{
				return false;
			}
		}

		public string ParentDescription
		{
			get { return FederatedFolder; }
		}

		public string SubFolder
		{
			get
			{
				return null;
			}
		}

		public string HelpTopic
		{
			get
			{
				return "37";
			}
		}

		public string HelpFile
		{
			get
			{
				return "TS90.chm";
			}
		}

		/// <summary>
		/// The column keys "1" to "4" are positions in the wrappers query: 0 is WRAPNAME, then
		/// WRAPTYPE, WRAPVERSION, LIBRARY and REMARKS. The indexes must change if that select list
		/// is reordered.
		/// </summary>
		public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				// List order is the order the columns are offered in, not their query positions.
				// That is why Library ("3") comes before Version ("2").
				System.Collections.Generic.List<TrlExtraColumn> list = new System.Collections.Generic.List<TrlExtraColumn>();
				list.Add(new SimpleExtraColumn(DB2Captions.Type, "1", false));
				list.Add(new SimpleExtraColumn(DB2Captions.Library, "3", false));
				list.Add(new SimpleExtraColumn(DB2Captions.Version, "2", false));
				list.Add(new SimpleExtraColumn(DB2Captions.Comment, "4", false));
				return list;
			}
		}

		public override System.Type FilterInfoType
		{
			get { return typeof(Quest.Toad.DB2.Filter.WrapperFilterInfo); }
		}

		protected override object EncapsulateData(object data)
		{
			// The raw query result is wrapped in a FilterLiveCache bound to this node before the
			// base class uses it.
			return new FilterLiveCache(this, data);
		}

		protected override string FilterString
		{
			get
			{
				return "WHERE";
			}
		}
	}

	/// <summary>
	/// Grid of the options set on one wrapper, from SYSCAT.WRAPOPTIONS.
	/// </summary>
	internal sealed class WrapperOptionsTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		const string strWrapperOptions =
			"select \r\n\t\t\t\tOPTION, \r\n\t\t\t\tSETTING \r\n\t\t\tfrom SYSCAT.WRAPOPTIONS  \r\n\t\t\twhere WRAPNAME = ?\r\n\t\t\tfor fetch only WITH UR";

		static Sql sqlWrapperOptions;
		private readonly string m_HelpId;

		public static void Init()
		{
			sqlWrapperOptions = new Sql(typeof(WrapperOptionsTrl), "WrapperOptions", "Wrapper Options", strWrapperOptions,
				 "DB2", "8.1");
		}

		public WrapperOptionsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlWrapperOptions;
			Name = DB2Captions.Options;

			m_HelpId = string.Empty;

			TrlParser parser = new TrlParser(trl);
			// The database object part of the location fills the WRAPNAME placeholder.
			Parameters = new object[] { parser.DatabaseObject };
		}

		protected override Control GetControl(Control previous)
		{
			BaseGridViewControl ctrl = previous as BaseGridViewControl ?? new BaseGridViewControl();
			ctrl.Trl = this;
			return ctrl;
		}


		protected override void SetColumnCaptions(FastTable table)
		{
			table.Columns["OPTION"].Caption = DB2Captions.Option;
			table.Columns["SETTING"].Caption = DB2Captions.Value;
		}

		public string HelpTopic { get { return "1003"; } }

		public string HelpFile { get { return "Toad.chm"; } }
	}

	/// <summary>
	/// Property view of one wrapper row from SYSCAT.WRAPPERS, with the same columns as the wrapper
	/// list.
	/// </summary>
	public sealed class WrapperPropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{

		const string strWrapperProperty = "select WRAPNAME, WRAPTYPE, WRAPVERSION, LIBRARY, REMARKS\r\n\t\t\tfrom syscat.wrappers\r\n\t\t\twhere WRAPNAME = ?\r\n\t\t\tfor fetch only WITH UR";

		static Sql sqlWrapperProperty;
		private readonly string m_HelpId;

		public static void Init()
		{
			sqlWrapperProperty = new Sql(typeof(WrapperPropertyTrl), "WrapperProperty", "Wrapper Property", strWrapperProperty,
				 "DB2", "8.1");
		}

		public WrapperPropertyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlWrapperProperty;
			Name = DB2Captions.Properties;

			m_HelpId = string.Empty;

			TrlParser parser = new TrlParser(trl);
			// The WRAPNAME placeholder takes the database object part of the location.
			Parameters = new object[] { parser.DatabaseObject };
		}

		protected override Control GetControl(Control previous)
		{
			BasePropertyViewControl ctrl = BasePropertyViewControl.CheckControl(this, previous);
			ctrl.Trl = this;
			return ctrl;
		}

		protected override void SetColumnCaptions(FastTable table)
		{
			TrlUtil.SetColumnCaption(table, "WRAPNAME", DB2Captions.Name);
			TrlUtil.SetColumnCaption(table, "WRAPTYPE", DB2Captions.Type);
			TrlUtil.SetColumnCaption(table, "LIBRARY", DB2Captions.Library);
			TrlUtil.SetColumnCaption(table, "WRAPVERSION", DB2Captions.Version);
			TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Comment);
		}

		public string HelpTopic { get { return "1003"; } }

		public string HelpFile { get { return "Toad.chm"; } }
	}

	/// <summary>
	/// Lists federated servers, either those of one wrapper or all of them, and opens a ServerTrl
	/// for each row.
	/// </summary>
	internal sealed class WrapperServerListTrl : ShowListTrl, ITrlType, ITrlShowExtended, ITrlShow, ITrlHelpTopic, ITrlImages
	{
		const string strServerList = "SELECT SERVERNAME, SERVERTYPE, SERVERVERSION, REMARKS " +
			"FROM SYSCAT.SERVERS WHERE WRAPNAME = ? " +
			"FOR FETCH ONLY WITH UR";

		const string strServerListAll = "SELECT SERVERNAME, SERVERTYPE, SERVERVERSION, REMARKS " +
			"FROM SYSCAT.SERVERS " +
			"FOR FETCH ONLY WITH UR";

		static Sql sqlServers;
		static Sql sqlServersAll;
		readonly int imageIndex;

		public static void Init()
		{
			sqlServers = new Sql(
				typeof(WrapperServerListTrl),
				"WrapperFederatedServers",
				"Wrapper Federated Servers",
				strServerList,
				"DB2", "8.1");
			sqlServersAll = new Sql(
				typeof(WrapperServerListTrl),
				"WrapperFederatedServersAll",
				"Wrapper Federated Servers All",
				strServerListAll,
				"DB2", "8.1");
		}
		
		public WrapperServerListTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Name = Global.GetString("Servers");
			Description = Global.GetString("Servers");

			imageIndex = 621;

			HelpTopic = string.Empty;
			HelpFile = "TS90.chm";

			TrlParser parser = new TrlParser(trl);

			// Under a wrapper node the database object is the wrapper name, so for example DRDA
			// selects only servers whose WRAPNAME is DRDA. With no database object, the query that
			// has no placeholder is used and no parameters are set.
			if (parser.DatabaseObject != null)
			{
				Sql = sqlServers;
				Parameters = new object[] { parser.DatabaseObject };
			}
			else
			{
				Sql = sqlServersAll;
			}

			ShowCallback = new ShowTrlCallback(Quest.Toad.DB2.Dov.SimpleGridViewControl.CreateControl);

			CreateTrlCallback += CreateWrapperServerTrl;
			QueryDone += ServersQueryDone;
		}

        /// <summary>
        /// This overload always uses the all-servers query and sets no parameters, name, callbacks
        /// or captions.
        /// </summary>
        public WrapperServerListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            this.Sql = sqlServersAll;
            this.imageIndex = 621;
        }
		
		public static void ServersQueryDone(object sender, System.EventArgs e)
		{
			FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
				return;

			TrlUtil.SetColumnCaption(table, "SERVERNAME", DB2Captions.Server);
			TrlUtil.SetColumnCaption(table, "SERVERTYPE", DB2Captions.Type);
			TrlUtil.SetColumnCaption(table, "SERVERVERSION", DB2Captions.Version);
			TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Comment);
		}

		/// <summary>
		/// The server location is built from the parent's parts. Type becomes SERVER, the schema
		/// gets a fixed string, and the database object becomes the trimmed SERVERNAME. Extra is
		/// cleared so extra parts from the parent location do not carry into the server's location.
		/// </summary>
		public static ITrl CreateWrapperServerTrl(ITrl parent, FastRow row)
		{
			var parser = new TrlParser(parent);
			parser.Type = "SERVER";
            parser.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
            parser.DatabaseObject = row["SERVERNAME"].ToString().TrimEnd();
			parser.Extra = null;

			ITrl trl = new ServerTrl(parser.ToString(), parent.Connection);
			return trl;
		}

		public int ImageIndex
		{
			get { return this.imageIndex; }
		}

		public int SelectedImageIndex
		{
			get { return this.imageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		public bool InSchema
		{
			get
			{
				return false;
			}
		}

		public string ParentDescription
		{
			get { return WrapperListTrl.FederatedFolder; }
		}

		public string SubFolder
		{
			get
			{
				return null;
			}
		}
	}

	/// <summary>
	/// Node for one wrapper. Its name is the database object part of its location.
	/// </summary>
	public sealed class WrapperTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlHelpTopic
	{
		public WrapperTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			ImageIndex = 522;
		}

		public override string Description
		{
			get
			{
				// The location is parsed again on every read, so the text follows the current
				// Location.
				TrlParser parser = new TrlParser(Location);
				return Global.GetString("Wrapper {0}", parser.DatabaseObject);
			}
			set { }
		}

		protected internal override TrlCollection CreateTlrCollection()
		{
            // Child order sets the display order: properties, options, servers of this wrapper,
            // then script history.
            var trls = new ITrl[]
                {
				    new WrapperPropertyTrl(Location + "/PROPERTIES", Connection),
				    new WrapperOptionsTrl(Location + "/OPTIONS", Connection),
                    new WrapperServerListTrl(Location + "/SERVERS", Connection),
				    DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
   				};

			return new TrlCollection(trls);
		}

		public override bool InSchema
		{
			get
			{
				return false;
			}
		}

        public string GetDropSql(object options)
        {
            TrlParser parser = new TrlParser(Location);
            // The name is trimmed on both ends and double-quoted, so its case must match the
            // catalog entry exactly. For example, DRDA gives DROP WRAPPER "DRDA" followed by the
            // connection's statement terminator.
            return "DROP WRAPPER " + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + Connection.StatementTerminator;
        }

		public string HelpTopic { get { return "1003"; } }
	}
}
