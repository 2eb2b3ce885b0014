/*
 * Lists the indexes on one table. The schema and table name come from parsing the node's URI and
 * are bound as :f1 (table owner) and :f2 (table name). Init adds four variants to the shared
 * CommonSql.DescribeIndexColumns object: 8.1 queries over ALL_INDEXES or DBA_INDEXES, and 10.0
 * queries that look index names up in a recycle bin view. Query results are wrapped in a live
 * cache bound to this node.
 */
using System;
using System.Linq;
using Quest.Toad;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Oracle.Filter;
using Quest.Toad.Util;


namespace Quest.Toad.Oracle.Trl.Indexes
{
    public sealed class TableIndexTrl : SqlTrl
    {
        public TableIndexTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            this.Sql = CommonSql.DescribeIndexColumns;
            TrlParser t = new TrlParser(uri);
            // The order must match the binds: the schema goes to :f1 (table_owner) and the object
            // name to :f2 (table_name).
            this.Parameters = new object[] { t.Schema, t.DatabaseObject };
        }

        public static void Init()
        {
           // DECODE turns uniqueness 'UNIQUE' into 'Y' and any other value into a single space.
           CommonSql.DescribeIndexColumns.Add(
           @"Select owner ""Owner"", INDEX_NAME ""Index Name"", INDEX_TYPE ""Index Type"", STATUS ""Status"",  DECODE(uniqueness, 'UNIQUE', 'Y', ' ') ""Unique ""
 from   sys.ALL_INDEXES 
 where  table_owner = :f1
        and    table_name  = :f2
 order by index_name"
               , "Oracle", "8.1"
               , "NONDBA"
           );

            CommonSql.DescribeIndexColumns.Add(
           @"Select owner ""Owner"", INDEX_NAME ""Index Name"", INDEX_TYPE ""Index Type"", STATUS ""Status"",  DECODE(uniqueness, 'UNIQUE', 'Y', ' ') ""Unique ""
 from   sys.DBA_INDEXES 
 where  table_owner = :f1
        and    table_name  = :f2
 order by index_name"
               , "Oracle", "8.1"
               , "DBA"
           );

            // For 10.0 and later, NVL shows the recycle-bin original_name when a DBA_RECYCLEBIN
            // row has the index's name, and otherwise the plain INDEX_NAME. Both 10.0 variants
            // read ALL_INDEXES, not DBA_INDEXES.
            CommonSql.DescribeIndexColumns.Add(
           @"Select owner ""Owner"", NVL((select original_name from DBA_RECYCLEBIN z where z.OBJECT_NAME = INDEX_NAME), INDEX_NAME) ""Index Name"", INDEX_TYPE ""Index Type"", STATUS ""Status"",  DECODE(uniqueness, 'UNIQUE', 'Y', ' ') ""Unique ""
 from   sys.ALL_INDEXES 
 where  table_owner = :f1
        and    table_name  = :f2
 order by index_name"
               , "Oracle", "10.0"
               , "DBA"
           );

            // This variant is the same as the 10.0 DBA one, except that the name lookup uses
            // USER_RECYCLEBIN instead of DBA_RECYCLEBIN.
            CommonSql.DescribeIndexColumns.Add(
           @"Select owner ""Owner"", NVL((select original_name from USER_RECYCLEBIN z where z.OBJECT_NAME = INDEX_NAME), INDEX_NAME) ""Index Name"", INDEX_TYPE ""Index Type"", STATUS ""Status"",  DECODE(uniqueness, 'UNIQUE', 'Y', ' ') ""Unique ""
 from   sys.ALL_INDEXES 
 where  table_owner = :f1
        and    table_name  = :f2
 order by index_name"
               , "Oracle", "10.0"
               , "NONDBA"
           );
        }

        protected override object EncapsulateData(object data)
        {
            return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }
    
    }
}
