/*
 * Queries the Oracle index dictionary view for every index on one table. It returns one row per
 * index with its type, uniqueness, status, storage, parallel and statistics settings, most numbers
 * turned into text by to_char. Init registers the query once per server version and role, and the
 * constructor binds the table owner and name parsed from the location. ListTableIndexesTrl loads
 * the result as the Details table of its FastSet.
 */
using System;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    /// <summary>
    /// Return Index infomration for a specifiec Index
    /// </summary>
    public sealed class TableIndexDetails : SqlTrl
    {
        //Platform Specific Sql Implementations
        private static readonly Sql ListTableIndexDetails = new Sql(typeof(TableIndexDetails), "ListTableIndexDetails", "List Index Details for a specific Index.");

        //Sql Strings For each Platform
        static private string indexDetails10gSql = "Select  NVL((select original_name from {1}_RECYCLEBIN z where z.OBJECT_NAME = INDEX_NAME), INDEX_NAME) INDEX_NAME  \n     ,INDEX_TYPE \"Index Type\"\n     ,UNIQUENESS \"Uniqueness\"\n     ,STATUS \"Status\"\n     ,TABLE_OWNER || '.' || NVL((select original_name from {1}_RECYCLEBIN z where z.OBJECT_NAME = TABLE_NAME), TABLE_NAME) \"Table\"\n     ,TABLE_TYPE \"Table Type\"\n     ,TABLESPACE_NAME \"Tablespace\"\n     ,BUFFER_POOL \"Buffer Pool\"\n     ,initcap(partitioned) \"Partitioned\"\n     ,decode(temporary, 'N', 'No', 'Yes') \"Temporary\"\n     ,to_char(INI_TRANS) \"Initial Transactions\"\n     ,to_char(MAX_TRANS) \"Max Transactions\"\n     ,to_char(INITIAL_EXTENT) \"Initial Extent Size\"\n     ,to_char(NEXT_EXTENT) \"Next Extent Size\"\n     ,to_char(MIN_EXTENTS) \"Minimum Extents\"\n     ,to_char(MAX_EXTENTS) \"Maximum Extents\"\n     ,to_char(PCT_INCREASE) \"Percent Increase\"\n     ,to_char(PCT_FREE) \"Percent Free\"\n     ,to_char(FREELISTS) \"Freelists\"\n     ,to_char(FREELIST_GROUPS) \"Freelist Groups\"\n     ,DEGREE \"Degree\"\n     ,INSTANCES \"Instances\"\n     ,LAST_ANALYZED \"Last Analyzed\"\n     ,to_char(BLEVEL) \"BLevel\"\n     ,to_char(LEAF_BLOCKS) \"Leaf Blocks\"\n     ,to_char(DISTINCT_KEYS) \"Distinct Keys\"\n     ,to_char(AVG_LEAF_BLOCKS_PER_KEY) \"Avg Leaf Blocks Per Key\"\n     ,to_char(AVG_DATA_BLOCKS_PER_KEY) \"Avg Data Blocks Per Key\"\n     ,to_char(CLUSTERING_FACTOR) \"Clustering Factor\"\n     ,to_char(NUM_ROWS) \"Num Rows\"\n     ,to_char(SAMPLE_SIZE) \"Sample Size\"\n     ,GENERATED \"Generated\"\n     ,decode(JOIN_INDEX, 'NO', 'No', 'Yes') \"Join Index\"\n  FROM  {0} \n  where  table_owner = :f1\n  and table_name = :f2\n ";

        /// <summary>
        /// Has the same columns as the 10g query, but reads INDEX_NAME and TABLE_NAME directly with
        /// no recycle-bin lookup, and has only the {0} placeholder. In the 10g form, NVL replaces
        /// each name with the original_name of a matching recycle-bin row when one exists. A
        /// dropped index whose OBJECT_NAME is in the recycle bin therefore shows its original name,
        /// and any other index shows INDEX_NAME unchanged.
        /// </summary>
        static private string indexDetails9iSql = "Select INDEX_NAME  \n     ,INDEX_TYPE \"Index Type\"\n     ,UNIQUENESS \"Uniqueness\"\n     ,STATUS \"Status\"\n     ,TABLE_OWNER || '.' || TABLE_NAME \"Table\"\n     ,TABLE_TYPE \"Table Type\"\n     ,TABLESPACE_NAME \"Tablespace\"\n     ,BUFFER_POOL \"Buffer Pool\"\n     ,initcap(partitioned) \"Partitioned\"\n     ,decode(temporary, 'N', 'No', 'Yes') \"Temporary\"\n     ,to_char(INI_TRANS) \"Initial Transactions\"\n     ,to_char(MAX_TRANS) \"Max Transactions\"\n     ,to_char(INITIAL_EXTENT) \"Initial Extent Size\"\n     ,to_char(NEXT_EXTENT) \"Next Extent Size\"\n     ,to_char(MIN_EXTENTS) \"Minimum Extents\"\n     ,to_char(MAX_EXTENTS) \"Maximum Extents\"\n     ,to_char(PCT_INCREASE) \"Percent Increase\"\n     ,to_char(PCT_FREE) \"Percent Free\"\n     ,to_char(FREELISTS) \"Freelists\"\n     ,to_char(FREELIST_GROUPS) \"Freelist Groups\"\n     ,DEGREE \"Degree\"\n     ,INSTANCES \"Instances\"\n     ,LAST_ANALYZED \"Last Analyzed\"\n     ,to_char(BLEVEL) \"BLevel\"\n     ,to_char(LEAF_BLOCKS) \"Leaf Blocks\"\n     ,to_char(DISTINCT_KEYS) \"Distinct Keys\"\n     ,to_char(AVG_LEAF_BLOCKS_PER_KEY) \"Avg Leaf Blocks Per Key\"\n     ,to_char(AVG_DATA_BLOCKS_PER_KEY) \"Avg Data Blocks Per Key\"\n     ,to_char(CLUSTERING_FACTOR) \"Clustering Factor\"\n     ,to_char(NUM_ROWS) \"Num Rows\"\n     ,to_char(SAMPLE_SIZE) \"Sample Size\"\n     ,GENERATED \"Generated\"\n     ,decode(JOIN_INDEX, 'NO', 'No', 'Yes') \"Join Index\"\n  FROM  {0} \n  where  table_owner = :f1\n  and table_name = :f2\n ";
        /// <summary>
        /// Differs from the 9i query only in returning NULL for Join Index instead of decoding
        /// JOIN_INDEX. In all three queries, decode(temporary, 'N', 'No', 'Yes') maps N to No and
        /// any other value, NULL included, to Yes; the JOIN_INDEX decode works the same way with
        /// NO. initcap turns a partitioned value of YES into Yes.
        /// </summary>
        static private string indexDetails8iSql = "Select INDEX_NAME  \n     ,INDEX_TYPE \"Index Type\"\n     ,UNIQUENESS \"Uniqueness\"\n     ,STATUS \"Status\"\n     ,TABLE_OWNER || '.' || TABLE_NAME \"Table\"\n     ,TABLE_TYPE \"Table Type\"\n     ,TABLESPACE_NAME \"Tablespace\"\n     ,BUFFER_POOL \"Buffer Pool\"\n     ,initcap(partitioned) \"Partitioned\"\n     ,decode(temporary, 'N', 'No', 'Yes') \"Temporary\"\n     ,to_char(INI_TRANS) \"Initial Transactions\"\n     ,to_char(MAX_TRANS) \"Max Transactions\"\n     ,to_char(INITIAL_EXTENT) \"Initial Extent Size\"\n     ,to_char(NEXT_EXTENT) \"Next Extent Size\"\n     ,to_char(MIN_EXTENTS) \"Minimum Extents\"\n     ,to_char(MAX_EXTENTS) \"Maximum Extents\"\n     ,to_char(PCT_INCREASE) \"Percent Increase\"\n     ,to_char(PCT_FREE) \"Percent Free\"\n     ,to_char(FREELISTS) \"Freelists\"\n     ,to_char(FREELIST_GROUPS) \"Freelist Groups\"\n     ,DEGREE \"Degree\"\n     ,INSTANCES \"Instances\"\n     ,LAST_ANALYZED \"Last Analyzed\"\n     ,to_char(BLEVEL) \"BLevel\"\n     ,to_char(LEAF_BLOCKS) \"Leaf Blocks\"\n     ,to_char(DISTINCT_KEYS) \"Distinct Keys\"\n     ,to_char(AVG_LEAF_BLOCKS_PER_KEY) \"Avg Leaf Blocks Per Key\"\n     ,to_char(AVG_DATA_BLOCKS_PER_KEY) \"Avg Data Blocks Per Key\"\n     ,to_char(CLUSTERING_FACTOR) \"Clustering Factor\"\n     ,to_char(NUM_ROWS) \"Num Rows\"\n     ,to_char(SAMPLE_SIZE) \"Sample Size\"\n     ,GENERATED \"Generated\"\n     ,NULL \"Join Index\"\n  FROM  {0} \n  where  table_owner = :f1\n  and table_name = :f2\n ";

        #region Custom
        /// <summary>Initial the obsvolvable SQL.</summary>
        public static void Init()
        {
            // For 10.0, {0} names the index view and {1} prefixes the recycle-bin view. The DBA
            // entry reads SYS.DBA_INDEXES with DBA_RECYCLEBIN, while the NONDBA entry reads
            // SYS.ALL_INDEXES with USER_RECYCLEBIN.
            ListTableIndexDetails.Add(String.Format(indexDetails10gSql, "SYS.DBA_INDEXES", "DBA"), "Oracle", "10.0", "DBA");
            ListTableIndexDetails.Add(String.Format(indexDetails10gSql, "SYS.ALL_INDEXES", "USER"), "Oracle", "10.0", "NONDBA");
            // The 9.0 and 8.1 strings use only {0}, so a single view argument fills them.
            ListTableIndexDetails.Add(String.Format(indexDetails9iSql, "SYS.DBA_INDEXES"), "Oracle", "9.0", "DBA");
            ListTableIndexDetails.Add(String.Format(indexDetails9iSql, "SYS.ALL_INDEXES"), "Oracle", "9.0", "NONDBA");
            // Each of the three versions gets a DBA and a NONDBA entry, six in all, held by the
            // one Sql object that the constructor assigns.
            ListTableIndexDetails.Add(String.Format(indexDetails8iSql, "SYS.DBA_INDEXES"), "Oracle", "8.1", "DBA");
            ListTableIndexDetails.Add(String.Format(indexDetails8iSql, "SYS.ALL_INDEXES"), "Oracle", "8.1", "NONDBA");
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="TableIndexDetails"/> class.
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="conn">Connection</param>
        public TableIndexDetails(string uri, IConnection conn)
            : base(uri, conn)
        {
            // Assigns the shared Sql object that holds all registered variants. Init must have run
            // before a query, or no text is registered in it.
            Sql = ListTableIndexDetails;
            TrlParser parser = new TrlParser(uri);
            // Schema binds to :f1 (table_owner) and DatabaseObject to :f2 (table_name), so the
            // location must name a table, not an index. ListTableIndexesTrl builds this location
            // from its own table location.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }

        /// <summary>
        /// Encapsulates the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>data</returns>
        protected override object EncapsulateData(object data)
        {
            // Wraps the query result in a DBObjectLiveCache bound to this trl, as IndexTrl does
            // for its own detail data.
            return new DBObjectLiveCache(this, data);
        }

    }
}
