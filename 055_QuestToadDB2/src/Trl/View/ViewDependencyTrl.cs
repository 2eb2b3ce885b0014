/*
 * Builds the "uses" and "used by" dependency lists for one DB2 view by running catalog queries and
 * tidying their result tables. Init fills a set of static Sql objects once, and each Sql keeps
 * statement texts tagged with a platform ("DB2" or "DB2ZOS") and a version string. The constructor
 * reads the view's schema and name from the trl string into a two-value parameter array, which
 * every query binds in that order. GenerateDependUses and GenerateDependUsedBy choose a query set
 * by Connection.Type and pass each query, with a completion callback, to
 * TrlUtil.CreateDependencyCollection. The callbacks rename the first column per platform, then
 * share QueryDone for the remaining captions, the name building and the type translation. Init
 * must run before either Generate method, because the static fields are assigned nowhere else and
 * stay null until it does.
 */
using System;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.DB2.Trl.View
{
    /// <summary>
    /// Dependency node for a view. It derives from DB2DependencyTrl, which calls the two Generate
    /// overrides, and supplies its tree icons through ITrlImages.
    /// </summary>
    internal sealed class ViewDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Shared catalog queries. All instances use them, and only Init assigns them, so they are
        /// null until Init has run once.
        /// </summary>
        private static Sql sqlUsesTabDeps;
        private static Sql sqlUsesSchema;
        private static Sql sqlUsesFunction;
        private static Sql sqlUsesTable;
        private static Sql sqlUsesView;
        private static Sql sqlUsesVariable;
        private static Sql sqlUsedByFunction;
        private static Sql sqlUsedByProcedure;
        private static Sql sqlUsedByPackage;
        private static Sql sqlUsedByTableDep;
        private static Sql sqlUsedByTrigger;
        private static Sql sqlUsedByRowType;
        private static Sql sqlUsedByAlias;
        private static Sql sqlUsedByPlan;
        private static Sql sqlUsedBySynonym;
        private static Sql sqlUsedByView;

        /// <summary>
        /// Holds the view's schema and object name, in that order. It binds to the two ? markers
        /// that every query text in Init contains, which are always schema first and name second.
        /// </summary>
        private readonly object[] parameters;


        /// <summary>
        /// Creates every query once per process. sqlUsedByAlias, sqlUsedByPackage and
        /// sqlUsedByTrigger each get a DB2 text and a later DB2ZOS text through Add. The same
        /// object is passed in both platform branches, so which text runs depends on the connection
        /// and not on this class.
        /// </summary>
        public static void Init()
        {
            // Only sqlUsesTabDeps is tested, because the block assigns all the fields together.
            // Calling Init again after a complete run changes nothing.
            if(sqlUsesTabDeps == null)
            {
                // UsesTabDeps
                sqlUsesTabDeps = new Sql(typeof(ViewDependencyTrl), "UsesTabDeps",
                    "Uses TabDeps", @" select BSchema as SCHEMA, BName as NAME, r.RoutineName as ""SPECIFIC NAME"", BType as ""OBJECT TYPE"" "+
                    @" from Syscat.TabDep  left outer join Syscat.Routines r on BName = r.SpecificName and BType = 'F' "+
                    @" where TabSchema = ? and TabName = ? "+
                    @" order by 1, 2  for fetch only with UR", "DB2", "8.1");
                // Text tagged "10.0" for the LUW uses query. It left-joins Syscat.Tables to add a
                // fifth column, Control. The outer join keeps base objects that are not tables,
                // such as functions, and leaves their Control null.
                sqlUsesTabDeps.Add(@" select BSchema as SCHEMA, BName as NAME, r.RoutineName as ""SPECIFIC NAME"", BType as ""OBJECT TYPE"", t.Control "+
                                    @" from Syscat.TabDep d "+
                                    @" left outer join Syscat.Routines r on BName = r.SpecificName and BType = 'F' "+
                                    @" left outer join Syscat.Tables t on BSchema = t.TabSchema and BName = t.TabName "+ 
                                    @" where d.TabSchema = ? and d.TabName = ? "+
                                    @" order by 1, 2  for fetch only with UR", "DB2", "10.0");

                // UsesSchema
                sqlUsesSchema = new Sql(typeof (ViewDependencyTrl), "UsesSchema",
                    "Uses Schema", @" with params (Schema, Name) as ( "+
                    @" values (cast(? as varchar(128)), cast(? as varchar(128))) ) "+
                    @" select cast(null as varchar(128)) as Schema, Schema as Name, " +
                    @" cast('' as varchar(128)) as ""SPECIFIC NAME"", "+
                    @" 'Schema' as ""OBJECT TYPE"" from Params "+
                    @" order by 1, 2  for fetch only with UR", "DB2", "8.1");

                // Uses Function
                sqlUsesFunction = new Sql(typeof(ViewDependencyTrl), "UsesFunction", "Uses Function",
                    @" SELECT DISTINCT SYSIBM.RTRIM(V.BCREATOR) as SCHEMA, cast(SYSIBM.RTRIM(R.NAME) AS VARCHAR(254)) as NAME, "+
                    @" SYSIBM.RTRIM(V.BNAME) as ""SPECIFIC NAME"", 'Function' as ""OBJECT TYPE"" "+
                    @" FROM SYSIBM.SYSVIEWDEP V, SYSIBM.SYSROUTINES R "+
                    @" WHERE V.BTYPE = 'F' and  "+
                    @" V.DCREATOR = ? and V.DNAME = ? and "+
                    @" V.BNAME = R.SPECIFICNAME "+
                    @" order by 2, 1  for fetch only with UR", "DB2ZOS", "8.1");

                // Uses Table
                sqlUsesTable = new Sql(typeof(ViewDependencyTrl), "UsesTable", "Uses Table",
                    @" SELECT SYSIBM.RTRIM(V.BCREATOR) as SCHEMA, SYSIBM.RTRIM(v.BNAME) as NAME, "+
                    @" cast('' as varchar(128)) as ""SPECIFIC NAME"", "+
                    @" v.btype as ""OBJECT TYPE"" "+
                    @" FROM sysibm.sysviewdep v "+
                    @" WHERE v.btype in ('T', 'G') and "+
                    @" V.DCREATOR = ? and V.DNAME = ? "+
                    @" order by 2, 1  for fetch only with UR", "DB2ZOS", "8.1");

                // Text tagged "10.0" for z/OS. When the joined SYSTABLES row has TYPE 'C', OBJECT
                // TYPE shows 'C' in place of the view-dependency BTYPE. Otherwise it keeps 'T' or
                // 'G'. For example, a base row with BTYPE 'T' and TYPE 'C' is reported as 'C'.
                // This text also adds the CONTROL column.
                sqlUsesTable.Add(@"SELECT SYSIBM.RTRIM(V.BCREATOR) AS SCHEMA, SYSIBM.RTRIM(V.BNAME) AS NAME, CAST('' AS VARCHAR(128)) AS ""SPECIFIC NAME"", "+
                                    @"CASE "+
                                    @"WHEN T.TYPE = 'C' THEN T.TYPE "+
                                    @"     ELSE V.BTYPE "+
                                    @"END AS ""OBJECT TYPE"",  T.CONTROL " +
                                    @"FROM SYSIBM.SYSVIEWDEP V LEFT OUTER JOIN SYSIBM.SYSTABLES T ON T.CREATOR = V.BCREATOR AND T.NAME = V.BNAME "+
                                    @"WHERE V.BTYPE IN ('T', 'G') AND V.DCREATOR = ? AND V.DNAME = ? ORDER BY 2, 1 FOR FETCH ONLY WITH UR", "DB2ZOS", "10.0");

                // Uses View
                sqlUsesView = new Sql(typeof(ViewDependencyTrl), "UsesView", "Uses View",
                    @" SELECT sysibm.rtrim(BCREATOR) as SCHEMA ,sysibm.rtrim(BNAME) as NAME, "+
                    @" cast('' as varchar(128)) as ""SPECIFIC NAME"","+
                    @" 'View' as ""OBJECT TYPE"" "+
                    @" FROM sysibm.sysviewdep "+
                    @" WHERE btype = 'V' and "+
                    @" DCREATOR = ? and DNAME = ? "+
                    @" order by 2, 1  for fetch only with UR", "DB2ZOS", "8.1");

                // The only text registered for this query is tagged DB2ZOS "11.1". It returns
                // three columns, SCHEMA, NAME and OBJECT TYPE, with no SPECIFIC NAME. It keeps
                // rows from SYSDEPENDENCIES whose BTYPE is 'H' and DTYPE is 'V'.
                sqlUsesVariable = new Sql(typeof (ViewDependencyTrl), "UsesVariable", "Uses Variable",
                    @"
SELECT 
  DEP.BSCHEMA SCHEMA, 
  DEP.BNAME NAME,
  'Variable' as ""OBJECT TYPE""
FROM SYSIBM.SYSDEPENDENCIES DEP
WHERE
  BTYPE = 'H' AND DTYPE = 'V'
  AND DEP.DSCHEMA = ? 
  AND DEP.DNAME = ?;
", "DB2ZOS", "11.1");

                // Used By Alias
                sqlUsedByAlias = new Sql(typeof (ViewDependencyTrl), "UsedByAlias",
                    "Used By Alias", @" SELECT SYSIBM.RTRIM(tabschema) as Schema, SYSIBM.RTRIM(tabname) as Name, "+
                    @" ' ' as ""SPECIFIC NAME"", 'Alias' as ""OBJECT TYPE"" "+
                    @" FROM syscat.tables WHERE type = 'A' AND base_tabschema = ? "+
                    @" AND base_tabname = ? "+
                    @" order by 1, 2  for fetch only with UR", "DB2", "8.1");

                // Finds functions that depend on the view through Syscat.RoutineDep, with BType
                // 'V' or 'W'. It drops routines whose Origin is 'S' or 'T'. Column 4 is the
                // constant 'Function', so "order by 4, 1, 2" sorts by schema and then name.
                sqlUsedByFunction = new Sql(typeof (ViewDependencyTrl), "UsedByFunction",
                    "Used By Function", @" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name,"+
                    @" cast(SpecificName as varchar(128)) as ""SPECIFIC NAME"","+
                    @" 'Function' as ""OBJECT TYPE"" "+
                    @" from Syscat.Routines "+
                    @" where (RoutineSchema, SpecificName ) in "+
                    @" (select RoutineSchema, RoutineName from Syscat.RoutineDep "+
                    @" where BSchema = ? and BName = ? and BType in ('V', 'W')) "+ 
                    @" and RoutineType = 'F' and Origin != 'S' and Origin != 'T' "+
                    @" order by 4, 1, 2  for fetch only with UR", "DB2", "8.1");

                // The "9.0" text differs from the "8.1" text in one place only: it matches
                // Routines.SpecificName against RoutineDep.SpecificName, not against
                // RoutineDep.RoutineName.
                sqlUsedByFunction.Add(@" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name,"+
                                      @" cast(SpecificName as varchar(128)) as ""SPECIFIC NAME"","+
                                      @" 'Function' as ""OBJECT TYPE"" "+
                                      @" from Syscat.Routines "+
                                      @" where (RoutineSchema, SpecificName ) in "+
                                      @" (select RoutineSchema, SpecificName from Syscat.RoutineDep "+
                                      @" where BSchema = ? and BName = ? and BType in ('V', 'W')) "+ 
                                      @" and RoutineType = 'F' and Origin != 'S' and Origin != 'T' "+
                                      @" order by 4, 1, 2  for fetch only with UR", "DB2", "9.0");

                // Used By Procedure
                sqlUsedByProcedure = new Sql(typeof (ViewDependencyTrl), "UsedByProcedure",
                    "Used By Procedure", @" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name,"+
                    @" cast(SpecificName as varchar(128)) as ""SPECIFIC NAME"","+
                    @" 'Procedure' as ""OBJECT TYPE"" "+
                    @" from Syscat.Routines R "+
                    @" where (RoutineSchema, SpecificName) in "+
                    @" (select RoutineSchema, RoutineName from Syscat.RoutineDep "+
                    @" where BName in "+
                    @" (select PkgName from Syscat.PackageDep where BSchema = ? and Bname = ? and BType in ('V', 'W')) "+
                    @" and BType = 'K' ) "+
                    @" and RoutineType = 'P' and Origin != 'S' and Origin != 'T' "+
                    @" order by 4, 1, 2  for fetch only with UR", "DB2", "8.1");

                // Reaches procedures in two hops. First it takes the packages in Syscat.PackageDep
                // that depend on the view. Then it takes the routines whose RoutineDep rows have
                // BType 'K' and a BName among those package names. Like the function query, the
                // "9.0" text changes only the RoutineName/SpecificName match.
                sqlUsedByProcedure.Add(@" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name,"+
                                      @" cast(SpecificName as varchar(128)) as ""SPECIFIC NAME"","+
                                      @" 'Procedure' as ""OBJECT TYPE"" "+
                                      @" from Syscat.Routines R "+
                                      @" where (RoutineSchema, SpecificName) in "+
                                      @" (select RoutineSchema, SpecificName from Syscat.RoutineDep "+
                                      @" where BName in "+
                                      @" (select PkgName from Syscat.PackageDep where BSchema = ? and Bname = ? and BType in ('V', 'W')) "+
                                      @" and BType = 'K' ) "+
                                      @" and RoutineType = 'P' and Origin != 'S' and Origin != 'T' "+
                                      @" order by 4, 1, 2  for fetch only with UR", "DB2", "9.0");

                // Used By Package
                sqlUsedByPackage = new Sql(typeof (ViewDependencyTrl), "UsedByPackage",
                    "Used By Package", @" select p.PkgSchema as Schema, "+
                    @" cast(SYSIBM.rtrim(p.PkgName) || '.' || SYSIBM.rtrim(p.pkgversion) as varchar(254)) as Name, "+
                    @" cast('X''' || HEX(p.Unique_ID) || '''' as varchar(128)) as ""SPECIFIC NAME"", 'K' as ""OBJECT TYPE"" "+
                    @" from Syscat.PackageDep d, Syscat.Packages p "+
                    @" where d.BSchema = ? and d.BName = ? and "+
                    @" d.BType in ('V', 'W') and p.PkgSchema = d.PkgSchema and "+
                    @" p.PkgName = d.PkgName and p.Unique_ID = d.Unique_ID "+
                    @" order by 1, 2  for fetch only with UR", "DB2", "8.1");

                // Used By TableDep
                sqlUsedByTableDep = new Sql(typeof (ViewDependencyTrl), "UsedByTableDep",
                    "Used By TableDep", @" select TabSchema as Schema, TabName as Name, ' ' as ""SPECIFIC NAME"","+
                    @" DType as ""OBJECT TYPE"" from Syscat.TabDep "+
                    @" where BSchema = ? and BName = ? "+
                    @" order by 1, 2  for fetch only with UR", "DB2", "8.1");

                //  Used By Trigger
                sqlUsedByTrigger = new Sql(typeof (ViewDependencyTrl), "UsedByTrigger",
                    "Used By Trigger", @" select TrigSchema as Schema, TrigName as Name,"+
                    @" ' '  as ""SPECIFIC NAME"", 'Trigger' as ""OBJECT TYPE"" "+
                    @" from Syscat.TrigDep "+
                    @" where BType in ('V', 'W') and BSchema = ? and BName = ? "+
                    @" order by 1, 2  for fetch only with UR", "DB2", "8.1");

                // The z/OS text reads SYSIBM.SYSTRIGGERS by TBOwner and TBName and keeps rows
                // whose SeqNo is 0 or 1. The LUW text reads Syscat.TrigDep, filtered to BType 'V'
                // or 'W'.
                sqlUsedByTrigger.Add(@" select SYSIBM.RTRIM(Schema) as owner, cast(SYSIBM.RTRIM(Name) as varchar(254)) as name,"+ 
                                      @" cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Trigger' as ""OBJECT TYPE"" "+ 
                                      @" from Sysibm.SysTriggers "+ 
                                      @" where TBOwner = ? and TBName = ? and SeqNo IN (0, 1) "+ 
                                      @" order by 4, 1, 2  for fetch only with UR", "DB2ZOS", "8.1");

                // Used By Row Type
                sqlUsedByRowType = new Sql(typeof (ViewDependencyTrl), "UsedByRowType",
                    "Used by Row Type", @"
SELECT SYSIBM.RTRIM(T.TYPESCHEMA) AS SCHEMA, T.TYPENAME AS NAME,
CASE T.METATYPE
 WHEN 'F' THEN 'Row Type'
 ELSE T.METATYPE
END AS ""OBJECT TYPE""
FROM SYSCAT.DATATYPES T       
JOIN SYSCAT.DATATYPEDEP D
        ON T.TYPESCHEMA = D.TYPESCHEMA
        AND T.TYPENAME = D.TYPENAME
        AND D.BTYPE <> '*'
WHERE D.BTYPE = 'V' AND D.BSCHEMA = ? AND D.BNAME = ?
FOR FETCH ONLY WITH UR
", "DB2", "8.1");

                // Used By Alias (ZOS)
                sqlUsedByAlias.Add(@" SELECT sysibm.rtrim(creator) as Schema, sysibm.rtrim(name) as Name,"+
                    @" cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Alias' as ""OBJECT TYPE"" "+
                    @" FROM sysibm.systables "+
                    @" WHERE tbcreator = ? and tbname = ? and type = 'A' "+
                    @" order by 1, 2  for fetch only with UR", "DB2ZOS", "8.1");

                // Used By Package (ZOS)
                sqlUsedByPackage.Add(@" SELECT  sysibm.rtrim(d.dcollid) as Schema, "+
                    @" cast(sysibm.rtrim(d.dname) || '.' || sysibm.rtrim(p.version) as varchar(254)) as Name, "+
                    @" cast('X''' || HEX(d.dcontoken) || '''' as varchar(128)) as ""SPECIFIC NAME"", 'Package' as ""OBJECT TYPE"" "+
                    @" FROM sysibm.syspackdep d, sysibm.syspackage p "+
                    @" WHERE d.bqualifier = ? and d.bname = ? and "+
                    @" d.btype = 'V' AND p.collid = d.dcollid AND p.name = d.dname AND p.contoken = d.dcontoken "+
                    @" order by 1, 2  for fetch only with UR", "DB2ZOS", "8.1");

                // Used By Plan
                sqlUsedByPlan = new Sql(typeof (ViewDependencyTrl), "UsedByPlan",
                    "Used By Plan", @" SELECT cast(null as varchar(128)) as Schema, sysibm.rtrim(dname) as Name,"+
                    @" cast ('' as varchar(128)) as ""SPECIFIC NAME"", 'Plan' as ""OBJECT TYPE"" "+
                    @" FROM sysibm.sysplandep "+
                    @" WHERE bcreator = ? and bname = ? AND btype = 'V' "+
                    @" order by 1, 2  for fetch only with UR", "DB2ZOS", "8.1");

                // Used By Synonym
                sqlUsedBySynonym = new Sql(typeof (ViewDependencyTrl), "UsedBySynonym",
                    "Used By Synonym", @" SELECT sysibm.rtrim(creator) as Schema, sysibm.rtrim(name) as Name,"+
                    @" cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Synonym' as ""OBJECT TYPE"" "+
                    @" FROM sysibm.syssynonyms "+
                    @" WHERE tbcreator = ? and tbname = ? "+
                    @" order by 1, 2  for fetch only with UR", "DB2ZOS", "8.1");

                // Used By View
                sqlUsedByView = new Sql(typeof (ViewDependencyTrl), "UsedByView",
                    "Used By View", @" SELECT sysibm.rtrim(d.dcreator) as Schema, sysibm.rtrim(d.dname) as Name,"+
                    @" cast('' as varchar(128)) as ""SPECIFIC NAME"", 'View' as ""OBJECT TYPE"" "+
                    @" FROM sysibm.sysviewdep d, sysibm.systables t "+
                    @" WHERE d.bname = t.name AND d.bcreator = t.creator AND d.btype = 'V' AND "+
                    @" d.bcreator = ? and d.bname = ? "+
                    @" order by 1, 2  for fetch only with UR", "DB2ZOS", "8.1");

                    
            }
        }

        /// <summary>
        /// base(trl, conn) runs before this body, so Parser and Location are already set from the
        /// same trl string when the description is built.
        /// </summary>
        public ViewDependencyTrl(string trl, IConnection conn) : base(trl, conn)
        {
            HelpFile = @"Toad.chm";
            HelpTopic = @"1003";
            // Formats the view label, then schema.object. For a trl naming SALES.V1, this is the
            // label followed by "SALES.V1".
            Description = Global.GetString(@"{0} {1}.{2}", GlobalString.View, Parser.Schema, Parser.DatabaseObject);;
            // A separate parser on the same trl supplies the bound values. Swapping the array
            // order would bind the name to the schema marker in every query.
            TrlParser parser = new TrlParser(trl);
            parameters = new[] {parser.Schema, parser.DatabaseObject};
        }

        #region CreateDependency

        /// <summary>
        /// Builds the "used by" children. Only an exact "DB2" connection type takes the LUW branch,
        /// and any other value takes the z/OS set. The result lists groups in call order. The SQLn
        /// suffix is numbered per branch, so SQL2 means functions on LUW but packages on z/OS.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection trlColl = new TrlCollection();

            if(Connection.Type == @"DB2")
            {
                // Aliases are rows of syscat.tables with type 'A' whose base_tabschema and
                // base_tabname are the view.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByAlias,
                    parameters, QueryDone_LUW));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByFunction,
                    parameters, QueryDone_LUW));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByProcedure,
                    parameters, QueryDone_LUW));
                // Package rows show "name.version" as NAME. SPECIFIC NAME is a hex literal of
                // Unique_ID, for example X'...', so packages that share a name and version stay
                // distinct.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByPackage,
                    parameters, QueryDone_LUW));
                // Takes every Syscat.TabDep row whose base matches the view's schema and name,
                // without a BType filter. The raw DType code becomes OBJECT TYPE until
                // TranslateDB2ObjectTypeName runs.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL5", Connection, sqlUsedByTableDep,
                    parameters, QueryDone_LUW));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL6", Connection, sqlUsedByTrigger,
                    parameters, QueryDone_LUW));
                // The row-type query yields no SPECIFIC NAME column. It maps METATYPE 'F' to 'Row
                // Type' and passes any other METATYPE code through.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL7", Connection, sqlUsedByRowType,
                    parameters, QueryDone_LUW));
            }
            else
            {
                // z/OS set, six queries, each finishing through QueryDone_ZOS so the first column
                // is captioned Owner.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByAlias,
                    parameters, QueryDone_ZOS));
                // On z/OS the package collection id fills Schema. NAME is "name.version", and
                // SPECIFIC NAME is the hex of dcontoken, joined to syspackage on collid, name and
                // contoken.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByPackage,
                    parameters, QueryDone_ZOS));
                // Plans have no schema here, so the query returns a null Schema and takes NAME
                // from sysplandep.dname.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByPlan,
                    parameters, QueryDone_ZOS));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedBySynonym,
                    parameters, QueryDone_ZOS));
                // Views built on this view, taken from sysviewdep with btype 'V'. The join to
                // systables requires a catalog row for the base object.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL5", Connection, sqlUsedByView,
                    parameters, QueryDone_ZOS));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL6", Connection, sqlUsedByTrigger,
                    parameters, QueryDone_ZOS));
            }

            return trlColl;
        }

        /// <summary>
        /// Builds the "uses" children. LUW needs two queries, because TabDep returns base objects
        /// of every type with the raw BType code. z/OS splits the same work into per-type queries
        /// on sysviewdep plus the variable query.
        /// </summary>
        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection trlColl = new TrlCollection();

            if (Connection.Type == @"DB2")
            {
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesTabDeps,
                    parameters, QueryDone_LUW));
                // Always returns exactly one row, built from the bound values alone. For the view
                // SALES.V1 the row is Schema null, Name "SALES", OBJECT TYPE "Schema".
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesSchema,
                    parameters, QueryDone_LUW));
            }
            else
            {
                // The z/OS uses queries sort by name and then schema ("order by 2, 1"). The LUW
                // queries sort by schema and then name.
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesFunction,
                    parameters, QueryDone_ZOS));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesTable,
                    parameters, QueryDone_ZOS));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3", Connection, sqlUsesView,
                    parameters, QueryDone_ZOS));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL4", Connection, sqlUsesVariable,
                    parameters, QueryDone_ZOS));
            }

            return trlColl;
        }

        /// <summary>
        /// Completion callback for LUW queries. If TrlUtil.GetDataTable returns null for the
        /// sender, the method returns without touching anything.
        /// </summary>
        public void QueryDone_LUW(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // LUW captions the first column Schema. QueryDone_ZOS captions the same column Owner.
            dt.RenameCaption(@"SCHEMA", DB2Captions.Schema);

            QueryDone(dt);
        }

        /// <summary>
        /// Completion callback for z/OS queries. It matches QueryDone_LUW except for the caption
        /// given to the first column.
        /// </summary>
        public void QueryDone_ZOS(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            dt.RenameCaption(@"SCHEMA", DB2Captions.Owner);

            QueryDone(dt);
        }

        /// <summary>
        /// Shared post-processing. It refers to columns by the aliases written in the SQL texts,
        /// NAME, SPECIFIC NAME and OBJECT TYPE, so renaming an alias in a query detaches it from
        /// these steps.
        /// </summary>
        public void QueryDone(FastTable dt)
        {
            dt.RenameCaption(@"NAME", DB2Captions.Name);
            dt.RenameCaption(@"OBJECT TYPE", DB2Captions.ObjectType);
            // The specific name is hidden from view but still read in the next step.
            TrlUtil.HideColumn(dt, @"SPECIFIC NAME");
            // Builds the NAME value from NAME and SPECIFIC NAME, with OBJECT TYPE also passed in.
            // It runs before the type translation, so it sees the raw type values from the query.
            TrlUtil.BuildNameWithSpecificID(dt, @"NAME", @"SPECIFIC NAME", @"NAME", @"OBJECT TYPE");
            // Runs last, turning the type values left in OBJECT TYPE into display names.
            TranslateDB2ObjectTypeName(dt, @"OBJECT TYPE");
        }
        #endregion

        #region - ITrlImage -
        /// <summary>
        /// A fixed icon index is shared by every view node.
        /// </summary>
        public int ImageIndex { get { return 115; } }
        /// <summary>
        /// Reuses ImageIndex, so the icon does not change when the node is selected.
        /// </summary>
        public int SelectedImageIndex { get { return ImageIndex; } }
        /// <summary>
        /// Returns -1 rather than an index for the state image.
        /// </summary>
        public int StateImageIndex { get { return -1; } }
        #endregion
    }
}
