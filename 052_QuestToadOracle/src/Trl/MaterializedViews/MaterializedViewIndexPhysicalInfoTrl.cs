/*
 * Fetches the physical storage settings of one named index owned by the schema in the URI, such as
 * tablespace, extent sizes, transaction slots, free lists, parallel degree, logging and
 * compression. The constructor picks the shared query and binds its parameters, Init registers the
 * query text for DBA and non-DBA access, and EncapsulateData wraps the result in a
 * DBObjectLiveCache.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
    public sealed class MaterializedViewIndexPhysicalInfoTrl : SqlTrl
    {
        #region Private Data Elements

        private static readonly Sql ListIndexPhysDetails = 
          new Sql(typeof(MaterializedViewIndexPhysicalInfoTrl), 
          "ListIndexPhysDetails", "List Index Physical Details for a specific Index.");

        #endregion

        
        #region Public Methods

        public MaterializedViewIndexPhysicalInfoTrl(string uri, IConnection conn, string indexName)
            : base(uri, conn)
        {
            Sql = ListIndexPhysDetails;
            Quest.Toad.Trl.TrlParser p = new Quest.Toad.Trl.TrlParser(uri);
            // The schema comes from the URI, but the index name comes from the caller; the schema
            // fills :f1 (OWNER) and the index name fills :f2 (INDEX_NAME).
            Parameters = new object[] { p.Schema, indexName };
        }

        public static void Init()
        {
            // {0} becomes SYS.DBA_INDEXES for the DBA role or SYS.ALL_INDEXES otherwise, so one
            // query text serves both.
            ListIndexPhysDetails.Add(String.Format(indexPhysDetailsSql, "SYS.DBA_INDEXES"), "Oracle", "8.1", "DBA");
            ListIndexPhysDetails.Add(String.Format(indexPhysDetailsSql, "SYS.ALL_INDEXES"), "Oracle", "8.1", "NONDBA");
        }


        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region Private Data Elements

        private static string indexPhysDetailsSql = 
            "Select BUFFER_POOL,\n" +
            "  TABLESPACE_NAME,\n" +
            "  INI_TRANS,\n" +
            "  MAX_TRANS,\n" +
            "  INITIAL_EXTENT,\n" +
            "  NEXT_EXTENT,\n" +
            "  MIN_EXTENTS,\n" +
            "  MAX_EXTENTS,\n" +
            "  PCT_INCREASE,\n" +
            "  PCT_THRESHOLD,\n" +
            " PCT_FREE,\n" +
            "  FREELISTS,\n" +
            "  FREELIST_GROUPS,\n" +
            "  DEGREE,\n" +
            "  INSTANCES,\n" +
            "  LOGGING,\n" +
            "  COMPRESSION\n" +
            "  FROM  {0} \n" +
            "  where  OWNER = :f1\n" +
            "  and INDEX_NAME  = :f2\n" +
            " ";

        #endregion
    }
}
