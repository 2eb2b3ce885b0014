/*
 * Builds the "uses" and "used by" dependency lists for an MQ table from the DB2 system catalog.
 * Init creates every catalog query once, in static fields, with separate texts for the "DB2" and
 * "DB2ZOS" platforms and extra variants tagged with later versions. The constructor turns the TRL
 * into a schema/object pair, which is bound to the two ? markers that every query has. The two
 * Generate methods pick queries by connection type and major version and wrap each one in a child
 * TRL with QueryDone as its callback. QueryDone then renames, hides and merges the result columns
 * into one common layout. Init must run before either Generate method, or the Sql fields they pass
 * are still null.
 */
using System;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.FastSQLParser;

namespace Quest.Toad.DB2.Trl.MQTable
{
	/// <summary>
	/// Overrides the two dependency-generation hooks of DB2DependencyTrl and supplies fixed tree
	/// images through ITrlImages.
	/// </summary>
	internal sealed class MQTableDependencyTrl : DB2DependencyTrl, Quest.Toad.Trl.ITrlImages
	{
		/// <summary>
		/// The Sql fields are shared by all instances and stay null until Init assigns them.
		/// </summary>
		private static Sql sqlUsesTable;
		private static Sql sqlUsesFunction;
		private static Sql sqlUsesTablespace;
		private static Sql sqlUsesView;
		private static Sql sqlUsesDistinctType;
		private static Sql sqlUsesSchema;
		private static Sql sqlUsedByTableDep;
		private static Sql sqlUsedByTable;
		private static Sql sqlUsedByIndex;
		private static Sql sqlUsedByRoutine;
		private static Sql sqlUsedByPackage;
		private static Sql sqlUsedByAlias;
		private static Sql sqlUsedByNativeSQLProcedure;
		private static Sql sqlUsedByFunction;
        private static Sql sqlUsedByRowPermission;
        private static Sql sqlUsedByMask;
        private static Sql sqlUsedBySynonym;
		/// <summary>
		/// Holds the schema and the object name, in that order, and is passed unchanged to every
		/// query to fill its two positional markers.
		/// </summary>
		private readonly object[] parameters;

		/// <summary>
		/// Only sqlUsesTable is checked, so repeated calls do nothing once the first pass has
		/// assigned all the fields in one block.
		/// </summary>
		public static void Init()
		{
			if (sqlUsesTable == null)
			{
				// BType 'F' rows are excluded here because sqlUsesFunction reports them with the
				// routine name resolved. SPECIFICNAME is an empty cast so the column layout
				// matches the other queries for QueryDone.
				sqlUsesTable = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsesTable",
					"MQ Table Uses Table",
					" select BSchema as SCHEMA, cast(BName as varchar(254)) as NAME, BType as TYPE, cast('' as varchar(128)) as SPECIFICNAME from Syscat.TabDep " +
					" where TabSchema = ? and TabName = ? and BType <> 'F' " +
					" order by 3, 1, 2 " +
					" for fetch only with UR",
					"DB2", "8.1");
				// The variant tagged 10.0 adds the base table's CONTROL column. Because it uses a
				// left outer join, a dependency whose base is not in Syscat.Tables still appears,
				// with CONTROL null.
				sqlUsesTable.Add(
					" select d.BSchema as SCHEMA, cast(d.BName as varchar(254)) as NAME, d.BType as TYPE, cast('' as varchar(128)) as SPECIFICNAME, t.control from Syscat.TabDep d " +
					" left outer join Syscat.Tables t on d.BSchema = t.TabSchema and d.BName = t.TabName " +
					" where d.TabSchema = ? and d.TabName = ? and d.BType <> 'F' " +
					" order by 3, 1, 2 " +
					" for fetch only with UR",
					"DB2", "10.0");

				// TabDep holds the function's specific name in BName. Joining to Routines on
				// schema and specific name gives the routine name shown as NAME, while BName is
				// kept as SPECIFICNAME to tell overloads apart.
				sqlUsesFunction = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsesFunction",
					"MQ Table Uses Function",
					" select BSchema as SCHEMA, cast(r.RoutineName as varchar(254)) as NAME, BType as TYPE, BName as SPECIFICNAME " +
					" from Syscat.TabDep, Syscat.Routines r " +
					" where TabSchema = ? and TabName = ? and BType = 'F' and " +
					" r.RoutineSchema = BSchema and r.SpecificName = BName and r.RoutineType = 'F' " +
					" order by 3, 1, 2 " +
					" for fetch only with UR",
					"DB2", "8.1");

				// Returns one row per matching table. The schema is a typed null because a
				// tablespace is listed by name alone.
				sqlUsesTablespace = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsesTablespace",
					"MQ Table Uses Tablespace",
					" select cast(null as varchar(128)) as schema, cast(TbSpace as varchar(254)) as name, " +
					" 'Tablespace' as type " +
					" from Syscat.Tables T " +
					" where TabSchema = ? and TabName = ? " +
					" order by 3, 1, 2 " +
					" for fetch only with UR",
					"DB2", "8.1");

				// No DISTINCT is applied, so a distinct type used by two columns of the table
				// produces two rows. MetaType 'T' limits the join to distinct types.
				sqlUsesDistinctType = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsesDistinctType",
					"MQ Table Uses Distinct Type",
					" select D.TypeSchema as schema, cast(D.TypeName as varchar(254)) as name, " +
					" cast('' as varchar(128)) as specificname, 'Distinct Type' as Type " +
					" from Syscat.DataTypes D, Syscat.Columns C " +
					" where C.TabSchema = ? and C.TabName = ? " +
					" and C.TypeName = D.TypeName and C.TypeSchema = D.TypeSchema " +
					" and D.MetaType = 'T' " +
					" order by 3, 1, 2 " +
					" for fetch only with UR",
					"DB2", "8.1");

				// The CTE turns the two bound parameters into a one-row table, so the result is
				// the table's own schema as a single 'Schema' row. The name parameter is bound
				// only to keep the two-marker contract.
				sqlUsesSchema = new Sql(typeof(MQTableDependencyTrl), 
					"UsesSchema",
					"Uses Schema",
					" with " +
					" param (schema, name) as " +
					" ( " +
					" values (cast(? as varchar(128)), cast(? as varchar(128))) " +
					" )" +
					" select cast(null as varchar(128)) as Schema, cast(Schema as varchar(254)) as Name, " +
					" cast('' as varchar(128)) as SpecificName, 'Schema' as Type " +
					" from param " +
					" order by 4, 1, 2 " +
					" for fetch only with UR",
					"DB2", "8.1");

				// Reverse lookup in TabDep: rows whose base object is this table, with the
				// dependent's DType as the type. SPECIFICNAME is a single space rather than empty.
				sqlUsedByTableDep = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsedByTableDep",
					"MQ Table Used By TableDep",
					" select TabSchema as SCHEMA, cast(TabName as varchar(254)) as NAME, ' ' as SPECIFICNAME, DType as TYPE from Syscat.TabDep " +
					" where BSchema = ? and BName = ? " +
					" order by 4, 1, 2 for fetch only with UR",
					"DB2", "8.1");

				// Lists tables whose Base_TabSchema/Base_TabName point at this table. The join to
				// t adds no columns in this form.
				sqlUsedByTable = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsedByTable",
					"MQ Table Used By Table",
					" select a.TabSchema as SCHEMA, cast(a.TabName as varchar(254)) as NAME, " +
					" cast('' as varchar(128)) as SPECIFICNAME, a.Type as TYPE " +
					" from Syscat.Tables a " +
					" left outer join Syscat.Tables t " +
					" on a.Base_TabSchema = t.TabSchema and a.Base_TabName = t.TabName " +
					" where a.Base_TabSchema = ? and a.Base_TabName = ? order by 4, 1, 2 for fetch only with UR",
					"DB2", "8.1");
				// Variant tagged 10.0 that also returns a.CONTROL.
				sqlUsedByTable.Add(
					" select a.TabSchema as SCHEMA, cast(a.TabName as varchar(254)) as NAME, " +
					" cast('' as varchar(128)) as SPECIFICNAME, a.Type as TYPE, " +
					" a.CONTROL " +
					" from Syscat.Tables a " +
					" left outer join Syscat.Tables t " +
					" on a.Base_TabSchema = t.TabSchema and a.Base_TabName = t.TabName " +
					" where a.Base_TabSchema = ? and a.Base_TabName = ? order by 4, 1, 2 for fetch only with UR",
					"DB2", "10.0");

				// On DB2, indexes are found directly by their table's schema and name.
				sqlUsedByIndex = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsedByIndex",
					"MQ Table Used By Index",
					" select IndSchema as SCHEMA, cast(IndName as varchar(254)) as NAME, " +
					" cast('' as varchar(128)) as SPECIFICNAME, 'Index' as TYPE from Syscat.Indexes " +
					" where TabSchema = ? and TabName = ? " +
					" order by 4, 1, 2 for fetch only with UR",
					"DB2", "8.1");

				// Follows package dependencies on this table ('S'), then routine dependencies on
				// those packages ('K'), then the procedures ('P') that own them, excluding origins
				// 'S' and 'T'. This 8.1 text compares RoutineDep.RoutineName with
				// Routines.SpecificName.
				sqlUsedByRoutine = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsedByRoutine",
					"MQ Table Used By Routine",
					" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as Type " +
					" from Syscat.Routines R " +
					" where (RoutineSchema, SpecificName) in " +
					" (select RoutineSchema, RoutineName from Syscat.RoutineDep " +
					" where BName in " +
					" (select PkgName from Syscat.PackageDep where BSchema = ? and Bname = ? and BType = 'S') " +
					" and BType = 'K' ) " +
					" and RoutineType = 'P' and Origin != 'S' and Origin != 'T' " +
					" order by 4, 1, 2 " +
					" for fetch only with UR",
					"DB2", "8.1");
				// The 9.0 variant matches on RoutineDep.SpecificName instead of RoutineName, which
				// is its only difference from the 8.1 text.
				sqlUsedByRoutine.Add(
					" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as Type " +
					" from Syscat.Routines R " +
					" where (RoutineSchema, SpecificName) in " +
					" (select RoutineSchema, SpecificName from Syscat.RoutineDep " +
					" where BName in " +
					" (select PkgName from Syscat.PackageDep where BSchema = ? and Bname = ? and BType = 'S') " +
					" and BType = 'K' ) " +
					" and RoutineType = 'P' and Origin != 'S' and Origin != 'T' " +
					" order by 4, 1, 2 " +
					" for fetch only with UR",
					"DB2", "9.0");

				// NAME is the trimmed package name and version joined by a dot, for example
				// package P1 with version V2 gives "P1.V2". SPECIFICNAME wraps the hex of
				// Unique_ID in X'...' so that packages sharing a name and version stay distinct.
				sqlUsedByPackage = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsedByPackage",
					"MQ Table Used By Package",
					" select d.PkgSchema as SCHEMA, " +
					" cast(SYSIBM.rtrim(d.PkgName) || '.' || SYSIBM.rtrim(d.PkgVersion) as varchar(254)) as NAME, " +
					" cast('X''' || HEX(p.Unique_ID) || '''' as varchar(128)) as SPECIFICNAME, 'K' as TYPE " +
					" from Syscat.PackageDep d, Syscat.Packages p " +
					" where d.BSchema = ? and d.BName = ? and d.BType = 'S' " +
					" and p.PkgSchema = d.PkgSchema and p.PkgName = d.PkgName and p.Unique_ID = d.Unique_ID " +
					" order by 4, 1, 2 for fetch only with UR",
					"DB2", "8.1");

				// z/OS only. The result has OWNER instead of SCHEMA and no SPECIFICNAME column, so
				// QueryDone skips its specific-name step for these rows.
				sqlUsesView = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsesView",
					"MQ Table Uses View",
					" select SYSIBM.rtrim(BCreator) as OWNER, BName as NAME, BType as TYPE " +
					" from SysIbm.SysViewDep " +
					" where DCreator = ? and DName = ? order by 3, 1, 2 for fetch only with UR",
					"DB2ZOS", "8.1");

				// The z/OS tablespace text puts the database name in the owner column and the
				// tablespace name in NAME.
				sqlUsesTablespace.Add(
					" select cast(SYSIBM.RTRIM(t.dbname) as varchar(128)) as owner, cast(SYSIBM.RTRIM(t.tsname) as varchar(128)) as name, " +
					" 'Tablespace' as type " +
					" from sysibm.systables t " +
					" where t.creator = ? and t.name = ? " +
					" order by 3, 1, 2 " +
					" for fetch only with UR", "DB2ZOS", "8.1");

				// Type 'A' rows in SysTables whose TBcreator/TBname are this table are its
				// aliases.
				sqlUsedByAlias = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsedByAlias",
					"MQ Table Used By Alias",
					" select Creator as OWNER, cast(Name as varchar(254)) as NAME, cast('' as varchar(128)) as SPECIFICNAME, 'Alias' as TYPE from SysIbm.SysTables " +
					" where TBcreator = ? and TBname = ? " +
					" and type = 'A' " +
					" order by 4, 1, 2 for fetch only with UR",
					"DB2ZOS", "8.1");
				
				// z/OS index variant. It trims Creator and reports it as OWNER.
				sqlUsedByIndex.Add(
					" select SYSIBM.rtrim(Creator) as OWNER, cast(Name as varchar(254)) as NAME, cast('' as varchar(128)) as SPECIFICNAME, 'Index' as TYPE " +
					" from SysIbm.SysIndexes " +
					" where TbCreator = ? and TbName = ? " +
					" order by 4, 1, 2 for fetch only with UR", 
					"DB2ZOS", "8.1");

				// BType 'M' selects z/OS package dependencies on this table, and the join on
				// collection, name and consistency token picks the matching package version.
				// DCollid is shown as the owner.
				sqlUsedByPackage.Add(
					" select DCollid as OWNER, " +
					" cast(SYSIBM.rtrim(d.DName) || '.' || " +
					" SYSIBM.rtrim(p.Version) as varchar(254)) as NAME, " +
					" cast('X''' || HEX(d.DContoken) || '''' as varchar(128)) as SPECIFICNAME, 'Package' as TYPE " +
					" from Sysibm.SysPackDep d, Sysibm.SysPackage p " +
					" where d.BQualifier = ? and d.BName = ? and " +
					" d.BType = 'M' AND " +
					" d.DCollid = p.Collid AND d.DName = p.Name AND d.DContoken = p.Contoken " +
					" order by 4, 1, 2 for fetch only with UR", "DB2ZOS", "8.1");

				// Matches the names of dependent packages against External_Name and keeps only
				// SQL-language procedures.
				sqlUsedByRoutine.Add(
					" select Owner as OWNER, cast(SYSIBM.rtrim(Name) as varchar(254)) as NAME, SYSIBM.rtrim(SpecificName) as SPECIFICNAME, RoutineType as TYPE " +
					" from Sysibm.SysRoutines " +
					" where (External_Name) in " +
					" ( select D.DName " +
					" from Sysibm.SysPackDep D " +
					" where D.BType = 'M' " +
					" and D.BQualifier = ? and D.BName = ? ) " +
					" and Language = 'SQL' " +
					" and RoutineType = 'P' " +
					" order by 4, 1, 2 for fetch only with UR",
					"DB2ZOS", "8.1");

				// Tagged 9.1 and run only for major version 9 or later. It finds native procedures
				// (origin 'N') through package collection, name and version, reached via the
				// consistency tokens of dependent packages.
				sqlUsedByNativeSQLProcedure = new Sql(typeof(MQTableDependencyTrl), 
					"MQTableUsedByNativeSQLProcedure",
					"MQ Table Used By Native SQL Procedure",
					" select Owner as OWNER, cast(SYSIBM.rtrim(Name) as varchar(254)) as NAME, SYSIBM.rtrim(SpecificName) as SPECIFICNAME, RoutineType as TYPE " +
					" from Sysibm.SysRoutines r " +
					" where r.origin = 'N' and (r.collid, r.specificname, r.version) in " +
					" ( select p.collid, p.name, p.version from sysibm.syspackage p " +
					" where (p.contoken) in " +
					" ( select d.dcontoken from sysibm.syspackdep d " +
					" where D.BQualifier = ? and D.BName = ? and D.BType = 'M' ) )" +
					" order by 4, 1, 2 for fetch only with UR",
					"DB2ZOS", "9.1");

				// Functions ('F') that depend directly on this table, with origins 'S' and 'T'
				// excluded. As with routines, the 8.1 text compares RoutineDep.RoutineName with
				// SpecificName.
				sqlUsedByFunction = new Sql(typeof(MQTableDependencyTrl), 
					"UsedByFunction",
					"Used By Function",
					" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Function' as Type " +
					" from Syscat.Routines " +
					" where (RoutineSchema, SpecificName ) in " +
					" (select RoutineSchema, RoutineName from Syscat.RoutineDep " +
					" where BSchema = ? and BName = ? and BType = 'S' ) " +
					" and RoutineType = 'F' and Origin != 'S' and Origin != 'T' " +
					" order by 4, 1, 2 " +
					" for fetch only with UR",
					"DB2", "8.1");

				// The 9.0 variant matches on RoutineDep.SpecificName.
				sqlUsedByFunction.Add(
					" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Function' as Type " +
					" from Syscat.Routines " +
					" where (RoutineSchema, SpecificName ) in " +
					" (select RoutineSchema, SpecificName from Syscat.RoutineDep " +
					" where BSchema = ? and BName = ? and BType = 'S' ) " +
					" and RoutineType = 'F' and Origin != 'S' and Origin != 'T' " +
					" order by 4, 1, 2 " +
					" for fetch only with UR",
					"DB2", "9.0");

                // Unlike the other queries, this one returns "OBJECT TYPE" directly, has no TYPE
                // or SPECIFICNAME column, and carries base-object columns. CONTROLTYPE 'R' selects
                // row permissions.
                sqlUsedByRowPermission = new Sql(typeof(MQTableDependencyTrl),
                    "UsedByRowPermission",
                    "Used By Row Permission",
                    " SELECT 'RowPermissions' AS \"OBJECT TYPE\", SYSIBM.RTRIM(CONTROLSCHEMA) AS SCHEMA, SYSIBM.RTRIM(CONTROLNAME) AS NAME, 'T' AS BTYPE, " +
                    " SYSIBM.RTRIM(TABSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(TABNAME) AS BNAME, SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, " +
                    " CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME " +
                    " FROM SYSCAT.CONTROLS WHERE CONTROLTYPE LIKE 'R' AND TABSCHEMA = ? " +
                    " AND TABNAME = ? " +
                    " FOR READ ONLY WITH UR",
                    "DB2", "10.0");

                // Same shape as the row-permission query, with CONTROLTYPE 'C' for column masks.
                sqlUsedByMask = new Sql(typeof(MQTableDependencyTrl),
                    "UsedByMask",
                    "Used By Mask",
                    " SELECT 'Masks' AS \"OBJECT TYPE\", SYSIBM.RTRIM(CONTROLSCHEMA) AS SCHEMA, SYSIBM.RTRIM(CONTROLNAME) AS NAME, 'T' AS BTYPE, " +
                    " SYSIBM.RTRIM(TABSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(TABNAME) AS BNAME, SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, " +
                    " CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME " +
                    " FROM SYSCAT.CONTROLS WHERE CONTROLTYPE LIKE 'C' AND TABSCHEMA = ? " +
                    " AND TABNAME = ? " +
                    " FOR READ ONLY WITH UR",
                    "DB2", "10.0");

                // Has no SPECIFICNAME column and no ORDER BY, so rows come back in whatever order
                // the catalog returns them.
                sqlUsedBySynonym = new Sql(typeof(MQTableDependencyTrl),
                    "UsedBySynonym",
                    "Used By Synonym",
                    " select SYSIBM.RTRIM(Creator) as OWNER, Name as NAME, 'Synonym' as TYPE " +
                    " from Sysibm.SysSynonyms " +
                    " where TbCreator = ? and TbName = ? " +
                    " for fetch only with UR",
                    "DB2ZOS", "8.1");
            }
        }

		#region Constructors

		/// <summary>
		/// The TRL is parsed once here. Its schema and object fill both the query parameters and
		/// the description text.
		/// </summary>
		public MQTableDependencyTrl(string trl, IConnection conn) : base(trl, conn)
		{
			// The help topic is fixed for every MQ table node.
			HelpFile = "Toad.chm";
			HelpTopic = "1003";
			TrlParser parser = new TrlParser(trl);
			parameters = new object[] {parser.Schema, parser.DatabaseObject};
			Description = "MQ Table " + parser.Schema + "." + parser.DatabaseObject;
		}

		#endregion // Constructors

		#region Methods

		#region Method UsedBy

		/// <summary>
		/// Each query gets a child location of the form Location + "/USEDBY/SQLn", with numbering
		/// that restarts in each platform branch. Every connection type other than "DB2" takes the
		/// z/OS branch.
		/// </summary>
		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection trlcoll = new TrlCollection();

			if (Connection.Type == "DB2")
			{
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", Connection, sqlUsedByTableDep, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", Connection, sqlUsedByTable, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL3", Connection, sqlUsedByIndex, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL4", Connection, sqlUsedByRoutine, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL5", Connection, sqlUsedByFunction, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL6", Connection, sqlUsedByPackage, parameters, new QueryDoneProcessing(QueryDone)));
                // Row permissions and masks exist only as 10.0 texts, so a connection with major
                // version 9 skips both and yields six children.
                if (Connection.Version.Major >= 10)
                {
                    trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL7", Connection, sqlUsedByRowPermission, parameters, new QueryDoneProcessing(QueryDone)));
                    trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL8", Connection, sqlUsedByMask, parameters, new QueryDoneProcessing(QueryDone)));
                }
			}
			else
			{
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", Connection, sqlUsedByAlias, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", Connection, sqlUsedByIndex, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL3", Connection, sqlUsedByPackage, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL4", Connection, sqlUsedByRoutine, parameters, new QueryDoneProcessing(QueryDone)));
				// On z/OS, native SQL procedures are queried only when the major version is 9 or
				// higher, which matches the 9.1 tag of that query. SQL6 still follows, so
				// numbering can jump from SQL4 to SQL6.
				if (Connection.Version.Major >= 9)
				{
					trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL5", Connection, sqlUsedByNativeSQLProcedure, parameters, new QueryDoneProcessing(QueryDone)));
				}
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL6", Connection, sqlUsedBySynonym, parameters, new QueryDoneProcessing(QueryDone)));
			}
			
			return trlcoll;
		}
		#endregion  // GenerateDependUsedBy

		#region Method Uses

		/// <summary>
		/// Builds the "uses" side the same way, with children under Location + "/USES/SQLn".
		/// </summary>
		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection trlcoll = new TrlCollection();

			if (Connection.Type == "DB2")
			{
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", Connection, sqlUsesTable, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL2", Connection, sqlUsesFunction, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL3", Connection, sqlUsesTablespace, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL4", Connection, sqlUsesDistinctType, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL5", Connection, sqlUsesSchema, parameters, new QueryDoneProcessing(QueryDone)));
			}
			else
			{
				// The z/OS branch has only two children, views and tablespaces. The tablespace
				// field resolves here through its DB2ZOS text.
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", Connection, sqlUsesView, parameters, new QueryDoneProcessing(QueryDone)));
				trlcoll.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL2", Connection, sqlUsesTablespace, parameters, new QueryDoneProcessing(QueryDone)));
			}
			return trlcoll;
		}
		#endregion // GenerateDependUses

		/// <summary>
		/// Runs after each child query completes. It brings the differing result shapes to common
		/// SCHEMA, NAME and OBJECT TYPE columns before the type codes are translated.
		/// </summary>
		public void QueryDone(object sender, EventArgs e)
		{
			FastTable taCoding = TrlUtil.GetDataTable(sender);
			// If the sender carries no table, there is nothing to format.
			if (taCoding == null) return;
			
			TrlUtil.SetColumnName(taCoding, "SCHEMA", "SCHEMA", DB2Captions.Schema);
			// z/OS results name the owner column OWNER, so it is moved onto SCHEMA with the Owner
			// caption.
			if (taCoding.Columns.Contains("OWNER"))
			{
				TrlUtil.SetColumnName(taCoding, "OWNER", "SCHEMA", DB2Captions.Owner);
			}

			TrlUtil.SetColumnName(taCoding, "NAME", "NAME", DB2Captions.Name);
			TrlUtil.SetColumnName(taCoding, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);

			// Only results with a SPECIFICNAME column are merged. View, synonym, row-permission
			// and mask results skip this block.
			if (taCoding.Columns.Contains("SPECIFICNAME"))
			{
				TrlUtil.SetColumnName(taCoding, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);

				// Commits the table's pending changes before the specific-name column is hidden
				// and combined with NAME.
				taCoding.AcceptChanges();
				TrlUtil.HideColumn(taCoding, "SPECIFIC NAME");
				// Rebuilds NAME from itself, the hidden SPECIFIC NAME and OBJECT TYPE, so entries
				// such as overloaded functions or package versions can be told apart.
				TrlUtil.BuildNameWithSpecificID(taCoding, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
			}

			// Runs last, after TYPE has been renamed, so it always works on the "OBJECT TYPE"
			// column.
			TranslateDB2ObjectTypeName(taCoding, "OBJECT TYPE");
		}

		#endregion // Methods

		#region ITrlImages

		/// <summary>
		/// Fixed image index for the node. The selected image reuses it, and -1 means no state
		/// image is shown.
		/// </summary>
		public int ImageIndex
		{
			get { return 277; }
		}
		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}
		public int StateImageIndex
		{
			get { return -1; }
		}
		#endregion
	}
}
