/*
 * Represents a DB2 nickname as a node whose description and DROP statement come from parsing its
 * location into a schema and an object name. CreateTlrCollection builds its child nodes from
 * location suffixes: columns, data, properties, grants and script history. The static Init
 * registers the privileges query that CreateNicknameGrantsTrl binds, so it must run before any
 * grants node is created. Data loaded for the node is wrapped in ObjectCache. On invalidation,
 * ObjectCache also clears related reference and grantee paths, and adds the role path on DB2 9.5
 * or later.
 */
using System;
using System.Text;
using Quest.Toad.DB2.Trl.References;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Nickname {
	public sealed class NicknameTrl : DB2ObjectTrl, ITrlColumnList, ITrlRelation, ITrlDrop, ITrlSource, ITrlDropOption {
		private static Sql sqlNicknamePrivileges;

		/// <summary>
		/// Delegates to the two-argument constructor, then stores the supplied comment.
		/// </summary>
		public NicknameTrl( string trl, string comment, IConnection conn ) : this(trl, conn) {
			CachedComment = comment;
		}

		public NicknameTrl( string trl, IConnection conn ) : base(trl, conn) {
			ImageIndex = 623;
		}

		/// <summary>
		/// Rebuilt from Location on every read. Assignments are ignored.
		/// </summary>
		public override string Description {
			get {
				TrlParser parser = new TrlParser(Location); 
				return Global.GetString("Nickname {0}.{1}", parser.Schema, parser.DatabaseObject);
			}
			set {
			}
		}

		#region Public Methods

		protected internal override TrlCollection CreateTlrCollection() {
			TrlCollection children = new TrlCollection();

			children.Add(new NicknameColumnTrl(Location + "/COLUMNS", Connection));
			children.Add(Quest.Toad.Dov.TableDataViewControl.CreateTrl(Location + "/DATA", Connection, "TS90.chm", "data.htm"));
			children.Add(new NicknamePropertiesTrl(Location + "/PROPERTIES", Connection));
			// The grants child is given this node's Description as its own description.
			children.Add(CreateNicknameGrantsTrl(Location + "/GRANTS", Connection, Description));
			children.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
			return children;
		}

		#endregion
		
		/// <summary>
		/// The parameters go object first, then schema. This matches TabName = ? and TabSchema = ?
		/// in the privileges query, the reverse of the properties query's order.
		/// </summary>
		public static ITrl CreateNicknameGrantsTrl( string uri, IConnection conn, string description ) {
			ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectGrantsViewControl.CreateControl), new CreateTrlCallback(ObjectGrantsViewControl.CreateChildTrl));
			TrlParser parser = new TrlParser(uri);
			trl.Sql = sqlNicknamePrivileges;
			trl.Name = DB2.Common.GlobalString.Grants;
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1003";

			trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
			trl.QueryDone += NicknamePrivilegesQueryDone;

			return trl;
		}

		/// <summary>
		/// Grants results get the same post-processing as table grants.
		/// </summary>
		public static void NicknamePrivilegesQueryDone( object sender, EventArgs e ) {
			TableTrl.TablePrivilegesQueryDone(sender, e);
		}

		public static void Init() {
			sqlNicknamePrivileges = new Sql(typeof(NicknameTrl), "ShowNicknameAuth", "Show Nickname Auth",
				"select Grantee, GranteeType as Type, SelectAuth as Select, InsertAuth as Insert, \r\n        UpdateAuth as Update, DeleteAuth as Delete, AlterAuth as Alter,\r\n        ControlAuth as Control, IndexAuth as Index, Grantor \r\n          from SysCat.TabAuth \r\n          where TabName = ? and TabSchema = ? \r\n          for fetch only with UR", "DB2", "8.1");
		}

		#region ITrlColumnList Members

		/// <summary>
		/// Each call builds a fresh columns node and asks it for the column list.
		/// </summary>
		public TrlCollection GetColumnTrls() {
			NicknameColumnTrl columntrl = new NicknameColumnTrl(Location + "/COLUMNS", Connection);
			return columntrl.GetColumnTrls();
		}

		#endregion

		#region ITrlDrop Members

		public string GetDropSql( object options ) {
			TrlParser parser = new TrlParser(Location); 
			// Only the object name is trimmed. For example, schema ADMIN and object "NICK "
			// produce "DROP NICKNAME " + DoubleQuote("ADMIN") + "." + DoubleQuote("NICK") + the
			// configured terminator.
			return "DROP NICKNAME " + DB2TrlParser.DoubleQuote(parser.Schema) + "." +  DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
		}

		#endregion

		#region BaseTrl override

		protected override object EncapsulateData( object data ) {
			return new ObjectCache(this, data);
		}

		#endregion

		#region ITrlRelation Members

		public TrlRelation[] GetReferedTo() {
			return ReferencesTrl.GetReferedTo(this);
		}

		public TrlRelation[] GetReferedBy() {
			return ReferencesTrl.GetReferedBy(this);
		}

		#endregion

		#region ITrlDropOptions Members

		/// <summary>
		/// Nicknames have no drop options, so both properties yield null.
		/// </summary>
		public object DropOptions { get { return null; } }
		public object GenerateSqlDropOptions { get { return DropOptions; } }
		#endregion
	}

	
	[Serializable]
	public sealed class ObjectCache : SimpleObjectCache {
		#region Fields (1) 

		/// <summary>
		/// Kept so that InvalidateCache can read the server version after construction.
		/// </summary>
		private readonly IConnection conn;

		#endregion Fields 

		#region Constructors (1) 

		public ObjectCache(ITrl trl, object data)
			:
			base(trl, data) {
			conn = trl.Connection;
		}

		#endregion Constructors 

		#region Methods (1) 

		/// <summary>
		/// The base cache is cleared first, then the REFERENCESTRL, USER and GROUP paths under this
		/// node. ROLE is added only for 9.5 and later: version 9.1 fails both tests, while 9.5 and
		/// 10.0 each pass one.
		/// </summary>
		public override void InvalidateCache(bool update) {
			base.InvalidateCache(update);
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(base.TrlPath + "/REFERENCESTRL", update);
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(base.TrlPath + "/USER", update);
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(base.TrlPath + "/GROUP", update);
			DatabaseVersion versionnumber = conn.Version;
			if (versionnumber.Major > 9 || (versionnumber.Major == 9 && versionnumber.Minor >= 5)) {
				global::Quest.Toad.Cache.LiveCache.InvalidateCache(base.TrlPath + "/ROLE", update);
			}
		}

		#endregion Methods 
	}
}
