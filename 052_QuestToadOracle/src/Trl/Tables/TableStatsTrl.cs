/*
 * Defines the Statistics view for one Oracle table. Four SELECT templates read storage and
 * optimizer-statistics columns from a tables dictionary view, and Init formats each one against
 * SYS.DBA_TABLES and SYS.ALL_TABLES into one shared Sql object. Each instance points at that
 * shared Sql and binds the schema and object name parsed from its Trl string as :f1 and :f2.
 * GetControl supplies a TableStatsViewControl, and BindData hands the instance to it. Init must
 * run before any instance is built, because the constructor copies the static field as it stands
 * at that moment.
 */
using System;
using System.Text;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;
using Quest.Toad.Oracle.Trl.BaseClasses;

namespace Quest.Toad.Oracle.Trl.Tables
{    
    /// <summary>
    /// SetColumnCaptions and ReplaceRowValue are overridden empty, so this class adds no caption
    /// handling or value rewriting of its own.
    /// </summary>
    public sealed class TableStatsTrl : OracleBaseSqlTrl
    {

#region Constants
        //8.1.7
        private static string sqlStats8i = 
"Select 'N/A' \"Size in MB\", 'N/A' \"Number Extents\", 'N/A' \"Size in Bytes\", \n{0}.OWNER \"Owner\", {0}.TABLE_NAME \"Table Name\", {0}.TABLESPACE_NAME \"Tablespace Name\", {0}.CLUSTER_NAME \"Cluster Name\", {0}.IOT_NAME \"IOT Name\", {0}.PCT_FREE \"PCT Free\", {0}.PCT_USED \"PCT Used\", {0}.INI_TRANS \"Ini Trans\", {0}.MAX_TRANS \"Max Trans\", {0}.INITIAL_EXTENT \"Initial Extent\", {0}.NEXT_EXTENT \"Next Extent\", {0}.MIN_EXTENTS \"Min Extents\", {0}.MAX_EXTENTS \"Max Extents\", {0}.PCT_INCREASE \"PCT_Increase\", {0}.FREELISTS \"Freelists\", {0}.FREELIST_GROUPS \"Freelist Groups\", {0}.LOGGING \"Logging\", {0}.BACKED_UP \"Backed Up\", {0}.NUM_ROWS \"Num Rows\", {0}.BLOCKS \"Blocks\", {0}.EMPTY_BLOCKS \"Empty Blocks\", {0}.AVG_SPACE \"Avg Space\", {0}.CHAIN_CNT \"Chain Cnt\", {0}.AVG_ROW_LEN \"Avg Row Len\", {0}.AVG_SPACE_FREELIST_BLOCKS \"Avg Space Freelist Blocks\", {0}.NUM_FREELIST_BLOCKS \"Num Freelist Blocks\", Trim({0}.DEGREE) \"Degree\", Trim({0}.INSTANCES) \"Instances\", Trim({0}.CACHE) \"Cache\", {0}.TABLE_LOCK \"Table Lock\", {0}.SAMPLE_SIZE \"Sample Size\", {0}.LAST_ANALYZED \"Last Analyzed\", {0}.PARTITIONED \"Partitioned\", {0}.IOT_TYPE \"IOT Type\", {0}.TEMPORARY \"Temporary\", {0}.SECONDARY \"Secondary\", {0}.NESTED \"Nested\", {0}.BUFFER_POOL \"Buffer Pool\", {0}.ROW_MOVEMENT \"Row Movement\", {0}.GLOBAL_STATS \"Global Stats\", {0}.USER_STATS \"User Stats\", {0}.DURATION \"Duration\", {0}.SKIP_CORRUPT \"Skip Corrupt\", MONITORING \"Monitoring\", CLUSTER_OWNER \"Cluster Owner\", 'N/A' \"Dependencies\", 'N/A' \"Compression\", 'N/A' \"Dropped\"\n  from {0}\n " +
"   Where OWNER = :f1 \n" +
"    and TABLE_NAME = :f2";
        //9.0
        private static string sqlStats90 = 
"Select 'N/A' \"Size in MB\", 'N/A' \"Number Extents\", 'N/A' \"Size in Bytes\", \n{0}.OWNER \"Owner\", {0}.TABLE_NAME \"Table Name\", {0}.TABLESPACE_NAME \"Tablespace Name\", {0}.CLUSTER_NAME \"Cluster Name\", {0}.IOT_NAME \"IOT Name\", {0}.PCT_FREE \"PCT Free\", {0}.PCT_USED \"PCT Used\", {0}.INI_TRANS \"Ini Trans\", {0}.MAX_TRANS \"Max Trans\", {0}.INITIAL_EXTENT \"Initial Extent\", {0}.NEXT_EXTENT \"Next Extent\", {0}.MIN_EXTENTS \"Min Extents\", {0}.MAX_EXTENTS \"Max Extents\", {0}.PCT_INCREASE \"PCT_Increase\", {0}.FREELISTS \"Freelists\", {0}.FREELIST_GROUPS \"Freelist Groups\", {0}.LOGGING \"Logging\", {0}.BACKED_UP \"Backed Up\", {0}.NUM_ROWS \"Num Rows\", {0}.BLOCKS \"Blocks\", {0}.EMPTY_BLOCKS \"Empty Blocks\", {0}.AVG_SPACE \"Avg Space\", {0}.CHAIN_CNT \"Chain Cnt\", {0}.AVG_ROW_LEN \"Avg Row Len\", {0}.AVG_SPACE_FREELIST_BLOCKS \"Avg Space Freelist Blocks\", {0}.NUM_FREELIST_BLOCKS \"Num Freelist Blocks\", Trim({0}.DEGREE) \"Degree\", Trim({0}.INSTANCES) \"Instances\", Trim({0}.CACHE) \"Cache\", {0}.TABLE_LOCK \"Table Lock\", {0}.SAMPLE_SIZE \"Sample Size\", {0}.LAST_ANALYZED \"Last Analyzed\", {0}.PARTITIONED \"Partitioned\", {0}.IOT_TYPE \"IOT Type\", {0}.TEMPORARY \"Temporary\", {0}.SECONDARY \"Secondary\", {0}.NESTED \"Nested\", {0}.BUFFER_POOL \"Buffer Pool\", {0}.ROW_MOVEMENT \"Row Movement\", {0}.GLOBAL_STATS \"Global Stats\", {0}.USER_STATS \"User Stats\", {0}.DURATION \"Duration\", {0}.SKIP_CORRUPT \"Skip Corrupt\", MONITORING \"Monitoring\", CLUSTER_OWNER \"Cluster Owner\", {0}.DEPENDENCIES \"Dependencies\", 'N/A' \"Compression\", 'N/A' \"Dropped\"\n  from {0}\n " +
"   Where OWNER = :f1 \n" +
"    and TABLE_NAME = :f2";
        //9.2.0.3
        private static string sqlStats92 = 
"Select 'N/A' \"Size in MB\", 'N/A' \"Number Extents\", 'N/A' \"Size in Bytes\", \n{0}.OWNER \"Owner\", {0}.TABLE_NAME \"Table Name\", {0}.TABLESPACE_NAME \"Tablespace Name\", {0}.CLUSTER_NAME \"Cluster Name\", {0}.IOT_NAME \"IOT Name\", {0}.PCT_FREE \"PCT Free\", {0}.PCT_USED \"PCT Used\", {0}.INI_TRANS \"Ini Trans\", {0}.MAX_TRANS \"Max Trans\", {0}.INITIAL_EXTENT \"Initial Extent\", {0}.NEXT_EXTENT \"Next Extent\", {0}.MIN_EXTENTS \"Min Extents\", {0}.MAX_EXTENTS \"Max Extents\", {0}.PCT_INCREASE \"PCT_Increase\", {0}.FREELISTS \"Freelists\", {0}.FREELIST_GROUPS \"Freelist Groups\", {0}.LOGGING \"Logging\", {0}.BACKED_UP \"Backed Up\", {0}.NUM_ROWS \"Num Rows\", {0}.BLOCKS \"Blocks\", {0}.EMPTY_BLOCKS \"Empty Blocks\", {0}.AVG_SPACE \"Avg Space\", {0}.CHAIN_CNT \"Chain Cnt\", {0}.AVG_ROW_LEN \"Avg Row Len\", {0}.AVG_SPACE_FREELIST_BLOCKS \"Avg Space Freelist Blocks\", {0}.NUM_FREELIST_BLOCKS \"Num Freelist Blocks\", Trim({0}.DEGREE) \"Degree\", Trim({0}.INSTANCES) \"Instances\", Trim({0}.CACHE) \"Cache\", {0}.TABLE_LOCK \"Table Lock\", {0}.SAMPLE_SIZE \"Sample Size\", {0}.LAST_ANALYZED \"Last Analyzed\", {0}.PARTITIONED \"Partitioned\", {0}.IOT_TYPE \"IOT Type\", {0}.TEMPORARY \"Temporary\", {0}.SECONDARY \"Secondary\", {0}.NESTED \"Nested\", {0}.BUFFER_POOL \"Buffer Pool\", {0}.ROW_MOVEMENT \"Row Movement\", {0}.GLOBAL_STATS \"Global Stats\", {0}.USER_STATS \"User Stats\", {0}.DURATION \"Duration\", {0}.SKIP_CORRUPT \"Skip Corrupt\", MONITORING \"Monitoring\", CLUSTER_OWNER \"Cluster Owner\", {0}.DEPENDENCIES \"Dependencies\", 'N/A' \"Compression\", 'N/A' \"Dropped\"\n  from {0}\n " +
"   Where OWNER = :f1 \n" +
"    and TABLE_NAME = :f2";
        //10g
        private static string sqlStats10g = 
"Select 'N/A' \"Size in MB\", 'N/A' \"Number Extents\", 'N/A' \"Size in Bytes\", \n{0}.OWNER \"Owner\", {0}.TABLE_NAME \"Table Name\", {0}.TABLESPACE_NAME \"Tablespace Name\", {0}.CLUSTER_NAME \"Cluster Name\", {0}.IOT_NAME \"IOT Name\", {0}.PCT_FREE \"PCT Free\", {0}.PCT_USED \"PCT Used\", {0}.INI_TRANS \"Ini Trans\", {0}.MAX_TRANS \"Max Trans\", {0}.INITIAL_EXTENT \"Initial Extent\", {0}.NEXT_EXTENT \"Next Extent\", {0}.MIN_EXTENTS \"Min Extents\", {0}.MAX_EXTENTS \"Max Extents\", {0}.PCT_INCREASE \"PCT_Increase\", {0}.FREELISTS \"Freelists\", {0}.FREELIST_GROUPS \"Freelist Groups\", {0}.LOGGING \"Logging\", {0}.BACKED_UP \"Backed Up\", {0}.NUM_ROWS \"Num Rows\", {0}.BLOCKS \"Blocks\", {0}.EMPTY_BLOCKS \"Empty Blocks\", {0}.AVG_SPACE \"Avg Space\", {0}.CHAIN_CNT \"Chain Cnt\", {0}.AVG_ROW_LEN \"Avg Row Len\", {0}.AVG_SPACE_FREELIST_BLOCKS \"Avg Space Freelist Blocks\", {0}.NUM_FREELIST_BLOCKS \"Num Freelist Blocks\", Trim({0}.DEGREE) \"Degree\", Trim({0}.INSTANCES) \"Instances\", Trim({0}.CACHE) \"Cache\", {0}.TABLE_LOCK \"Table Lock\", {0}.SAMPLE_SIZE \"Sample Size\", {0}.LAST_ANALYZED \"Last Analyzed\", {0}.PARTITIONED \"Partitioned\", {0}.IOT_TYPE \"IOT Type\", {0}.TEMPORARY \"Temporary\", {0}.SECONDARY \"Secondary\", {0}.NESTED \"Nested\", {0}.BUFFER_POOL \"Buffer Pool\", {0}.ROW_MOVEMENT \"Row Movement\", {0}.GLOBAL_STATS \"Global Stats\", {0}.USER_STATS \"User Stats\", {0}.DURATION \"Duration\", {0}.SKIP_CORRUPT \"Skip Corrupt\", MONITORING \"Monitoring\", CLUSTER_OWNER \"Cluster Owner\", {0}.DEPENDENCIES \"Dependencies\", {0}.COMPRESSION \"Compression\", {0}.DROPPED \"Dropped\"\n  from {0}\n " +
"   Where OWNER = :f1 \n" +
"    and TABLE_NAME = :f2";

#endregion Constants

        /// <summary>
        /// Shared by every instance. It stays null until Init runs, and each call to Init replaces
        /// it with a new Sql, so instances built earlier keep the old object.
        /// </summary>
        private static Sql tableStataSql;

        /// <summary>
        /// The Trl string supplies the base-class identity and, through TrlParser, the owner and
        /// table name used as query binds.
        /// </summary>
        public TableStatsTrl(string trl, IConnection conn) : base(trl, conn)
        {
            // Copies the static reference, so this is null if Init has not run yet.
            Sql = tableStataSql;
            // The display name is looked up under the key "Statistics".
            Name = Global.GetString("Statistics");

            TrlParser parser = new TrlParser(trl);
            // Order matters: in every template the schema binds to :f1 (OWNER) and the object name
            // binds to :f2 (TABLE_NAME).
            Parameters = new object[] {parser.Schema, parser.DatabaseObject};

            // No help topic or help file is attached to this view.
            helpTopic = String.Empty;
            helpFile = String.Empty;
        }
        
        /// <summary>
        /// Registers eight variants, two per template. Each template's {0} becomes the view name,
        /// which serves both as the column qualifier and as the FROM source, so SYS.DBA_TABLES
        /// gives the DBA variant and SYS.ALL_TABLES gives the NONDBA one.
        /// </summary>
        public static void Init()
        {
            tableStataSql = new Sql(typeof(TableTrl), "ShowTableStats", "Show Stats for a Table");

            tableStataSql.Add(String.Format(sqlStats10g, "SYS.DBA_TABLES"), "Oracle", "10.0", "DBA");
            tableStataSql.Add(String.Format(sqlStats10g, "SYS.ALL_TABLES"), "Oracle", "10.0", "NONDBA");
            tableStataSql.Add(String.Format(sqlStats92, "SYS.DBA_TABLES"), "Oracle", "9.2.0.3", "DBA");
            tableStataSql.Add(String.Format(sqlStats92, "SYS.ALL_TABLES"), "Oracle", "9.2.0.3", "NONDBA");
            tableStataSql.Add(String.Format(sqlStats90, "SYS.DBA_TABLES"), "Oracle", "9.0", "DBA");
            tableStataSql.Add(String.Format(sqlStats90, "SYS.ALL_TABLES"), "Oracle", "9.0", "NONDBA");
            tableStataSql.Add(String.Format(sqlStats8i, "SYS.DBA_TABLES"), "Oracle", "8.1", "DBA");
            tableStataSql.Add(String.Format(sqlStats8i, "SYS.ALL_TABLES"), "Oracle", "8.1", "NONDBA");

        }

        /// <summary>
        /// Reuses the previous control when it is already a TableStatsViewControl and builds a new
        /// one otherwise. In both cases the size columns are hidden again before the control is
        /// returned.
        /// </summary>
        protected override System.Windows.Forms.Control GetControl(System.Windows.Forms.Control previous)
        {            
            TableStatsViewControl tableStatsCtrl = previous as TableStatsViewControl;
            if(tableStatsCtrl == null)
            {
                tableStatsCtrl = new TableStatsViewControl();
            }
            tableStatsCtrl.HideSizecolumns();
            return tableStatsCtrl;
        }

        /// <summary>
        /// Left empty without calling the base, so no caption handling happens for this view.
        /// </summary>
        protected override void SetColumnCaptions(FastTable table)
        {}

        /// <summary>
        /// Also empty, so this class rewrites no row values and the literal 'N/A' columns stay as
        /// text.
        /// </summary>
        protected override void ReplaceRowValue(FastTable table)
        {}

        /// <summary>
        /// Expects the control produced by GetControl. Any other control type makes the cast return
        /// null, and the assignment then throws a NullReferenceException. The control receives this
        /// instance itself, not a copy of its data.
        /// </summary>
        protected override void BindData(System.Windows.Forms.Control control)
        {
            TableStatsViewControl tableStatsCtrl = control as TableStatsViewControl;
            tableStatsCtrl.Trl = this;
        }
    }
}
