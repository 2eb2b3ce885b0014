/*
 * Registers Oracle queries that return one row of properties for a single index. Each variant is
 * specific to a server version and a privilege tag. Init formats three templates into six variants
 * and adds them to one shared static Sql. Each instance points at that shared Sql and binds the
 * owner and index name parsed from its TRL string. EncapsulateData then wraps the fetched data in
 * a live-cache object, passing this instance along with it.
 */
using Quest.Toad.Trl;
using System.Diagnostics.CodeAnalysis;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    /// <summary>
    /// Loads the information from Database Connection to FastTable
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId = "Trl")] // We use this namepace style in all ToadOracle
    public sealed class IndexDetailsTrl : SqlTrl
    {
        /// <summary>
        /// Shared by every instance. It starts empty and gets its SQL text only from Init, one
        /// entry per Oracle version and privilege tag.
        /// </summary>
        static readonly Sql ListIndexDetails = new Sql(
            typeof(IndexDetailsTrl),
            "ListIndexDetails",
            "List Index Details for a specific Index.");

        /// <summary>
        /// Static field initializers have all run before any static method executes, so the three
        /// template strings declared below are already set when Init formats them.
        /// </summary>
        public static void Init()
        {
            // The 10g template takes two arguments: {0} is the index view and {1} is the
            // recycle-bin prefix. The DBA entry therefore reads SYS.DBA_INDEXES and
            // DBA_RECYCLEBIN, while the NONDBA entry reads SYS.ALL_INDEXES and USER_RECYCLEBIN.
            ListIndexDetails.Add(string.Format(indexDetails10gSql, "SYS.DBA_INDEXES", "DBA"), "Oracle", "10.0", "DBA");
            ListIndexDetails.Add(string.Format(indexDetails10gSql, "SYS.ALL_INDEXES", "USER"), "Oracle", "10.0", "NONDBA");

            // The 9i and 8i templates contain only {0}, so they take just the index view and do no
            // recycle-bin lookup.
            ListIndexDetails.Add(string.Format(indexDetails9iSql, "SYS.DBA_INDEXES"), "Oracle", "9.0", "DBA");
            ListIndexDetails.Add(string.Format(indexDetails9iSql, "SYS.ALL_INDEXES"), "Oracle", "9.0", "NONDBA");

            // Versions are registered as 10.0, 9.0 and 8.1, each with a DBA and a NONDBA entry.
            // This class itself never picks among them.
            ListIndexDetails.Add(string.Format(indexDetails8iSql, "SYS.DBA_INDEXES"), "Oracle", "8.1", "DBA");
            ListIndexDetails.Add(string.Format(indexDetails8iSql, "SYS.ALL_INDEXES"), "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// Both the index name and the table name go through NVL with a scalar subquery against the
        /// recycle bin. When the stored name matches an OBJECT_NAME there, its ORIGINAL_NAME is
        /// shown; otherwise the stored name is kept. The three size columns are fixed 'N/A' text,
        /// and :f1 and :f2 filter by owner and index name.
        /// </summary>
        static string indexDetails10gSql = "Select NVL((select original_name from {1}_RECYCLEBIN z where z.OBJECT_NAME = INDEX_NAME), INDEX_NAME)  \"Index Name\",\n  'N/A' \"Size in MB\", 'N/A' \"Number Extents\", 'N/A' \"Size in Bytes\"\n    ,INDEX_TYPE \"Index Type\"\n     ,UNIQUENESS \"Uniqueness\"\n     ,STATUS \"Status\"\n     ,TABLE_OWNER || '.' || NVL((select original_name from {1}_RECYCLEBIN z where z.OBJECT_NAME = TABLE_NAME), TABLE_NAME) \"Table\"\n     ,TABLE_TYPE \"Table Type\"\n     ,TABLESPACE_NAME \"Tablespace\"\n     ,BUFFER_POOL \"Buffer Pool\"\n     ,initcap(partitioned) \"Partitioned\"\n     ,decode(temporary, 'N', 'No', 'Yes') \"Temporary\"\n     ,INI_TRANS \"Initial Transactions\"\n     ,MAX_TRANS \"Max Transactions\"\n     ,INITIAL_EXTENT \"Initial Extent Size\"\n     ,NEXT_EXTENT \"Next Extent Size\"\n     ,MIN_EXTENTS \"Minimum Extents\"\n     ,MAX_EXTENTS \"Maximum Extents\"\n     ,PCT_INCREASE \"Percent Increase\"\n     ,PCT_FREE \"Percent Free\"\n     ,FREELISTS \"Freelists\"\n     ,FREELIST_GROUPS \"Freelist Groups\"\n     ,DEGREE \"Degree\"\n     ,INSTANCES \"Instances\"\n     ,LAST_ANALYZED \"Last Analyzed\"\n     ,BLEVEL \"BLevel\"\n     ,LEAF_BLOCKS \"Leaf Blocks\"\n     ,DISTINCT_KEYS \"Distinct Keys\"\n     ,AVG_LEAF_BLOCKS_PER_KEY \"Avg Leaf Blocks Per Key\"\n     ,AVG_DATA_BLOCKS_PER_KEY \"Avg Data Blocks Per Key\"\n     ,CLUSTERING_FACTOR \"Clustering Factor\"\n     ,NUM_ROWS \"Num Rows\"\n     ,SAMPLE_SIZE \"Sample Size\"\n     ,GENERATED \"Generated\"\n     ,decode(JOIN_INDEX, 'NO', 'No', 'Yes') \"Join Index\"\n  FROM  {0} \n  where  OWNER = :f1\n  and INDEX_NAME  = :f2\n ";

        /// <summary>
        /// Same column list and aliases as the 10g query, but names are shown as stored, with no
        /// recycle-bin translation. JOIN_INDEX is decoded so that 'NO' gives 'No' and any other
        /// value gives 'Yes'.
        /// </summary>
        static string indexDetails9iSql = "Select INDEX_NAME  \"Index Name\",\n  'N/A' \"Size in MB\", 'N/A' \"Number Extents\", 'N/A' \"Size in Bytes\"\n    ,INDEX_TYPE \"Index Type\"\n     ,UNIQUENESS \"Uniqueness\"\n     ,STATUS \"Status\"\n     ,TABLE_OWNER || '.' || TABLE_NAME \"Table\"\n     ,TABLE_TYPE \"Table Type\"\n     ,TABLESPACE_NAME \"Tablespace\"\n     ,BUFFER_POOL \"Buffer Pool\"\n     ,initcap(partitioned) \"Partitioned\"\n     ,decode(temporary, 'N', 'No', 'Yes') \"Temporary\"\n     ,INI_TRANS \"Initial Transactions\"\n     ,MAX_TRANS \"Max Transactions\"\n     ,INITIAL_EXTENT \"Initial Extent Size\"\n     ,NEXT_EXTENT \"Next Extent Size\"\n     ,MIN_EXTENTS \"Minimum Extents\"\n     ,MAX_EXTENTS \"Maximum Extents\"\n     ,PCT_INCREASE \"Percent Increase\"\n     ,PCT_FREE \"Percent Free\"\n     ,FREELISTS \"Freelists\"\n     ,FREELIST_GROUPS \"Freelist Groups\"\n     ,DEGREE \"Degree\"\n     ,INSTANCES \"Instances\"\n     ,LAST_ANALYZED \"Last Analyzed\"\n     ,BLEVEL \"BLevel\"\n     ,LEAF_BLOCKS \"Leaf Blocks\"\n     ,DISTINCT_KEYS \"Distinct Keys\"\n     ,AVG_LEAF_BLOCKS_PER_KEY \"Avg Leaf Blocks Per Key\"\n     ,AVG_DATA_BLOCKS_PER_KEY \"Avg Data Blocks Per Key\"\n     ,CLUSTERING_FACTOR \"Clustering Factor\"\n     ,NUM_ROWS \"Num Rows\"\n     ,SAMPLE_SIZE \"Sample Size\"\n     ,GENERATED \"Generated\"\n     ,decode(JOIN_INDEX, 'NO', 'No', 'Yes') \"Join Index\"\n  FROM  {0} \n  where  OWNER = :f1\n  and INDEX_NAME  = :f2\n ";

        /// <summary>
        /// Differs from the 9i query only in returning NULL for "Join Index", so the column keeps
        /// its name and position but carries no value for 8.1 entries.
        /// </summary>
        static string indexDetails8iSql = "Select INDEX_NAME  \"Index Name\",\n  'N/A' \"Size in MB\", 'N/A' \"Number Extents\", 'N/A' \"Size in Bytes\"\n    ,INDEX_TYPE \"Index Type\"\n     ,UNIQUENESS \"Uniqueness\"\n     ,STATUS \"Status\"\n     ,TABLE_OWNER || '.' || TABLE_NAME \"Table\"\n     ,TABLE_TYPE \"Table Type\"\n     ,TABLESPACE_NAME \"Tablespace\"\n     ,BUFFER_POOL \"Buffer Pool\"\n     ,initcap(partitioned) \"Partitioned\"\n     ,decode(temporary, 'N', 'No', 'Yes') \"Temporary\"\n     ,INI_TRANS \"Initial Transactions\"\n     ,MAX_TRANS \"Max Transactions\"\n     ,INITIAL_EXTENT \"Initial Extent Size\"\n     ,NEXT_EXTENT \"Next Extent Size\"\n     ,MIN_EXTENTS \"Minimum Extents\"\n     ,MAX_EXTENTS \"Maximum Extents\"\n     ,PCT_INCREASE \"Percent Increase\"\n     ,PCT_FREE \"Percent Free\"\n     ,FREELISTS \"Freelists\"\n     ,FREELIST_GROUPS \"Freelist Groups\"\n     ,DEGREE \"Degree\"\n     ,INSTANCES \"Instances\"\n     ,LAST_ANALYZED \"Last Analyzed\"\n     ,BLEVEL \"BLevel\"\n     ,LEAF_BLOCKS \"Leaf Blocks\"\n     ,DISTINCT_KEYS \"Distinct Keys\"\n     ,AVG_LEAF_BLOCKS_PER_KEY \"Avg Leaf Blocks Per Key\"\n     ,AVG_DATA_BLOCKS_PER_KEY \"Avg Data Blocks Per Key\"\n     ,CLUSTERING_FACTOR \"Clustering Factor\"\n     ,NUM_ROWS \"Num Rows\"\n     ,SAMPLE_SIZE \"Sample Size\"\n     ,GENERATED \"Generated\"\n     ,NULL \"Join Index\"\n  FROM  {0} \n  where  OWNER = :f1\n  and INDEX_NAME  = :f2\n ";

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexDetailsTrl"/> class for Index Details.
        /// Loads ListIndexDetails
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="conn">Connection</param>
        public IndexDetailsTrl(string uri, IConnection conn) : base(uri, conn)
        {
            // Every instance shares the one static Sql filled by Init, so instances created before
            // Init runs see no registered variants.
            Sql = ListIndexDetails;

            var parsed = new TrlParser(uri);
            // Schema and object name are listed in the same order as :f1 (OWNER) and :f2
            // (INDEX_NAME) appear in each template.
            Parameters = new object[] { parsed.Schema, parsed.DatabaseObject };
        }

        /// <summary>
        /// Hands the fetched data to a DBObjectLiveCache together with this instance, and returns
        /// that wrapper instead of the raw data.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }
    }
}
