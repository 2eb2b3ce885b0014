/*
 * Represents one DB2 tablespace node on either a LUW or a z/OS connection, picking its caption,
 * child pages and DROP syntax by Connection.Type. On z/OS, Parser.Schema holds the database name
 * and Parser.DatabaseObject the tablespace name, as the catalog check and the storage query
 * parameters show. The storage query is a static built lazily by the constructor and read by
 * CreateTablespaceStorageTrl, so an instance must exist before that factory is used. The settable
 * state fields start empty or unknown, and Clone copies them across.
 */
using System;
using Quest.FastData;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Map;
using Quest.Toad.Dlg;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Proc;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	public sealed partial class TablespaceTrl : DB2ObjectTrl, ITrlDrop, ITrlRename, ITrlSource, ICloneable, ITrlDependencies, ITrlObjectList
	{
		public TablespaceTrl ( string trl, Quest.Toad.Db.IConnection conn ) : base ( trl, conn )
		{
			ImageIndex = 112;

			// Only the LUW catalog tablespace SYSCATSPACE, or any tablespace in the z/OS catalog
			// database DSNDB06, is flagged as a system object.
			if ((Connection.Type == "DB2" && Parser.DatabaseObject == "SYSCATSPACE") || 
			    (Connection.Type == "DB2ZOS" && Parser.Schema == "DSNDB06")  )
			{
				SystemObject = true;
			}
			// Built once, by the first constructor call, and then shared by every instance; until
			// then the storage factory would assign null to its node's Sql.
			if ( m_sqlTablespaceStorage == null )
			{
				// Returns one row per partition of a z/OS tablespace, with the first ? bound to
				// the tablespace name and the second to the database name. CASE expressions turn
				// one-letter codes into text, and timestamps become an ISO date, a space and an
				// ISO time.
				m_sqlTablespaceStorage = new Quest.Toad.Db.Sql ( typeof ( TablespaceTrl ), "TablespaceStorageParts", "Show Table Space Storage Partitions", @"
SELECT PARTITION, SYSIBM.RTRIM(TSNAME) AS TSNAME, SYSIBM.RTRIM(DBNAME) AS DBNAME, PQTY, SQTY, 
CASE STORTYPE WHEN 'E' THEN 'VCAT' WHEN 'I' THEN 'STOGROUP' END AS STORTYPE,
STORNAME, SYSIBM.RTRIM(VCATNAME) AS VCATNAME, LIMITKEY, HEX(LIMITKEY_INTERNAL) AS LIMITKEY_INTERNAL, FREEPAGE, PCTFREE,
CASE COMPRESS WHEN 'Y' THEN 'YES' ELSE 'NO' END AS COMPRESS,
CASE GBPCACHE WHEN 'A' THEN 'ALL PAGES' WHEN 'N' THEN 'NONE' WHEN 'S' THEN 'CHANGED SYSTEM PAGES' WHEN '' THEN 'CHANGED PAGES' END AS GBPCACHE,
CASE TRACKMOD WHEN '' THEN 'YES' ELSE 'NO' END AS TRACKMOD,
CASE CHECKFLAG WHEN 'C' THEN 'CHECK PENDING' END AS CHECKFLAG,
HEX(CHECKRID5B) AS CHECKRID5B, EPOCH, SECQTYI, IPREFIX, DSNUM, EXTENTS, LOGICAL_PART,
CHAR(date(CREATEDTS), ISO) concat ' ' concat  char(time(CREATEDTS), ISO) as CREATED_DATETIME,
CHAR(date(ALTEREDTS), ISO) concat ' ' concat  char(time(ALTEREDTS), ISO) as ALTERED_DATETIME,
CHAR(date(STATSTIME), ISO) concat ' ' concat  char(time(STATSTIME), ISO) as STATS_DATETIME,
SYSIBM.RTRIM(CHAR(OLDEST_VERSION)) AS OLDEST_VERSION
FROM SYSIBM.SYSTABLEPART 
WHERE (TSNAME = ? and DBNAME = ?)
ORDER BY DBNAME, TSNAME, PARTITION FOR FETCH ONLY WITH UR
", "DB2ZOS", "8.1" );
			}
		}

		public enum DataType
		{
			Regular=0,
			Large=1,
			SystemTemporary=2,
			UserTemporary=3,
			Unknown=4
		}

		public enum ManagedBy
		{
			Database=0,
			System=1,
			Automatic=2,
			NA=3
		}

		public string Schema
		{
			get
			{
				return this.Parser.Schema;
			}
		}

		/// <summary>
		/// The state fields start as Unknown, NA or empty until a caller sets them; the constructor
		/// never fills them.
		/// </summary>
		private DataType m_TSDataType = DataType.Unknown;
		public DataType TSDataType
		{
			get
			{
				return m_TSDataType;
			}
			set
			{
				m_TSDataType = value;
			}
		}

		private ManagedBy m_TSManagedBy = ManagedBy.NA;
		public ManagedBy TSManagedBy
		{
			get
			{
				return m_TSManagedBy;
			}
			set
			{
				m_TSManagedBy = value;
			}
		}

		private bool m_reclaimableStorage;
		
		private string m_TSState = "";
		public string TSState
		{
			get
			{
				return m_TSState;
			}
			set
			{
				m_TSState = value;
			}
		}
		
		public bool ReclaimableStorage 
		{
			get
			{
				return m_reclaimableStorage;
			}
			set
			{
				m_reclaimableStorage = value;
			}
		}															  
		
		private string m_TSDPGName = "";
		public string TSDPGName
		{
			get
			{
				return m_TSDPGName;
			}
			set
			{
				m_TSDPGName = value;
			}
		}											  
		
		protected override object EncapsulateData ( object data )
		{
			return new TablespaceCache ( this, data );
		}
		public override string Description
		{
			get
			{
                // On z/OS the caption is qualified by database, so Schema "DB1" and object "TS1"
                // give "DB1.TS1" inside the caption; on LUW only "TS1" is used.
                if (Connection.Type == "DB2ZOS")
                {
                    return  string.Format(DB2Captions.Tablespace_WithParam, Parser.Schema + "." + Parser.DatabaseObject);                    
                }
				return string.Format(DB2Captions.Tablespace_WithParam, Parser.DatabaseObject);                
			}
		}

		public override string Name
		{
			get
			{
				return this.Parser.DatabaseObject;
			}
		}

        /// <summary>
        /// Creates unitialized, but initialized to empty children controls.
        /// Used for control creation
        /// </summary>
        /// <returns>unitialized pack of children controls</returns>
        protected internal override TrlCollection CreateTlrCollection()
        {            
            // Every child location is this node's Location plus a page suffix, such as
            // "/PROPERTIES".
            TrlCollection children;

            if (Connection.Type == "DB2ZOS")            
            {         
                children = new TrlCollection(new ITrl[]
                {
                        new TablespacePropertySQLTrl(Location + "/PROPERTIES",  Connection),
                        CreateTablespaceStorageTrl(Location + "/STORAGE", Connection, Description),                    
                        new TablespaceStatisticsSQLTrl(Location + "/STATISTICS", Connection),
                        new TablespaceAuthTrl(Location + "/PRIVILEGES", Connection),                    
                        new TablespaceDependencyTrl(Location + "/DEPENDENCY", Connection)
                });
                // The catalog and space usage pages appear only in beta builds or when the z/OS
                // DBA option is on.
                if (Global.IsBeta || MapValidation.CurrToadOptions.Db2ZOSDba)
                {
                    children.Add(new TablespaceCatalogTrl(Location + "/CATALOG", Connection));     
                }
                if (Global.IsBeta || MapValidation.CurrToadOptions.Db2ZOSDba)
                {
                    children.Add(new TablespaceSpaceUsageZosTrl(Location + "/SPACEUSAGE", Connection));
                }
                children.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
                // The overview is created last so it receives the finished collection of its
                // siblings, then inserted at index 0 so it comes first.
                children.Insert(0, new TablespaceOverviewTrl(Location + "/OVERVIEW", Connection, children)); 

                return children;
            }
            // LUW uses a containers page in place of the z/OS storage and statistics pages.
            children = new TrlCollection();
            children.Add(new TablespacePropertySQLTrl(Location + "/PROPERTIES", Connection));
            children.Add(new TablespaceContainerSQLTrl(Location + "/CONTAINERS", Connection));            
            children.Add(new TablespaceAuthTrl(Location + "/PRIVILEGES", Connection));            
            children.Add(new TablespaceDependencyTrl(Location + "/DEPENDENCY", Connection));
            // Space usage needs a beta build or the LUW DBA option, and is skipped in the analyst
            // application even then.
            if (Global.IsBeta || MapValidation.CurrToadOptions.Db2LuwDba)
            {
                if (!MapValidation.IsAnalystsApp())
                    children.Add(new TablespaceSpaceUsageTrl(Location + "/SPACEUSAGE", Connection));
            }
            children.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            children.Insert(0, new TablespaceOverviewTrl(Location + "/OVERVIEW", Connection, children));
            return children;
        }

        /// <summary>
        /// Reports false on both platforms, even though on z/OS Parser.Schema carries the database
        /// name.
        /// </summary>
        public override bool InSchema
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Both names are trimmed and passed through DoubleQuote, and the configured statement
		/// terminator is appended. On z/OS the database prefix is required, so Schema "DB1 " and
		/// Name "TS1" give the quoted DB1, a dot and the quoted TS1.
		/// </summary>
		public string GetDropSql ( object optons )
		{
            if (Connection.Type == "DB2ZOS")
            {
                return string.Format("DROP TABLESPACE {0}.{1}{2}", DB2TrlParser.DoubleQuote(Schema.Trim()), DB2TrlParser.DoubleQuote(Name.Trim()), DB2Settings.Instance.StatementTerminator);                
            }
			return string.Format("DROP TABLESPACE {0}{1}", DB2TrlParser.DoubleQuote(Name.Trim()), DB2Settings.Instance.StatementTerminator);
		}

		public string GetRenameSQL ( string newName )
		{
			// Only the current name goes through Trim and DoubleQuote; newName is appended exactly
			// as passed.
			return "RENAME TABLESPACE " + DB2TrlParser.DoubleQuote(Name.Trim()) + " TO " + newName + DB2Settings.Instance.StatementTerminator;
		}

		/// <summary>
		/// Copies this node's parsed location, swaps in the real object name derived from newName,
		/// and builds a fresh node on the same connection, so the constructor re-runs the
		/// system-object check.
		/// </summary>
		public ITrl GetRenamedTrl ( string newName )
		{
			TrlParser p = new TrlParser ( this );

			p.DatabaseObject = TrlUtil.RealObjectName ( newName );
			return new TablespaceTrl ( p.ToString (), Connection );
		}

		public object Clone ()
		{
			// Constructing from the same Location re-derives everything parser-based; the five
			// settable fields are copied by hand because the constructor does not set them.
			TablespaceTrl newTrl = new TablespaceTrl ( Location, Connection );

			newTrl.TSDataType = this.m_TSDataType;
			newTrl.TSManagedBy = this.m_TSManagedBy;
			newTrl.TSState = this.m_TSState;
			newTrl.TSDPGName = this.m_TSDPGName;
			newTrl.ReclaimableStorage = this.m_reclaimableStorage;

			return newTrl;
		}

		public TrlCollection GetDependUses ()
		{
			// A new dependency node is built on every call at the same path as the dependency
			// child page, and the call is delegated to it.
			return new TablespaceDependencyTrl(Location + "/DEPENDENCY", this.Connection).GetDependUses();
		}

		public TrlCollection GetDependUsedBy ()
		{
			return new TablespaceDependencyTrl(Location + "/DEPENDENCY", this.Connection).GetDependUsedBy();
		}

		private static Quest.Toad.Db.Sql m_sqlTablespaceStorage;

		/// <summary>
		/// Tablespaces are always included in object lists and described by the same caption as the
		/// tab.
		/// </summary>
		public bool ObjectListInclude
		{
			get
			{
				return true;
			}
		}

		public string ObjectListDescription
		{
			get
			{
				return Description;
			}
		}
		/// <summary>
		/// Factory method to create the tablespace storage partitions trl.
		/// </summary>
		/// <param name="uri"> the trl location for the storage object </param>
		/// <param name="conn"> the connection object</param>
		/// <param name="description">to describe the object to the tab caption </param>
		public static ITrl CreateTablespaceStorageTrl(string uri, Quest.Toad.Db.IConnection conn, string description)
		{
			// The list node uses the table column view for both its display control and its child
			// nodes.
			ShowListTrl newTrl = new ShowListTrl(uri, conn,
							  new ShowTrlCallback(TableColumnViewControl.CreateControl),
							  new CreateTrlCallback(TableColumnViewControl.CreateChildTrl));
			TrlParser p = new TrlParser(uri);

			newTrl.Sql = m_sqlTablespaceStorage;
			newTrl.Name = DB2Captions.Storage;
			newTrl.Description = description;
			newTrl.HelpFile = "Toad.chm";
			newTrl.HelpTopic = "1003";
			// The order matches the query's placeholders, with the parsed object name bound to
			// TSNAME and the parsed schema bound to DBNAME.
			newTrl.Parameters = new object[] { p.DatabaseObject, p.Schema };
			// The static handler renames columns each time this node's query completes.
			newTrl.QueryDone += new EventHandler(TablespaceStorageQueryDone);

			return newTrl;
		}
		/// <summary>
		/// Handles tablespace storage trl's queryDone event
		/// </summary>
		public static void TablespaceStorageQueryDone(object sender, EventArgs e)
		{
			// Returns quietly when the sender yields no table, leaving nothing to caption.
			FastTable dt = TrlUtil.GetDataTable(sender);

			if (dt == null)
			{
				return;
			}

			// Columns are matched by the aliases in the storage query, and any column not named
			// here keeps its raw name.
			TrlUtil.SetColumnCaption(dt, "PARTITION", Global.GetString("Partition"));
			TrlUtil.SetColumnCaption(dt, "TSNAME", Global.GetString("Tablespace Name"));
			TrlUtil.SetColumnCaption(dt, "DBNAME", Global.GetString("Database"));
			TrlUtil.SetColumnCaption(dt, "PQTY", Global.GetString("Primary Quantity"));
			TrlUtil.SetColumnCaption(dt, "SQTY", Global.GetString("Secondary Quantity"));
			TrlUtil.SetColumnCaption(dt, "STORTYPE", Global.GetString("Storage Type"));
			TrlUtil.SetColumnCaption(dt, "STORNAME", Global.GetString("Storage Name"));
			TrlUtil.SetColumnCaption(dt, "VCATNAME", Global.GetString("VCAT Name"));
			TrlUtil.SetColumnCaption(dt, "LIMITKEY", Global.GetString("Limit Key"));
			TrlUtil.SetColumnCaption(dt, "FREEPAGE", Global.GetString("Free Page"));
			TrlUtil.SetColumnCaption(dt, "PCTFREE", Global.GetString("Percent Free"));
			TrlUtil.SetColumnCaption(dt, "COMPRESS", Global.GetString("Compress"));
			TrlUtil.SetColumnCaption(dt, "PAGESAVE", Global.GetString("Pages Saved"));
			TrlUtil.SetColumnCaption(dt, "GBPCACHE", Global.GetString("Group Bufferpool Cache"));
			TrlUtil.SetColumnCaption(dt, "TRACKMOD", Global.GetString("Track Modifications"));
			TrlUtil.SetColumnCaption(dt, "CHECKFLAG", Global.GetString("Check Flag"));
			TrlUtil.SetColumnCaption(dt, "CHECKRID5B", Global.GetString("Check RID5B"));
			TrlUtil.SetColumnCaption(dt, "EPOCH", Global.GetString("Epoch"));
			TrlUtil.SetColumnCaption(dt, "IPREFIX", Global.GetString("IPrefix"));
			TrlUtil.SetColumnCaption(dt, "DSNUM", Global.GetString("Number of Datasets"));
			TrlUtil.SetColumnCaption(dt, "EXTENTS", Global.GetString("Number of Dataset Extents"));
			TrlUtil.SetColumnCaption(dt, "LOGICAL_PART", Global.GetString("Logical Partition"));
			TrlUtil.SetColumnCaption(dt, "CREATED_DATETIME", Global.GetString("Created"));
			TrlUtil.SetColumnCaption(dt, "STATS_DATETIME", Global.GetString("Last Stats"));
			TrlUtil.SetColumnCaption(dt, "ALTERED_DATETIME", Global.GetString("Last Alter"));
			TrlUtil.SetColumnCaption(dt, "OLDEST_VERSION", Global.GetString("Oldest Version"));
		}
	}
}
