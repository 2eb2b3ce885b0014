/*
 * Builds the dependency view of a DB2 routine, which may be a function, a procedure or, on LUW, a
 * method, split into what the routine uses and what uses it. Init fills a set of static, shared
 * catalog queries once, each tagged for LUW ("DB2") or z/OS ("DB2ZOS") with a version. The
 * constructor parses the routine's location string and prepares the positional marker arrays those
 * queries need, which differ between the two platforms. GenerateDependUses and
 * GenerateDependUsedBy pick queries by connection type and routine kind and wrap each one as a
 * child under its own location suffix. Each child gets QueryDone_LUW or QueryDone_ZOS, which turns
 * type codes into names and hides the specific-name column once results arrive. Init must have run
 * before either Generate method, because they pass the static fields as they stand.
 */
using System;
using System.Data;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Exceptions;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Subroutine
{
  internal sealed class SubroutineDependencyTrl : DB2DependencyTrl, Quest.Toad.Trl.ITrlImages
  {
    /// <summary>
    /// Statement holders shared by all instances. Each is built once in Init with a text, a
    /// platform tag and a version, and some receive further texts through Add, tagged with their
    /// own platform and version. Uses statements bind the routine as the dependent object and list
    /// what it needs.
    /// </summary>
    static Sql  sqlUsesSchema;
    static Sql  sqlUsesRoutine;
    static Sql  sqlUsesRoutineType;
    static Sql  sqlUsesRoutineDep;
    static Sql  sqlUsesPackage;
    static Sql  sqlUsesJarPackage;
  
    /// <summary>
    /// Most used-by statements on LUW bind the routine as the base object. Seven of them take three
    /// markers (BTYPE, BSCHEMA, BNAME) and are fed parameters2, whose first value 'F' fixes the
    /// base type. Procedure, StructuredType, RowPermission, Mask and Variable take two markers and
    /// are fed parameters1.
    /// </summary>
    static Sql  sqlUsedByPackage;
    static Sql  sqlUsedByConstraint;
    static Sql  sqlUsedByTable;
    static Sql  sqlUsedByIndex;
    static Sql  sqlUsedByIndexExtension;
    static Sql  sqlUsedByTrigger;
    static Sql  sqlUsedByFunction;
    static Sql  sqlUsedByProcedure;
    static Sql  sqlUsedByStructuredType;
    static Sql  sqlUsedByRowPermission;
    static Sql  sqlUsedByMask;
    static Sql  sqlUsedByVariable;

    // LUW function sql statements:
    static Sql  sqlRoutineUsesTypesInBody;

    // zOS function sql statements:
    static Sql  sqlFunctionUsesCollection;
    /// <summary>
    /// The z/OS function statements read SYSIBM catalog tables, and each takes exactly two markers.
    /// On z/OS parameters2 and parameters3 hold the same pair, so either array fits them.
    /// </summary>
    static Sql  sqlFunctionUsesFunction;
    static Sql  sqlFunctionUsesVariable;
    static Sql  sqlFunctionUsesTable;
    static Sql  sqlFunctionUsedByFunction;
    static Sql  sqlFunctionUsedByPackage;
    static Sql  sqlFunctionUsedByPlan;
    static Sql  sqlFunctionUsedByProcedure;
    static Sql  sqlFunctionUsedByNativeSQLProcedure;
    static Sql  sqlFunctionUsedByTable;
    static Sql  sqlFunctionUsedByTrigger;
    static Sql  sqlFunctionUsedByView;

    // zOS external procedure sql statements:
    static Sql  sqlExtProcedureUsesCollection;
    static Sql  sqlExtProcedureUsesDistinctType;

    // zOS SQL procedure sql statements:
    static Sql  sqlSQLProcedureUsesCollection;
    /// <summary>
    /// The z/OS SQL procedure statements form two families. Most plain ones locate the procedure's
    /// package through COLLID and EXTERNAL_NAME with two markers. The native ones go through the
    /// package's collection, name and version and take a third marker.
    /// </summary>
    static Sql  sqlSQLProcedureUsesRoutine;
    static Sql  sqlSQLProcedureUsesVariable;
    static Sql  sqlNativeSQLProcedureUsesRoutine;
    static Sql  sqlSQLProcedureUses;
    static Sql  sqlSQLProcedureUsesPackage;
    static Sql  sqlNativeSQLProcedureUsesPackage;
    static Sql  sqlSQLProcedureUsesTable;
    static Sql  sqlSQLProcedureUsesTableExt;
    static Sql sqlNativeSQLProcedureUsesTable;

    // zOS procedure UsedBy statements:
    static Sql  sqlProcedureUsedByPackage; 
    /// <summary>
    /// Procedure used-by statements on z/OS match dependency rows with base type 'O'. The package
    /// and plan lookups compare them with the procedure's OWNER and NAME, while the trigger lookup
    /// compares them directly with the bound schema and name.
    /// </summary>
    static Sql  sqlProcedureUsedByPlan; 
    static Sql  sqlProcedureUsedByTrigger;

    /// <summary>
    /// Positional marker values, filled by the constructor and never changed afterwards. The same
    /// field holds different values on LUW and z/OS, so each statement must be paired with the
    /// array whose layout matches its markers.
    /// </summary>
    readonly object[]  parameters1; 
    readonly object[]  parameters2;
    readonly object[]  parameters3;
    readonly object[]  parameters4;
    readonly object[]  parameters5;
    readonly object[]  parameters6;
    /// <summary>
    /// Image for the node, set by the constructor to one of three fixed values according to routine
    /// kind and exposed through ITrlImages.
    /// </summary>
    readonly int       imageIndex;
    /// <summary>
    /// Chooses the function branch in the z/OS Generate methods. On LUW it is set, but the Generate
    /// methods test the connection type before they read it.
    /// </summary>
    readonly bool      isFunction;
    /// <summary>
    /// Set only for z/OS procedures whose language is exactly "SQL". When false, a procedure takes
    /// the external-procedure branch of GenerateDependUses.
    /// </summary>
    readonly bool      isSQLProcedure;
    /// <summary>
    /// True when the origin passed in is Native. It is consulted only inside the z/OS SQL procedure
    /// branch, where it swaps the external-name statements for the version-based ones.
    /// </summary>
    readonly bool      isNativeSQLProcedure;
    SubroutineTrl.ProcOrigin procedureOrigin;

    /// <summary>
    /// Builds every statement in one pass under a single null check on sqlUsesRoutine, so a later
    /// call does nothing and never refreshes the texts. Every field is assigned inside that block;
    /// a new statement assigned outside it would not be covered by the check.
    /// </summary>
    public static void Init()
    {
      if (sqlUsesRoutine == null)
      {
        // LUW and zOS statements:
        sqlUsesRoutine =
          new Sql( typeof( SubroutineDependencyTrl ), "RoutineUses", "Routine Uses",
          " select BSCHEMA as SCHEMA, cast(BNAME as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", BTYPE as \"OBJECT TYPE\" " +
          " from syscat.routinedep " +
          " where ROUTINESCHEMA = ? and ROUTINENAME = ? and " +
          " BTYPE not in ('F', 'K', 'R') " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR",
          "DB2", "8.1");

        // Lists the types of the routine's parameters that live in the routine's own schema,
        // matched by schema and specific name. The left join keeps a parameter type that has no
        // DataTypes row, and the CASE then yields an empty OBJECT TYPE, as it does for any
        // METATYPE it does not list. DISTINCT collapses a type used by several parameters into one
        // row.
        sqlUsesRoutineType =
          new Sql( typeof( SubroutineDependencyTrl ), "ArrayType", "Array Type",
          "SELECT DISTINCT p.ROUTINESCHEMA as SCHEMA, cast(p.TYPENAME as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", " +
          "case d.METATYPE " +
          " when 'R' then 'Structured Type' when 'T' then 'Distinct Type' when 'F' then 'Row Type' " +
          " when 'C' then 'Cursor Type' when 'A' then 'Array Type' else '' end as \"OBJECT TYPE\" " +
          " FROM " +
          " SYSCAT.RoutineParms p " +
          " left outer join SYSCAT.DataTypes d " +
          " on p.TypeSchema = d.TypeSchema and " +
          " p.TypeName = d.TypeName " +
          " WHERE p.RoutineSchema = ? and " +
          "  p.SpecificName = ? and p.TYPESCHEMA = p.ROUTINESCHEMA for fetch only with UR",
          "DB2", "8.1");

        // Unions two paths to other routines. The first follows the routine's package dependencies
        // (BTYPE 'K') into those packages' dependencies of type 'F'; the second takes direct 'F'
        // dependencies. Both branches drop ROUTINETYPE 'M'. There are four markers, schema and
        // name twice, so it is fed parameters3, e.g. {S, N, S, N}, and UNION removes a routine
        // reached both ways.
        sqlUsesRoutineDep =
          new Sql( typeof( SubroutineDependencyTrl ), "RoueinteDepUses", "RoutineDep Uses",
          " SELECT RoutineSchema AS SCHEMA, cast (RoutineName AS varchar (254)) AS NAME, " +
          " cast (SpecificName AS varchar (128)) AS \"SPECIFIC NAME\", ROUTINETYPE AS \"OBJECT TYPE\" " +
          " FROM Syscat.Routines R WHERE ROUTINETYPE != 'M' AND (RoutineSchema, SpecificName) IN " +
          " (SELECT pd.bschema, pd.bname FROM syscat.routinedep rd " +
          " JOIN syscat.packagedep pd ON rd.bschema = pd.pkgschema " +
          " AND rd.bname = pd.pkgname AND pd.btype = 'F' " +
          " WHERE rd.routineschema = ? AND rd.routinename = ? AND rd.btype = 'K') " +
          " UNION " +
          " SELECT R.ROUTINESCHEMA as SCHEMA, cast(r.ROUTINENAME as varchar(254)) as NAME, R.SPECIFICNAME as \"SPECIFIC NAME\", " +
          " R.ROUTINETYPE as \"OBJECT TYPE\" " +
          " from syscat.routinedep d, syscat.routines r " +
          " where R.ROUTINETYPE != 'M' and d.ROUTINESCHEMA = ? and d.ROUTINENAME = ? and " +
          " BTYPE = 'F' and " +
          " d.BSCHEMA = r.ROUTINESCHEMA and " +
          " d.BNAME = r.SPECIFICNAME " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR",
          "DB2", "8.1");

        // LUW only statement:
        sqlUsesPackage =
          new Sql( typeof( SubroutineDependencyTrl ), "PackageUses", "Package Uses",
          " select d.BSCHEMA as SCHEMA, " +
          " cast(SYSIBM.RTRIM(d.BNAME) || '.' || SYSIBM.RTRIM(p.PKGVERSION) as varchar(254)) as NAME, " +
          " cast('X''' || HEX(p.UNIQUE_ID) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'K' as \"OBJECT TYPE\" " +
          " from syscat.routinedep d, syscat.packages p " +
          " where d.RoutineSchema = ? and d.RoutineName = ? " +
          " and BTYPE = 'K' and " +
          " d.BSCHEMA = p.PKGSchema and d.BNAME = p.PKGName " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR",
          "DB2", "8.1");
          // Finds jar ids for Java routines by joining routines to jar contents on class and jar
          // id. The first marker is compared with JARSCHEMA, not ROUTINESCHEMA, and the second
          // with SPECIFICNAME. The schema column is named OWNER and the specific column
          // SPECIFICNAME, so the completion handlers' SCHEMA and SPECIFIC NAME lookups do not
          // match them. Because of the left join, a routine without matching jar contents still
          // gives a row whose jar values are null.
          sqlUsesJarPackage =
            new Sql( typeof( SubroutineDependencyTrl ), "JarPackageUses", "Jar Package Uses",
            // Method Name will be null if procedure is declared without choosing method", so we want to avoid this case in sql statement
            @" SELECT DISTINCT(C.JAR_ID) as ""NAME"", C.JARSCHEMA as ""OWNER"", '' as ""SPECIFICNAME"", 'JAROBJECT' as ""OBJECT TYPE""
              FROM SYSCAT.ROUTINES R LEFT JOIN SYSIBM.SYSJARCONTENTS C ON
              R.CLASS = C.CLASS AND R.JAR_ID = C.JAR_ID
               WHERE   
               R.LANGUAGE = 'JAVA' AND 
               R.JARSCHEMA = ?  AND
               R.SPECIFICNAME = ?             
               FOR FETCH ONLY WITH UR" ,
               "DB2", "8.1");
          // z/OS text for the same statement. It reads SYSIBM.SYSROUTINES and joins on jar id
          // only, and on z/OS it is fed parameters2 (schema, object) for functions and procedures
          // alike.
          sqlUsesJarPackage.Add(@"SELECT DISTINCT(C.JAR_ID) as ""NAME"", C.JARSCHEMA as ""OWNER"", '' as ""SPECIFICNAME"", 'JAROBJECT' as ""OBJECT TYPE""
	          FROM SYSIBM.SYSROUTINES R LEFT JOIN SYSIBM.SYSJARCONTENTS C ON
	          R.JAR_ID = C.JAR_ID
	          WHERE   
	          R.LANGUAGE = 'JAVA' AND 
	          R.JARSCHEMA = ?  AND
	          R.SPECIFICNAME = ?
	          FOR FETCH ONLY WITH UR" ,
              "DB2ZOS", "9.1");

        // Reads no catalog table. The CTE turns the two markers into a one-row table, and the
        // query returns the first marker as NAME with a null SCHEMA and type 'Schema', so the
        // routine always shows exactly one row here. With parameters1 {S, N} that row is NAME S;
        // the second value is bound but never selected.
        sqlUsesSchema =
          new Sql( typeof( SubroutineDependencyTrl ), "UsesSchema", "Uses Schema",
            " with " +
            " param (schema, name) as " +
            " ( " +
            " values (cast(? as varchar(128)), cast(? as varchar(128))) " +
            " ) " +
            " select cast(null as varchar(128)) as SCHEMA, cast(Schema as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Schema' as \"OBJECT TYPE\" " +
            " from param " +
            " order by 4, 1, 2 " +
            " for fetch only with UR",
            "DB2", "8.1");

        // LUW statements:
        sqlUsedByPackage =
          new Sql( typeof( SubroutineDependencyTrl ), "PackageUsedBy", "Package Used By",
            " select PKGSCHEMA as SCHEMA, cast(SYSIBM.RTRIM(PKGNAME) || '.' || SYSIBM.RTRIM(PKGVERSION) as varchar(254)) as NAME, " +
            " cast('X''' || HEX(UNIQUE_ID) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'Package' as \"OBJECT TYPE\" " +
            " from syscat.packagedep " +
            " where BTYPE = ? and BSCHEMA = ? and BNAME = ? " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR",
            "DB2", "8.1");

        // Finds constraints through CONSTDEP and joins TABLES so the owning table's TYPE comes
        // back as an extra version column. The table name travels in SPECIFIC NAME, which the
        // completion handler hides. A constraint type other than P, F, K or U falls through the
        // CASE, which has no ELSE, and gives a null OBJECT TYPE.
        sqlUsedByConstraint =
          new Sql( typeof( SubroutineDependencyTrl ), "ConstraintUsedBy", "Constraint Used By",
            " select c.TabSchema as SCHEMA, ConstName as NAME, c.TabName as \"SPECIFIC NAME\", " +
            " (case (c.Type) when 'P' then 'Primary Key' when 'F' then 'Foreign Key' when 'K' then 'Check' " +
            " when 'U' then 'Unique' end) as \"OBJECT TYPE\", t.TYPE as version from Syscat.TabConst c join " +
            " SYSCAT.TABLES t on c.TABSCHEMA = t.TABSCHEMA and c.TABNAME = t.TABNAME where (CONSTNAME, c.TABSCHEMA) in " +
            " (select CONSTNAME, TABSCHEMA from syscat.constdep where BTYPE = ? and BSCHEMA = ? and BNAME = ? ) order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2", "8.1");

        // DTYPE is returned as the raw catalog code; turning it into a readable name is left to
        // TranslateDB2ObjectTypeName in QueryDone_LUW.
        sqlUsedByTable =
          new Sql( typeof( SubroutineDependencyTrl ), "TableUsedBy", "Table Used By",
            " select TABSCHEMA as SCHEMA, cast(TABNAME as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", DTYPE as \"OBJECT TYPE\" " +
            " from syscat.tabdep " +
            "  where BTYPE = ? and BSCHEMA = ? and BNAME = ? " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2", "8.1");

        // Same three-marker shape as the other dependency-table queries: BTYPE, BSCHEMA and BNAME
        // come from parameters2. The type is written as a literal, so no code translation is
        // needed.
        sqlUsedByIndex =
          new Sql( typeof( SubroutineDependencyTrl ), "IndexUsedBy", "Index Used By",
            " select INDSCHEMA as SCHEMA, cast(INDNAME as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Index' as \"OBJECT TYPE\" " +
            " from syscat.indexdep " +
            " where BTYPE = ? and BSCHEMA = ? and BNAME = ? " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2", "8.1");

        sqlUsedByIndexExtension =
          new Sql( typeof( SubroutineDependencyTrl ), "IndexExtensionUsedBy", "Index Extension Used By",
            " select IESCHEMA as SCHEMA, cast(IENAME as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Index Extension' as \"OBJECT TYPE\" " +
            " from syscat.indexextensiondep " +
            " where BTYPE = ? and BSCHEMA = ? and BNAME = ? " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2", "8.1");

        sqlUsedByTrigger =
          new Sql( typeof( SubroutineDependencyTrl ), "TriggerUsedBy", "Trigger Used By",
            " select TRIGSCHEMA as SCHEMA, cast(TRIGNAME as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Trigger' as \"OBJECT TYPE\" " +
            " from syscat.trigdep " +
            " where BTYPE = ? and BSCHEMA = ? and BNAME = ? " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2", "8.1");

        // Joins ROUTINEDEP to ROUTINES so the readable routine name goes to NAME and the
        // dependency row's ROUTINENAME goes to SPECIFIC NAME. Only rows whose dependent routine
        // has ROUTINETYPE 'F' are kept.
        sqlUsedByFunction =
          new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedBy", "Function Used By",
          " select d.ROUTINESCHEMA as SCHEMA, cast(r.ROUTINENAME as varchar(254)) as NAME, d.ROUTINENAME as \"SPECIFIC NAME\", 'Function' as \"OBJECT TYPE\" " +
          " from syscat.routinedep d, syscat.routines r " +
          " where d.BTYPE = ? and d.BSCHEMA = ? and d.BNAME = ? and " +
          " d.ROUTINESCHEMA = r.ROUTINESCHEMA and " +
          " d.ROUTINENAME = r.SPECIFICNAME and " +
          " r.ROUTINETYPE = 'F' " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR", "DB2", "8.1");
          // Second text, tagged 9.0. It is identical except that the join to ROUTINES uses the
          // dependency row's SPECIFICNAME column instead of ROUTINENAME.
          sqlUsedByFunction.Add(" select d.ROUTINESCHEMA as SCHEMA, cast(r.ROUTINENAME as varchar(254)) as NAME, d.ROUTINENAME as \"SPECIFIC NAME\", 'Function' as \"OBJECT TYPE\" " +
          " from syscat.routinedep d, syscat.routines r " +
          " where d.BTYPE = ? and d.BSCHEMA = ? and d.BNAME = ? and " +
          " d.ROUTINESCHEMA = r.ROUTINESCHEMA and " +
          " d.SPECIFICNAME = r.SPECIFICNAME and " +
          " r.ROUTINETYPE = 'F' " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR", "DB2", "9.0");

        // Works in two steps. It first collects the packages that depend on the bound routine with
        // BTYPE 'F', then returns the routines whose ROUTINEDEP rows point at one of those
        // packages with BTYPE 'K', each labelled Procedure. There are only schema and name
        // markers, so it is fed parameters1 rather than parameters2.
        sqlUsedByProcedure =
          new Sql( typeof( SubroutineDependencyTrl ), "ProcedureUsedBy", "Procedure Used By",
          " select RoutineSchema AS SCHEMA, cast (RoutineName AS varchar (254)) AS NAME, " +
          " cast (SpecificName AS varchar (128)) as \"SPECIFIC NAME\", 'Procedure' as \"OBJECT TYPE\" " +
          " from Syscat.Routines " +
          " where (routineschema, SpecificName) in " +
          " ( select routineschema, routinename from syscat.routinedep " +
            " where btype = 'K' and (bschema, bname) in " +
            "  ( select pkgschema, pkgname from syscat.packagedep " +
            "  where btype = 'F' and bschema = ? and bname = ? ) ) " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR", "DB2", "8.1");
          // 9.0 text with the same chain, except that the middle step returns ROUTINEDEP's
          // SpecificName instead of RoutineName for comparison with ROUTINES.SpecificName.
          sqlUsedByProcedure.Add(" select RoutineSchema AS SCHEMA, cast (RoutineName AS varchar (254)) AS NAME, " +
          " cast (SpecificName AS varchar (128)) as \"SPECIFIC NAME\", 'Procedure' as \"OBJECT TYPE\" " +
          " from Syscat.Routines " +
          " where (routineschema, SpecificName) in " +
          " ( select routineschema, SpecificName from syscat.routinedep " +
            " where btype = 'K' and (bschema, bname) in " +
            "  ( select pkgschema, pkgname from syscat.packagedep " +
            "  where btype = 'F' and bschema = ? and bname = ? ) ) " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR", "DB2", "9.0");

        // Returns the subject type of any routine whose SUBJECT_TYPESCHEMA equals the bound schema
        // and whose SPECIFICNAME equals the bound name.
        sqlUsedByStructuredType =
          new Sql( typeof( SubroutineDependencyTrl ), "StructuredTypeUsedBy", "Structured Type Used By",
            " select SUBJECT_TYPESCHEMA as SCHEMA, cast(SUBJECT_TYPENAME as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Structured data type' as \"OBJECT TYPE\" " +
            " from syscat.routines " +
            " where SUBJECT_TYPESCHEMA = ? and SPECIFICNAME = ? " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2", "8.1");
        // Joins CONTROLDEP to ROUTINES on schema and specific name and keeps rows with DTYPE 'y'.
        // OBJECT TYPE comes first and there is no SPECIFIC NAME column; the completion handler
        // copes with both because it finds columns by name.
        sqlUsedByRowPermission =
          new Sql( typeof( SubroutineDependencyTrl ), "RowPermissionUsedBy", "Row Permission Used by", @"
          SELECT     
          'RowPermissions' AS ""OBJECT TYPE"",
          CD.DSCHEMA AS SCHEMA,
          CD.DNAME as NAME          
          FROM SYSCAT.CONTROLDEP CD
          INNER JOIN SYSCAT.ROUTINES R ON  R.ROUTINESCHEMA = CD.BSCHEMA AND R.SPECIFICNAME = CD.BNAME
          WHERE 
            CD.DTYPE='y' AND
            CD.BSCHEMA= ? AND R.SPECIFICNAME= ? ;",
          "DB2", "10.0");
        // Same shape as the row permission query, but it selects CONTROLDEP rows with DTYPE '2'.
        sqlUsedByMask =
          new Sql( typeof( SubroutineDependencyTrl ), "MaskUsedBy", "Mask Used by", @"
          SELECT     
          'Masks' AS ""OBJECT TYPE"",
          CD.DSCHEMA AS SCHEMA,
          CD.DNAME as NAME          
          FROM SYSCAT.CONTROLDEP CD
          INNER JOIN SYSCAT.ROUTINES R ON  R.ROUTINESCHEMA = CD.BSCHEMA AND R.SPECIFICNAME = CD.BNAME
          WHERE 
            CD.DTYPE='2' AND
            CD.BSCHEMA= ? AND R.SPECIFICNAME= ? ;",
          "DB2", "10.0");
        // Used By Variable. DB2BUGS-18541
        sqlUsedByVariable =
          new Sql( typeof( SubroutineDependencyTrl ), "VariableUsedBy", "Variable Used by", @"
          SELECT SYSIBM.RTRIM(VARSCHEMA) as SCHEMA,
          VARNAME as NAME,
          'v' as ""OBJECT TYPE"",
          BTYPE,
          BSCHEMA,
          BNAME
          FROM SYSCAT.VARIABLEDEP
          WHERE
          BTYPE = 'F' AND BSCHEMA = ? AND BNAME = ?
          ORDER BY 1, 2
          FOR FETCH ONLY WITH UR ; ",
          "DB2", "9.5");

        // zOS statements:
        sqlFunctionUsesCollection =
          new Sql( typeof( SubroutineDependencyTrl ), "FunctioUsesCollection", "Function Uses Collection",
          " select distinct cast(Null as varchar(128)) as SCHEMA, cast(SYSIBM.RTRIM(r.collid) as varchar(254)) as NAME, " +
          " cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Collection' as \"OBJECT TYPE\"  " +
          " from sysibm.sysroutines r " +
          " where r.schema = ? and r.specificname = ? " +
          " and r.routinetype = 'F' and r.collid <> '' " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR", "DB2ZOS", "8.1");

        // The CTE binds the two markers once so both IN tests can reuse them. A routine r1 is
        // returned when its source routine is the bound function, or when a SYSVIEWDEP row names
        // r1 as base and the bound function as the dependent r2. Because AND binds tighter than OR
        // in SQL, the ROUTINETYPE = 'F' filter belongs to the second IN test only.
        sqlFunctionUsesFunction =
          new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsesFunction", "Function Uses Function",
          " WITH func (Schema, Specificname) " +
          " as (select cast(? as varchar(128)), cast(? as varchar(128)) from sysibm.sysdummy1) " +
          " select distinct SYSIBM.RTRIM(r1.schema) as SCHEMA, cast(SYSIBM.RTRIM(r1.name) as varchar(254)) as NAME, SYSIBM.RTRIM(r1.specificname) as \"SPECIFIC NAME\", 'Function' as \"OBJECT TYPE\" " +
          " from sysibm.sysroutines r1 " +
          " left outer join sysibm.sysviewdep v on " +
          " v.bname = r1.specificname and v.bschema = r1.schema " +
          " left outer join sysibm.sysroutines r2 on " +
          " r2.specificname = v.dname and " +
          " r2.schema = v.dcreator " +
          " where (r1.sourceschema, r1.sourcespecific) in " +
          " (select schema, specificname from func) or " +
          " (r2.schema, r2.specificname) in " +
          " (select schema, specificname from func) " +
          " and r1.routinetype = 'F' " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR", "DB2ZOS", "8.1");

        // Reads SYSIBM.SYSDEPENDENCIES rows with base type 'H' and dependent type 'F', matched on
        // the dependent's schema and name. It is tagged 11.1 and fed parameters3.
        sqlFunctionUsesVariable =
          new Sql(typeof(SubroutineDependencyTrl), "FunctionUsesVariable", "Function Uses Variable",
            @"
SELECT 
  SYSIBM.RTRIM(DEP.BSCHEMA) SCHEMA, 
  SYSIBM.RTRIM(DEP.BNAME) NAME,
  cast('' as varchar(128)) as SPECIFICNAME,
  'Variable' as ""OBJECT TYPE""
FROM 
  SYSIBM.SYSDEPENDENCIES DEP
WHERE
  BTYPE = 'H' AND DTYPE = 'F'
  AND DEP.DSCHEMA = ? 
  AND DEP.DNAME = ?;
", "DB2ZOS", "11.1");

        // Returns the code 'R' rather than a name, and QueryDone_ZOS turns it into Table. Tagged
        // 9.1.
        sqlFunctionUsesTable =
          new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsesTable", "Function Uses Table",
@"SELECT 
          SYSIBM.RTRIM(DEP.BSCHEMA) SCHEMA, 
          SYSIBM.RTRIM(DEP.BNAME) NAME,
          cast('' as varchar(128)) as SPECIFICNAME,
          'R' as ""OBJECT TYPE""
          FROM 
            SYSIBM.SYSDEPENDENCIES DEP
          WHERE
          BTYPE ='T'
          AND DTYPE='F' 
          AND DEP.DSCHEMA = ? 
          AND DEP.DNAME = ? ;",
          "DB2ZOS", "9.1");

        // Serves z/OS functions and SQL procedures alike, since the first branch accepts dependent
        // types 'O' and 'F'. It unions two sets: user types named in SYSDEPENDENCIES with BTYPE
        // 'U', labelled by METATYPE (null for anything but A and T), and parameter types whose
        // METATYPE is not 'T', all labelled Array Type. There are four markers, schema and name
        // per branch, so it is fed parameters6, and UNION drops a type found both ways under the
        // same label.
        sqlRoutineUsesTypesInBody =
          new Sql(typeof(SubroutineDependencyTrl), "RoutineUsesTypesInBody", "Routine uses types in body",
          @"
SELECT 
  SYSIBM.RTRIM(DEP.BSCHEMA) SCHEMA,
  SYSIBM.RTRIM(DEP.BNAME) NAME,
  cast ('' AS VARCHAR (128)) AS SPECIFICNAME,
  case 
    when DT.METATYPE = 'A' then 'Array Type'
    when DT.METATYPE = 'T' then 'Distinct Type'
  end
    as ""OBJECT TYPE""
FROM
  SYSIBM.SYSDEPENDENCIES DEP
  join SYSIBM.SYSDATATYPES DT on DEP.BSCHEMA = DT.""SCHEMA"" and DEP.BNAME = DT.NAME
WHERE
  BTYPE = 'U' 
  AND DTYPE IN ('O','F')
  AND DEP.DSCHEMA = ?
  AND DEP.DNAME = ?
UNION
SELECT DISTINCT 
  SYSIBM.RTRIM(D.SCHEMA) SCHEMA, 
  SYSIBM.RTRIM(D.NAME) NAME, 
  CAST('' AS VARCHAR(128)) SPECIFICNAME, 
  'Array Type' as ""OBJECT TYPE"" 
FROM 
  SYSIBM.SYSPARMS P 
JOIN SYSIBM.SYSDATATYPES D ON P.TYPESCHEMA = D.SCHEMA AND P.TYPENAME = D.NAME AND D.METATYPE != 'T' 
WHERE P.SCHEMA = ? and P.SPECIFICNAME = ? 
ORDER BY 4, 1, 2 ASC 
FOR FETCH ONLY WITH UR;
", "DB2ZOS", "11.1"); // DB2BUGS-27591

        // Mirrors the function-uses-function query with the SYSVIEWDEP roles swapped. r1 is
        // returned when its source routine is the bound function, or when SYSVIEWDEP names r1 as
        // dependent and the bound function as base. The same OR/AND grouping applies to the
        // ROUTINETYPE filter.
        sqlFunctionUsedByFunction =
          new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedByFunction", "Function Used By Function",
          " WITH func (Schema, Specificname) " +
          " as (select cast(? as varchar(128)), cast(? as varchar(128)) from sysibm.sysdummy1) " +
          " select distinct SYSIBM.RTRIM(r1.schema) as SCHEMA, cast(SYSIBM.RTRIM(r1.name) as varchar(254)) as NAME, SYSIBM.RTRIM(r1.specificname) as \"SPECIFIC NAME\", 'Function' as \"OBJECT TYPE\" " +
          " from sysibm.sysroutines r1 " +
          " left outer join sysibm.sysviewdep v on " +
          " v.dname = r1.specificname and v.dcreator = r1.schema " +
          " left outer join sysibm.sysroutines r2 on " +
          " r2.specificname = v.bname and " +
          " r2.schema = v.bschema " +
          " where (r1.sourceschema, r1.sourcespecific) in " +
          " (select schema, specificname from func) or " +
          " (r2.schema, r2.specificname) in " +
          " (select schema, specificname from func) " +
          " and r1.routinetype = 'F' " +
          " order by 4, 1, 2 asc " +
          " for fetch only with UR", "DB2ZOS", "8.1");

          // Joins package dependencies to packages on collection, name and consistency token, so
          // each package version is its own row. NAME is name.version, so PK1 with version V1
          // gives PK1.V1, and SPECIFIC NAME is the token written as a hex literal X'...'.
          sqlFunctionUsedByPackage =
            new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedByPackage", "Function Used By Package",
            " select distinct SYSIBM.RTRIM(dcollid) as SCHEMA, " +
            " cast(SYSIBM.RTRIM(dname) || '.' || SYSIBM.RTRIM(version) as varchar(254)) as NAME, " +
            " cast('X''' || HEX(dcontoken) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'Package' as \"OBJECT TYPE\" " +
            " from sysibm.syspackdep, sysibm.syspackage " +
            " where bqualifier = ? and bname = ? " +
            " and btype = 'F' and collid = dcollid " +
            " and name = dname and contoken = dcontoken " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Plans are found through SYSPLANDEP rows of base type 'F' whose creator and name match
          // the markers. The join to SYSPLAN uses the plan name only.
          sqlFunctionUsedByPlan =
            new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedByPlan", "Function Used By Plan",
            " select distinct SYSIBM.RTRIM(p.creator) as SCHEMA, cast(SYSIBM.RTRIM(p.name) as varchar(254)) as NAME, " +
            " cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Plan' as \"OBJECT TYPE\" " +
            " from sysibm.sysplan p join " +
            " sysibm.sysplandep d  " +
            " on p.name = d.dname " +
            " where d.bcreator = ? and d.bname = ?  " +
            " and d.btype = 'F' " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // The routine-type and language tests sit inside the subquery but refer to the outer r.
          // As a result, only type 'P', language 'SQL' routines whose EXTERNAL_NAME equals a
          // dependent package name are returned.
          sqlFunctionUsedByProcedure =
            new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedByProcedure", "Function Used By Procedure",
            " select distinct SYSIBM.RTRIM(r.schema) as SCHEMA, cast(SYSIBM.RTRIM(r.name) as varchar(254)) as NAME, SYSIBM.RTRIM(r.specificname) as \"SPECIFIC NAME\", 'Procedure' as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r " +
            " where r.external_name in " +
            " (select dname from sysibm.syspackdep where btype = 'F' " +
            "  and bqualifier = ? and bname = ? " +
            " and r.routinetype = 'P' and r.language = 'SQL' ) " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");

          // Reaches ORIGIN 'N' routines through packages in three steps. The package dependencies
          // on the function give consistency tokens, the tokens give packages, and the packages
          // match routines by collection, name and version. Tagged 9.1.
          sqlFunctionUsedByNativeSQLProcedure =
            new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedByNativeSQLProcedure", "Function Used By Native SQL Procedure",
            " select distinct SYSIBM.RTRIM(r.schema) as SCHEMA, cast(SYSIBM.RTRIM(r.name) as varchar(254)) as NAME, SYSIBM.RTRIM(r.specificname) as \"SPECIFIC NAME\", 'Procedure' as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r " +
            " where r.origin = 'N' and (r.collid, r.name, r.version) in " +
            " ( select p.collid, p.name, p.version " +
            "  from sysibm.syspackage p where (p.contoken) in " +
            "  ( select d.dcontoken from sysibm.syspackdep d " +
            "  where btype = 'F' and bqualifier = ? and bname = ? ) ) " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "9.1");
  
          // Tables are found through SYSCONSTDEP rows with base type 'F' and dependent type 'D',
          // joined to SYSTABLES on creator and name. The database name rides in SPECIFIC NAME,
          // which is hidden afterwards.
          sqlFunctionUsedByTable =
            new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedByTable", "Function Used By Table",
            " select distinct SYSIBM.RTRIM(t.creator) as SCHEMA, cast(t.name as varchar(254)) as NAME, " +
            " cast(SYSIBM.RTRIM(t.dbname) as varchar(128)) as \"SPECIFIC NAME\", 'Table' as \"OBJECT TYPE\" " +
            " from sysibm.systables t, sysibm.sysconstdep c " +
            " where c.bschema = ? and c.bname = ? " +
            " and c.btype = 'F' and c.dtype = 'D' " +
            " and c.dtbcreator = t.creator and c.dtbname = t.name " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");

          // Triggers are package dependency rows with DTYPE 'T', and the dependent collection id
          // fills SCHEMA.
          sqlFunctionUsedByTrigger =
            new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedByTrigger", "Function Used By Trigger",
            " select distinct SYSIBM.RTRIM(dcollid) as SCHEMA, cast(SYSIBM.RTRIM(dname) as varchar(254)) as NAME, " +
            " cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Trigger' as \"OBJECT TYPE\" " +
            " from sysibm.syspackdep " +
            " where bqualifier = ? and bname = ? " +
            " and btype = 'F' and dtype = 'T' " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");

          // Views come straight from SYSVIEWDEP rows with base type 'F' and dependent type 'V'.
          sqlFunctionUsedByView =
            new Sql( typeof( SubroutineDependencyTrl ), "FunctionUsedByView", "Function Used By View",
            " select distinct SYSIBM.RTRIM(dcreator) as SCHEMA, cast(dname as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'View' as \"OBJECT TYPE\" " +
            " from sysibm.sysviewdep " +
            " where bschema = ? and bname = ? " +
            " and dtype = 'V' and btype = 'F' " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");

          // Returns the code 'C', which QueryDone_ZOS expands to Collection. Rows with an empty
          // COLLID are filtered out, so a procedure without a collection gives no row.
          sqlExtProcedureUsesCollection =
            new Sql( typeof( SubroutineDependencyTrl ), "ExternalProcedureUsesCollection", "External Procedure Uses Collection",
            " select distinct cast(null as varchar(128)) as SCHEMA, SYSIBM.RTRIM(r.collid) as NAME, " +
            " cast('' as varchar(128)) as \"SPECIFIC NAME\", 'C' as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r " +
            " where r.schema = ? and r.specificname = ? " +
            " and r.routinetype = 'P' and r.collid <> '' " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Lists the distinct types among the procedure's parameters by joining SYSPARMS to
          // SYSDATATYPES and keeping METATYPE 'T'.
          sqlExtProcedureUsesDistinctType =
            new Sql( typeof( SubroutineDependencyTrl ), "ExternalProcedureUsesDistinctType", "External Procedure Uses Distinct Type",
            " select distinct SYSIBM.RTRIM(d.schema) as SCHEMA, SYSIBM.RTRIM(d.name) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Distinct Type' as \"OBJECT TYPE\" " +
            " from sysibm.sysparms p " +
            " join sysibm.sysdatatypes d " +
            " on p.typeschema = d.schema and p.typename = d.name and d.metatype = 'T' " +
            " where p.routinetype = 'P' and p.schema = ? and p.specificname = ? " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Same filter as the external-procedure collection query, but it writes Collection
          // directly into OBJECT TYPE.
          sqlSQLProcedureUsesCollection =
            new Sql( typeof( SubroutineDependencyTrl ), "SQLProcedureUsesCollection", "SQL Procedure Uses Collection",
            " select distinct cast(null as varchar(128)) as SCHEMA, cast(SYSIBM.RTRIM(r.collid) as varchar(254)) as NAME, " +
            " cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Collection' as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r " +
            " where r.schema = ? and r.specificname = ? " +
            " and r.routinetype = 'P' and r.collid <> '' " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Follows the procedure's package, located by its COLLID and EXTERNAL_NAME, to
          // dependency rows of base type 'F' or 'O'. Each row resolves to a routine of the
          // matching kind: 'F' to type 'F' and 'O' to type 'P'. ROUTINETYPE is returned raw, so
          // QueryDone_ZOS turns 'F' into Function, rebuilding the name from the specific id, and
          // 'P' into Procedure.
          sqlSQLProcedureUsesRoutine =
            new Sql( typeof( SubroutineDependencyTrl ), "SQLProcedureUsesRoutine", "SQL Procedure Uses Routine",
            " select distinct SYSIBM.RTRIM(r2.schema) as SCHEMA, cast(SYSIBM.RTRIM(r2.name) as varchar(254)) as NAME, SYSIBM.RTRIM(r2.specificname) as \"SPECIFIC NAME\", r2.routinetype as \"OBJECT TYPE\" " +
            " from sysibm.syspackdep d " +
            " join sysibm.sysroutines r1 " +
            " on r1.schema = ? and r1.specificname = ? " +
            " and r1.routinetype = 'P' " +
            " and d.dcollid = r1.collid and d.dname = r1.external_name " +
            " and d.btype in ('F', 'O') " +
            " join sysibm.sysroutines r2 " +
            " on r2.schema = d.bqualifier and r2.specificname = d.bname " +
            " and ((d.btype = 'F' and r2.routinetype = 'F') or " +
            " (d.btype = 'O' and r2.routinetype = 'P')) " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Native variant of the routine lookup. The third marker must match the routine's
          // VERSION, and the package is found by collection, name and version before its
          // dependency rows are read by consistency token. Fed parameters4.
          sqlNativeSQLProcedureUsesRoutine =
            new Sql( typeof( SubroutineDependencyTrl ), "NativeSQLProcedureUsesRoutine", "Native SQL Procedure Uses Routine",
            " select distinct SYSIBM.RTRIM(r2.schema) as SCHEMA, cast(SYSIBM.RTRIM(r2.name) as varchar(254)) as NAME, SYSIBM.RTRIM(r2.specificname) as \"SPECIFIC NAME\", r2.routinetype as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r1 " +
            " join sysibm.syspackage p " +
            " on r1.schema = ? and r1.specificname = ? and r1.version = ? and r1.origin = 'N' " +
            " and p.collid = r1.collid and p.name = r1.name and p.version = r1.version " +
            " join sysibm.syspackdep d " +
            " on d.dcontoken = p.contoken " +
            " and d.btype in ('F', 'O') " +
            " join sysibm.sysroutines r2 " +
            " on r2.schema = d.bqualifier and r2.specificname = d.bname " +
            " and ((d.btype = 'F' and r2.routinetype = 'F') or " +
            " (d.btype = 'O' and r2.routinetype = 'P')) " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "9.1");
  
          // Reads the package's dependency rows of type A, I, S and V and rewrites each code into
          // the letter QueryDone_ZOS expects. 'S' becomes 'Q', shown as Synonym, while 'A', 'I'
          // and 'V' pass through unchanged and show as Alias, Index and View.
          sqlSQLProcedureUses =
            new Sql( typeof( SubroutineDependencyTrl ), "SQLProcedureUses", "SQL Procedure Uses",
            " select distinct SYSIBM.RTRIM(d.bqualifier) as SCHEMA, cast(d.bname as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", " +
            " case d.btype when 'A' then 'A' when 'P' then 'S' when 'R' then 'S' " +
            " when 'I' then 'I' when 'S' then 'Q' when 'V' then 'V' else '' end as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r, sysibm.syspackdep d " +
            " where r.schema = ? and r.specificname = ? " +
            " and r.routinetype = 'P' " +
            " and d.dcollid = r.collid and d.dname = r.external_name " +
            " and d.btype in ('A', 'I', 'S', 'V') " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Matches packages named after the routine's EXTERNAL_NAME in either the routine's own
          // collection or collection 'NULLID'. The same package name present in both collections
          // therefore gives two rows.
          sqlSQLProcedureUsesPackage =
            new Sql( typeof( SubroutineDependencyTrl ), "SQLProcedureUsesPackage", "SQL Procedure Uses Package",
            " select distinct SYSIBM.RTRIM(p.collid) as SCHEMA, " +
            " cast(SYSIBM.RTRIM(p.name) || '.' || SYSIBM.RTRIM(p.version) as varchar(254)) as NAME, " +
            " cast('X''' || HEX(p.contoken) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'Package' as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r, sysibm.syspackage p " +
            " where r.schema = ? and r.specificname = ? " +
            " and r.routinetype = 'P' and r.language = 'SQL' " +
            " and (r.collid = p.collid OR p.collid = 'NULLID') " +
            " and r.external_name = p.name " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Native variant: it adds the VERSION marker and matches packages by the routine's name
          // and version instead of its external name. Fed parameters5.
          sqlNativeSQLProcedureUsesPackage =
            new Sql( typeof( SubroutineDependencyTrl ), "NativeSQLProcedureUsesPackage", "Native SQL Procedure Uses Package",
            " select distinct SYSIBM.RTRIM(p.collid) as SCHEMA, " +
            " cast(SYSIBM.RTRIM(p.name) || '.' || SYSIBM.RTRIM(p.version) as varchar(254)) as NAME, " +
            " cast('X''' || HEX(p.contoken) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'Package' as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r, sysibm.syspackage p " +
            " where r.schema = ? and r.specificname = ? and r.version = ? " +
            " and r.origin = 'N' " +
            " and (r.collid = p.collid OR p.collid = 'NULLID') " +
            " and r.name = p.name and r.version = p.version " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "9.1");
  
          // Reads the package's dependencies of base types 'T' and 'G' and joins SYSTABLES on
          // creator and name. A dependency whose table has no SYSTABLES row is not listed.
          sqlSQLProcedureUsesTable =
            new Sql( typeof( SubroutineDependencyTrl ), "SQLProcedureUsesTable", "SQL Procedure Uses Table",
            " select distinct SYSIBM.RTRIM(d.bqualifier) as SCHEMA, cast(d.bname as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Table' as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r, sysibm.syspackdep d, sysibm.systables t " +
            " where r.schema = ? and r.specificname = ? " +
            " and r.routinetype = 'P' " +
            " and d.dcollid = r.collid and d.dname = r.external_name " +
            " and d.btype in ('T', 'G') " +
            " and d.bqualifier = t.creator and d.bname = t.name " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");

          // Matches package dependencies by the dependent package's owner and name, taken directly
          // from the two markers rather than through SYSROUTINES. It runs only for non-native SQL
          // procedures.
          sqlSQLProcedureUsesTableExt =
            new Sql(typeof(SubroutineDependencyTrl), "SQLProcedureUsesTableExt", "SQL Procedure Uses Table Ext",
            @"SELECT DISTINCT SYSIBM.RTRIM(t.owner) AS SCHEMA,
       cast (t.name AS VARCHAR(254)) AS NAME,
       cast ('' AS VARCHAR(128)) AS ""SPECIFIC NAME"",
       'Table' AS ""OBJECT TYPE""
  FROM sysibm.systables t
 WHERE (t.owner, t.name) IN
       (SELECT d.bqualifier, d.bname
          FROM sysibm.syspackdep d
         WHERE d.btype IN('T', 'G')
           AND d.DOWNER = ?
           AND d.DNAME = ?)
 ORDER BY 4, 1, 2 ASC
 FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
  
          // Chains four lookups: the routine by schema, specific name and version, then its
          // package by collection, name and version, then that package's dependencies by
          // consistency token, and finally SYSTABLES. Its three markers come from parameters4.
          sqlNativeSQLProcedureUsesTable =
            new Sql( typeof( SubroutineDependencyTrl ), "NativeSQLProcedureUsesTable", "Native SQL Procedure Uses Table",
            " select distinct SYSIBM.RTRIM(t.owner) as SCHEMA, cast(t.name as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Table' as \"OBJECT TYPE\" " +
            " from sysibm.systables t " +
            " where (t.owner, t.name) in " +
            " ( select d.bqualifier, d.bname from sysibm.syspackdep d " +
            " where d.btype in ('T', 'G') and (d.dcontoken) in " +
            " ( select p.contoken from sysibm.syspackage p " +
            " where (p.collid, p.name, p.version) in " +
            " ( select r.collid, r.name, r.version from sysibm.sysroutines r " +
            " where r.schema = ? and r.specificname = ? and r.version = ? " +
            " and r.origin = 'N' ) ) ) " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "9.1");

          // Same SYSDEPENDENCIES lookup as the function variable query, but for dependent type 'O'
          // and without trimming schema and name.
          sqlSQLProcedureUsesVariable =
            new Sql(typeof(SubroutineDependencyTrl), "SQLProcedureUsesVariable", "SQL Procedure Uses Variable",
            @"
SELECT 
  DEP.BSCHEMA SCHEMA, 
  DEP.BNAME NAME,
  cast('' as varchar(128)) as SPECIFICNAME,
  'Variable' as ""OBJECT TYPE""
FROM 
  SYSIBM.SYSDEPENDENCIES DEP
WHERE
  BTYPE = 'H' AND DTYPE = 'O'
  AND DEP.DSCHEMA = ? 
  AND DEP.DNAME = ?;
", "DB2ZOS", "11.1");
          // Adds an 11.0 text to the SQL procedure table query. It reads SYSIBM.SYSDEPENDENCIES
          // with base 'T' and dependent 'O' and returns the code 'R', which QueryDone_ZOS shows as
          // Table.
          sqlSQLProcedureUsesTable.Add(@"
        SELECT 
          DEP.BSCHEMA SCHEMA, 
          DEP.BNAME NAME,
          cast('' as varchar(128)) as SPECIFICNAME,
          'R' as ""OBJECT TYPE""
        FROM 
          SYSIBM.SYSDEPENDENCIES DEP
        WHERE
          BTYPE = 'T' AND DTYPE = 'O'
          AND DEP.DSCHEMA = ? 
          AND DEP.DNAME = ?;
        ", "DB2ZOS", "11.0");

          // zOS procedures USEDBY statements:
          sqlProcedureUsedByPackage =
            new Sql( typeof( SubroutineDependencyTrl ), "ProcedureUsedByPackage", "Procedure Used By Package",
            " select distinct SYSIBM.RTRIM(dcollid) as SCHEMA, " +
            " cast(SYSIBM.RTRIM(dname) || '.' || SYSIBM.RTRIM(p.version) as varchar(254)) as NAME, " +
            " cast('X''' || HEX(p.contoken) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'Package' as \"OBJECT TYPE\" " +
            " from sysibm.syspackdep, sysibm.sysroutines r, sysibm.syspackage p " +
            " where r.schema = ? and r.specificname = ? " +
            " and r.owner = bqualifier and r.name = bname " +
            " and p.collid = dcollid and p.name = dname " +
            " and p.contoken = dcontoken and btype = 'O' " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Matches SYSPLANDEP rows of base type 'O' against the procedure's OWNER and NAME from
          // SYSROUTINES, then joins the plan by name.
          sqlProcedureUsedByPlan =
            new Sql( typeof( SubroutineDependencyTrl ), "ProcedureUsedByPlan", "Procedure Used By Plan",
            " select distinct SYSIBM.RTRIM(p.creator) as SCHEMA, cast(SYSIBM.RTRIM(p.name) as varchar(254)) as NAME, " +
            " cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Plan' as \"OBJECT TYPE\" " +
            " from sysibm.sysroutines r, sysibm.sysplan p, sysibm.sysplandep d " +
            " where r.schema = ? and r.specificname = ? " +
            " and r.owner = d.bcreator and r.name = d.bname " +
            " and d.btype = 'O' and d.dname = p.name " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");
  
          // Trigger rows come from SYSPACKDEP with base type 'O' and dependent type 'T', matched
          // directly on the bound schema and name.
          sqlProcedureUsedByTrigger =
            new Sql( typeof( SubroutineDependencyTrl ), "ProcedureUsedByTrigger", "Procedure Used By Trigger",
            " select distinct SYSIBM.RTRIM(dcollid) as SCHEMA, cast(SYSIBM.RTRIM(dname) as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Trigger' as \"OBJECT TYPE\" " +
            " from sysibm.syspackdep " +
            " where bqualifier = ? and bname = ? " +
            " and btype = 'O' and dtype = 'T' " +
            " order by 4, 1, 2 asc " +
            " for fetch only with UR", "DB2ZOS", "8.1");

      }
    }
    
    /// <summary>
    /// Parses the location, records the routine kind and builds the marker arrays, throwing
    /// BaseException for any type it does not handle. On LUW, parameters1 holds {schema, object},
    /// parameters2 puts the char 'F' in front for the BTYPE marker, and parameters3 repeats schema
    /// and object for the four-marker routine-dependency query. The language and origin arguments
    /// matter only on z/OS.
    /// </summary>
    public SubroutineDependencyTrl( string trl, string language, IConnection conn, SubroutineTrl.ProcOrigin procedureOrigin = SubroutineTrl.ProcOrigin.NA) : base ( trl, conn )
    {
      this.HelpFile = "Toad.chm";
      this.HelpTopic = "1003";
      this.procedureOrigin = procedureOrigin;
      this.isNativeSQLProcedure = (procedureOrigin == SubroutineTrl.ProcOrigin.Native);
      TrlParser parser = new TrlParser( trl );
      // Any connection type other than exactly "DB2" takes the z/OS path below.
      if (conn.Type == "DB2")
      {
        switch (parser.Type)
        {
          case "FUNCTION":
            // On LUW the description uses the parsed object part, while the z/OS branch uses the
            // first extra part instead.
            this.Description = string.Format( GlobalString.Function + " {0}.{1}", parser.Schema, parser.DatabaseObject );
            this.imageIndex = 87;
            this.isFunction = true;
            break;
          case "PROCEDURE":
            this.Description = string.Format( GlobalString.Procedure + " {0}.{1}", parser.Schema, parser.DatabaseObject );
            this.imageIndex = 96;
            this.isFunction = false;
            break;
          // Methods are accepted only on LUW; the z/OS switch has no METHOD case and throws for
          // it.
          case "METHOD":
            this.Description = string.Format( GlobalString.Method+" {0}.{1}", parser.Schema, parser.DatabaseObject );
            this.imageIndex = 326;
            this.isFunction = false;
            break;
          default:
            throw new BaseException(string.Format("Wrong call to SubroutineDependencyTrl, unknown type {0}", parser.Type));
        }

        // Parameters array for Used_By queries
        parameters1 = new object[] { parser.Schema, parser.DatabaseObject };
        // Parameters array for Used_By queries
        parameters2 = new object[] { 'F', parser.Schema, parser.DatabaseObject };
        // Parameters array for Uses queries
        parameters3 = new object[] { parser.Schema, parser.DatabaseObject, parser.Schema, parser.DatabaseObject };
      }
      else
      {
        // zOS:
        switch (parser.Type)
        {
          case "FUNCTION":
            this.Description = string.Format( GlobalString.Function + " {0}.{1}", parser.Schema, parser.Extra[0] );
            this.imageIndex = 87;
            this.isFunction = true;
            break;
          case "PROCEDURE":
            // The comparison is exact and case-sensitive, so any other language string, including
            // a lower-case one, is treated as an external procedure.
            if (language == "SQL") // SQL procedure
            {
              this.Description = string.Format( GlobalString.Procedure+" {0}.{1}", parser.Schema, parser.Extra[0] );
              this.isSQLProcedure = true;
            }
            else // External procedure
            {
              // Uses a fixed English prefix instead of a GlobalString entry.
              this.Description = string.Format( "External Procedure {0}.{1}", parser.Schema, parser.Extra[0] );
              this.isSQLProcedure = false;
            }
            this.imageIndex = 96;
            this.isFunction = false;
            break;
          default:
            throw new BaseException(string.Format("Wrong call to SubroutineDependencyTrl, unknown type {0}", parser.Type));
        }

        // Cuts the argument list off the first extra part. "F1(INTEGER)" gives pos 2 and so "F1".
        // A name without '(' gives -1 and is kept whole, and a name starting with '(' gives 0 and
        // is also kept whole.
        string name = parser.Extra[0];       //specificname
        int pos = name.IndexOf('(');        // remove signature
        if (pos <= 0)
          pos = name.Length;

        // On z/OS, parameters1 holds schema, trimmed name and object in that order, unlike its
        // two-value LUW layout.
        this.parameters1 = new object[3];
        this.parameters1[0] = parser.Schema;
        this.parameters1[1] = name.Substring(0, pos);
        this.parameters1[2] = parser.DatabaseObject;

        // On z/OS, parameters2 and parameters3 carry the same {schema, object} pair, so the
        // two-marker z/OS statements can take either one.
        this.parameters2 = new object[] { parser.Schema, parser.DatabaseObject };
        this.parameters3 = new object[] { parser.Schema, parser.DatabaseObject };

        // parameters4 and parameters5 feed the native SQL procedure queries, whose third marker is
        // the routine version, the first extra part of the location (see SubroutineTrl.Version).
        this.parameters4 = new object[] { parser.Schema, parser.DatabaseObject, parser.Extra[0] };
        // Same three values as parameters4, held in a separate array for the native package query.
        this.parameters5 = new object[] { parser.Schema, parser.DatabaseObject, parser.Extra[0] };
        // Four values, schema and object twice, matching the two markers in each branch of the
        // types-in-body union.
        this.parameters6 = new object[] { parser.Schema, parser.DatabaseObject, parser.Schema, parser.DatabaseObject }; // For DB2BUGS-30211
      }
    }
    /// <summary>
    /// Builds the used-by children. Each statement becomes a collection under Location plus a
    /// /USEDBY/SQLn suffix, with the completion handler for the platform. The connection type is
    /// tested first, so LUW never reads isFunction, and on z/OS every non-function, SQL or
    /// external, gets the three procedure queries.
    /// </summary>
    protected override TrlCollection GenerateDependUsedBy()
    {
      TrlCollection  collection = new TrlCollection();

      if (this.Connection.Type == "DB2")
      {
        // LUW Default = Function, Method, Procedure
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL1", this.Connection, sqlUsedByPackage, parameters2, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL2", this.Connection, sqlUsedByConstraint, parameters2, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL3", this.Connection, sqlUsedByTable, parameters2, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL4", this.Connection, sqlUsedByIndex, parameters2, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL5", this.Connection, sqlUsedByIndexExtension, parameters2, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL6", this.Connection, sqlUsedByTrigger, parameters2, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL7", this.Connection, sqlUsedByFunction, parameters2, new QueryDoneProcessing(this.QueryDone_LUW) ));
        // The procedure lookup has only schema and name markers, so from here on the LUW
        // statements take parameters1.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL8", this.Connection, sqlUsedByProcedure, parameters1, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location + "/USEDBY/SQL9", this.Connection, sqlUsedByStructuredType, parameters1, new QueryDoneProcessing( this.QueryDone_LUW )) );  //structured type used by
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location + "/USEDBY/SQL10", this.Connection, sqlUsedByRowPermission, parameters1, new QueryDoneProcessing( this.QueryDone_LUW )) );
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location + "/USEDBY/SQL11", this.Connection, sqlUsedByMask, parameters1, new QueryDoneProcessing( this.QueryDone_LUW )) );
        collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL12", this.Connection, sqlUsedByVariable, parameters1, new QueryDoneProcessing(this.QueryDone_LUW)));
      }
      else if (isFunction)
      {
        // zOS Function
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL1", this.Connection, sqlFunctionUsedByFunction, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL2", this.Connection, sqlFunctionUsedByPackage, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL3", this.Connection, sqlFunctionUsedByPlan, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        // Both SQL procedures found through their external package name and native SQL procedures
        // found through their versioned package are listed.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL4", this.Connection, sqlFunctionUsedByProcedure, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        // Suffixes need not run in order; within one branch each is used only once, so no two
        // children share a location.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL8", this.Connection, sqlFunctionUsedByNativeSQLProcedure, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL5", this.Connection, sqlFunctionUsedByTable, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL6", this.Connection, sqlFunctionUsedByTrigger, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        // The view lookup takes parameters2, which on z/OS holds the same pair as parameters3.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL7", this.Connection, sqlFunctionUsedByView, parameters2, new QueryDoneProcessing(this.QueryDone_ZOS) ));
      }
      else
      {
        // zOS Procedure
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL1", this.Connection, sqlProcedureUsedByPackage, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL2", this.Connection, sqlProcedureUsedByPlan, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USEDBY/SQL3", this.Connection, sqlProcedureUsedByTrigger, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
      }

      return collection;
    }
    
    /// <summary>
    /// Builds the uses children the same way. On z/OS the statement set depends on function versus
    /// procedure, then SQL versus external, then native versus not, and every z/OS procedure also
    /// gets the Java jar query at the end.
    /// </summary>
    protected override TrlCollection GenerateDependUses()
    {
      TrlCollection  collection = new TrlCollection();

      if (this.Connection.Type == "DB2")
      {
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL1", this.Connection, sqlUsesRoutine, parameters1, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL2", this.Connection, sqlUsesRoutineType, parameters1, new QueryDoneProcessing(this.QueryDone_LUW) ));
        // The only LUW uses query with four markers, hence parameters3.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL3", this.Connection, sqlUsesRoutineDep, parameters3, new QueryDoneProcessing(this.QueryDone_LUW) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL4", this.Connection, sqlUsesPackage, parameters1, new QueryDoneProcessing(this.QueryDone_LUW) ));
        // Always yields one row, which names the routine's schema.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL5", this.Connection, sqlUsesSchema, parameters1, new QueryDoneProcessing(this.QueryDone_LUW) ));
        // Bound with {schema, object}, so the schema is compared with the routine's JARSCHEMA.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL6", this.Connection, sqlUsesJarPackage, parameters1, new QueryDoneProcessing(this.QueryDone_LUW) ));
      }
      else if (isFunction)
      {
        // zOS Function
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL1", this.Connection, sqlFunctionUsesCollection, parameters2, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        // The z/OS function suffixes skip SQL2 and SQL5, and each suffix that is used appears
        // once.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL3", this.Connection, sqlFunctionUsesFunction, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL4", this.Connection, sqlFunctionUsesVariable, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL6", this.Connection, sqlFunctionUsesTable, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS)));
        // The types-in-body query needs four values, hence parameters6.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location + "/USES/SQL7", this.Connection, sqlRoutineUsesTypesInBody, parameters6, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        // Jar lookup for z/OS functions, bound with parameters2 (schema, object).
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL8", this.Connection, sqlUsesJarPackage, parameters2, new QueryDoneProcessing(this.QueryDone_ZOS) ));

      }
      else
      {
        // zOS Procedure
        if (isSQLProcedure)
        {
          // The collection, general object, variable and table queries run for every SQL
          // procedure, native or not.
          collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL1", this.Connection, sqlSQLProcedureUsesCollection, parameters2, new QueryDoneProcessing(this.QueryDone_ZOS) ));
          collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL3", this.Connection, sqlSQLProcedureUses, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
          collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL7", this.Connection, sqlSQLProcedureUsesVariable, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
          collection.AddRange( TrlUtil.CreateDependencyCollection(this.Location+"/USES/SQL10", this.Connection, sqlSQLProcedureUsesTable, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS)));
          // Native procedures get the version-based routine, package and table queries, fed the
          // three-value arrays. The others get the external-name queries plus the owner-based
          // table query.
          if (!isNativeSQLProcedure)
          {
            collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL4", this.Connection, sqlSQLProcedureUsesRoutine, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
            collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL5", this.Connection, sqlSQLProcedureUsesPackage, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
            collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL12", this.Connection, sqlSQLProcedureUsesTableExt, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
          }
          else
          {
            // SQL4 and SQL5 repeat the suffixes used in the other branch, which causes no clash
            // because only one branch runs.
            collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL4", this.Connection, sqlNativeSQLProcedureUsesRoutine, parameters4, new QueryDoneProcessing(this.QueryDone_ZOS) ));
            collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL5", this.Connection, sqlNativeSQLProcedureUsesPackage, parameters5, new QueryDoneProcessing(this.QueryDone_ZOS) ));
            collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL6", this.Connection, sqlNativeSQLProcedureUsesTable, parameters4, new QueryDoneProcessing(this.QueryDone_ZOS) ));
          }
          // Runs after either branch but only for SQL procedures; external procedures do not get
          // it.
          collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location + "/USES/SQL9", this.Connection, sqlRoutineUsesTypesInBody, parameters6, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        }
        else
        {
          // External procedure
          collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL1", this.Connection, sqlExtProcedureUsesCollection, parameters2, new QueryDoneProcessing(this.QueryDone_ZOS) ));
          // Distinct-type lookup for external procedures; no types-in-body query runs for them.
          collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL2", this.Connection, sqlExtProcedureUsesDistinctType, parameters3, new QueryDoneProcessing(this.QueryDone_ZOS) ));
        }
        // Sits outside the SQL/external test, so it runs for both kinds of z/OS procedure.
        collection.AddRange( TrlUtil.CreateDependencyCollection( this.Location+"/USES/SQL11", this.Connection, sqlUsesJarPackage, parameters2, new QueryDoneProcessing(this.QueryDone_ZOS) ));
      }

      return collection;
    }

    /// <summary>
    /// Completion handler for z/OS children. It renames captions, converts single-letter type codes
    /// row by row, accepts the edits and then hides SPECIFIC NAME. Columns are found by name, so
    /// statements may order them freely, but a statement that names the column SPECIFICNAME without
    /// a space leaves that column visible.
    /// </summary>
    public void QueryDone_ZOS( object sender, EventArgs e)
    {
      // If no table comes back for the sender, the handler ends without making any change.
      FastTable table = TrlUtil.GetDataTable(sender);
      if (table == null)
        return;

      // Update object type name captions:
      TrlUtil.SetColumnCaption(table, "OBJECT TYPE", DB2Captions.ObjectType);
      TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
      TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Owner);
      // Get the indexes of the name columns that will contain
      //  an object name in the result set per the query syntax.
      int nameIndex = table.Columns.IndexOf("OBJECT TYPE");
      int objectNameIndex = table.Columns.IndexOf("NAME");
      int specificNameIndex = table.Columns.IndexOf("SPECIFIC NAME");

      // Without an OBJECT TYPE column the index is negative and no row is converted, but
      // AcceptChanges and the column hiding below still run.
      if (nameIndex >= 0)
      {
        // Now convert codes to names...
        foreach (FastRow row in table.Rows)
        {
          // Trim removes padding from fixed-length catalog codes. Values the query already spelled
          // out, such as Collection or Package, match no case and are left as they are.
          switch (((object)row[nameIndex]).ToString().Trim())
          {
            case "A": row[nameIndex] = "Alias"; break;
            case "C": row[nameIndex] = "Collection"; break;
            case "D": row[nameIndex] = "Distinct Type"; break;
            // Function rows also get their name rebuilt by TrlUtil from the NAME and SPECIFIC NAME
            // columns.
            case "F": row[nameIndex] = "Function";
              TrlUtil.BuildNameWithSpecificID(row, objectNameIndex, specificNameIndex);
              break;
            case "I": row[nameIndex] = "Index"; break;
            // Only rows whose code was 'K' reach the version check here; queries that already
            // write Package skip it.
            case "K": row[nameIndex] = "Package";
              TrlUtil.CheckPkgVersion(row, objectNameIndex);
              break;
            case "L": row[nameIndex] = "Plan"; break;
            case "P": row[nameIndex] = "Procedure"; break;
            case "Q": row[nameIndex] = "Synonym"; break;
            case "R": row[nameIndex] = "Table"; break;
            case "T": row[nameIndex] = "Trigger"; break;
            case "V": row[nameIndex] = "View"; break;
            default: break;
          }
        }
      }

      // Mark this change!
      table.AcceptChanges();

      TrlUtil.HideColumn(table, "SPECIFIC NAME");
    }

    /// <summary>
    /// Completion handler for LUW children. It sets no captions, translates object types for the
    /// whole column through TranslateDB2ObjectTypeName, and uses the row loop only for the package
    /// version check.
    /// </summary>
    void QueryDone_LUW(object sender, EventArgs e )
    {
      FastTable  table = TrlUtil.GetDataTable( sender );
      if (table == null)
        return;

      // Get the indexes of the name columns that will contain
      //  an object name in the result set per the query syntax.
      int nameIndex = table.Columns.IndexOf("OBJECT TYPE");
      int objectNameIndex = table.Columns.IndexOf("NAME");
      int specificNameIndex = table.Columns.IndexOf("SPECIFIC NAME");

      if (nameIndex >= 0)
      {
        // Must run before the loop, which compares against full names such as Package; a value
        // still left as a code matches no case.
        this.TranslateDB2ObjectTypeName( table, "OBJECT TYPE" );
        // Now convert codes to names...
        foreach (FastRow row in table.Rows)
        {
          // Trimmed so padded values still match the case labels.
          string valueInNameIndex = ((object)row[nameIndex]).ToString().Trim();
          switch (valueInNameIndex)
          {
            case "Function":
              break;
            case "Procedure":
              break;
            // Function and Procedure rows need no extra step; only Package rows get their NAME
            // checked for a version part.
            case "Package":
              TrlUtil.CheckPkgVersion(row, objectNameIndex);
              break;
          }
        }
      }

      // Mark this change!
      table.AcceptChanges();

      // Same hiding as on z/OS. The LUW row permission, mask and variable queries have no column
      // by this name to hide.
      TrlUtil.HideColumn(table, "SPECIFIC NAME");
    }

    #region	ITrlImages Members
    /// <summary>
    /// Fixed per routine kind by the constructor: 87 for functions, 96 for procedures, 326 for
    /// methods.
    /// </summary>
    public int  ImageIndex
    {
      get	{ return this.imageIndex; }
    }

    /// <summary>
    /// Same image whether or not the node is selected.
    /// </summary>
    public int  SelectedImageIndex
    {
      get { return this.ImageIndex; }
    }

    /// <summary>
    /// Always -1, whatever the node's state.
    /// </summary>
    public int  StateImageIndex
    {
      get { return -1; }
    }
    #endregion
  }
}
