/*
 * Builds the dependency tree of a DB2 table: which catalog objects the table uses and which
 * objects use it, on both DB2 (LUW) and DB2ZOS connections. Init fills a set of shared Sql objects
 * once, and each is keyed by platform tag and version string, with extra texts attached through
 * Add. GenerateDependUses and GenerateDependUsedBy pick the queries that suit the connection type
 * and version and wrap each in a child node under Location. They pass the same two-element
 * schema/name array and the QueryDone callback to every node. QueryDone renames and hides columns
 * in each result so that the grid output from the different catalogs looks the same. IsPartitioned
 * runs one direct catalog query, caches the answer until InvalidateCache, and decides whether the
 * LUW tablespace node uses the per-partition query.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Data;
using Quest.Toad.DB2.Queries;
using System.Collections.Generic;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.LiveCache;

namespace Quest.Toad.DB2.Trl.Table
{
	/// <summary>
	/// Dependency node for one table, addressed by its trl string; Clone copies the cached
	/// partition flags so a copy does not query the catalog again.
	/// </summary>
	internal sealed class TableDependencyTrl : DB2DependencyTrl, ITrlImages, ICloneable
	{
		/// <summary>
		/// Every static Sql below is shared by all instances and stays null until Init runs. Each
		/// holds one or more query texts, each paired with a platform tag ("DB2" or "DB2ZOS") and a
		/// version string. LUW texts return schema, name, specificname and type, sorted by "order
		/// by 4, 1, 2". Most z/OS "uses" texts return owner, name and type, sorted by "order by 3,
		/// 1, 2", because type is their third column.
		/// </summary>
		private static Sql sqlUsedBySecurityPolicy;
		private static Sql sqlUsedByAuditPolicy;
		private static Sql sqlUsesSchema;
		private static Sql sqlUsesTableDep;
		private static Sql sqlUsesFunction;
		private static Sql sqlUsesTablespace;
		private static Sql sqlUsesPartTablespace;
		private static Sql sqlUsesUserType;
		private static Sql sqlUsesForeignKey;
		private static Sql sqlUsesSequence;
		private static Sql sqlUsesScopeTable;
		private static Sql sqlUsesDistinctType;
		private static Sql sqlUsesProcedure;
		private static Sql sqlUsesAuxTable;
		private static Sql sqlUsesDatabase;
		private static Sql sqlUsedByTableDep;
		private static Sql sqlUsedByRowPermission;
		private static Sql sqlUsedByMasks;
		private static Sql sqlUsedByForeignKey;
		private static Sql sqlUsedByConstraint;
		private static Sql sqlUsedByIndex;
		private static Sql sqlUsedByTrigger;
		private static Sql sqlUsedByPackage;
		private static Sql sqlUsedByAlias;
		private static Sql sqlUsedByFunction;
		private static Sql sqlUsedByProcedure;
		private static Sql sqlUsedByNativeSQLProcedure;
		private static Sql sqlUsedByPlSqlPackage;
		private static Sql sqlUsedByRoutine;
		private static Sql sqlUsedBySynonym;
		private static Sql sqlUsedByTable;
		private static Sql sqlUsedByPlan;
		private static Sql sqlUsedByView;
		private static Sql sqlUsedByRowPermissionZos;
		private static Sql sqlUsedByMasksZos;
		private static Sql sqlUsedByUsageList;
		private static Sql sqlUsedByDataType;
		private static Sql sqlUsedByFKConstraintZos;

		/// <summary>
		/// Two-element array of schema then object name, parsed from the trl string in the
		/// constructor. It is passed unchanged as the bind values to every dependency query this
		/// instance creates.
		/// </summary>
		private readonly object[] parameters;
		/// <summary>
		/// True once IsPartitioned has settled its answer, so later reads skip the catalog query;
		/// InvalidateCache clears it.
		/// </summary>
		private bool partitionedChecked;
		/// <summary>
		/// Cached result of the partition check; it stays false unless the LUW query found exactly
		/// one matching row with a null TBSPACE and type 'T'.
		/// </summary>
		private bool isPartitioned;

		/// <summary>
		/// Must run before either Generate method, because those pass these static fields straight
		/// to TrlUtil. The null check on sqlUsesSchema makes every call after the first do nothing.
		/// </summary>
		public static void Init()
		{
			if (sqlUsesSchema == null)
			{
				// Registered under the "DB2" tag with version "9", which matches the Major >= 9
				// gate in GenerateDependUsedBy. It joins the table's SECPOLICYID to
				// SYSCAT.SECURITYPOLICIES, so a table with no policy yields no row.
				sqlUsedBySecurityPolicy = new Sql(typeof(TableDependencyTrl), "UsesSecurityPolicy", "Uses Security Policy",
					"select p.SECPOLICYNAME as \"NAME\", 'Security policies' as \"OBJECT TYPE\", tabname, tabschema from syscat.tables a " +
					"inner join SYSCAT.SECURITYPOLICIES p on a.SECPOLICYID = p.SECPOLICYID " +
					"where a.TABSCHEMA = ? AND tabname = ? " +
					"for fetch only with UR", "DB2", "9");

				// Same shape as the security policy query, joined on AUDITPOLICYID. Its version
				// string "9.5" matches the V95 gate in GenerateDependUsedBy.
				sqlUsedByAuditPolicy = new Sql(typeof(TableDependencyTrl), "UsesAuditPolicy", "Uses Audit Policy",
					"select p.AUDITPOLICYNAME as \"NAME\", 'Audit policies' as \"OBJECT TYPE\", tabname, tabschema from syscat.tables a " +
					"inner join SYSCAT.AUDITPOLICIES p on a.AUDITPOLICYID = p.AUDITPOLICYID " +
					"where a.TABSCHEMA = ? AND tabname = ? " +
					"for fetch only with UR", "DB2", "9.5");

				// Reads no catalog table at all: the VALUES row echoes the bound schema back as
				// the Name of a single 'Schema' entry. For schema APP and table T1 it returns one
				// row (null, 'APP', '', 'Schema'). The second marker is still declared so that the
				// two-value bind array lines up, even though that value is never selected.
				sqlUsesSchema = new Sql(typeof(TableDependencyTrl), "UsesSchema", "Uses Schema",
					" with " +
					" param (schema, name) as " +
					" ( values (cast(? as varchar(128)), cast(? as varchar(128))) )" +
					" select cast(null as varchar(128)) as Schema, cast(Schema as varchar(254)) as Name, " +
					" cast('' as varchar(128)) as SpecificName, 'Schema' as Type" +
					" from param" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Lists objects recorded in SYSCAT.TABDEP as bases of this table. Rows with BType
				// 'F' are left out here because sqlUsesFunction reports them with the routine name
				// resolved.
				sqlUsesTableDep = new Sql(typeof(TableDependencyTrl), "UsesTable", "Uses Table",
					" select BSchema as schema, cast(BName as varchar(254)) as name, cast('' as varchar(128)) as specificname, BType as type from Syscat.TabDep " +
					" where TabSchema = ? and TabName = ? and BType <> 'F'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");
				// The version 10.0 text adds the Tables.control column of each base object. A
				// union branch also adds the history table named in SYSCAT.PERIODS, typed 'T' with
				// an empty control. Both branches reuse @Parameters1/@Parameters2 instead of
				// adding more positional markers.
				sqlUsesTableDep.Add(
@"
select 
  t.BSchema as schema, 
  cast(t.BName as varchar(254)) as name,
  cast('' as varchar(128)) as specificname,
  t.BType as type, tab.control
 from Syscat.TabDep t, Syscat.Tables tab
where t.TabSchema = @Parameters1 and t.TabName = @Parameters2 and t.BType <> 'F'
  and t.BSchema = tab.TabSchema and t.BName = tab.TabName
union
select
  p.HISTORYTABSCHEMA as schema,
  cast(p.HISTORYTABNAME as varchar(254)) as name,
  cast('' as varchar(128)) as specificname,
  'T' as type, cast('' as char(1)) as control
from syscat.periods p
where p.TABSCHEMA = @Parameters1 and p.TABNAME = @Parameters2 
  and p.HISTORYTABNAME is not null
order by 4, 1, 2
for fetch only with UR", "DB2", "10.0");

				// The join matches TabDep.BName against Routines.SpecificName, so the displayed
				// name is the routine name while BName is carried as specificname. QueryDone later
				// merges the two into one label.
				sqlUsesFunction = new Sql(typeof(TableDependencyTrl), "UsesFunction", "Uses Function",
					" select BSchema as schema, cast(r.RoutineName as varchar(254)) as name, BName as specificname, 'Function' as type" +
					" from Syscat.TabDep, Syscat.Routines r" +
					" where TabSchema = ? and TabName = ? and BType = 'F' and " +
					" BSchema = r.RoutineSchema and BName = r.SpecificName" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Unions the data, index and long tablespace columns of the table's single
				// SYSCAT.TABLES row. Union removes duplicates, so a table keeping data, index and
				// long data in one tablespace TS1 yields just one 'Tablespace' row. Null index or
				// long tablespaces are filtered out.
				sqlUsesTablespace = new Sql(typeof(TableDependencyTrl), "UsesTablespace", "Uses Tablespace",
					" select distinct cast(null as varchar(128)) as schema, cast(TbSpace as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type" +
					" from Syscat.Tables T" +
					" where Tabschema = cast(@Parameters1 as varchar(128)) and Tabname = cast(@Parameters2 as varchar(128))" +
					" union" +
					" select cast(null as varchar(128)) as schema, cast(Index_TbSpace as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type from Syscat.Tables T" +
					" where Tabschema = cast(@Parameters1 as varchar(128)) and Tabname = cast(@Parameters2 as varchar(128))" +
					" and Index_TbSpace is not null" +
					" union" +
					" select cast(null as varchar(128)) as schema, cast(Long_TbSpace as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type from Syscat.Tables T" +
					" where Tabschema = cast(@Parameters1 as varchar(128)) and Tabname = cast(@Parameters2 as varchar(128))" +
					" and Long_TbSpace is not null" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Used instead of sqlUsesTablespace when IsPartitioned is true. It gathers each
				// data partition's tablespace from SYSCAT.DATAPARTITIONS, the table-level index
				// tablespace, and any partition long tablespace whose id differs from that
				// partition's data tablespace id.
				sqlUsesPartTablespace = new Sql(typeof(TableDependencyTrl), "UsesPartTablespace", "Uses Partition Tablespace",
					" select distinct cast(null as varchar(128)) as schema, cast(TbSpace as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type" +
					" from syscat.tablespaces" +
					" where tbspaceid in (" +
					" select tbspaceid from syscat.datapartitions" +
					" where tabschema = cast(@Parameters1 as varchar(128)) and tabname = cast(@Parameters2 as varchar(128)) )" +
					" union" +
					" select cast(null as varchar(128)) as schema, cast(Index_TbSpace as varchar(254)) as name," +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type from Syscat.Tables T" +
					" where Tabschema = cast(@Parameters1 as varchar(128)) and Tabname = cast(@Parameters2 as varchar(128))" +
					" and Index_TbSpace is not null" +
					" union" +
					" select distinct cast(null as varchar(128)) as schema, cast(ts.tbspace as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type from syscat.datapartitions dp, syscat.tablespaces ts" +
					" where dp.long_tbspaceid <> dp.tbspaceid and ts.tbspaceid = dp.long_tbspaceid" +
					" and dp.tabschema = cast(@Parameters1 as varchar(128)) and dp.tabname = cast(@Parameters2 as varchar(128))" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");
				// The version 9.7 text adds one more branch that resolves INDEX_TBSPACEID of each
				// data partition through SYSCAT.TABLESPACES. Partitioned indexes therefore show
				// their per-partition tablespaces too.
				sqlUsesPartTablespace.Add(
					" select distinct cast(null as varchar(128)) as schema, cast(TbSpace as varchar(254)) as name," +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type" +
					" from syscat.tablespaces" +
					" where tbspaceid in (" +
					" select tbspaceid from syscat.datapartitions" +
					" where tabschema = cast(@Parameters1 as varchar(128)) and tabname = cast(@Parameters2 as varchar(128)) )" +
					" union" +
					" select cast(null as varchar(128)) as schema, cast(TbSpace as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type " +
					" from syscat.tablespaces " +
					" where tbspaceid in ( select index_tbspaceid from syscat.datapartitions " +
					" where tabschema = cast(@Parameters1 as varchar(128)) and tabname = cast(@Parameters2 as varchar(128)) ) " +
					" union " +
					" select cast(null as varchar(128)) as schema, cast(Index_TbSpace as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type from Syscat.Tables T" +
					" where Tabschema = cast(@Parameters1 as varchar(128)) and Tabname = cast(@Parameters2 as varchar(128))" +
					" and Index_TbSpace is not null" +
					" union" +
					" select distinct cast(null as varchar(128)) as schema, cast(ts.tbspace as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Tablespace' as type from syscat.datapartitions dp, syscat.tablespaces ts" +
					" where dp.long_tbspaceid <> dp.tbspaceid and ts.tbspaceid = dp.long_tbspaceid" +
					" and dp.tabschema = cast(@Parameters1 as varchar(128)) and dp.tabname = cast(@Parameters2 as varchar(128))" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "9.7");


				// Walks the table's columns to their data types and excludes MetaType 'S'. It
				// labels 'T' as Distinct Type and 'R' as Structured Type; any other MetaType falls
				// through the CASE without ELSE and gets a null type.
				sqlUsesUserType = new Sql(typeof(TableDependencyTrl), "UsesUserType", "Uses User Type",
					" select D.TypeSchema as schema, cast(D.TypeName as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, (case (D.MetaType)" +
					"   when 'T' then 'Distinct Type'" +
					"   when 'R' then 'Structured Type'" +
					" end) as Type" +
					" from Syscat.DataTypes D, Syscat.Columns C" +
					" where C.TabSchema = ? and C.TabName = ?" +
					" and C.TypeName = D.TypeName and C.TypeSchema = D.TypeSchema" +
					" and D.MetaType != 'S'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Parent tables reached through this table's foreign keys, typed with the parent's
				// Tables.Type. The version 10.0 text below is the same query with T.control added.
				sqlUsesForeignKey = new Sql(typeof(TableDependencyTrl), "UsesForeignKey", "Uses Foreign Key",
					" select R.RefTabSchema as schema, cast(R.RefTabName as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, T.Type as type from Syscat.References R, Syscat.Tables T " +
					" where R.TabSchema = ? and R.TabName = ?" +
					" and R.RefTabSchema = T.TabSchema and R.RefTabName = T.TabName" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");
				sqlUsesForeignKey.Add(
					" select R.RefTabSchema as schema, cast(R.RefTabName as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, T.Type as type, T.control from Syscat.References R, Syscat.Tables T " +
					" where R.TabSchema = ? and R.TabName = ?" +
					" and R.RefTabSchema = T.TabSchema and R.RefTabName = T.TabName" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "10.0");

				// Sequences tied to this table's identity columns, found by joining
				// SYSCAT.COLIDENTATTRIBUTES to SYSCAT.SEQUENCES on SEQID.
				sqlUsesSequence = new Sql(typeof(TableDependencyTrl), "UsesSequence", "Uses Sequence",
					" select SeqSchema as schema, cast(SeqName as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Sequence' as type" +
					" from Syscat.ColidentAttributes A, Syscat.Sequences S" +
					" where A.Tabschema = ? and A.Tabname = ? and A.Seqid = S.Seqid" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Tables named as the scope of this table's reference-typed columns. The NOT IN
				// against SYSDUMMY1 removes the table itself, so a column scoped to its own table
				// adds no self-dependency.
				sqlUsesScopeTable = new Sql(typeof(TableDependencyTrl), "UsesScopeTable", "Uses Scope Table",
					" select t.tabschema as schema, cast(t.tabname as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Table' as type" +
					" from syscat.columns c, syscat.tables t" +
					" where (c.tabschema, c.tabname) = (cast(@Parameters1 as varchar(128)), cast(@Parameters2 as varchar(128)))" +
					" and (t.tabschema, t.tabname) = (c.scope_tabschema, c.scope_tabname)" +
					" and (t.tabschema, t.tabname) not in (select cast(@Parameters1 as varchar(128)), cast(@Parameters2 as varchar(128)) from sysibm.sysdummy1)" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Reverse of sqlUsesTableDep: TABDEP rows whose base is this table, limited to
				// BType 'T' or 'U' in this first text. The 9.7 text widens the list to include
				// 'G'.
				sqlUsedByTableDep = new Sql(typeof(TableDependencyTrl), "UsedByTabDep", "Used By TabDep",
					" select TabSchema as schema, cast(TabName as varchar(254)) as name, cast('' as varchar(128)) as specificname, DType as type" +
					" from Syscat.TabDep" +
					" where BSchema = ? and BName = ?" +
					" and BType in ('T', 'U')" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// One row per SYSCAT.CONTROLS entry of type 'R' on the table. Both sides are
				// compared after RTRIM, and constant filler columns pad out the row shape.
				sqlUsedByRowPermission = new Sql(typeof(TableDependencyTrl), "UsedByRowPermission", "Used By Row Permission",
										" SELECT 'RowPermissions' AS \"OBJECT TYPE\", SYSIBM.RTRIM(CONTROLSCHEMA) AS SCHEMA, SYSIBM.RTRIM(CONTROLNAME) AS NAME, 'T' AS BTYPE, SYSIBM.RTRIM(TABSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(TABNAME) AS BNAME, SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME FROM SYSCAT.CONTROLS WHERE CONTROLTYPE LIKE 'R' AND SYSIBM.RTRIM(TABSCHEMA) = ? AND SYSIBM.RTRIM(TABNAME) = ? FOR READ ONLY WITH UR", "DB2", "10.0");

				// Identical to the row permission query except that it filters CONTROLTYPE 'C' and
				// labels rows 'Masks'.
				sqlUsedByMasks = new Sql(typeof(TableDependencyTrl), "UsedByMask", "Used By Mask",
										" SELECT 'Masks' AS \"OBJECT TYPE\", SYSIBM.RTRIM(CONTROLSCHEMA) AS SCHEMA, SYSIBM.RTRIM(CONTROLNAME) AS NAME, 'T' AS BTYPE, SYSIBM.RTRIM(TABSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(TABNAME) AS BNAME, SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME FROM SYSCAT.CONTROLS WHERE CONTROLTYPE LIKE 'C' AND SYSIBM.RTRIM(TABSCHEMA) = ? AND SYSIBM.RTRIM(TABNAME) = ? FOR READ ONLY WITH UR", "DB2", "10.0");

				sqlUsedByTableDep.Add(
					" select TabSchema as schema, cast(TabName as varchar(254)) as name, cast('' as varchar(128)) as specificname, DType as type" +
					" from Syscat.TabDep" +
					" where BSchema = ? and BName = ?" +
					" and BType in ('T', 'U', 'G')" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "9.7");
				// The version 10.0 text left-joins SYSCAT.TABLES so dependents with no table row
				// are kept, with a null control. It also unions tables whose SYSCAT.PERIODS entry
				// names this table as their history table, the mirror of the periods branch in
				// sqlUsesTableDep.
				sqlUsedByTableDep.Add(@"select
  td.TabSchema as schema, 
  cast(td.TabName as varchar(254)) as name, 
  cast('' as varchar(128)) as specificname, 
  td.DType as type, T.control
from Syscat.TabDep td
left outer join Syscat.Tables T on td.TabName = T.tabName and td.TabSchema = T.tabschema
where td.BSchema = @Parameters1 and td.BName = @Parameters2
  and BType in ('T', 'U', 'G')
union
select
  p.TABSCHEMA as schema,
  cast(p.TabName as varchar(254)) as name, 
  cast('' as varchar(128)) as specificname, 
  'T' as type, cast('' as char(1)) as control
from SYSCAT.PERIODS p
where p.HISTORYTABSCHEMA = @Parameters1 and p.HISTORYTABNAME = @Parameters2
order by 4, 1, 2
for fetch only with UR", "DB2", "10.0");


				// Child tables whose foreign keys reference this table. DISTINCT collapses a child
				// that has several foreign keys to this parent into one row.
				sqlUsedByForeignKey = new Sql(typeof(TableDependencyTrl), "UsedByForeignKey", "Used By Foreign Key",
				" select distinct R.Tabschema as schema, cast(R.Tabname as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, T.Type as type from Syscat.References R, Syscat.Tables T " +
					" where R.Reftabschema = ? and R.Reftabname = ?" +
					" and R.Tabschema = T.Tabschema and R.Tabname = T.Tabname" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");
				sqlUsedByForeignKey.Add(
					" select distinct R.Tabschema as schema, cast(R.Tabname as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, T.Type as type, T.control from Syscat.References R, Syscat.Tables T " +
					" where R.Reftabschema = ? and R.Reftabname = ?" +
					" and R.Tabschema = T.Tabschema and R.Tabname = T.Tabname" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "10.0");

				// Constraints defined on this table, with the table name carried in specificname.
				// The CASE maps P, F, K and U to labels, and t.TYPE is returned as version.
				sqlUsedByConstraint = new Sql(typeof(TableDependencyTrl), "UsedByConstraint", "Used By Constraint",
					" select cast(c.TabSchema as varchar(128)) as schema, cast(c.ConstName as varchar(254)) as name, " +
					" cast(c.TabName as varchar(128)) as specificname, (case (c.Type)" +
					"   when 'P' then 'Primary Key'" +
					"   when 'F' then 'Foreign Key'" +
					"   when 'K' then 'Check' when 'U' then 'Unique'" +
					" end) as Type, t.TYPE as version " +
					"from Syscat.TabConst c join SYSCAT.TABLES t on c.TABSCHEMA = t.TABSCHEMA and c.TABNAME = t.TABNAME " +
					" where c.TabSchema = ? and c.TabName = ?" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Indexes defined on this table, read from SYSCAT.INDEXES.
				sqlUsedByIndex = new Sql(typeof(TableDependencyTrl), "UsedByIndex", "Used By Index",
					" select IndSchema as schema, cast(IndName as varchar(254)) as name, cast('' as varchar(128)) as specificname, 'Index' as type" +
					" from Syscat.Indexes" +
					" where TabSchema = ? and TabName = ?" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Triggers defined on this table plus triggers recorded in SYSCAT.TRIGDEP as
				// depending on it. A trigger found both ways appears once because of the union;
				// the named markers let both branches share the two values.
				sqlUsedByTrigger = new Sql(typeof(TableDependencyTrl), "UsedByTrigger", "Used By Trigger",
					" select TrigSchema as schema, cast(TrigName as varchar(128)) as name, cast('' as varchar(128)) as specificname, " +
					" 'Trigger' as type from Syscat.Triggers where TabSchema = cast(@Parameters1 as varchar(128)) and TabName = cast(@Parameters2 as varchar(128))" +
					" union" +
					" select TrigSchema as schema, cast(TrigName as varchar(128)) as name, cast('' as varchar(128)) as specificname, " +
					" 'Trigger' as type from Syscat.TrigDep" +
					" where BType in ('S', 'U', 'H', 'T', 'L') and" +
					" BSchema = cast(@Parameters1 as varchar(128)) and BName = cast(@Parameters2 as varchar(128))" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Non-system functions (Origin neither 'S' nor 'T') that depend on the table. In
				// this 8.1 text, RoutineDep.RoutineName is matched against Routines.SpecificName.
				sqlUsedByFunction = new Sql(typeof(TableDependencyTrl), "UsedByFunction", "Used By Function",
					" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Function' as Type" +
					" from Syscat.Routines" +
					" where (RoutineSchema, SpecificName ) in" +
					" (select RoutineSchema, RoutineName from Syscat.RoutineDep" +
					" where BSchema = ? and BName = ? and BType = 'T' )" +
					" and RoutineType = 'F' and Origin != 'S' and Origin != 'T'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");
				// The 9.0 text differs only in matching RoutineDep.SpecificName against
				// Routines.SpecificName.
				sqlUsedByFunction.Add(
					" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Function' as Type" +
					" from Syscat.Routines" +
					" where (RoutineSchema, SpecificName ) in" +
					" (select RoutineSchema, SpecificName from Syscat.RoutineDep" +
					" where BSchema = ? and BName = ? and BType = 'T' )" +
					" and RoutineType = 'F' and Origin != 'S' and Origin != 'T'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "9.0");

				// Two-step lookup: first the packages in SYSCAT.PACKAGEDEP that depend on this
				// table, then procedures whose SYSCAT.ROUTINEDEP rows depend on those packages
				// (BType 'K'). The 9.0 text below swaps RoutineName for SpecificName in the inner
				// select, as the function query does.
				sqlUsedByProcedure = new Sql(typeof(TableDependencyTrl), "UsedByProcedure", "Used By Procedure",
					" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as Type" +
					" from Syscat.Routines R where (RoutineSchema, SpecificName) in " +
					" (select RoutineSchema, RoutineName from Syscat.RoutineDep" +
					" where BName in" +
					" (select PkgName from Syscat.PackageDep where BSchema = ? and Bname = ? and BType = 'T') and BType = 'K' )" +
					" and  RoutineType = 'P' and Origin != 'S' and Origin != 'T'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");
				sqlUsedByProcedure.Add(
					" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as Type" +
					" from Syscat.Routines R where (RoutineSchema, SpecificName) in " +
					" (select RoutineSchema, SpecificName from Syscat.RoutineDep" +
					" where BName in" +
					" (select PkgName from Syscat.PackageDep where BSchema = ? and Bname = ? and BType = 'T') and BType = 'K' )" +
					" and  RoutineType = 'P' and Origin != 'S' and Origin != 'T'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "9.0");

				// z/OS only, gated in GenerateDependUsedBy at Major >= 9. It chains SYSPACKDEP (by
				// consistency token) to SYSPACKAGE and then to SYSROUTINES rows with origin 'N',
				// matching on collection, specific name and version.
				sqlUsedByNativeSQLProcedure = new Sql(typeof(TableDependencyTrl), "UsedByNativeSQLProcedure", "Used By Native SQL Procedure",
					" select SYSIBM.RTRIM(r.Schema) as schema, cast(r.name as varchar(254)) as name, cast(r.SpecificName as varchar(128)) as specificname, " +
					" 'Procedure' as Type, r.VERSION as VERSION from Sysibm.SysRoutines r" +
					" where r.origin = 'N' and (r.collid, r.specificname, r.version) in" +
					" ( select p.collid, p.name, p.version from sysibm.syspackage p" +
					" where (p.contoken) in" +
					" ( select d.dcontoken from sysibm.syspackdep d" +
					" where D.BQualifier = ? and D.BName = ? and D.BType = 'T' ) )" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "9.0");

				// Builds name as package name, a dot and version; for P1 version V1 that gives
				// 'P1.V1'. The specificname is built as a hex literal: a unique id whose HEX form
				// is ABCD becomes X'ABCD'.
				sqlUsedByPackage = new Sql(typeof(TableDependencyTrl), "UsedByPackage", "Used By Package",
					" select Pkgschema as schema, cast(SYSIBM.RTRIM(Pkgname) || '.' || SYSIBM.RTRIM(PkgVersion) as varchar(254)) as name, " +
					" cast('X''' || HEX(Unique_ID) || '''' as varchar(128)) as specificname, 'Package' as type from Syscat.Packagedep" +
					"  where Bschema = ? and Bname = ?" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Aliases whose base_tabschema/base_tabname point at this table (type 'A').
				sqlUsedByAlias = new Sql(typeof(TableDependencyTrl), "UsedByAlias", "Used By Alias",
					" select tabschema as schema, cast(SYSIBM.RTRIM(tabname) as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Alias' as type from syscat.tables" +
					" where base_tabschema = ? and base_tabname = ?" +
					" and type = 'A'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2", "8.1");

				// Usage lists defined on the table (OBJECTTYPE 'T'). It returns "OBJECT TYPE",
				// SCHEMA and NAME columns directly rather than a TYPE column.
				sqlUsedByUsageList = new Sql(typeof(TableDependencyTrl), "UsedByUsageList", "Used By Usage List",
					@"SELECT
  'USAGELIST' AS ""OBJECT TYPE"",
  SYSIBM.RTRIM(USAGELISTSCHEMA) AS SCHEMA,
  SYSIBM.RTRIM(USAGELISTNAME) AS NAME
FROM SYSCAT.USAGELISTS
WHERE OBJECTTYPE = 'T'
    AND OBJECTSCHEMA = ?
    AND OBJECTNAME = ?
FOR READ ONLY WITH UR", "DB2", "10.0");

				// Cursor and row types that depend on the table, read from SYSCAT.DATATYPEDEP. Any
				// other metatype is shown as its raw code through the ELSE branch.
				sqlUsedByDataType = new Sql(typeof(TableDependencyTrl), "UsedByDataType", "Used By Data Type",
				@"select 
  dep.TypeSchema as schema, 
  cast(dep.TypeName as varchar(254)) as name, 
  cast('' as varchar(128)) as specificname, 
  CASE dt.METATYPE
    WHEN 'C' THEN 'Cursor type'
    WHEN 'F' THEN 'Row type'
    ELSE dt.METATYPE
  END as TYPE
from syscat.datatypedep dep inner join SYSCAT.DATATYPES dt on dep.TYPENAME = dt.TYPENAME AND dep.TYPESCHEMA = dt.TYPESCHEMA
where BSchema = ? and BName = ?
  and BType = 'T'
  order by 4, 1, 2
for fetch only with UR", "DB2", "9.7");

				// PL/SQL packages (modules of type 'P') whose routines depend on the table through
				// the listed BTYPE codes. DISTINCT keeps one row per module, and schemas starting
				// with SYS are excluded.
				sqlUsedByPlSqlPackage = new Sql(typeof(TableDependencyTrl), "UsedByPlSqlPackage", "Used By PL/SQL Package",
				@"SELECT DISTINCT
  'PLSQLPACKAGE' AS ""OBJECT TYPE"",
  SYSIBM.RTRIM(m.MODULESCHEMA) AS SCHEMA,
  SYSIBM.RTRIM(m.MODULENAME) AS NAME
FROM syscat.routinedep d
INNER JOIN syscat.tables t ON  t.tabschema = d.BSCHEMA AND t.TABNAME = d.BNAME and d.BTYPE in ('A', 'H', 'L', 'N', 'O', 'S', 'T', 'U', 'V', 'W')
INNER JOIN syscat.modules m ON m.MODULETYPE = 'P' and  m.MODULESCHEMA = d.ROUTINESCHEMA and m.MODULENAME = d.ROUTINEMODULENAME
WHERE t.tabschema NOT LIKE 'SYS%'
  AND t.tabschema = ?
  AND t.tabname = ?
FOR READ ONLY WITH UR", "DB2", "10.0");
				// z/OS sequence text: dependencies in SYSSEQUENCESDEP joined to SYSSEQUENCES. It
				// returns owner, name and type only, hence "order by 3, 1, 2".
				sqlUsesSequence.Add(" select SYSIBM.RTRIM(q.schema) as owner, SYSIBM.RTRIM(q.name) as name, " +
					" 'Sequence' as type from sysibm.syssequencesdep d, sysibm.syssequences q" +
					" where d.dcreator = ? and d.dname = ?" +
					" and d.bsequenceid = q.sequenceid" +
					" order by 3, 1, 2 for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS 8.1: parent tables taken from SYSRELS, where this table is the dependent
				// (creator/tbname).
				sqlUsesTableDep.Add(
					" select SYSIBM.RTRIM(reftbcreator) as owner, SYSIBM.RTRIM(reftbname) as name, 'Table' as type " +
					" from sysibm.sysrels r" +
					" where r.creator = ? and r.tbname = ?" +
					" order by 3, 1, 2 for fetch only with UR", "DB2ZOS", "8.1");

				// The 9.1 z/OS text is held in the Tables class rather than written inline here.
				sqlUsesTableDep.Add(Tables.ZosTableUsesTable91, "DB2ZOS", "9.1");
				// z/OS 10.0 adds control from SYSTABLES for each parent. A second branch returns
				// the TBCREATOR/TBNAME of this table's own SYSTABLES row when its type is 'C' and
				// TBNAME is not blank. Both branches bind the :creator and :name markers.
				sqlUsesTableDep.Add(
					@"
select
  SYSIBM.RTRIM(reftbcreator) as owner, SYSIBM.RTRIM(reftbname) as name, 'Table' as type, t.control
  from sysibm.sysrels r, sysibm.systables t
where 
  r.creator = :creator and r.tbname = :name and
  r.reftbcreator = t.creator and r.reftbname = t.name

union
select 
  SYSIBM.RTRIM(tbcreator) as owner, SYSIBM.RTRIM(tbname) as name, 'Table' as type, control
from sysibm.systables
where 
  creator = :creator and name = :name
  and type = 'C'
  and SYSIBM.RTRIM(tbname) <> ''
order by 3, 1, 2 
for fetch only with UR", "DB2ZOS", "10.0");

				// z/OS 11.0 keeps both 10.0 branches and adds the archiving_schema/archiving_table
				// named on this table's row when its type is 'R' and the archive name is not
				// blank.
				sqlUsesTableDep.Add(
					@"
select 
  SYSIBM.RTRIM(reftbcreator) as owner, 
  SYSIBM.RTRIM(reftbname) as name, 
  'Table' as type, t.control
from sysibm.sysrels r, sysibm.systables t 
where 
  r.creator = :creator and r.tbname = :name and
  r.reftbcreator = t.creator and r.reftbname = t.name

union
select 
  SYSIBM.RTRIM(tbcreator) as owner, 
  SYSIBM.RTRIM(tbname) as name, 
  'Table' as type, control
from sysibm.systables
where 
  creator = :creator and name = :name
  and type = 'C'
  and SYSIBM.RTRIM(tbname) <> ''

union
select 
  SYSIBM.RTRIM(archiving_schema) as owner, 
  SYSIBM.RTRIM(archiving_table) as name, 
  'Table' as type, control
from sysibm.systables
where 
  creator = :creator and name = :name
  and SYSIBM.RTRIM(archiving_table) <> ''
  and type = 'R'

order by 3, 1, 2 
for fetch only with UR", "DB2ZOS", "11.0");

				// z/OS columns of this table with coltype 'DISTINCT', reported by their type
				// schema and name.
				sqlUsesDistinctType = new Sql(typeof(TableDependencyTrl), "UsesDistinctType", "Uses Distinct Type",
					" select SYSIBM.RTRIM(typeschema) as owner, SYSIBM.RTRIM(typename) as name, " +
					" 'Distinct Type' as type" +
					" from sysibm.syscolumns c" +
					" where c.tbcreator = ? and c.tbname = ?" +
					" and c.coltype = 'DISTINCT'" +
					" order by 3, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS field procedures named in SYSFIELDS for this table's columns. Owner is a
				// null cast so that the row shape matches the other three-column z/OS texts.
				sqlUsesProcedure = new Sql(typeof(TableDependencyTrl), "UsesProcedure", "Uses Procedure",
					" select cast(null as varchar(128)) as owner, cast(SYSIBM.RTRIM(fldproc) as varchar(128)) as name, 'Field Procedure' as type" +
					" from sysibm.sysfields f" +
					" where f.tbcreator = ? and f.tbname = ?" +
					" order by 3, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS auxiliary tables linked to this table through SYSAUXRELS.
				sqlUsesAuxTable = new Sql(typeof(TableDependencyTrl), "UsesAuxTable", "Uses Auxiliary Table",
					" select SYSIBM.RTRIM(r.auxtbowner) as owner, SYSIBM.RTRIM(r.auxtbname) as name," +
					" 'Auxiliary Table' as type from sysibm.sysauxrels r" +
					" where r.tbowner = ? and r.tbname = ?" +
					" order by 3, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// The z/OS database holding the table, read from its own SYSTABLES row; it returns
				// at most that one row.
				sqlUsesDatabase = new Sql(typeof(TableDependencyTrl), "UsesDatabase", "Uses Database",
					" select cast(null as varchar(128)) as owner, cast(SYSIBM.RTRIM(t.dbname) as varchar(128)) as name, 'Database' as type" +
					" from sysibm.systables t" +
					" where t.creator = ? and t.name = ?" +
					" order by 3, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// The z/OS tablespace text reports the database name as owner and the tablespace
				// as name, both from the table's SYSTABLES row.
				sqlUsesTablespace.Add(
					" select cast(SYSIBM.RTRIM(t.dbname) as varchar(128)) as owner, cast(SYSIBM.RTRIM(t.tsname) as varchar(128)) as name, " +
					" 'Tablespace' as type" +
					" from sysibm.systables t" +
					" where t.creator = ? and t.name = ?" +
					" order by 3, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS synonyms defined over this table.
				sqlUsedBySynonym = new Sql(typeof(TableDependencyTrl), "UsedBySynonym", "Used By Synonym",
					" select SYSIBM.RTRIM(Creator) as owner, cast(Name as varchar(254)) as name, cast('' as varchar(128)) as specificname, 'Synonym' as type" +
					" from Sysibm.SysSynonyms" +
					" where TbCreator = ? and TbName = ?" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS 8.1: child tables from SYSRELS that reference this table as parent.
				sqlUsedByTable = new Sql(typeof(TableDependencyTrl), "UsedByTable", "Used By Table",
					" select SYSIBM.RTRIM(Creator) as owner, cast(TbName as varchar(254)) as name, cast('' as varchar(128)) as specificname, 'Table' as type" +
					" from Sysibm.SysRels" +
					" where RefTbCreator = ? and RefTbName = ?" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				sqlUsedByTable.Add(Tables.ZosTableUsedByTable91, "DB2ZOS", "9.1");
				// z/OS 10.0 adds parent control, plus a 'CloneTable' row built from this table's
				// own SYSTABLES row whenever its type is not 'C' and TBNAME is not blank.
				sqlUsedByTable.Add(
					@"
select 
	SYSIBM.RTRIM(r.Creator) as owner, 
	cast(r.TbName as varchar(254)) as name, 
	cast('' as varchar(128)) as specificname, 
	'Table' as type, t.control
from Sysibm.SysRels r, sysibm.systables t 
where 
	r.RefTbCreator = :creator and r.RefTbName = :name and
    r.RefTbCreator = t.creator and r.RefTbName = t.name

union
select 
  SYSIBM.RTRIM(tbcreator) as owner, 
  SYSIBM.RTRIM(tbname) as name, 
  cast('' as varchar(128)) as specificname, 
  'CloneTable' as type, control
from sysibm.systables
where 
  creator = :creator and name = :name
  and type <> 'C'
  and SYSIBM.RTRIM(tbname) <> ''

order by 4, 1, 2 
for fetch only with UR", "DB2ZOS", "10.0");

				// z/OS 11.0 also adds an 'ArchiveTable' row from archiving_schema/archiving_table
				// when the table's type is not 'R' and an archive name is set.
				sqlUsedByTable.Add(
					@"
select 
	SYSIBM.RTRIM(r.Creator) as owner, 
	cast(r.TbName as varchar(254)) as name, 
	cast('' as varchar(128)) as specificname, 
	'Table' as type, t.control
from Sysibm.SysRels r, sysibm.systables t 
where 
	r.RefTbCreator = :creator and r.RefTbName = :name and
    r.RefTbCreator = t.creator and r.RefTbName = t.name
union
select 
  SYSIBM.RTRIM(tbcreator) as owner, 
  SYSIBM.RTRIM(tbname) as name, 
  cast('' as varchar(128)) as specificname, 
  'CloneTable' as type, control
from sysibm.systables
where 
  creator = :creator and name = :name
  and type <> 'C'
  and SYSIBM.RTRIM(tbname) <> ''

union
select 
  SYSIBM.RTRIM(archiving_schema) as owner, 
  SYSIBM.RTRIM(archiving_table) as name, 
  cast('' as varchar(128)) as specificname, 
  'ArchiveTable' as type, control
from sysibm.systables
where 
  creator = :creator and name = :name
  and SYSIBM.RTRIM(archiving_table) <> ''
  and type <> 'R'
order by 4, 1, 2 
for fetch only with UR", "DB2ZOS", "11.0");

				// The Param CTE binds the two markers once from SYSDUMMY1, and all four union
				// branches join to it instead of repeating markers. The first branch maps only 'P'
				// and 'U' types, so other SYSTABCONST types get a null type. Foreign keys come
				// from SYSRELS with specificname set to schema.table, and checks come from both
				// SYSCHECKS and SYSCHECKS2.
				sqlUsedByConstraint.Add(
					" with " +
					" Param (TabSchema, TabName) as " +
					" ( select cast(? as varchar(128)), cast(? as varchar(128)) from Sysibm.SysDummy1 )" +

					" select SYSIBM.RTRIM(c.TBCreator) as owner, cast(c.ConstName as varchar(254)) as name, cast(TabName as varchar(128)) as specificname, " +
					"    (case (c.Type) " +
					"     when 'P' then 'Primary Key' " +
					"     when 'U' then 'Unique' " +
					"    end) as type, t.TYPE as version" +
					"  from SysIbm.SysTabConst c, sysibm.systables t, Param P" +
					" where c.TBName = P.TabName and c.TBCreator = P.TabSchema and c.TBCreator = t.CREATOR and c.TbName = t.NAME" +

					" union " +

					" select SYSIBM.RTRIM(r.Creator) as owner, cast(SYSIBM.RTRIM(r.RelName) as varchar(254)) as name, cast(TabSchema || '.' || TabName as varchar(128)) as specificname, 'Foreign Key' as type, " +
					"  t.TYPE as version " +
					"  from SysIbm.SysRels r, sysibm.systables t , Param P" +
					"   where r.TbName = P.TabName and r.Creator = P.TabSchema and r.Creator = t.CREATOR and r.TbName = t.NAME" +

					" union " +

					" select SYSIBM.RTRIM(c.TBOwner) as owner, cast(c.CheckName as varchar(254)) as name, cast(TabName as varchar(128)) as specificname, 'Check' as type, " +
					"  t.TYPE as version " +
					"  from SysIbm.SysChecks c, sysibm.systables t, Param P" +
					"   where c.TBName = P.TabName and c.TBOwner = P.TabSchema and c.TBOwner = t.CREATOR and c.TbName = t.NAME" +

					" union " +

					" select cast(c.TBOwner as varchar(128)) as owner, cast(c.CheckName as varchar(254)) as name, " +
					"  cast(TabName as varchar(128)) as specificname, 'Check' as type, t.TYPE as version " +
					"  from SysIbm.SysChecks2 c, sysibm.systables t, Param P" +
					"   where c.TBName = P.TabName and c.TBOwner = P.TabSchema and c.TBOwner = t.CREATOR and c.TbName = t.NAME" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS indexes on this table, read from SYSINDEXES.
				sqlUsedByIndex.Add(
					" select SYSIBM.RTRIM(Creator) as owner, cast(Name as varchar(254)) as name, cast('' as varchar(128)) as specificname, 'Index' as type" +
					" from SysIbm.SysIndexes" +
					" where TbCreator = ? and TbName = ?" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS triggers on this table; only rows with SeqNo 0 or 1 are kept.
				sqlUsedByTrigger.Add(
					" select SYSIBM.RTRIM(Schema) as owner, cast(SYSIBM.RTRIM(Name) as varchar(254)) as name, cast('' as varchar(128)) as specificname, 'Trigger' as type" +
					" from Sysibm.SysTriggers" +
					" where TBOwner = ? and TBName = ? and SeqNo IN (0, 1)" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS packages depending on the table (BType 'T' or 'G'), joined to SYSPACKAGE on
				// token, collection and name to get the version. The name and hex specificname are
				// built the same way as in the LUW text; DTYPE 'P' and 'O' rows are excluded.
				sqlUsedByPackage.Add(
					" select SYSIBM.RTRIM(d.DCollID) as owner, cast(SYSIBM.RTRIM(d.DName) || '.' || SYSIBM.RTRIM(k.version) as varchar(254)) as name, " +
					" cast('X''' || HEX(d.DConToken) || '''' as varchar(128)) as specificname, 'Package' as type" +
					" from Sysibm.SysPackDep d, Sysibm.SysPackage k" +
					" where d.BQualifier = ? and d.BName = ?" +
					" and d.BType in ('T', 'G')" +
					" and d.DConToken = k.ConToken" +
					" and d.DCOLLID = k.COLLID" +
					" and d.DNAME = k.NAME" +
					" AND d.DTYPE NOT IN ('P', 'O')" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS SQL procedures whose External_Name matches a package name that depends on
				// the table in SYSPACKDEP.
				sqlUsedByRoutine = new Sql(typeof(TableDependencyTrl), "UsedByRoutine", "Used By Routine",
					" select SYSIBM.RTRIM(Schema) as owner, cast(SYSIBM.RTRIM(Name) as varchar(254)) as name, SYSIBM.RTRIM(SpecificName) as SpecificName, RoutineType as type" +
					" from Sysibm.SysRoutines" +
					" where (External_Name) in" +
					" ( select D.DName" +
					" from Sysibm.SysPackDep D" +
					" where D.BType in" +
					" ('T', 'G')" +
					" and D.BQualifier = ?" +
					" and D.BName = ? )" +
					" and Language = 'SQL'" +
					" and RoutineType = 'P'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS 10.0 functions, taken from SYSDEPENDENCIES rows of type F on T and joined
				// to SYSROUTINES for specific name and version. This only runs under the Major >=
				// 10 z/OS gate.
				sqlUsedByFunction.Add(
					" select  SD.DSCHEMA as owner,   SD.DNAME as name,   r.specificname as specificname,  'Function' as Type, " +
					" R.VERSION as version FROM   SYSIBM.SYSDEPENDENCIES SD, SYSIBM.SYSROUTINES R   WHERE   SD.DTYPE='F'    and SD.BTYPE='T'   AND SD.BSCHEMA = ?    AND SD.BNAME = ?   AND SD.DNAME = R.SPECIFICNAME AND SD.DSCHEMA = R.SCHEMA" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "10.0");

				// z/OS plans depending on the table; owner is always null here.
				sqlUsedByPlan = new Sql(typeof(TableDependencyTrl), "UsedByPlan", "Used By Plan",
					" select cast(null as varchar(128)) as owner, cast(SYSIBM.RTRIM(DName) as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Plan' as type" +
					" from Sysibm.SysPlanDep" +
					" where BCreator = ? and BName = ?" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS aliases, read from SYSTABLES type 'A' rows whose tbcreator/tbname point at
				// this table.
				sqlUsedByAlias.Add(
					" select SYSIBM.RTRIM(creator) as owner, cast(SYSIBM.RTRIM(Name) as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Alias' as type" +
					" from Sysibm.Systables" +
					" where tbcreator = ? and tbname = ? and type = 'A'" +
					" order by 4, 1, 2" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS views ('V') and MQTs ('M') depending on the table. Unlike the other texts
				// it has no ORDER BY, and it returns OWNER, NAME and TYPE without a specificname.
				sqlUsedByView = new Sql(typeof(TableDependencyTrl), "UsedByView", "Used By View",
					" select SYSIBM.rtrim(DCreator) as OWNER, DName as NAME, " +
					" (case (DType)" +
					"   when 'M' then 'MQTable'" +
					"   when 'V' then 'View'" +
					" end) as Type" +
					" from SysIbm.SysViewDep" +
					" where BCreator = ? and BName = ? and BType in ('T', 'G')" +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// z/OS row permissions from SYSCONTROLS (CONTROL_TYPE 'R'). The columns compared
				// to the markers are not trimmed here, whereas the LUW text trims them.
				sqlUsedByRowPermissionZos = new Sql(typeof(TableDependencyTrl), "UsedByRowPermissionZos Zos", "Used by Row Permission",
										"SELECT 'RowPermissions' as \"OBJECT TYPE\", CONTROL_TYPE, SYSIBM.RTRIM(SCHEMA) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, " +
										" 'T' AS BTYPE, SYSIBM.RTRIM(TBSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(TBNAME) AS BNAME, " +
										" SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, " +
										" 0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME " +
										" FROM SYSIBM.SYSCONTROLS " +
										" WHERE " +
										" CONTROL_TYPE LIKE 'R' AND " +
										" TBSCHEMA = ? AND " +
										" TBNAME = ? " +
										" FOR READ ONLY WITH UR", "DB2ZOS", "10.0");

				// z/OS masks: the same query as the row permission text with CONTROL_TYPE 'M' and
				// the 'Masks' label.
				sqlUsedByMasksZos = new Sql(typeof(TableDependencyTrl), "UsedByRowPermissionZos", "Used by Row Permission Zos",
										"SELECT 'Masks' as \"OBJECT TYPE\", CONTROL_TYPE, SYSIBM.RTRIM(SCHEMA) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, " +
										" 'T' AS BTYPE, SYSIBM.RTRIM(TBSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(TBNAME) AS BNAME, " +
										" SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, " +
										" 0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME " +
										" FROM SYSIBM.SYSCONTROLS " +
										" WHERE " +
										" CONTROL_TYPE LIKE 'M' AND " +
										" TBSCHEMA = ? AND " +
										" TBNAME = ? " +
										" FOR READ ONLY WITH UR", "DB2ZOS", "10.0");

				// z/OS foreign keys in SYSRELS whose parent is this table, carrying the child's
				// TBNAME as specificname. The LEFT JOIN keeps a relation even if the parent's
				// SYSTABLES row is not matched, leaving version null.
				sqlUsedByFKConstraintZos = new Sql(typeof(TableDependencyTrl), "UsedByFK", "Table used byt FK constraint",
					"select SYSIBM.RTRIM(r.Creator) as owner, cast(SYSIBM.RTRIM(r.RelName) as varchar(254)) as name, r.TBNAME as specificname, " +
					" 'Foreign Key' as type " +
					" , " +
					" t.TYPE as version " +
					" from SysIbm.SysRels r LEFT JOIN SYSIBM.SYSTABLES t ON t.CREATOR = r.REFTBCREATOR AND t.NAME = r.REFTBNAME where REFTBCREATOR = ? AND REFTBNAME = ? for fetch only with UR", "DB2ZOS", "8.1");

			}
		}

		/// <summary>
		/// Sets help settings and a description, then builds the bind array. The description uses
		/// the base Parser: schema APP and table T1 give the Table caption followed by "APP.T1". A
		/// second TrlParser on the same trl string supplies the values stored in parameters.
		/// </summary>
		public TableDependencyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			HelpFile = "Toad.chm";
			HelpTopic = "1003";
			this.Description = Global.GetString("{0} {1}.{2}", GlobalString.Table, this.Parser.Schema, this.Parser.DatabaseObject);
			TrlParser p = new TrlParser(trl);
			parameters = new object[] { p.Schema, p.DatabaseObject };
		}

		#region method used for determining if we should show UsesTabspace or UsesPartTablespace
		/// <summary>
		/// Only DB2 (LUW) connections are queried; for any other connection type the property
		/// returns false and marks itself checked. If ExecuteQuery throws, partitionedChecked stays
		/// false and the next read tries again.
		/// </summary>
		public bool IsPartitioned
		{
			get
			{
				if (Connection.Type == "DB2")
				{
					if (!partitionedChecked)
					{
						// check if table is partitioned and populates isPartitioned
						string sql = "select TBSpace, Type from Syscat.Tables where TabSchema = ? and TabName = ? for fetch only with ur";
						// This local array shadows the parameters field but holds the same
						// schema/name pair, taken from the base Parser.
						object[] parameters = { this.Parser.Schema, this.Parser.DatabaseObject };

						FastTable dataSet = ExecuteQuery(sql, parameters);

						// Zero rows (table not found) or more than one row leave isPartitioned
						// unchanged, false by default.
						if (dataSet.Rows.Count == 1)
						{
							FastRow dataRow = dataSet.Rows[0];

							// Partitioned means the table-level TBSPACE is null and the type is
							// 'T'. A regular table with TBSPACE 'USERSPACE1' gives false; a type
							// 'T' row with null TBSPACE gives true.
							isPartitioned = (((dataRow["TBSPACE"] == DBNull.Value) && (dataRow["TYPE"]).ToString() == "T"));
						}


					}
				}

				partitionedChecked = true;

				return isPartitioned;
			}
		}


		/// <summary>
		/// Runs one statement on a separate connection taken from Connection with
		/// ConnectionType.Export, through a ScriptEngine. That connection is always handed back in
		/// the finally block, including when an error is rethrown.
		/// </summary>
		private FastTable ExecuteQuery(string sqlStatement, object[] parameters)
		{
			CommandResult results;
			IDbConnection tempConnection = Connection.Db(ConnectionType.Export);

			try
			{
				ScriptEngine engine = new ScriptEngine(Connection, tempConnection);
				results = engine.ExecuteStatement(sqlStatement, parameters);

				// An error is reported through results.Exception rather than thrown. The
				// connection is rolled back before rethrowing, so nothing stays open on the
				// borrowed connection.
				if (results.Exception != null)
				{
					Connection.RollbackConnection(tempConnection);
					throw results.Exception;
				}

				Connection.CommitConnection(tempConnection);
			}
			finally
			{
				Connection.Release(tempConnection);
			}

			// The cast assumes the statement produced a FastTable; a different result type would
			// throw InvalidCastException here.
			return (FastTable)results.Result;
		}
		#endregion

		#region override methods
		/// <summary>
		/// Each CreateDependencyCollection call adds a child node at Location + "/USEDBY/SQLn",
		/// carrying the Sql, the bind array and the QueryDone callback. The SQLn suffixes are node
		/// names, not a running count, and the same suffix means different queries on the two
		/// platforms.
		/// </summary>
		protected override Quest.Toad.Trl.TrlCollection GenerateDependUsedBy()
		{
			TrlCollection usedBy = new TrlCollection();
			if (Connection.Type == "DB2")
			{
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", this.Connection, sqlUsedByTableDep, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", this.Connection, sqlUsedByForeignKey, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL3", this.Connection, sqlUsedByConstraint, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL4", this.Connection, sqlUsedByIndex, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL5", this.Connection, sqlUsedByTrigger, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL6", this.Connection, sqlUsedByFunction, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL7", this.Connection, sqlUsedByProcedure, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL8", this.Connection, sqlUsedByPackage, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL9", this.Connection, sqlUsedByAlias, parameters, new QueryDoneProcessing(QueryDone)));

				// Version gates add nodes on top of the nine base LUW nodes. For a 9.5 server,
				// SQL10 (security policy) and SQL11 (audit policy) are added but SQL21 (data
				// types, 9.7) and the four Major >= 10 nodes are not.
				if (Connection.Version.Major >= 9)
				{
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL10", this.Connection, sqlUsedBySecurityPolicy, parameters, new QueryDoneProcessing(QueryDone)));
				}

				if (Connection.Version >= Constants.Versions.V95)
				{
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL11", this.Connection, sqlUsedByAuditPolicy, parameters, new QueryDoneProcessing(QueryDone)));
				}

				if (Connection.Version >= Constants.Versions.V97)
				{
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL21", this.Connection, sqlUsedByDataType, parameters, new QueryDoneProcessing(QueryDone)));
				}

				if (Connection.Version.Major >= 10)
				{
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL51", this.Connection, sqlUsedByRowPermission, parameters, new QueryDoneProcessing(QueryDone)));
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL52", this.Connection, sqlUsedByMasks, parameters, new QueryDoneProcessing(QueryDone)));
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL53", this.Connection, sqlUsedByUsageList, parameters, new QueryDoneProcessing(QueryDone)));
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL54", this.Connection, sqlUsedByPlSqlPackage, parameters, new QueryDoneProcessing(QueryDone)));
				}
			}
			else

			{
				// Non-DB2 connections take the z/OS branch: eleven base nodes, SQL11 at Major >=
				// 9, and SQL12, SQL13 and SQL15 at Major >= 10. sqlUsedByFunction is added here
				// only at 10 or later, matching its single DB2ZOS text at "10.0".
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", this.Connection, sqlUsedBySynonym, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", this.Connection, sqlUsedByTable, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL3", this.Connection, sqlUsedByConstraint, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL4", this.Connection, sqlUsedByIndex, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL5", this.Connection, sqlUsedByTrigger, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL6", this.Connection, sqlUsedByPackage, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL7", this.Connection, sqlUsedByRoutine, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL8", this.Connection, sqlUsedByPlan, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL9", this.Connection, sqlUsedByAlias, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL10", this.Connection, sqlUsedByView, parameters, new QueryDoneProcessing(QueryDone)));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL14", this.Connection, sqlUsedByFKConstraintZos, parameters, new QueryDoneProcessing(QueryDone)));

				if (Connection.Version.Major >= 9)
				{
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL11", this.Connection, sqlUsedByNativeSQLProcedure, parameters, new QueryDoneProcessing(QueryDone)));
				}

				if (Connection.Version.Major >= 10)
				{
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL12", this.Connection, sqlUsedByRowPermissionZos, parameters, new QueryDoneProcessing(QueryDone)));
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL13", this.Connection, sqlUsedByMasksZos, parameters, new QueryDoneProcessing(QueryDone)));
					usedBy.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL15", this.Connection, sqlUsedByFunction, parameters, new QueryDoneProcessing(QueryDone)));
				}
			}

			return usedBy;
		}

		/// <summary>
		/// Builds the "uses" side under Location + "/USES/SQLn". The LUW branch reads
		/// IsPartitioned, which may run one catalog query the first time; the z/OS branch never
		/// does.
		/// </summary>
		protected override Quest.Toad.Trl.TrlCollection GenerateDependUses()
		{
			TrlCollection uses = new TrlCollection();
			if (Connection.Type == "DB2")
			{
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", this.Connection, sqlUsesSchema, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL2", this.Connection, sqlUsesTableDep, parameters, new QueryDoneProcessing(QueryDone)));

				// Both choices use the same SQL3 location, so only the tablespace query that suits
				// the table's layout is attached.
				if (IsPartitioned)
				{
					uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL3", this.Connection, sqlUsesPartTablespace, parameters, new QueryDoneProcessing(QueryDone)));
				}
				else
				{
					uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL3", this.Connection, sqlUsesTablespace, parameters, new QueryDoneProcessing(QueryDone)));
				}

				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL4", this.Connection, sqlUsesUserType, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL5", this.Connection, sqlUsesForeignKey, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL6", this.Connection, sqlUsesSequence, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL7", this.Connection, sqlUsesScopeTable, parameters, new QueryDoneProcessing(QueryDone)));
			}
			else
			{
				// The z/OS branch reuses sqlUsesSequence, sqlUsesTableDep and sqlUsesTablespace,
				// which hold DB2ZOS texts added in Init alongside their LUW ones, in a different
				// slot order.
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", this.Connection, sqlUsesSequence, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL2", this.Connection, sqlUsesTableDep, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL3", this.Connection, sqlUsesDistinctType, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL4", this.Connection, sqlUsesProcedure, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL5", this.Connection, sqlUsesAuxTable, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL6", this.Connection, sqlUsesDatabase, parameters, new QueryDoneProcessing(QueryDone)));
				uses.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL7", this.Connection, sqlUsesTablespace, parameters, new QueryDoneProcessing(QueryDone)));
			}
			return uses;

		}

		/// <summary>
		/// Wraps loaded data in a DependencyCache bound to this node.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new DependencyCache(this, data, 13);
		}
		#endregion override methods

		/// <summary>
		/// Clears the cached partition result before the base cache, so the next IsPartitioned read
		/// queries the catalog again.
		/// </summary>
		public override void InvalidateCache()
		{
			partitionedChecked = false;
			isPartitioned = false;
			base.InvalidateCache();
		}

		#region callback functions

		/// <summary>
		/// This is a callback function that is done after the query is executed.  The purpose
		/// is to modify the table to make the display more readable.
		/// </summary>
		public void QueryDone(object sender, System.EventArgs e)
		{
			// A sender with no table behind it ends the callback without changes.
			FastTable table = TrlUtil.GetDataTable(sender);
			if ((object)table == null)
			{
				return;
			}

			// z/OS queries name their first column OWNER. It is renamed to SCHEMA with the Owner
			// caption, so that both platforms expose one SCHEMA column while keeping a different
			// caption.
			if (table.Columns.Contains("OWNER"))
			{
				TrlUtil.SetColumnName(table, "OWNER", "SCHEMA", DB2Captions.Owner);
			}
			else
			{
				TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);
			}

			TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
			// Renames TYPE to "OBJECT TYPE" so that TranslateDB2ObjectTypeName at the end works on
			// one known column name.
			TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);

			// Only queries that return SPECIFICNAME reach this block. After the rename, NAME is
			// rebuilt from NAME, SPECIFIC NAME and OBJECT TYPE. AcceptChanges commits those edits,
			// and then the specific name column is hidden, since its value now lives in NAME.
			if (table.Columns.Contains("SPECIFICNAME"))
			{
				TrlUtil.SetColumnName(table, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
				TrlUtil.BuildNameWithSpecificID(table, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
				table.AcceptChanges();
				FastUtil.HideColumn(table, "SPECIFIC NAME");
			}

			this.TranslateDB2ObjectTypeName(table, "OBJECT TYPE");
		}
		#endregion
		public int ImageIndex => 111;

		/// <summary>
		/// The selected state shows the same image as the normal state.
		/// </summary>
		public int SelectedImageIndex => ImageIndex;

		public int StateImageIndex => -1;



		/// <summary>
		/// Used by Clone. Unlike the public constructor it sets only the two partition flags and
		/// the bind array, so a clone made after the check reuses the cached answer.
		/// </summary>
		public TableDependencyTrl(string trl, IConnection conn, bool bCheck, bool bIs) : base(trl, conn)
		{
			partitionedChecked = bCheck;
			isPartitioned = bIs;
			TrlParser p = new TrlParser(trl);
			parameters = new object[] { p.Schema, p.DatabaseObject };
		}

        public object Clone()
        {
            // Rebuilds from Location and Connection and carries over both partition flags, so the
            // clone neither repeats nor loses the IsPartitioned check.
            return new TableDependencyTrl(this.Location, this.Connection, partitionedChecked,isPartitioned );
        }
    }
}
