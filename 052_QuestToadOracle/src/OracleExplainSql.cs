/*
 * Holds the Oracle SQL texts used by the explain code, each registered on a named Sql object
 * together with a minimum server version. Init adds the texts, and OracleExplain fills their
 * placeholders with string.Format at each call site.
 */
using Quest.Toad.Db;

namespace Quest.Toad.Oracle
{
    sealed class OracleExplainSql
    {
        public static void Init()
        {
            // Placeholders as OracleExplain fills them: {0} is the plan table, {1} the statement
            // id and {2} the statement text.
            SetExplain.Add(@"EXPLAIN PLAN SET STATEMENT_ID '{1}' INTO {0} FOR {2}", "Oracle", "7.3.4.0");
            GetExplain.Add(@"SELECT TIMESTAMP, STATEMENT_ID, ID, PARENT_ID, OPERATION, OPTIONS, OPTIMIZER, OBJECT_NODE, OBJECT_OWNER, OBJECT_NAME, OBJECT_TYPE, OBJECT_INSTANCE, REMARKS, SEARCH_COLUMNS, POSITION, COST, CARDINALITY, BYTES, PARTITION_START, PARTITION_STOP, PARTITION_ID, OTHER, OTHER_TAG, DISTRIBUTION from {0} WHERE STATEMENT_ID = '{1}' ORDER BY ID", "Oracle", "8.0.0.0");
            // Same columns as GetExplain, filtered by statement id and by TIMESTAMP at or after
            // the given text, parsed with a mask matching the format CreateElement writes.
            GetRecursiveExplain.Add(@"SELECT TIMESTAMP, STATEMENT_ID, ID, PARENT_ID, OPERATION, OPTIONS, OPTIMIZER, OBJECT_NODE, OBJECT_OWNER, OBJECT_NAME, OBJECT_TYPE, OBJECT_INSTANCE, REMARKS, SEARCH_COLUMNS, POSITION, COST, CARDINALITY, BYTES, PARTITION_START, PARTITION_STOP, PARTITION_ID, OTHER, OTHER_TAG, DISTRIBUTION from {0} WHERE STATEMENT_ID = '{1}' and TIMESTAMP >= TO_TIMESTAMP('{2}', 'YYYY-MM-DD HH24:MI:SS') ORDER BY ID", "Oracle", "8.0.0.0");
            TableExists.Add(@"SELECT TABLE_NAME FROM ALL_ALL_TABLES WHERE OWNER = '{0}' AND TABLE_NAME = '{1}'", "Oracle", "7.3.4.0");
            // Returns the table's DURATION upper-cased; OracleExplain keeps an existing table only
            // when this is SYS$SESSION.
            TempTableType.Add(@"SELECT UPPER(DURATION) FROM ALL_ALL_TABLES WHERE OWNER = '{0}' AND TABLE_NAME = '{1}'", "Oracle", "8.1.0.0");
            // Adds cpu, io, temp-space and predicate columns beyond what GetExplain reads; ON
            // COMMIT PRESERVE ROWS keeps rows across the commit in GetSetExplain until they are
            // deleted or the session ends.
            CreateExplainTable.Add("CREATE GLOBAL TEMPORARY TABLE {0}.{1}(statement_id     VARCHAR2(30), timestamp        DATE, remarks          VARCHAR2(80), operation        VARCHAR2(30), options          VARCHAR2(30), object_node      VARCHAR2(128), object_owner     VARCHAR2(30), object_name      VARCHAR2(30), object_instance  NUMERIC, object_type      VARCHAR2(30), optimizer        VARCHAR2(255), search_columns   NUMERIC, id               NUMERIC, parent_id        NUMERIC, position         NUMERIC, cost             NUMERIC, cardinality      NUMERIC, bytes            NUMERIC, other_tag        VARCHAR2(255), partition_start  VARCHAR2(255), partition_stop   VARCHAR2(255), partition_id     NUMERIC, other            LONG, distribution     VARCHAR2(30), cpu_cost\t\t\t\t\tNUMERIC, io_cost\t\t\t\t\tNUMERIC, temp_space\t\t\t\tNUMERIC, ACCESS_PREDICATES VARCHAR2(4000), FILTER_PREDICATES VARCHAR2(4000) ) ON COMMIT PRESERVE ROWS", "Oracle", "8.1.0.0");
            // Two variants registered by version; the 8.1 one returns no rows but has the same
            // column names.
            GetCacheExplain.Add(CacheExplainSql9i, "Oracle", "9.0.0.0");
            GetCacheExplain.Add(CacheExplainSql8i, "Oracle", "8.1");
            // Returns address and hash_value in that order, which AddActualExecutionPlan reads as
            // columns 0 and 1; the NOT LIKE drops this query's own SQLAREA entry.
            GetUniqueSqlId.Add("select UPPER(address), hash_value from SYS.V_$SQLAREA where sql_text like '%{0}%' and sql_text not like '%SYS.V_$SQLAREA%'", "Oracle", "8.1.0.0");
        }

        public static readonly Sql SetExplain = new Sql(typeof(OracleExplainSql), "SetExplain", "Explain a Sql statement.");
        public static readonly Sql GetExplain = new Sql(typeof(OracleExplainSql), "GetExplain", "Select results from explain plan table.");
        public static readonly Sql GetCacheExplain = new Sql(typeof(OracleExplainSql), "GetCacheExplain", "Select results from SGA View.");
        public static readonly Sql GetUniqueSqlId = new Sql(typeof(OracleExplainSql), "GetUniqueSqlId", "Finds address and hash value for specifc SQL.");


        /// <summary>
        /// Constant TIMESTAMP, STATEMENT_ID and filler columns give cached rows the shape of
        /// plan-table rows; the STATEMENT_ID literal equals the id GetCachedExplainFromSga sets.
        /// </summary>
        private static string CacheExplainSql9i =
@"SELECT sysdate TIMESTAMP, 'TOAD_STATEMENT_ID'  STATEMENT_ID, ID, PARENT_ID, OPERATION, OPTIONS, OPTIMIZER, OBJECT_NODE, OBJECT_OWNER, OBJECT_NAME, 
1 OBJECT_TYPE, 1 OBJECT_INSTANCE, ' ' REMARKS, SEARCH_COLUMNS, POSITION, COST, CARDINALITY, BYTES, PARTITION_START, PARTITION_STOP, 
PARTITION_ID, OTHER, OTHER_TAG, DISTRIBUTION, cpu_cost, io_cost, access_predicates, filter_predicates 
FROM SYS.V_$SQL_PLAN
where hash_value = '{0}'   
and address = '{1}'
ORDER BY ID     ";

        /// <summary>
        /// WHERE 1=2 yields zero rows, so the caller reports that no plan data is available.
        /// </summary>
        private static string CacheExplainSql8i = 
@"SELECT NULL TIMESTAMP, 'TOAD_STATEMENT_ID'  STATEMENT_ID, NULL ID, NULL PARENT_ID, NULL OPERATION, NULL OPTIONS, NULL OPTIMIZER, NULL OBJECT_NODE, 
NULL OBJECT_OWNER, NULL OBJECT_NAME, 1 OBJECT_TYPE, 1 OBJECT_INSTANCE, ' ' REMARKS, NULL SEARCH_COLUMNS, NULL POSITION, NULL COST, NULL CARDINALITY, NULL BYTES, 
NULL PARTITION_START, NULL PARTITION_STOP, NULL PARTITION_ID, NULL OTHER, NULL OTHER_TAG, NULL DISTRIBUTION, NULL cpu_cost, NULL io_cost, NULL access_predicates, NULL filter_predicates 
FROM DUAL 
WHERE 1=2";

        public static readonly Sql GetRecursiveExplain = new Sql(typeof(OracleExplainSql), "GetRecursiveExplain", "Select recursive results from explain plan table.");
				public static readonly Sql TableExists = new Sql(typeof(OracleExplainSql), "TableExists", "Can select from a table and returns integer 1");
        public static readonly Sql CreateExplainTable = new Sql(typeof(OracleExplainSql), "CreateExplainTable", "Create an explain plan table");
        public static readonly Sql TempTableType = new Sql(typeof(OracleExplainSql), "TempTableType", "Determine temporary table type");
    }
}
