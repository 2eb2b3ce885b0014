/*
 * Represents a DB2 module as a browsable object with child views, drop SQL, a comment and
 * dependency lists. Init fills static Sql queries shared by all instances, and it must run before
 * any child view or comment is built. CreateTlrCollection builds the child nodes through
 * CreateShowTrl, which binds a query, the name-then-schema parameters taken from the URI, and a
 * QueryDone handler. Those handlers caption the result columns, and for grants they also turn
 * single-letter catalog codes into words. Children and comments are produced only for connections
 * of type "DB2"; other types get null or an empty string.
 */
using System;
using System.Data;
using Quest.Toad.Cor;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Module
{
	/// <summary>
	/// TRL for a module.
	/// </summary>
	public class ModuleTrl : DB2ObjectTrl, ITrlDrop, ITrlComment, ITrlSource, ICloneable, ITrlDropOption, ITrlDependencies
	{
		#region Constructors
		/// <summary>
		/// Seeds CachedComment with a comment the caller already has, so the Comment getter can
		/// return it instead of querying, provided HasCachedComment then reports it as present.
		/// </summary>
		public ModuleTrl(string trl, string comment, IConnection conn)
			: this(trl, conn)
		{
			CachedComment = comment;
		}

		public ModuleTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			ImageIndex = 94; 
			// A module whose schema appears in SchemaTrl.SystemSchemas is flagged as a system
			// object.
			if (DB2.Trl.Schema.SchemaTrl.SystemSchemas.Contains(Parser.Schema))
				SystemObject = true;
		}
		#endregion

		#region Sql's
		/* ======================================================================= */
		private static Sql sqlModuleProperties = null;
		private static Sql sqlModuleAliases = null;
		private static Sql sqlModuleComment = null;
		private static Sql sqlModulePrivileges = null;

		/// <summary>
		/// Unlike a null-guarded initializer, this reassigns all four queries on every call. Each
		/// query puts the module name before the schema, which matches the parameters built by
		/// CreateShowTrl.
		/// </summary>
		public static void Init()
		{
			sqlModuleAliases = new Sql(typeof(ModuleTrl), "ShowModuleAliases",
				"Show Module Objects Types",

@"SELECT MODULESCHEMA, MODULENAME, CREATE_TIME, REMARKS
          from SYSCAT.MODULES
          WHERE MODULETYPE = 'A' AND BASE_MODULENAME = ? AND BASE_MODULESCHEMA = ? 
          ORDER BY MODULESCHEMA, MODULENAME for fetch only with UR",
				"DB2", "9.7");
			sqlModuleProperties = new Sql(typeof(ModuleTrl), "ShowModuleProperties", "Show Module Properties",
		@"SELECT MODULESCHEMA, MODULENAME, MODULEID, DIALECT, OWNER, OWNERTYPE, 
           MODULETYPE, BASE_MODULESCHEMA, BASE_MODULENAME, CREATE_TIME, REMARKS
           FROM SYSCAT.MODULES
           WHERE MODULENAME = ? AND MODULESCHEMA = ? for fetch only with UR", "DB2", "9.7");
			sqlModuleComment = new Sql(typeof(ModuleTrl), "GetModuleComment", "Get module comment", "select Remarks from syscat.modules where MODULENAME = ? and MODULESCHEMA = ? for fetch only with UR", "DB2", "9.7");

			sqlModulePrivileges = new Sql(typeof(ModuleTrl), "ShowModuleAuth", "Show Module Auth",
				@"SELECT GRANTEE, GRANTEETYPE AS TYPE, GRANTOR, GRANTORTYPE, EXECUTEAUTH
           FROM SYSCAT.MODULEAUTH
           WHERE MODULENAME = ? AND MODULESCHEMA = ? 
           ORDER BY GRANTEE for fetch only with UR", "DB2", "9.7");
		}
		/* ======================================================================= */
		#endregion

		#region Protected Methods
		/* ======================================================================= */
		protected internal override TrlCollection CreateTlrCollection()
		{
			// The children are properties, dependencies, objects, aliases, grants and script
			// history, in that order. A non-DB2 connection gets null instead of a collection.
			if (Connection.Type == "DB2")
				return new TrlCollection(
						ModulePropertiesTrl(this.Location + "/PROPERTIES", this.Connection, this.Description),
						new ModuleDependencyTrl(this.Location + "/DEPENDENCY", this.Connection),
						new ModuleObjectsTrl(this.Location + "/OBJECTS", this.Connection),
						ModuleObjectsTrlSQL(this.Location + "/ALIASES", this.Connection, sqlModuleAliases, this.Description, Global.GetString("Aliases")),
						ModulePrivilegesTrl(this.Location + "/GRANTS", this.Connection, this.Description),
						DB2ScriptTrl.GetScriptHistoryTrl(this.Location, this.Connection)
					);
			else
				return null;
		}

		/// <summary>
		/// Procedure and function lists get ModuleObjectsQueryDone, which captions SPECIFICNAME and
		/// also hides OBJECTTYPE. Every other type, including the aliases list, gets the handler
		/// without those two steps.
		/// </summary>
		public static ITrl ModuleObjectsTrlSQL(string uri, IConnection conn, Sql sqlModObject, string description, string strType)
		{
			if (strType == GlobalString.Procedures || strType == GlobalString.Functions)
				return CreateShowTrl(uri, conn, description, strType, sqlModObject, CreateSimpleGridControl, null,
				new EventHandler(ModuleObjectsQueryDone));
			else
				return CreateShowTrl(uri, conn, description, strType, sqlModObject, CreateSimpleGridControl, null,
				new EventHandler(ModuleObjectsQueryDoneNoSpecificName));
		}

		/// <summary>
		/// Builds the plain grid used for module object lists. Opening the data in the report
		/// designer or the table browser is turned off, the navigator panel is forced on and the
		/// columns auto-size.
		/// </summary>
		public static System.Windows.Forms.Control CreateSimpleGridControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
		{
			SimpleGridViewControl ctrl = (SimpleGridViewControl)SimpleGridViewControl.CreateControl(trl, oldControl);

			ctrl.Grid.AllowOpenInReportDesigner = false;
			ctrl.Grid.AllowOpenInTableBrowser = false;
			ctrl.Grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.True;
			ctrl.Grid.ColumnAutoWidth = true;

			return ctrl;
		}

		public static ITrl ModulePrivilegesTrl(string uri, IConnection conn, string description)
		{
			return CreateShowTrl(uri, conn, description, GlobalString.Grants, sqlModulePrivileges, TableGrantsViewControl.CreateControl, null,
				new EventHandler(ModulePrivilegesQueryDone));
		}

		public static ITrl ModulePropertiesTrl(string uri, IConnection conn, string description)
		{
			return CreateShowTrl(uri, conn, description, GlobalString.Properties, sqlModuleProperties, ObjectInfoViewControl.CreateControl, null,
				new EventHandler(ModulePropertiesQueryDone));
		}

		/// <summary>
		/// The parameters are the object name first, then the schema. For module M in schema S they
		/// are { M, S }, matching the "MODULENAME = ? AND MODULESCHEMA = ?" order. The handler is
		/// attached only when queryDone is not null, and createCallback goes straight to
		/// ShowListTrl.
		/// </summary>
		public static ShowTrl CreateShowTrl(string uri, IConnection conn, string description, string caption, Sql sql, ShowTrlCallback showCallback, CreateTrlCallback createCallback, EventHandler queryDone)
		{
			ShowTrl trl = new ShowListTrl(uri, conn, showCallback, createCallback);
			trl.Sql = sql;
			trl.Name = caption;
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1003";
			if (queryDone != null)
				trl.QueryDone += queryDone;
			TrlParser parser = new TrlParser(uri);
			trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
			return trl;
		}
		/* ======================================================================= */
		#endregion

		#region Public Members
		/* ======================================================================= */
		private string type;
		/// <summary>
		/// Clone reads this field, but it is never set from the catalog.
		/// </summary>
		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// Captions are applied and AcceptChanges is called before the schema, module and type
		/// columns are hidden.
		/// </summary>
		public static void ModuleObjectsQueryDone(object sender, EventArgs e)
		{
			FastData.FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null)
				return;
			TrlUtil.SetColumnCaption(dt, "OBJECTNAME", DB2Captions.Name);
			TrlUtil.SetColumnCaption(dt, "PUBLISHED", Global.GetString("Published"));
			TrlUtil.SetColumnCaption(dt, "SPECIFICNAME", DB2Captions.SpecificName);
			TrlUtil.SetColumnCaption(dt, "USERDEFINED", DB2Captions.UserDefined);
			dt.AcceptChanges();
			TrlUtil.HideColumn(dt, "OBJECTSCHEMA");
			TrlUtil.HideColumn(dt, "OBJECTMODULENAME");
			TrlUtil.HideColumn(dt, "OBJECTTYPE");
		}
		
		/// <summary>
		/// This is the same as ModuleObjectsQueryDone except that it neither captions SPECIFICNAME
		/// nor hides OBJECTTYPE, because those columns may not exist for these lists.
		/// </summary>
		public static void ModuleObjectsQueryDoneNoSpecificName(object sender, EventArgs e)
		{
			FastData.FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null)
				return;
			TrlUtil.SetColumnCaption(dt, "OBJECTNAME", DB2Captions.Name);
			TrlUtil.SetColumnCaption(dt, "PUBLISHED", Global.GetString("Published"));			
			TrlUtil.SetColumnCaption(dt, "USERDEFINED", DB2Captions.UserDefined);
			dt.AcceptChanges();
			TrlUtil.HideColumn(dt, "OBJECTSCHEMA");
			TrlUtil.HideColumn(dt, "OBJECTMODULENAME");
		}

		public static void ModulePropertiesQueryDone(object sender, EventArgs e)
		{
			FastData.FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null)
				return;
			// A result without a MODULENAME column is left with no captions.
			if (dt.Columns.Contains("MODULENAME"))
			{
				TrlUtil.SetColumnCaption(dt, "MODULENAME", DB2Captions.Name);
				TrlUtil.SetColumnCaption(dt, "MODULESCHEMA", DB2Captions.Schema);
				TrlUtil.SetColumnCaption(dt, "MODULETYPE", DB2Captions.Type);
				TrlUtil.SetColumnCaption(dt, "MODULEID", Global.GetString("Module Id"));
				TrlUtil.SetColumnCaption(dt, "DIALECT", Global.GetString("Dialect"));
				TrlUtil.SetColumnCaption(dt, "OWNER", DB2Captions.Owner);
				TrlUtil.SetColumnCaption(dt, "OWNERTYPE", Global.GetString("Owner type"));
				TrlUtil.SetColumnCaption(dt, "BASE_MODULESCHEMA", Global.GetString("Base Module Schema"));
				TrlUtil.SetColumnCaption(dt, "BASE_MODULENAME", Global.GetString("Base Module Name"));
				TrlUtil.SetColumnCaption(dt, "CREATE_TIME", DB2Captions.Created);
				TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
				dt.AcceptChanges();
				DescribeModuleProperties(dt);
			}
		}

		/// <summary>
		/// This captions the grant columns and then replaces the code values in place through
		/// DescribeModuleGrantColumns.
		/// </summary>
		public static void ModulePrivilegesQueryDone(object sender, EventArgs e)
		{
			FastData.FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null)
				return;
			TrlUtil.SetColumnCaption(dt, "GRANTEE", DB2Captions.Grantee);
			TrlUtil.SetColumnCaption(dt, "TYPE", DB2Captions.Type);
			TrlUtil.SetColumnCaption(dt, "GRANTOR", DB2Captions.Grantor);
			TrlUtil.SetColumnCaption(dt, "GRANTORTYPE", Global.GetString("Grantor type"));
			TrlUtil.SetColumnCaption(dt, "EXECUTEAUTH", Global.GetString("Execute auth"));
			DescribeModuleGrantColumns(dt);
		}

		/// <summary>
		/// Every row's values are trimmed before they are matched. For example, TYPE "G" becomes
		/// "Group" and EXECUTEAUTH "G" becomes "Yes, Grantable". Unrecognised codes are left as
		/// they are, and a missing column is skipped.
		/// </summary>
		private static void DescribeModuleGrantColumns(FastData.FastTable dt)
		{
			foreach (FastData.FastRow row in dt.Rows)
			{
				// Type
				if (dt.Columns.Contains("TYPE"))
				{
					switch (row["TYPE"].ToString().Trim())
					{
						case "U":
							row["TYPE"] = "User";
							break;
						case "G":
							row["TYPE"] = "Group";
							break;
						case "R":
							row["TYPE"] = "Role";
							break;
						default:
							break;
					}
				}
				if (dt.Columns.Contains("GRANTORTYPE"))
				{
					// Grantor Type
					switch (row["GRANTORTYPE"].ToString().Trim())
					{
						case "U":
							row["GRANTORTYPE"] = "User";
							break;
						case "S":
							row["GRANTORTYPE"] = "System";
							break;
						default:
							break;
					}
				}
				if (dt.Columns.Contains("EXECUTEAUTH"))
				{
					// Execute Auth
					switch (row["EXECUTEAUTH"].ToString().Trim())
					{
						case "Y":
							row["EXECUTEAUTH"] = "Yes";
							break;
						case "N":
							row["EXECUTEAUTH"] = "No";
							break;
						case "G":
							row["EXECUTEAUTH"] = "Yes, Grantable";
							break;
						default:
							break;
					}
				}
			}
		}

		public static void DescribeModuleProperties(FastData.FastTable dt)
		{
		}

		/// <summary>
		/// Wraps fetched data in an AccessTableObjectCache that is tied to this TRL.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new AccessTableObjectCache(this, data);
		}

		/// <summary>
		/// This is rebuilt from Location on every read, and the setter discards its value. For
		/// module M in schema S it returns the Modules string followed by " S.M".
		/// </summary>
		public override string Description
		{
			get
			{
				TrlParser parser = new TrlParser(Location);
				return String.Format(DB2.Common.GlobalString.Modules + " {0}.{1}", parser.Schema, parser.DatabaseObject);
			}
			set
			{
			}
		}

		/// <summary>
		/// The options are ignored. Both names are trimmed and double-quoted, and the statement
		/// terminator from DB2Settings is appended.
		/// </summary>
		public string GetDropSql(object options)
		{
			TrlParser parser = new TrlParser(Location);
			return "DROP MODULE " + DB2TrlParser.DoubleQuote(parser.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
		}

		/// <summary>
		/// On a DB2 connection the catalog is queried only while no comment is cached. A missing
		/// row or a NULL REMARKS caches null. Other connection types return an empty string without
		/// querying.
		/// </summary>
		public string Comment
		{
			get
			{
				if (Connection.Type == "DB2")
				{
					if (!HasCachedComment)
					{
						TrlParser parser = new TrlParser(this);
						using (IDataReader rdr = Connection.Query(sqlModuleComment.String(Connection, false), parser.DatabaseObject, parser.Schema))
						{
							if ((rdr.Read()) && (!rdr.IsDBNull(0)))
								CachedComment = rdr.GetString(0);
							else
								CachedComment = null;
						}
					}
					return CachedComment;
				}
				else
					return String.Empty;
			}
		}

		/// <summary>
		/// The copy is built from Location and Connection and keeps only Type, so it does not carry
		/// this instance's cached comment.
		/// </summary>
		public object Clone()
		{
			ModuleTrl trl = new ModuleTrl(Location, Connection);
			trl.Type = type;
			return trl;
		}
		/* ======================================================================= */
		#endregion

		#region Public Methods
		/* ======================================================================= */
		#region ITrlDependencies Members

		public TrlCollection GetDependUses()
		{
			// Each call creates a new ModuleDependencyTrl at the same /DEPENDENCY location used by
			// the child node in CreateTlrCollection.
			ITrl trl = new ModuleDependencyTrl(this.Location + "/DEPENDENCY", this.Connection);
			return (trl as ModuleDependencyTrl).GetDependUses();
		}

		public TrlCollection GetDependUsedBy()
		{
			ITrl trl = new ModuleDependencyTrl(this.Location + "/DEPENDENCY", this.Connection);
			return (trl as ModuleDependencyTrl).GetDependUsedBy();
		}

		#endregion

		/// <summary>
		/// No drop options exist for modules, and GenerateSqlDropOptions returns this same null.
		/// </summary>
		public object DropOptions
		{
			get { return null; }
		}

		public object GenerateSqlDropOptions
		{
			get { return DropOptions; }
		}
		#endregion
	}
}
