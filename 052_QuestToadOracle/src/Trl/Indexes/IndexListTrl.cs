/*
 * Lists the indexes owned by one schema, for the schema named in the location string. The
 * constructor takes the schema from the location, binds it as the only query parameter and points
 * the object at the shared ListIndexes statement. Init registers six variants of that statement,
 * one for each of three version strings crossed with DBA and NONDBA. The variants read either the
 * DBA_ or ALL_ dictionary views and return the same column list. Each result row becomes a child
 * IndexTrl through CreateTrl, and the interface members supply the image, help and column-list
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Oracle.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using static Quest.Toad.Db.CommonSql;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    public sealed class IndexListTrl : FilteredSqlTrl, ITrlHelpTopic, ITrlHasColumnList, ITrlImages, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Tells the filtering base class that this list uses IndexFilterInfo for its filter
        /// settings.
        /// </summary>
        public override Type FilterInfoType => typeof(IndexFilterInfo);

        /// <summary>
        /// The location must name a schema, because that schema is the one value bound into every
        /// variant of the query.
        /// </summary>
        public IndexListTrl(string location, IConnection conn)
            : base(location, conn)
        {
            // Only the parser's Schema part is read here; anything after it in the location is not
            // used by this constructor.
            TrlParser trlParser = new TrlParser(location);

            // ListIndexes is a Sql object that is not declared in this class; Init fills it with
            // the version- and privilege-specific texts below.
            Sql = ListIndexes;

            // Binds the schema to :owner, the only bind variable in all six texts, which keeps the
            // list to indexes whose a.owner matches.
            Parameters = new object[] { trlParser.Schema };
            // The schema is passed along with text that contains {0}, so the description names the
            // schema being listed.
            Description = Global.GetString("Indexes {0}", trlParser.Schema);
            Name = Global.GetString("Indexes");
        }

        /// <summary>
        /// The outer joins marked (+) keep indexes that back no constraint; b.CONSTRAINT_TYPE is
        /// then NULL and the PRIMARY_KEY DECODE falls to 'false'. Each flag column turns Oracle's
        /// words into 'true' or 'false', with NVL supplying a default first: for example,
        /// uniqueness 'UNIQUE' gives 'true', and NULL becomes 'NONUNIQUE' and gives 'false'. A
        /// status other than 'VALID' gives 'false'. A max_extents equal to 2147483645 is shown as
        /// the text 'Unlimited'. The {{Count(Start)}} and {{Count(End)}} markers wrap both the
        /// column list and the ORDER BY, and {{Filter}} sits right after the join conditions.
        /// </summary>
        private static string indexesALL10gSql = @"SELECT  /*+ RULE ORDERED(a,b) */ {{Count(Start)}} a.index_name, a.table_name, a.table_owner, DECODE (a.status, 'VALID', 'true', 'false') ""VALID"", DECODE (NVL (a.uniqueness, 'NONUNIQUE'), 'UNIQUE', 'true', 'NONUNIQUE', 'false') ""UNIQUE"", a.tablespace_name, a.index_type, DECODE (NVL (a.TEMPORARY, 'N'), 'Y', 'true', 'N', 'false') ""TEMPORARY"", DECODE (NVL (a.partitioned, 'NO'), 'YES', 'true', 'NO', 'false') ""PARTITIONED"", DECODE (NVL (a.funcidx_status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""FUNCIDX_STATUS"", DECODE (NVL (a.join_index, 'NO'), 'YES', 'true', 'NO', 'false') ""JOIN_INDEX"", DECODE (NVL (a.compression, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""COMPRESSION"", table_type, prefix_length, ini_trans, max_trans, initial_extent, next_extent, min_extents, DECODE (max_extents, 2147483645, 'Unlimited', max_extents ) ""MAX_EXTENTS"", pct_increase, pct_threshold, include_column, FREELISTS, freelist_groups, pct_free, DECODE (NVL (a.LOGGING, 'NO'), 'YES', 'true', 'NO', 'false') ""LOGGING"",  a.blevel, leaf_blocks, distinct_keys, avg_leaf_blocks_per_key, avg_data_blocks_per_key,  clustering_factor, num_rows, sample_size, last_analyzed, a.DEGREE, a.INSTANCES, DECODE (NVL (a.GENERATED, 'N'), 'Y', 'true', 'N', 'false') ""GENERATED"", DECODE (NVL (a.secondary, 'N'), 'Y', 'true', 'N', 'false') ""SECONDARY"", BUFFER_POOL, DECODE (NVL (a.user_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""USER_STATS"", DURATION, pct_direct_access, ityp_owner, ityp_name, PARAMETERS, DECODE (NVL (a.global_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""GLOBAL_STATS"", domidx_status, domidx_opstatus, funcidx_status, DECODE(b.CONSTRAINT_TYPE, 'P', 'true', 'false') ""PRIMARY_KEY""  , Dropped    {{Count(End)}}  
  FROM SYS.ALL_indexes a, SYS.ALL_constraints b WHERE a.owner = :owner AND b.owner (+) = a.owner AND b.INDEX_NAME (+) = a.INDEX_NAME {{Filter}}  {{Count(Start)}} order by a.index_name {{Count(End)}}";

        /// <summary>
        /// This text matches the ALL_ form above, except that it reads DBA_indexes and
        /// DBA_constraints. Those views cover every owner, so the :owner predicate is the only
        /// thing limiting the rows.
        /// </summary>
        private static string indexesDBA10gSql = @"SELECT  /*+ RULE ORDERED(a,b) */ {{Count(Start)}} a.index_name, a.table_name, a.table_owner, DECODE (a.status, 'VALID', 'true', 'false') ""VALID"", DECODE (NVL (a.uniqueness, 'NONUNIQUE'), 'UNIQUE', 'true', 'NONUNIQUE', 'false') ""UNIQUE"", a.tablespace_name, a.index_type, DECODE (NVL (a.TEMPORARY, 'N'), 'Y', 'true', 'N', 'false') ""TEMPORARY"", DECODE (NVL (a.partitioned, 'NO'), 'YES', 'true', 'NO', 'false') ""PARTITIONED"", DECODE (NVL (a.funcidx_status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""FUNCIDX_STATUS"", DECODE (NVL (a.join_index, 'NO'), 'YES', 'true', 'NO', 'false') ""JOIN_INDEX"", DECODE (NVL (a.compression, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""COMPRESSION"", table_type, prefix_length, ini_trans, max_trans, initial_extent, next_extent, min_extents, DECODE (max_extents, 2147483645, 'Unlimited', max_extents ) ""MAX_EXTENTS"", pct_increase, pct_threshold, include_column, FREELISTS, freelist_groups, pct_free, DECODE (NVL (a.LOGGING, 'NO'), 'YES', 'true', 'NO', 'false') ""LOGGING"",  a.blevel, leaf_blocks, distinct_keys, avg_leaf_blocks_per_key, avg_data_blocks_per_key,  clustering_factor, num_rows, sample_size, last_analyzed, a.DEGREE, a.INSTANCES, DECODE (NVL (a.GENERATED, 'N'), 'Y', 'true', 'N', 'false') ""GENERATED"", DECODE (NVL (a.secondary, 'N'), 'Y', 'true', 'N', 'false') ""SECONDARY"", BUFFER_POOL, DECODE (NVL (a.user_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""USER_STATS"", DURATION, pct_direct_access, ityp_owner, ityp_name, PARAMETERS, DECODE (NVL (a.global_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""GLOBAL_STATS"", domidx_status, domidx_opstatus, funcidx_status, DECODE(b.CONSTRAINT_TYPE, 'P', 'true', 'false') ""PRIMARY_KEY""  , Dropped    {{Count(End)}}  
  FROM SYS.DBA_indexes a, SYS.DBA_constraints b WHERE a.owner = :owner AND b.owner (+) = a.owner AND b.INDEX_NAME (+) = a.INDEX_NAME {{Filter}}  {{Count(Start)}} order by a.index_name {{Count(End)}}";

        /// <summary>
        /// Selects a blank literal aliased Dropped instead of reading a Dropped column. This keeps
        /// the result column set the same as in the 10.0 texts, so code that reads Dropped finds it
        /// in every variant.
        /// </summary>
        private static string indexesDBA9iSql = @"SELECT /*+ RULE ORDERED(a,b) */ {{Count(Start)}} a.index_name, a.table_name, a.table_owner, DECODE (a.status, 'VALID', 'true', 'false') ""VALID"", DECODE (NVL (a.uniqueness, 'NONUNIQUE'), 'UNIQUE', 'true', 'NONUNIQUE', 'false') ""UNIQUE"", a.tablespace_name, a.index_type, DECODE (NVL (a.TEMPORARY, 'N'), 'Y', 'true', 'N', 'false') ""TEMPORARY"", DECODE (NVL (a.partitioned, 'NO'), 'YES', 'true', 'NO', 'false') ""PARTITIONED"", DECODE (NVL (a.funcidx_status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""FUNCIDX_STATUS"", DECODE (NVL (a.join_index, 'NO'), 'YES', 'true', 'NO', 'false') ""JOIN_INDEX"", DECODE (NVL (a.compression, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""COMPRESSION"", table_type, prefix_length, ini_trans, max_trans, initial_extent, next_extent, min_extents, DECODE (max_extents, 2147483645, 'Unlimited', max_extents ) ""MAX_EXTENTS"", pct_increase, pct_threshold, include_column, FREELISTS, freelist_groups, pct_free, DECODE (NVL (a.LOGGING, 'NO'), 'YES', 'true', 'NO', 'false') ""LOGGING"",  a.blevel, leaf_blocks, distinct_keys, avg_leaf_blocks_per_key, avg_data_blocks_per_key,  clustering_factor, num_rows, sample_size, last_analyzed, a.DEGREE, a.INSTANCES, DECODE (NVL (a.GENERATED, 'N'), 'Y', 'true', 'N', 'false') ""GENERATED"", DECODE (NVL (a.secondary, 'N'), 'Y', 'true', 'N', 'false') ""SECONDARY"", BUFFER_POOL, DECODE (NVL (a.user_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""USER_STATS"", DURATION, pct_direct_access, ityp_owner, ityp_name, PARAMETERS, DECODE (NVL (a.global_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""GLOBAL_STATS"", domidx_status, domidx_opstatus, funcidx_status, DECODE(b.CONSTRAINT_TYPE, 'P', 'true', 'false') ""PRIMARY_KEY""   , ' ' Dropped {{Count(End)}} 
 FROM SYS.DBA_indexes a, SYS.DBA_constraints b WHERE a.owner = :owner AND b.owner (+) = a.owner AND b.INDEX_NAME (+) = a.INDEX_NAME {{Filter}}  {{Count(Start)}} order by a.index_name {{Count(End)}}";

        /// <summary>
        /// This is the non-DBA form of the 9.0 text. It has the same blank Dropped column but reads
        /// the ALL_ views.
        /// </summary>
        private static string indexesALL9iSql = @"SELECT /*+ RULE ORDERED(a,b) */ {{Count(Start)}} a.index_name, a.table_name, a.table_owner, DECODE (a.status, 'VALID', 'true', 'false') ""VALID"", DECODE (NVL (a.uniqueness, 'NONUNIQUE'), 'UNIQUE', 'true', 'NONUNIQUE', 'false') ""UNIQUE"", a.tablespace_name, a.index_type, DECODE (NVL (a.TEMPORARY, 'N'), 'Y', 'true', 'N', 'false') ""TEMPORARY"", DECODE (NVL (a.partitioned, 'NO'), 'YES', 'true', 'NO', 'false') ""PARTITIONED"", DECODE (NVL (a.funcidx_status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""FUNCIDX_STATUS"", DECODE (NVL (a.join_index, 'NO'), 'YES', 'true', 'NO', 'false') ""JOIN_INDEX"", DECODE (NVL (a.compression, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""COMPRESSION"", table_type, prefix_length, ini_trans, max_trans, initial_extent, next_extent, min_extents, DECODE (max_extents, 2147483645, 'Unlimited', max_extents ) ""MAX_EXTENTS"", pct_increase, pct_threshold, include_column, FREELISTS, freelist_groups, pct_free, DECODE (NVL (a.LOGGING, 'NO'), 'YES', 'true', 'NO', 'false') ""LOGGING"",  a.blevel, leaf_blocks, distinct_keys, avg_leaf_blocks_per_key, avg_data_blocks_per_key,  clustering_factor, num_rows, sample_size, last_analyzed, a.DEGREE, a.INSTANCES, DECODE (NVL (a.GENERATED, 'N'), 'Y', 'true', 'N', 'false') ""GENERATED"", DECODE (NVL (a.secondary, 'N'), 'Y', 'true', 'N', 'false') ""SECONDARY"", BUFFER_POOL, DECODE (NVL (a.user_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""USER_STATS"", DURATION, pct_direct_access, ityp_owner, ityp_name, PARAMETERS, DECODE (NVL (a.global_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""GLOBAL_STATS"", domidx_status, domidx_opstatus, funcidx_status, DECODE(b.CONSTRAINT_TYPE, 'P', 'true', 'false') ""PRIMARY_KEY""   , ' ' Dropped {{Count(End)}} 
 FROM SYS.ALL_indexes a, SYS.ALL_constraints b WHERE a.owner = :owner AND b.owner (+) = a.owner AND b.INDEX_NAME (+) = a.INDEX_NAME {{Filter}}  {{Count(Start)}} order by a.index_name {{Count(End)}}";

        /// <summary>
        /// In addition to the blank Dropped column, JOIN_INDEX is selected as NULL rather than
        /// decoded from a.join_index. That column keeps its name and position, but it carries no
        /// 'true' or 'false' value in the 8.1 variants.
        /// </summary>
        private static string indexesDBA8iSql = @"SELECT /*+ RULE ORDERED(a,b) */ {{Count(Start)}} a.index_name, a.table_name, a.table_owner, DECODE (a.status, 'VALID', 'true', 'false') ""VALID"", DECODE (NVL (a.uniqueness, 'NONUNIQUE'), 'UNIQUE', 'true', 'NONUNIQUE', 'false') ""UNIQUE"", a.tablespace_name, a.index_type, DECODE (NVL (a.TEMPORARY, 'N'), 'Y', 'true', 'N', 'false') ""TEMPORARY"", DECODE (NVL (a.partitioned, 'NO'), 'YES', 'true', 'NO', 'false') ""PARTITIONED"", DECODE (NVL (a.funcidx_status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""FUNCIDX_STATUS"", NULL ""JOIN_INDEX"", DECODE (NVL (a.compression, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""COMPRESSION"", table_type, prefix_length, ini_trans, max_trans, initial_extent, next_extent, min_extents, DECODE (max_extents, 2147483645, 'Unlimited', max_extents ) ""MAX_EXTENTS"", pct_increase, pct_threshold, include_column, FREELISTS, freelist_groups, pct_free, DECODE (NVL (a.LOGGING, 'NO'), 'YES', 'true', 'NO', 'false') ""LOGGING"",  a.blevel, leaf_blocks, distinct_keys, avg_leaf_blocks_per_key, avg_data_blocks_per_key,  clustering_factor, num_rows, sample_size, last_analyzed, a.DEGREE, a.INSTANCES, DECODE (NVL (a.GENERATED, 'N'), 'Y', 'true', 'N', 'false') ""GENERATED"", DECODE (NVL (a.secondary, 'N'), 'Y', 'true', 'N', 'false') ""SECONDARY"", BUFFER_POOL, DECODE (NVL (a.user_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""USER_STATS"", DURATION, pct_direct_access, ityp_owner, ityp_name, PARAMETERS, DECODE (NVL (a.global_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""GLOBAL_STATS"", domidx_status, domidx_opstatus, funcidx_status, DECODE(b.CONSTRAINT_TYPE, 'P', 'true', 'false') ""PRIMARY_KEY""  , ' '  Dropped {{Count(End)}} 
 FROM SYS.DBA_indexes a, SYS.DBA_constraints b WHERE a.owner = :owner AND b.owner (+) = a.owner AND b.INDEX_NAME (+) = a.INDEX_NAME {{Filter}}  {{Count(Start)}} order by a.index_name {{Count(End)}}";

        /// <summary>
        /// This is the non-DBA form of the 8.1 text. It has the NULL JOIN_INDEX and the blank
        /// Dropped column, and it reads the ALL_ views.
        /// </summary>
        private static string indexesALL8iSql = @"SELECT /*+ RULE ORDERED(a,b) */ {{Count(Start)}} a.index_name, a.table_name, a.table_owner, DECODE (a.status, 'VALID', 'true', 'false') ""VALID"", DECODE (NVL (a.uniqueness, 'NONUNIQUE'), 'UNIQUE', 'true', 'NONUNIQUE', 'false') ""UNIQUE"", a.tablespace_name, a.index_type, DECODE (NVL (a.TEMPORARY, 'N'), 'Y', 'true', 'N', 'false') ""TEMPORARY"", DECODE (NVL (a.partitioned, 'NO'), 'YES', 'true', 'NO', 'false') ""PARTITIONED"", DECODE (NVL (a.funcidx_status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""FUNCIDX_STATUS"", NULL ""JOIN_INDEX"", DECODE (NVL (a.compression, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') ""COMPRESSION"", table_type, prefix_length, ini_trans, max_trans, initial_extent, next_extent, min_extents, DECODE (max_extents, 2147483645, 'Unlimited', max_extents ) ""MAX_EXTENTS"", pct_increase, pct_threshold, include_column, FREELISTS, freelist_groups, pct_free, DECODE (NVL (a.LOGGING, 'NO'), 'YES', 'true', 'NO', 'false') ""LOGGING"",  a.blevel, leaf_blocks, distinct_keys, avg_leaf_blocks_per_key, avg_data_blocks_per_key,  clustering_factor, num_rows, sample_size, last_analyzed, a.DEGREE, a.INSTANCES, DECODE (NVL (a.GENERATED, 'N'), 'Y', 'true', 'N', 'false') ""GENERATED"", DECODE (NVL (a.secondary, 'N'), 'Y', 'true', 'N', 'false') ""SECONDARY"", BUFFER_POOL, DECODE (NVL (a.user_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""USER_STATS"", DURATION, pct_direct_access, ityp_owner, ityp_name, PARAMETERS, DECODE (NVL (a.global_stats, 'NO'), 'YES', 'true', 'NO', 'false') ""GLOBAL_STATS"", domidx_status, domidx_opstatus, funcidx_status, DECODE(b.CONSTRAINT_TYPE, 'P', 'true', 'false') ""PRIMARY_KEY""  , ' '  Dropped {{Count(End)}} 
 FROM SYS.ALL_indexes a, SYS.ALL_constraints b WHERE a.owner = :owner AND b.owner (+) = a.owner AND b.INDEX_NAME (+) = a.INDEX_NAME {{Filter}}  {{Count(Start)}} order by a.index_name {{Count(End)}}";

        /// <summary>
        /// Builds the child object for one result row, so the child receives the already-fetched
        /// row together with its own location.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            // row[0] is a.index_name, the first selected column in all six texts. For example, an
            // index in location "L" yields "L/" followed by the encoded name, so a name containing
            // path characters does not break the child location.
            return new IndexTrl(Location + "/" + TrlParser.Encode(row[0]), Connection, row);
        }

        /// <summary>
        /// Must run before any IndexListTrl queries ListIndexes, otherwise the shared statement has
        /// no texts to choose from. Calling it again adds the same variants a second time.
        /// </summary>
        public static void Init()
        {
            // Each call pairs one text with a version string and a DBA or NONDBA tag. Registration
            // order is 9.0, 8.1 and then 10.0; choosing among the entries is left to the Sql
            // object.
            ListIndexes.Add(indexesDBA9iSql, "Oracle", "9.0", "DBA");
            ListIndexes.Add(indexesALL9iSql, "Oracle", "9.0", "NONDBA");
            ListIndexes.Add(indexesDBA8iSql, "Oracle", "8.1", "DBA");
            ListIndexes.Add(indexesALL8iSql, "Oracle", "8.1", "NONDBA");
            ListIndexes.Add(indexesDBA10gSql, "Oracle", "10.0", "DBA");
            ListIndexes.Add(indexesALL10gSql, "Oracle", "10.0", "NONDBA");
        }

        #region Overrides

        /// <summary>
        /// Wraps the fetched data in a DBObjectLiveCache bound to this list instead of returning it
        /// bare.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion Overrides

        #region ITrlImages Members

        /// <summary>
        /// The selected state reuses the same image, so the icon does not change when the node is
        /// selected.
        /// </summary>
        public int ImageIndex => 88;
        public int SelectedImageIndex => ImageIndex;
        /// <summary>
        /// A value of -1 is passed as the state image.
        /// </summary>
        public int StateImageIndex => -1;

        #endregion ITrlImages Members

        #region ITrlHelpTopic Members

        /// <summary>
        /// Both help members return null, so this list provides no help topic or help file of its
        /// own.
        /// </summary>
        public string HelpTopic => null;
        public string HelpFile => null;

        #endregion ITrlHelpTopic Members

        #region ITrlHasColumnList Members

        /// <summary>
        /// Always true: this list reports that it has a column list.
        /// </summary>
        public bool HasColumnList => true;

        #endregion ITrlHasColumnList Members

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Each get builds a new list with a single entry, so a caller may change the returned list
        /// without affecting later reads.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> list = new List<TrlExtraColumn>();

                // This fixed literal is passed unchanged as the second argument of
                // SimpleExtraColumn.
                const string sql = "6";

                // The entry's caption is the text for "Type"; its third argument is true.
                list.Add(new SimpleExtraColumn(Global.GetString("Type"), sql, true));

                return list;
            }
        }

        #endregion ITrlExtraColumnsAvailable Members
    }
}
