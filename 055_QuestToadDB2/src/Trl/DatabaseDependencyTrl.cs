/*
 * Builds the dependency view of one DB2 for z/OS database: what it uses (its buffer pool and
 * storage group) and what is defined in it (table-like objects, indexes and table spaces). Init
 * creates the five shared Sql objects once. The constructor stores the database name from the TRL
 * as the one bind value for all five. GenerateDependUses and GenerateDependUsedBy turn their
 * queries into child collections under separate locations, and QueryDone reshapes each result
 * table as it arrives.
 */
using System;

using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl
{
	/// <summary>
	/// Database dependencies
	/// </summary>
	internal sealed class DatabaseDependencyTrl : DB2DependencyTrl, ITrlImages
	{
        #region Private member variables
		/// <summary>
		/// Static and shared by all instances; each statement takes one parameter, the database
		/// name.
		/// </summary>
		static Sql sqlUsesBufferpool;
		static Sql sqlUsesStorageGroup;
		static Sql sqlUsedByTable;
		static Sql sqlUsedByIndex;
		static Sql sqlUsedByTablespace;
		private readonly object[] parameters;
        #endregion Private member variables
		
		#region Static Methods
		public static void Init()
		{
            // Only this field is tested because Init assigns all five together, so later calls do
            // nothing.
            if (sqlUsesBufferpool == null)
            {
                // A database with no explicit buffer pool has an empty BPOOL, which is reported as
                // BP0. Owner is a typed null because these rows have no owner.
                sqlUsesBufferpool = new Sql(typeof(DatabaseDependencyTrl),
                    "BufferpoolUses",
                    "Bufferpool uses",
                    "SELECT DISTINCT cast(null as varchar(128)) as Owner, CASE BPOOL WHEN '' THEN 'BP0' ELSE BPOOL END as Name, 'Bufferpool' as Type FROM SYSIBM.SYSDATABASE "
                    + " WHERE NAME = ? "
                    + " FOR FETCH ONLY WITH UR",
                    "DB2ZOS", "8.1");

                // An empty STGROUP is reported as SYSDEFLT; a storage group that is set is
                // right-trimmed.
                sqlUsesStorageGroup = new Sql(typeof(DatabaseDependencyTrl),
                    "StorageGroupUses",
                    "StorageGroup uses",
                    " SELECT DISTINCT cast(null as varchar(128)) as Owner, CASE STGROUP WHEN '' THEN 'SYSDEFLT' ELSE SYSIBM.RTRIM(STGROUP) END as Name, 'Storage Group' as Type FROM SYSIBM.SYSDATABASE "
                    + " WHERE NAME = ? "
                    + " FOR FETCH ONLY WITH UR",
                    "DB2ZOS", "8.1");

                // Lists the objects whose DBNAME is this database and spells out their TYPE codes.
                // Rows of type C, G and P are filtered out.
                sqlUsedByTable = new Sql(typeof(DatabaseDependencyTrl),
                    "TableUsedBy",
                    "Table used by",
                    " SELECT SYSIBM.RTRIM(CREATOR) as Owner, NAME as Name, "
                    + " CASE TYPE "
                    + " WHEN 'T' THEN 'Table' "
                    + " WHEN 'V' THEN 'View' "
                    + " WHEN 'A' THEN 'Alias' "
                    + " WHEN 'M' THEN 'MQ Table' "
                    + " WHEN 'G' THEN 'Global temp table' "
                    + " WHEN 'X' THEN 'Auxiliary Table' "
                    + " END as Type "
                    + " FROM SYSIBM.SYSTABLES "
                    + " WHERE DBNAME = ? "
                    + " AND TYPE NOT IN ('C', 'G', 'P') "
                    + " group by type, creator, name "
                    + " FOR FETCH ONLY WITH UR",
                    "DB2ZOS", "8.1");

                // A second form of the same query, tagged 10.0. It also returns CONTROL and groups
                // by it, so each row keeps its own value.
                sqlUsedByTable.Add(" SELECT SYSIBM.RTRIM(CREATOR) as Owner, NAME as Name, "
                    + " CASE TYPE "
                    + " WHEN 'T' THEN 'Table' "
                    + " WHEN 'V' THEN 'View' "
                    + " WHEN 'A' THEN 'Alias' "
                    + " WHEN 'M' THEN 'MQ Table' "
                    + " WHEN 'G' THEN 'Global temp table' "
                    + " WHEN 'X' THEN 'Auxiliary Table' "
                    + " END as Type, CONTROL "
                    + " FROM SYSIBM.SYSTABLES "
                    + " WHERE DBNAME = ? "
                    + " AND TYPE NOT IN ('C', 'G', 'P') "
                    + " group by type, creator, name, CONTROL "
                    + " FOR FETCH ONLY WITH UR",
                "DB2ZOS", "10.0"); 


                // Indexes record their own DBNAME, so this finds the indexes stored in the
                // database directly, without going through SYSTABLES.
                sqlUsedByIndex = new Sql(typeof(DatabaseDependencyTrl),
                    "IndexUsedBy",
                    "Index used by",
                    " SELECT SYSIBM.RTRIM(CREATOR) as Owner, SYSIBM.RTRIM(NAME) as Name, 'Index' as Type "
                    + " FROM SYSIBM.SYSINDEXES "
                    + " WHERE DBNAME = ? "
                    + " group by 3, creator, name "
                    + " FOR FETCH ONLY WITH UR",
                    "DB2ZOS", "8.1");
                
                // For table spaces, the Owner column carries the database name.
                sqlUsedByTablespace = new Sql(typeof(DatabaseDependencyTrl),
                    "TablespaceUsedBy",
                    "Tablespace used by",
                    " SELECT SYSIBM.RTRIM(DBNAME) as Owner, SYSIBM.RTRIM(NAME) as Name, 'Tablespace' as Type "
                    + " FROM SYSIBM.SYSTABLESPACE "
                    + " WHERE DBNAME = ? "
                    + " group by 3, dbname, name "
                    + " FOR FETCH ONLY WITH UR",
                    "DB2ZOS", "8.1");
            
            }
		}

        #endregion Static Methods

        #region Constructors

		public DatabaseDependencyTrl(string trl, IConnection conn) : base(trl, conn) 
		{
			HelpFile = "TS90.chm";
			HelpTopic = "14";
			TrlParser parser = new TrlParser(trl);
			// One array holds the database name and is reused by every dependency query of this
			// node.
			parameters = new object[] {parser.DatabaseObject};

            Description = "Database " + parser.DatabaseObject;
		}
        #endregion Constructors
		
		#region DB2DependencyTrl Overridden Methods

        /// <summary>
        /// Generate Depend Used By
        /// </summary>
        /// <returns>TrlCollection of dependencies</returns>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection col = new TrlCollection();
            // Each query gets its own location suffix, SQL1 to SQL3, which keeps the child
            // collections apart. QueryDone is the completion callback for all of them.
            col.AddRange(TrlUtil.CreateDependencyCollection(
                Location + "/USEDBY/SQL1",
                Connection, sqlUsedByTable, parameters, QueryDone));
            col.AddRange(TrlUtil.CreateDependencyCollection(
                Location + "/USEDBY/SQL2",
                Connection, sqlUsedByIndex, parameters, QueryDone));
            col.AddRange(TrlUtil.CreateDependencyCollection(
                Location + "/USEDBY/SQL3",
                Connection, sqlUsedByTablespace, parameters, QueryDone));

            return col;
        }


        /// <summary>
        /// Generate Depends Upon
        /// </summary>
        /// <returns>TrlCollection of dependencies</returns>
        protected override TrlCollection GenerateDependUses()
		{
			TrlCollection col = new TrlCollection();
			// The uses side follows the same pattern: buffer pool as SQL1, then storage group as
			// SQL2.
			col.AddRange(TrlUtil.CreateDependencyCollection(
                Location + "/USES/SQL1",
                Connection, sqlUsesBufferpool, parameters, QueryDone));
			col.AddRange(TrlUtil.CreateDependencyCollection(
                Location + "/USES/SQL2",
                Connection, sqlUsesStorageGroup, parameters, QueryDone));

			return col;
		}
        #endregion DB2DependencyTrl Overridden Methods
		
        #region Query Completed Event Handler
		public void QueryDone(object sender, EventArgs e)
		{
			// The finished result is taken from the sender; when no table comes back, there is
			// nothing to reshape.
			Quest.FastData.FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
				return;
			
			// Change Caption
			TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
			TrlUtil.SetColumnCaption(table, "OWNER", DB2Captions.Owner);
			// Renames TYPE to OBJECT TYPE and sets its caption, so the steps after this must use
			// the new name.
			TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
			// Commits the edits so far before the column is hidden and the type names are
			// translated.
			table.AcceptChanges();
			
			// Hidden for every dependency query, including those whose Owner is always a typed
			// null.
			TrlUtil.HideColumn(table, "OWNER");
			
			// Works on the renamed column, so it depends on the rename above having run first.
			TranslateDB2ObjectTypeName(table, "OBJECT TYPE");
		}
        #endregion Query Completed Event Handler
		
        #region ITrlImages Implementations

		public int ImageIndex
		{
			get
			{
				return 206;
			}
		}
		
		public int SelectedImageIndex 
		{
			get { return this.ImageIndex; }	// no difference
		}
		
		public int StateImageIndex 
		{
			get { return -1; }	// no state
		}
        #endregion ITrlImages Implementations
	}
}
