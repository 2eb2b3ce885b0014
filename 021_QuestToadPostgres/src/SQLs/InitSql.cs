/*
 * Registers PostgreSQL statement text with shared Sql entries, each keyed by provider type and
 * minimum version. InitSql.Init fills the common entries, then calls the item classes' own SQL
 * setup, connection setup and PgSQLs.Init. PgSQLs owns the constraint and serial-sequence entries,
 * and SelectStatements holds the raw text. In that text, ? marks a positional parameter bound by
 * the caller in order. The TRUNCATE template is instead filled by string.Format.
 */
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Postgres.SQLs
{
    public static class InitSql
    {
        #region Methods

        public static void Init()
        {
            // In Actions.TruncateTable, {0} is replaced by the object name. For example, a name of
            // public.orders gives TRUNCATE TABLE public.orders.
            CommonSql.TruncateTable.Add("TRUNCATE TABLE {0}", PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            // The templates are stored exactly as written. Schema and table fill the first two
            // slots, and the limited select takes its row limit in a third, unquoted slot.
            CommonSql.SelectTableData.Add("SELECT * FROM {{Quote(?)}}.{{Quote(?)}}", PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            CommonSql.SelectTableDataLimited.Add("SELECT  * FROM {{Quote(?)}}.{{Quote(?)}}  lIMIT {{Unquote(?)}}", PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            CommonSql.TableRowCount.Add("SELECT COUNT(*) FROM {{Quote(?)}}.{{Quote(?)}}", PostgresProvider.PostgresType, PostgresProvider.MinVersion);

            // Materialized views are registered as a list query by schema and a column query
            // filtered to relkind 'm'.
            string sqlMVList = SQLs.SelectStatements.MaterializedViewList;
            CommonSql.ListMaterializedListViews.Add(sqlMVList, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            CommonSql.DescribeTableColumns.Add(SQLs.SelectStatements.MvColumnListSql, PostgresProvider.PostgresType, PostgresProvider.MinVersion);

            // The materialized-view script item registers its own statements here.
            Trl.MaterializedViews.MvScriptTrl.InitSql();

            // Sequences are listed per schema from information_schema, and indexes per schema from
            // the catalog query.
            CommonSql.ListSequences.Add(SQLs.SelectStatements.SequenceListSql, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            CommonSql.ListIndexes.Add(SQLs.SelectStatements.IndexList, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            

            // The connection setup and each item's InitSql run only from this method, once the
            // loader reaches the data step.
            PostgresToadConnection.Init();
            Trl.Sequences.SequenceInfoTrl.InitSql();
            Trl.Tables.TableInfoTrl.InitSql();
            Trl.Tables.TableTrl.InitSql();
            Trl.Sequences.TableSequenceTrl.InitSql();
            Trl.Tables.TableIndexesListTrl.IntitSql();
            Trl.DataTypes.DataTypeListTrl.InitSql();
            Trl.Indexes.IndexInfoTrl.InitSql();
            // Registers the constraint and serial-sequence statements that PgSQLs exposes to the
            // table items.
            PgSQLs.Init();
            Trl.Tables.TableListNumberOfRowsTrl.InitSql();

        }

        #endregion
    }


    /// <summary>
    /// Named Sql entries specific to this provider. Their PostgreSQL text is added only when Init
    /// runs.
    /// </summary>
    public class PgSQLs
    {
        public static readonly Sql TableUniqueConstraints =
            new Sql(typeof(PgSQLs), "TableUniqueConstraints", "List of unique constraints for table.");
        public static readonly Sql TableCheckConstraints =
            new Sql(typeof(PgSQLs), "TableCheckConstraints", "List of check constraints for table.");
        public static readonly Sql TableFKConstraints =
            new Sql(typeof(PgSQLs), "TableFKConstraints", "List of foreign key constraints for table.");

        /// <summary>
        /// Backed by GetSequenceForTable, which finds the sequences tied to a table's columns.
        /// </summary>
        public static readonly Sql TableCheckForSerialType =
            new Sql(typeof(PgSQLs), "TableCheckForSerialType", "List sequences bind to the table.");

        public static void Init()
        {
            TableUniqueConstraints.Add(SelectStatements.TableUniqueConstraints, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            TableCheckConstraints.Add(SelectStatements.TableCheckConstraints, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            TableFKConstraints.Add(SelectStatements.TableFKConstraints, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
            TableCheckForSerialType.Add(SelectStatements.GetSequenceForTable, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }

    }


    /// <summary>
    /// Raw PostgreSQL text referenced by the registrations above. Every ? is a positional
    /// parameter, bound in the order it appears.
    /// </summary>
    internal static class SelectStatements
    {
        /// <summary>
        /// Takes one schema parameter and skips system and toast schemas. relkind 'm' keeps only
        /// materialized views, returned as schema, name, owner and kind, sorted.
        /// </summary>
        internal static string MaterializedViewList = @"select nsp.nspname as object_schema,
       cls.relname as object_name, 
       rol.rolname as owner, 
       cls.relkind::text
from pg_class cls
  join pg_roles rol on rol.oid = cls.relowner
  join pg_namespace nsp on nsp.oid = cls.relnamespace
where nsp.nspname not in ('information_schema', 'pg_catalog')
  and nsp.nspname not like 'pg_toast%'
and cls.relkind = 'm'
--   and rol.rolname = current_user  --- remove this if you want to see all objects
and nsp.nspname  = ?
order by nsp.nspname, cls.relname;";




        /// <summary>
        /// Takes schema, then view name. attnum &gt; 0 drops system columns and attisdropped drops
        /// removed columns. Rows come back in column order with a formatted type and a not-null
        /// flag.
        /// </summary>
        internal static string MvColumnListSql = @"SELECT a.attname as  col_name,
       pg_catalog.format_type(a.atttypid, a.atttypmod) as data_type,
       a.attnotnull as not_null
FROM pg_catalog.pg_attribute a
  JOIN pg_catalog.pg_class t on a.attrelid = t.oid
  JOIN pg_catalog.pg_namespace s on t.relnamespace = s.oid
WHERE a.attnum > 0 
  AND NOT a.attisdropped
  AND s.nspname = ? --<< change to the schema your MV is in 
  AND t.relname = ? --<< replace with the name of the MV 
  AND t.relkind = 'm'
ORDER BY a.attnum";

        /// <summary>
        /// pg_get_viewdef returns the view's defining query, not a full CREATE statement. Takes
        /// schema, then view name.
        /// </summary>
        internal static string CreateMVScriptSql = @"select pg_catalog.pg_get_viewdef(cls.oid) source, 
 nsp.nspname as object_schema,
       cls.relname as object_name, 
       rol.rolname as owner, 
       cls.relkind::text
from pg_catalog.pg_class cls
  join pg_catalog.pg_roles rol on rol.oid = cls.relowner
  join pg_catalog.pg_namespace nsp on nsp.oid = cls.relnamespace
where nsp.nspname not in ('information_schema', 'pg_catalog')
  and nsp.nspname not like 'pg_toast%'
and cls.relkind = 'm'
--   and rol.rolname = current_user  --- remove this if you want to see all objects
and nsp.nspname  = ?
       AND cls.relname = ?
order by nsp.nspname, cls.relname";

        internal static string SequenceListSql = @"SELECT * FROM information_schema.sequences
        WHERE sequence_schema = ?";
        /// <summary>
        /// Takes four parameters: the sequence name as regclass text twice (for the comment), then
        /// schema and name. A sequence with no comment yields ''.
        /// </summary>
        internal static string SequenceInfoSql = @"SELECT sequence_schema as ""Schema"", sequence_name as ""Name"", data_type as ""Type"", start_value as ""Start value"", 
minimum_value as ""Minimum value"", maximum_value as ""Maximum value"", ""increment"" as ""Increment"", cycle_option as ""Cycle?"",
CASE WHEN obj_description(?::regclass) is Null THEN '' 
ELSE obj_description(?::regclass)
END as ""Comment""
FROM information_schema.sequences
WHERE sequence_schema = ?
AND sequence_name = ? ";

        /// <summary>
        /// Takes five parameters: the regclass text twice for the comment, once more for the size,
        /// then schema and name. reltuples is the planner's row estimate. The relkind filter is
        /// commented out, so any relation kind matches.
        /// </summary>
        internal static string TableInfoSql =
@"SELECT
  s.nspname as ""Schema"" ,
  t.relname  as ""Name""  ,
  t.reltuples as ""Number of rows (estimate)"",
  CASE WHEN t.relpersistence = 'p' THEN 'permanent'
    WHEN t.relpersistence = 't' THEN 'temporary'
    WHEN t.relpersistence = 'u' THEN 'unlogged'
    ELSE 'unknown'
    END as ""Table type"",
CASE WHEN obj_description(?::regclass) is Null THEN '' 
ELSE obj_description(?::regclass)
END as ""Comment"",
    pg_size_pretty(pg_total_relation_size(?) ) as ""Size""
FROM pg_catalog.pg_class t
  JOIN pg_catalog.pg_namespace s on t.relnamespace = s.oid
WHERE s.nspname = ? -- << change to the schema your MV is in 
  AND t.relname = ? -- << replace with the name of the MV 
--  AND t.relkind = 'm'";

        /// <summary>
        /// Takes one parameter, the sequence as regclass text. It returns the table columns the
        /// sequence depends on; refobjsubid &gt; 0 keeps column-level dependencies only.
        /// </summary>
        internal static string SequenceIsUsedIn = @"SELECT 
s.nspname as ""Schema"" ,
 t.relname  as ""Name"" ,
-- d.refobjid::regclass ""Name_1"",
 a.attname ""Attribute Name""
FROM pg_depend    d
JOIN   pg_attribute a ON a.attrelid = d.refobjid
                   AND a.attnum   = d.refobjsubid
join pg_catalog.pg_class t on d.refobjid = t.oid
join pg_catalog.pg_namespace s on t.relnamespace = s.oid
WHERE d.objid = ?::regclass-- your sequence here
AND    d.refobjsubid > 0
AND d.classid = 'pg_class'::regclass";



        #region PgSqls

        /// <summary>
        /// Builds the type list for a fixed set of built-in types. Each type contributes its
        /// formatted name and its internal name, and UNION merges rows that are identical. For
        /// example, int4 gives two rows ("integer", "int4") and ("int4", "int4"), while text gives
        /// one row. Literal rows add decimal, the serial types, and char mapped to bpchar.
        /// HAS_TYPMOD is 'true' when the type has a typmod input function.
        /// </summary>
        internal static string DataTypesListSql =
            @"select * from
(
  select pg_catalog.format_type(t.oid, NULL), t.typname, 0, null, case when t.typmodin != 0 then 'true' else 'false' end
  from pg_catalog.pg_type t
  union
  select t.typname, t.typname, 0, null, case when t.typmodin != 0 then 'true' else 'false' end
  from pg_catalog.pg_type t
) as tmp (TYPE_NAME, NAME, DATA_TYPE, CREATE_PARAMS, HAS_TYPMOD)
where
  tmp.NAME in ('bit', 'bool', 'bpchar', 'bytea', 'date', 'daterange', 'float4', 'float8', 'int2', 'int4', 'int4range',
    'int8', 'int8range', 'interval', 'money', 'numeric', 'numrange', 'text', 'time', 'timestamp', 'timestamptz', 'timetz',
    'tsquery', 'tsrange', 'tstzrange', 'tsvector', 'uuid', 'varbit', 'varchar', 'xml')
union all
select * from
(
  values
    ('decimal', 'decimal', 0, null, 'true'),
    ('smallserial', 'smallserial', 0, null, 'false'),
    ('serial', 'serial', 0, null, 'false'),
    ('bigserial', 'bigserial', 0, null, 'false'),
    ('char', 'bpchar', 0, null, 'true')
) as tmp
order by TYPE_NAME;";

        /// <summary>
        /// Takes schema, then table. The join yields one row per constraint column, and grouping
        /// folds them back into one row per constraint. A unique constraint on a and b reports its
        /// columns joined with "; ". bool_and merges the repeated flags.
        /// </summary>
        internal static string TableUniqueConstraints =
            @"select
  co.conname as constraint_name,
  bool_and(co.condeferrable) as is_deferrable,
  bool_and(co.condeferred) as is_deferred,
  string_agg(at.attname, '; ') as column_name
from
  pg_catalog.pg_class cl
  inner join
  pg_catalog.pg_namespace ns on cl.relnamespace = ns.oid
  inner join
  pg_catalog.pg_attribute at on at.attrelid = cl.oid,
  pg_catalog.pg_constraint co
where
  ns.nspname = ? and
  cl.relname = ? and
  co.conrelid = cl.oid and
  co.contype = 'u' and
  at.attnum = any(co.conkey)
group by constraint_name;";

        /// <summary>
        /// Takes schema, then table. It returns one row per check constraint, with its expression
        /// rebuilt by pg_get_expr.
        /// </summary>
        internal static string TableCheckConstraints =
            @"select
  co.conname as constraint_name,
  co.condeferrable as is_deferrable,
  co.condeferred as is_deferred,
  pg_get_expr(co.conbin, co.conrelid) as expression
from
  pg_catalog.pg_class cl
  inner join
  pg_catalog.pg_namespace ns on cl.relnamespace = ns.oid,
  pg_catalog.pg_constraint co
where
  ns.nspname = ? and
  cl.relname = ? and
  co.conrelid = cl.oid and
  co.contype = 'c';";

        /// <summary>
        /// Takes schema, then table. Local columns come from conkey and referenced columns from
        /// confkey. The update, delete and match columns hold pg_constraint's single-letter codes.
        /// </summary>
        internal static string TableFKConstraints =
            @"select
  co.conname as constraint_name,
  ns1.nspname as fk_namespace,
  cl1.relname as fk_table,
  at1.attname as fk_column,
  ns2.nspname as pk_namespace,
  cl2.relname as pk_name,
  at2.attname as pk_column,
  co.condeferrable as is_deferrable,
  co.condeferred as is_deferred,
  co.confupdtype as update_action,
  co.confdeltype as delete_action,
  co.confmatchtype as match_type
from
  pg_catalog.pg_constraint co,
  pg_catalog.pg_class cl1
  inner join
  pg_catalog.pg_namespace ns1 on cl1.relnamespace = ns1.oid
  inner join
  pg_catalog.pg_attribute at1 on at1.attrelid = cl1.oid,
  pg_catalog.pg_class cl2
  inner join
  pg_catalog.pg_namespace ns2 on cl2.relnamespace = ns2.oid
  inner join
  pg_catalog.pg_attribute at2 on at2.attrelid = cl2.oid
where
  ns1.nspname = ? and
  cl1.relname = ? and
  co.conrelid = cl1.oid and
  co.contype = 'f' and
  at1.attnum = any(co.conkey) and
  cl2.oid = co.confrelid and
  at2.attnum = any(co.confkey);";

        /// <summary>
        /// Takes the table as regclass text. generate_subscripts yields zero-based positions for
        /// indkey, while pg_get_indexdef numbers key columns from 1, hence k + 1. Each entry in
        /// Columns is a column name or an index expression.
        /// </summary>
        internal static string TableIndexList = @"SELECT
nsp.nspname as ""Schema"" ,
i.relname as ""Name"",
case when idx.indisprimary then 'yes'
else 'no' end as ""Primary"",
case when idx.indisunique then 'yes'
else 'no' end as ""Unique"",
--      i.relowner as ""Owner"",
--      idx.indrelid::regclass as ""table name"",
       am.amname as ""Access method"",
 --      idx.indkey,
       ARRAY(
       SELECT pg_get_indexdef(idx.indexrelid, k + 1, true)
       FROM generate_subscripts(idx.indkey, 1) as k
       ORDER BY k
       ) as ""Columns""
--     , idx.indexprs IS NOT NULL as indexprs,
--       idx.indpred IS NOT NULL as indpred
FROM   pg_index as idx
JOIN   pg_class as i ON     i.oid = idx.indexrelid
join pg_namespace nsp on nsp.oid = i.relnamespace
JOIN   pg_am as am ON     i.relam = am.oid
where nsp.nspname<> 'pg_catalog'
and indrelid = ?::regclass 
order by ""Name"" ";

        /// <summary>
        /// Same column listing as above, but filtered by one schema parameter instead of a table.
        /// It also adds the owner oid and the indexed table.
        /// </summary>
        internal static string IndexList = @"SELECT
nsp.nspname as ""Schema"" ,
i.relname as ""Name"",
i.relowner as ""Owner"",
case when idx.indisprimary then 'yes'
else 'no' end as ""Primary"",
case when idx.indisunique then 'yes'
else 'no' end as ""Unique"",
   idx.indrelid::regclass as ""Table"",
   am.amname as ""Access method"",
       ARRAY(
       SELECT pg_get_indexdef(idx.indexrelid, k + 1, true)
       FROM generate_subscripts(idx.indkey, 1) as k
       ORDER BY k
       ) as ""Columns""
--     , idx.indexprs IS NOT NULL as indexprs,
--       idx.indpred IS NOT NULL as indpred
FROM   pg_index as idx
JOIN   pg_class as i ON     i.oid = idx.indexrelid
join pg_namespace nsp on nsp.oid = i.relnamespace
JOIN   pg_am as am ON     i.relam = am.oid
where nsp.nspname<> 'pg_catalog'
and nsp.nspname  = ?
-- indrelid = ?::regclass 
order by ""Name"" ";

        /// <summary>
        /// Takes schema, then index name, and returns the same shape as the list query without the
        /// owner.
        /// </summary>
        internal static string IndexInfo = @"SELECT
 nsp.nspname as ""Schema"" ,
 i.relname as ""Name"",
-- i.relowner as ""Owner"",
case when idx.indisprimary then 'yes'
else 'no' end as ""Primary"",
case when idx.indisunique then 'yes'
else 'no' end as ""Unique"",
   idx.indrelid::regclass as ""Table"",
   am.amname as ""Access method"",
       ARRAY(
       SELECT pg_get_indexdef(idx.indexrelid, k + 1, true)
       FROM generate_subscripts(idx.indkey, 1) as k
       ORDER BY k
       ) as ""Columns""
--     , idx.indexprs IS NOT NULL as indexprs,
--       idx.indpred IS NOT NULL as indpred
FROM   pg_index as idx
JOIN   pg_class as i ON     i.oid = idx.indexrelid
join pg_namespace nsp on nsp.oid = i.relnamespace
JOIN   pg_am as am ON     i.relam = am.oid
where nsp.nspname<> 'pg_catalog'
and nsp.nspname  = ?
and i.relname = ?
-- indrelid = ?::regclass 
-- order by ""Name""
";

        /// <summary>
        /// Takes one schema parameter. It returns the estimated row count of every relation in that
        /// schema, since there is no relkind filter.
        /// </summary>
        internal static string NumberOfRowsInfo = @"SELECT
  s.nspname ,
  t.relname  as name1 ,
  t.reltuples as rows1
 -- ,  pg_size_pretty(pg_total_relation_size( ? ) as size1
FROM pg_catalog.pg_class t
  JOIN pg_catalog.pg_namespace s on t.relnamespace = s.oid
WHERE s.nspname = ? 
  ";

        #region Sequences



        /// <summary>
        /// Lists sequences that depend on columns of one table, given its schema and name (an index on a
        /// column depends on it too, so only sequences are joined).
        /// </summary>
        internal static string GetSequenceForTable =
    @"SELECT 
  s.nspname as ""Schema"" ,
  t.relname  as ""Name"" ,
  a.attname ""Column Name"",
  d.objid::regclass ""Sequence""
FROM pg_depend    d
JOIN   pg_attribute a ON a.attrelid = d.refobjid
                   AND a.attnum   = d.refobjsubid
join pg_catalog.pg_class t on d.refobjid = t.oid
join pg_catalog.pg_class sq on d.objid = sq.oid and sq.relkind = 'S'
join pg_catalog.pg_namespace s on t.relnamespace = s.oid
WHERE
-- d.objid = ?::regclass-- your sequence here
-- AND
d.refobjsubid > 0
AND d.classid = 'pg_class'::regclass
AND s.nspname  = ? -- 'sample_dev'
AND t.relname  = ? -- 'test_serial' ";

        /// <summary>
        /// Takes one object name as regclass text and returns null when the object has no comment.
        /// </summary>
        internal static string GetTableComment = "select obj_description(?::regclass)";

        #endregion







        #endregion
    }
}
