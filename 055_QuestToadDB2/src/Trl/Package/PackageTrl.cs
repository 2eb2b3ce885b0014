/*
 * Represents one DB2 package in the object tree and works on both LUW and z/OS connections. Its
 * location carries the schema or collection and the package name, plus extra segments for the
 * package token and the version. Owner, type, binary token and comment are read lazily: the first
 * read queries the properties child or the catalog, and later reads use the stored value.
 * CreateTlrCollection builds the child views (properties, dependencies, grants, SQL and, on z/OS,
 * script history) and shares one properties child with the SQL view. Other members produce DROP
 * statements, version-control file names and dependency names, and Clone copies the lazily read
 * fields so the copy needs no new queries.
 */
using System;
using System.ComponentModel;
using System.Text;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl.DropObjects;
using Quest.Toad.Trl.DropObject;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.VersionControl;
using Res = Quest.Toad.DB2.DB.DB2Captions;

namespace Quest.Toad.DB2.Trl.Package
{
	public sealed class PackageTrl : DB2ObjectTrl, 
	    ITrlDrop, 
        ITrlDropOption,
	    ITrlComment, 
	    ITrlSource, 
	    ITrlVCName, 
	    ICloneable, 
	    ITrlDependencies,
		ITrlDependency
	{
		#region Internal types

		/// <summary>
		/// Unknown also means "not read yet"; the Type getter queries again while the value stays
		/// Unknown.
		/// </summary>
		public enum PackageType
		{
			Trigger,
			Native,
			Bind,
			Unknown

		}

		#endregion

		#region static Members

		/// <summary>
		/// Grants query exists for z/OS only; its parameters are ordered as name, then collection.
		/// </summary>
		private static Sql sqlPackageGrants;
		/// <summary>
		/// Comment query has a z/OS and an LUW form, both taking schema, name and version in that
		/// order.
		/// </summary>
		private static Sql sqlPackageComment;

		public static void Init()
		{
			sqlPackageGrants = new Sql(typeof(PackageTrl), "ShowPackageAuth",
				"Show Package Auth",
				@"SELECT SYSIBM.RTRIM(Grantee) AS Grantee, Case GranteeType when ' ' then 'A' else 'P' end as Type, SYSIBM.RTRIM(Grantor) AS Grantor, BindAuth as Bind, CopyAuth as Copy, ExecuteAuth as Execute from sysibm.syspackauth where Name = ? and Collid = ? order by Grantee, Grantor for fetch only with UR",
				"DB2ZOS", "8.1");
			sqlPackageComment = new Sql(typeof(PackageTrl), "GetPackageComment",
				"Get Package Comment",
				@"select SYSIBM.RTRIM(remarks) as remarks from sysibm.syspackage where collid = ? and name = ? and version = ? for fetch only with UR",
				"DB2ZOS", "8.1");

			sqlPackageComment.Add(@"select remarks from syscat.packages where pkgschema = ? and pkgname = ? and pkgversion = ? for fetch only with UR",
				"DB2", "8.1");
		}

		#endregion
		#region ITrl

		/// <summary>
		/// When true, Name and DisplayName append the version in parentheses.
		/// </summary>
		private bool showVersion = false;

		public PackageTrl(string trl, string comment, IConnection conn) :
			this(trl, conn)
		{
			if(Parser.Schema != null)
				Description = Global.GetString("{0} {1}.{2}", GlobalString.Packages, Parser.Schema, Parser.DatabaseObject);
			else
                Description = Global.GetString("{0} {1}", GlobalString.Packages, Parser.DatabaseObject);
			ImageIndex = 236;
			CachedComment = comment;
		}

		PackageType m_type = PackageType.Unknown;
		public PackageTrl(string trl, IConnection conn) :
			base(trl, conn)
		{
			Description = string.Format(GlobalString.Package + " {0}", this.Name);
			ImageIndex = 236;
			OnlyMemory = false;

			// Marks system packages: the NULLID schema, or on z/OS a collection and name that both
			// start with DSN.
			if (Parser.Schema == "NULLID" || 
				(conn.Type == "DB2ZOS" && 
				Parser.Schema.StartsWith("DSN") && 
				Parser.DatabaseObject.StartsWith("DSN") )
				)
				this.SystemObject = true;
		}

		public bool CreatedBySystem { get; set; }

		#region z/OS specific fields
		private byte[] m_BinConToken = null;
		/// <summary>
		/// Eight-byte package token taken from the first extra segment. It is parsed only when that
		/// segment is at least 19 characters long, as in "X'" plus 16 hex digits plus "'", and
		/// reading starts after the "X'". A shorter segment leaves eight zero bytes, and a byte
		/// whose parse fails also stays zero.
		/// </summary>
		public byte[] BinConToken
		{
			get
			{
				if (m_BinConToken == null)
				{
					m_BinConToken = new byte[8];
					if (Parser.Extra[0].Length >= 19)
					{
						for (int i = 0, position = 2; i < 8; i++)
						{
							byte.TryParse(Parser.Extra[0].Substring(position, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out m_BinConToken[i]);
							position += 2;
						}
					}
				}
				return m_BinConToken;
			}
		} //Only Z/OS

		private string m_Version;
		/// <summary>
		/// Version comes from the second extra segment and is stored on first read.
		/// </summary>
		public string Version
		{
			get
			{
				if (m_Version == null)
				{
					m_Version = Parser.Extra[1];
				}
				return m_Version;
			}
		} //Only Z/OS

        string m_owner; // Only Z/OS
		/// <summary>
		/// The stored value is set to empty before the lookup, so a missing row or missing OWNER
		/// column is not queried again.
		/// </summary>
		public string Owner
		{
			get
			{
				if (m_owner == null)
				{
					m_owner = string.Empty;
					// Background processing is switched off before FastTable is read, so the
					// properties query runs as part of this getter.
					PackagePropertyTrl propertyTrl = new PackagePropertyTrl(Location + "/PROPERTIES", Connection);
					propertyTrl.BackgroundProcessing = false;
					FastTable table = propertyTrl.FastTable;
					if ((table != null) && table.Rows.Count > 0)
					{
						if (table.Columns.Contains("OWNER"))
						{
							m_owner = table.Rows[0]["OWNER"].ToString().TrimEnd();
						}
					}

				}
				return m_owner;

			}
			set { m_owner = value; }
		}

		private bool m_explain = false;
		public bool Explain // Only Z/OS
		{
			get { return m_explain; }
			set { m_explain = value; }
		}

		/// <summary>
		/// Non-z/OS connections always return the stored value without a query. On z/OS, a missing
		/// row leaves Unknown, and the next read queries again.
		/// </summary>
		public PackageType Type // Only Z/OS
		{
			get
			{
				if (Connection.Type == "DB2ZOS")
				{
					if (m_type == PackageType.Unknown)
					{
						PackagePropertyTrl propertyTrl = new PackagePropertyTrl(Location + "/PROPERTIES", Connection);
						propertyTrl.BackgroundProcessing = false;
						FastTable table = propertyTrl.FastTable;
						if ((table != null) && table.Rows.Count > 0)
						{
							if (table.Columns.Contains("TYPE"))
							{
								m_type = XlateType(table.Rows[0]["TYPE"].ToString().TrimEnd());
							}
						}
					}
				}
				return m_type;
			}
			set { m_type = value; }
		}
		#endregion

		public bool ShowVersion
		{
			get
			{
				return this.showVersion;
			}
			set
			{
				this.showVersion = value;
			}
		}

		/// <summary>
		/// Reads Version before using m_Version, so the field is loaded. Example: package PKG with
		/// version V1 and ShowVersion on gives "PKG.(V1)". The setter discards every value.
		/// </summary>
		public override string Name
		{
			get
			{
				string result = Parser.DatabaseObject;
				if (showVersion && ! string.IsNullOrEmpty(Version))
				{
					result += ".(" + m_Version + ")";
				}

				return result;
			}
			set
			{
			}
		}

        public override string DisplayName
        {
            get
            {
                // Adds the schema only for LUW connections with ShowSchema on; z/OS names stay
                // bare.
                string result = ShowSchema && this.Connection.Type == "DB2" ? Parser.Schema + "." + Parser.DatabaseObject : Parser.DatabaseObject;
                if (showVersion && ! string.IsNullOrEmpty(Version))
                {
                    result += ".(" + m_Version + ")";
                }

                return result;
            }
        }        

		/// <summary>
		/// LUW gets properties, dependencies, grants and SQL. z/OS gets the same four, with the
		/// binary token passed to dependencies and a grid-based grants view. Any other connection
		/// type gets an empty collection.
		/// </summary>
		override protected internal TrlCollection CreateTlrCollection()
		{
			// This single properties child is also given to the SQL child, so both refer to the
			// same instance.
			PackagePropertyTrl propertyTrl = new PackagePropertyTrl(Location + "/PROPERTIES", Connection);
			if (Connection.Type == "DB2")
				return new Quest.Toad.Trl.TrlCollection(new ITrl[]
				    {
                        propertyTrl,// "Properties"
                        new PackageDependencyTrl(Location + "/DEPENDENCY", Connection),//"D&ependencies"
                        new PackageAuthTrl(Location + "/PRIVILEGE", Connection),//"G&rants"
                        new PackageSQLTrl(Location + "/SQL", Connection, propertyTrl)//"S&QL Statement"
				    });
			
            if (Connection.Type == "DB2ZOS")
            {
                var trl = new Quest.Toad.Trl.TrlCollection(new ITrl[]
                    {
                        propertyTrl,
                        new PackageDependencyTrl(Location + "/DEPENDENCY", Connection, BinConToken),
                        CreatePackageGrantsTrl(Location + "/PRIVILEGE", Connection, this.Description),
                        new PackageSQLTrl(Location + "/SQL", Connection, propertyTrl)
                    });

                // Script history is added only for bound packages, because trigger and native
                // packages return no source.
                if (Type != PackageType.Trigger && Type != PackageType.Native)
                {
                    trl.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
                }

                return trl;
            }
            
            return new Quest.Toad.Trl.TrlCollection();
		}

		public override bool InSchema
		{
			get
			{
				return base.Connection.IsLuw();
			}
		}

		static public ITrl CreatePackageGrantsTrl(string uri, Quest.Toad.Db.IConnection conn, string description)
		{
			// Grid list whose callbacks build the grants grid and its child entries.
			ShowListTrl trl = new ShowListTrl(uri, conn, new Quest.Toad.Trl.ShowTrlCallback(PackageTrl.CreateGrantsGridControl),
				new CreateTrlCallback(ObjectGrantsViewControl.CreateChildTrl));
			trl.Name = Quest.Toad.DB2.DB.DB2Captions.Grants;
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1003";
            trl.Sql = sqlPackageGrants;
			// Order follows the "Name = ? and Collid = ?" placeholders of the grants query.
			trl.Parameters = new object[]{trl.Parser.DatabaseObject, trl.Parser.Schema};
			trl.QueryDone +=new EventHandler(PackageGrantsQueryDone);
			return trl;
		}

		static public System.Windows.Forms.Control CreateGrantsGridControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
		{
			ObjectGrantsViewControl control = (ObjectGrantsViewControl)ObjectGrantsViewControl.CreateControl(trl, oldControl);
			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser = false;
			control.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
			return control;
		}

		static public System.Windows.Forms.Control CreateSimpleGridControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
		{
			SimpleGridViewControl control = (SimpleGridViewControl)SimpleGridViewControl.CreateControl(trl, oldControl);
			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser = false;
			control.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
			return control;
		}

		public static PackageType XlateType(string strPackageType)
		{
			// Any text containing neither "Trigger" nor "Native", including an empty string, maps
			// to Bind. Trigger is tested first.
			PackageType type = PackageType.Bind;
			if (strPackageType.Contains("Trigger"))
			{
				type = PackageType.Trigger;
			}
			else if (strPackageType.Contains("Native"))
			{
				type = PackageType.Native;
			}

			return type;
		}

		#endregion

		/// <summary>
		/// Captions are renamed before grants are condensed and their columns described.
		/// </summary>
		static public void PackageGrantsQueryDone(object sender, System.EventArgs e)
		{
			FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
				return;

            FastUtil.RenameCaption(table, "GRANTEE", Res.Grantee);
            FastUtil.RenameCaption(table, "TYPE", Res.GranteeType);
            FastUtil.RenameCaption(table, "GRANTOR", Res.Grantor);
            FastUtil.RenameCaption(table, "BIND", Res.Bind);
            FastUtil.RenameCaption(table, "COPY", Res.Copy);
            FastUtil.RenameCaption(table, "EXECUTE", Res.Execute);
			DBUtil.CondenseGrants(table, true);
			DBUtil.DescribePackageGrantColumns(table);
		}

		/// <summary>
		/// Looks up the token of a given package version as text in the form X'…', the shape the
		/// token parsers strip. Null arguments are sent as empty strings, and no match or any
		/// exception returns an empty string.
		/// </summary>
		public static string GetConToken(IConnection conn, string schema, string name, string version)
		{
			string conToken = string.Empty;
			System.Data.IDbConnection dbConn = conn.DbWithoutTransaction();
			// The borrowed connection is rolled back before the query runs on it.
			conn.RollbackConnection(dbConn);

			try
			{
				using (var reader = dbConn.CreateCommand())
				{
					if (conn.Type == "DB2ZOS")
					{
						reader.CommandText =
							"SELECT 'X''' || HEX(CONTOKEN) || '''' FROM SYSIBM.SYSPACKAGE WHERE COLLID = ? AND NAME = ? AND VERSION = ? FOR FETCH ONLY WITH UR";
					}
					else
					{
						reader.CommandText =
							"SELECT 'X''' || HEX(UNIQUE_ID) || '''' FROM SYSCAT.PACKAGES WHERE PKGSCHEMA = ? AND PKGNAME = ? AND PKGVERSION = ? FOR FETCH ONLY WITH UR";
					}

					foreach (string value in new string[] { schema, name, version })
					{
						System.Data.IDbDataParameter parameter = reader.CreateParameter();
						parameter.Value = value ?? string.Empty;
						reader.Parameters.Add(parameter);
					}

					using (var dataReader = reader.ExecuteReader())
					{
						if (dataReader.Read())
						{
							conToken = dataReader.GetString(0).TrimEnd();
						}
					}
				}
			}
			catch { }
			finally
			{
				// The connection is released whether the query succeeded or failed.
				conn.Release(dbConn);
			}
			return conToken;
		}

        #region ITrlDrop

	    /// <summary>
	    /// Only z/OS version 9 and later offer free options; otherwise null, so GetDropSql adds no
	    /// scope clause.
	    /// </summary>
	    public object DropOptions
	    {
            get
            {
                if (this.Connection.Type == "DB2ZOS" && this.Connection.Version.Major >= 9)
                {
                    return new PackageFreeOption();
                }

                return null;
            }
	    }

	    object ITrlDropOption.GenerateSqlDropOptions
	    {
            get
            {
                return DropOptions;
            }
	    }

		public string GetDropSql(object options)
		{
            var packageOptions = options as PackageFreeOption;
		    
            string name;
			// Each part is quoted only when the scheme says it needs quoting.
			string s = Connection.Scheme.NeedsQuoteInSql(Connection, Parser.Schema) ? DB2TrlParser.DoubleQuote(Parser.Schema) : Parser.Schema;
			s += ".";
			s += Connection.Scheme.NeedsQuoteInSql(Connection, Parser.DatabaseObject) ? DB2TrlParser.DoubleQuote(Parser.DatabaseObject) : Parser.DatabaseObject;

			name = s;

			s = "DROP PACKAGE " + name;

			// Example: schema COLL1, name PKG and version V1 give "DROP PACKAGE COLL1.PKG VERSION"
			// followed by the quoted V1. An empty or absent version segment leaves the version
			// clause out.
			if (Parser.Extra != null && Parser.Extra.Length >= 2 && Parser.Extra[1].Length > 0)
			{
				s += " VERSION " + DB2TrlParser.DoubleQuote(Parser.Extra[1]);
			}

            if (packageOptions != null)
		    {
                // Any scope other than All or Inactive adds no clause.
                if (packageOptions.PlanmgmtScope == Doe.PackageZOS.PlanmgmtScopeEnum.All)
                {
                    s += " PLANMGMTSCOPE(ALL)";
                }
                else if (packageOptions.PlanmgmtScope == Doe.PackageZOS.PlanmgmtScopeEnum.Inactive)
                {
                    s += " PLANMGMTSCOPE(INACTIVE)";
                }
		    }
			
            return s + Connection.StatementTerminator;
		}

        #endregion

        #region ITrlComment

		public string Comment
		{
			get
			{
				// Runs the comment query once. A null reader, no row or a DBNull value stores null
				// as the comment.
				if (!HasCachedComment)
				{
					System.Data.IDataReader dataReader = null;

					dataReader = Connection.Query(sqlPackageComment.String(Connection, false), new object[] { Parser.Schema, Parser.DatabaseObject, Version });

					if (dataReader == null)
						CachedComment = null;
					else
					{
						if (dataReader.Read() && !dataReader.IsDBNull(0))
							CachedComment = dataReader.GetString(0);
						else
							CachedComment = null;
						dataReader.Dispose();
					}
				}
				return CachedComment;
			}
		}

        #endregion

        /// <summary>
		/// Encapsulate the data in a hastable (or any other appropriate object) with a
		/// sync object
		/// </summary>
		/// <param name="data">the data coming in</param>
		/// <returns>the encapsulated data</returns>
		protected override object EncapsulateData(object data)
		{
			return new PackageObjectCache(this, data);
		}

        #region ITrl Gusto emulation

        /// <summary>
        /// The setter discards values, so Description is always built from the parser: schema and
        /// name when a schema is present, otherwise the name alone.
        /// </summary>
        public override string Description
        {
            set
            {
            }
            get
            {
                TrlParser p = new TrlParser(Location);
                if (Parser.Schema != null)
                    return Global.GetString("{0} {1}.{2}", GlobalString.Packages, Parser.Schema, Parser.DatabaseObject);
                else
                    return Global.GetString("{0} {1}", GlobalString.Packages, Parser.DatabaseObject);
            }
        }

		public override string Source
		{
			get
			{
				// Trigger and native packages on z/OS have no source to return.
				if (Connection.Type == "DB2ZOS" && 
                    (Type == PackageType.Trigger || Type == PackageType.Native))		// can't show source for triggers
					return null;

				return base.Source;
			}
		}

        #endregion

        #region ITrlVCName emulation

		/// <summary>
		/// True only for z/OS connections, where GetFileName builds the name.
		/// </summary>
		public bool OverrideFileName
		{
			get
			{
				if (this.Connection.Type == "DB2ZOS")
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Replaces the schema, object-name and application placeholders in the format.
		/// Placeholders that are not present are left unchanged.
		/// </summary>
		public string GetFileName(string fileFormat)
		{
			StringBuilder strFileFormat = new StringBuilder(fileFormat);

			string strSchemaVariable = Connection.Scheme.ResolveDisplayName(Connection, Connection.SchemaTrl.Parser.Type);
			string strObjectNameVar = BaseVersionControlExtension.VC_OBJECT_NAME;
			string strAppNameVar = BaseVersionControlExtension.VC_APPLICATION;

			strFileFormat.Replace("{" + strSchemaVariable + "}", Parser.Schema);
			strFileFormat.Replace("{" + strObjectNameVar + "}", Parser.DatabaseObject);
			strFileFormat.Replace("{" + strAppNameVar + "}", Util.Global.ApplicationTitle);

			return strFileFormat.ToString();
		}

		public string GetDisplayName()
		{
			if (Connection.Type == "DB2ZOS")
			{
				return Parser.Schema + "." + Parser.DatabaseObject;
			}
			return this.Name;
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Called to create a copy of this Trl (used for instance for the editor so that a
		/// new Trl can be created even if this Trl is busy)
		/// </summary>
		/// <returns>a copy of this Trl</returns>
		private PackageTrl(string trl, IConnection conn, byte[] binConToken, string version, string owner, PackageType type) :
			this(trl, conn)
		{
				m_BinConToken = binConToken;
				m_Version = version;
                m_owner = owner;
				m_type = type;
		}

		/// <summary>
		/// The comment and system flag are always copied; the Explain flag is copied only on z/OS.
		/// </summary>
		public object Clone()
		{
			PackageTrl clone = new PackageTrl(Location, Connection, m_BinConToken, m_Version, m_owner, m_type);
			clone.CachedComment = this.CachedComment;
			clone.CreatedBySystem = this.CreatedBySystem;
			if (this.Connection.Type == "DB2ZOS")
			{
				clone.m_explain = this.m_explain;
			}
			return clone;
		}

		#endregion

		#region ITrlDependencies Members

		/// <summary>
		/// LUW builds the dependency view without a token; any other connection type passes the
		/// binary token.
		/// </summary>
		public TrlCollection GetDependUses()
		{
			if (Connection.Type == "DB2")
			{
				return new PackageDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
			}
			else
			{
				return new PackageDependencyTrl(Location + "/DEPENDENCY", Connection, BinConToken).GetDependUses();
			}
		}

		public TrlCollection GetDependUsedBy()
		{
			if (Connection.Type == "DB2")
			{
				return new PackageDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
			}
			else
			{
				return new PackageDependencyTrl(Location + "/DEPENDENCY", Connection, BinConToken).GetDependUsedBy();
			}
		}

		#endregion

		#region ITrlDependency

		/// <summary>
		/// On z/OS the name takes the form COLL.PKG, or COLL.PKG:V1 when a version exists;
		/// elsewhere Name is used, which may include the version.
		/// </summary>
		public string DependencyName
		{
			get
			{
                if (Connection.Type == "DB2ZOS")
                {
                    if (string.IsNullOrEmpty(Version))
                    {
                        return Parser.Schema + "." + Parser.DatabaseObject;
                    }
                    else
                    {
                        return Parser.Schema + "." + Parser.DatabaseObject + ":" + Version;
                    }
                }
                else
                {
                    return Name;
                }
			}
		}

		#endregion
	}
}
