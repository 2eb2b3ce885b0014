/*
 * Builds the catalog queries and row handlers that load DB2 LUW modules and their contents into
 * the schema model held in DB: conditions, variables, data types, cursor and row types, row
 * fields, routines and routine parameters. GetQuery and GetExtractor use the same QueryInd keys.
 * GetQuery returns the SQL for a key, or null when the version check fails, and GetExtractor
 * returns the delegate that handles each result row for that key. Module rows create or reuse
 * module nodes, while condition rows are attached to a module that must already be in the model.
 * The other row kinds are passed to the static extractors of the schema-level loaders, and
 * GetModuleOrCreatePhantom gives other code a module placeholder flagged Phantom.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;


namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
    /// <summary>
    /// Keys, GetQuery and GetExtractor each cover the same nine query keys, so a new key has to be
    /// added in all three places. Keys builds a new array on every read.
    /// </summary>
    class ModuleLoaderLuw : AbstractLoaderLuw
    {
        #region Interface

        /// <summary>All queries supported by this loader.</summary>
        public override CNS2Loader.QueryInd[] Keys => new CNS2Loader.QueryInd[]
        {
            CNS2Loader.QueryInd.Modules,
            CNS2Loader.QueryInd.ModuleConditions,
            CNS2Loader.QueryInd.ModuleVariables,
            CNS2Loader.QueryInd.ModuleDatatypes,
            CNS2Loader.QueryInd.ModuleCursorTypes,
            CNS2Loader.QueryInd.ModuleRowTypes,
            CNS2Loader.QueryInd.ModuleRowTypeFields,
            CNS2Loader.QueryInd.ModuleRoutines,
            CNS2Loader.QueryInd.ModuleRoutineParams
        };

        /// <summary>
        /// Get query string, parameters description, and used loader according to the specified key and DB version.
        /// </summary>
        /// <param name="key">Query key..</param>
        /// <param name="version">Schema version.</param>
        /// <returns>Parameters descriptor. null if the query is empty for the given version.</returns>
        /// <exception cref="ArgumentException">If the key is not supported.</exception>
        public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, ICNSVersion version)
        {
            // Every supported case has the same shape. The SQL is built only when IsBetween
            // accepts the version with Version97 as the lower argument and null as the upper one,
            // and each query passes SchemaName, Version97, null and 1 to QueryParms.
            switch (key)
            {
                case CNS2Loader.QueryInd.Modules:
                    if (IsBetween(version, Version97, null))
                    {
                        // Only modules with MODULETYPE 'M' are listed. The SystemObjects section
                        // drops rows whose owner type is 'S', and the ClauseExtension section
                        // restricts rows to the schema given through the {0} placeholder.
                        return new CNS2Loader.QueryParms(key, @"
SELECT sysibm.rtrim(mo.moduleschema)moduleschema, mo.modulename, mo.remarks 
FROM syscat.modules mo 
WHERE MODULETYPE = 'M' 
--#>SystemObjects
  AND mo.ownertype <> 'S' 
--#<SystemObjects
--#>ClauseExtension
  AND mo.moduleschema = {0} 
--#<ClauseExtension
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    // A null return marks a version that has no query. An unknown key throws
                    // instead, so the two cases stay distinguishable.
                    return null;

                case CNS2Loader.QueryInd.ModuleConditions:
                    if (IsBetween(version, Version97, null))
                    {
                        // The inner join to SYSCAT.MODULEOBJECTS matches schema, module name,
                        // object name and type 'CONDITION', so each row carries that object's
                        // PUBLISHED value. A condition without such a row is dropped. WHERE 1=1
                        // lets every optional section start with AND.
                        return new CNS2Loader.QueryParms(key, @"
SELECT c.condschema, c.condmodulename, c.condname, c.sqlstate, c.owner, c.ownertype, c.remarks,
    mo.Published

FROM SYSCAT.CONDITIONS c
INNER JOIN SYSCAT.MODULEOBJECTS mo
  ON c.CONDSCHEMA = mo.OBJECTSCHEMA
  AND c.CONDMODULENAME = mo.OBJECTMODULENAME
  AND c.CONDNAME = mo.OBJECTNAME
  AND mo.OBJECTTYPE = 'CONDITION'

WHERE 1=1 
--#>SystemObjects
  AND c.ownertype <> 'S' 
--#<SystemObjects
--#>ClauseExtension
  AND c.condschema = {0} 
--#<ClauseExtension
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    return null;

                case CNS2Loader.QueryInd.ModuleVariables:
                    if (IsBetween(version, Version97, null))
                    {
                        // When a variable has neither TYPESCHEMA nor TYPENAME, its type schema and
                        // name come from SYSCAT.VARIABLEDEP and METATYPE is forced to 'R'.
                        // COALESCE(M.MODULETYPE,'M')='M' keeps variables of 'M' modules and also
                        // variables with no module at all, because a missing module gives a null
                        // type that becomes 'M'. The COALESCE to a backtick in the type join makes
                        // two null module names match: NULL = NULL is not true in SQL, but '`' =
                        // '`' is.
                        return new CNS2Loader.QueryParms(key, @"
SELECT SYSIBM.RTRIM(V.VARSCHEMA) AS SCHEMA, SYSIBM.RTRIM(V.VARNAME) AS NAME,
--#>v97part  
    V.VALID,
--#<v97part 
  CASE WHEN V.TYPESCHEMA IS NULL AND V.TYPENAME IS NULL THEN SYSIBM.RTRIM(VDEP.BSCHEMA) ELSE SYSIBM.RTRIM(V.TYPESCHEMA) END AS TYPESCHEMA,
  CASE WHEN V.TYPESCHEMA IS NULL AND V.TYPENAME IS NULL THEN SYSIBM.RTRIM(VDEP.BNAME) ELSE SYSIBM.RTRIM(V.TYPENAME) END AS TYPENAME,
  V.LENGTH, V.SCALE, V.CODEPAGE, V.DEFAULT, V.REMARKS,
  CASE WHEN DT.METATYPE = 'S' THEN 1 ELSE 0 END AS TYPEISSYSTEM,
  DT.TYPEID
  ,CASE WHEN V.TYPESCHEMA IS NULL AND V.TYPENAME IS NULL THEN 'R' ELSE DT.METATYPE END AS METATYPE
  , DT.SOURCETYPEID, SYSIBM.RTRIM(V.QUALIFIER)QUALIFIER
--#>v97part
  , dt.typemodulename
  , V.READONLY, V.VARMODULENAME, V.PUBLISHED
  , M.MODULETYPE
--#<v97part  

FROM SYSCAT.VARIABLES V
--#>v97part
LEFT JOIN SYSCAT.MODULES M ON v.varmoduleid = m.moduleid
--#<v97part
LEFT JOIN SYSCAT.DATATYPES DT
    ON V.TYPESCHEMA = DT.TYPESCHEMA
    AND V.TYPENAME = DT.TYPENAME
--#>v97part
    AND COALESCE(V.TYPEMODULENAME, '`') = COALESCE(DT.TYPEMODULENAME, '`')
--#<v97part
LEFT JOIN SYSCAT.VARIABLEDEP VDEP
    ON V.VARSCHEMA = VDEP.VARSCHEMA
    AND V.VARNAME = VDEP.VARNAME

WHERE 1=1
--#>v97part
    AND COALESCE(M.MODULETYPE,'M')='M'
--#<v97part
--#>ClauseExtension
    AND v.VARSCHEMA = {0} 
--#<ClauseExtension
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    return null;

                case CNS2Loader.QueryInd.ModuleDatatypes:
                    if (IsBetween(version, Version97, null))
                    {
                        // The C# conditional inside the string is evaluated when GetQuery runs. It
                        // appends typerules, nulls and constraint_text after remarks only when
                        // version.CompareTo("10.5") >= 0, so for a version comparing below "10.5"
                        // the column list ends at remarks. The source schema and name are reported
                        // only when sourcetypeid is negative, otherwise they are null. The left
                        // join to MODULES, followed by M.MODULETYPE='M' in WHERE, drops types that
                        // have no module, because the null module type fails that test.
                        return new CNS2Loader.QueryParms(key, @"
SELECT
  CASE WHEN sdt.metatype = 'S' THEN 1 ELSE 0 END AS sourceissystem,
  sdt.metatype AS sourcemetatype, SYSIBM.RTRIM(hi.super_schema) AS super_schema, hi.super_name, dt.typeid,
  SYSIBM.RTRIM(dt.typeschema) AS typeschema, dt.typename, dt.metatype, dt.definer,
  CASE WHEN dt.sourcetypeid < 0 THEN SYSIBM.RTRIM(dt.sourceschema) ELSE null END AS sourceschema,
  CASE WHEN dt.sourcetypeid < 0 THEN dt.sourcename ELSE null END AS sourcename,
  dt.sourcetypeid, dt.length, dt.scale, dt.codepage,
  sysibm.smallint(CASE WHEN dt.instantiable = 'Y' THEN 1 ELSE 0 END) AS instantiable,
  sysibm.smallint(CASE WHEN dt.with_func_access = 'Y' THEN 1 ELSE 0 END) AS with_func_access,
  sysibm.smallint(CASE WHEN dt.final = 'Y' THEN 1 ELSE 0 END) AS final,
  dt.inline_length, dt.natural_inline_length, dt.remarks" + (version.CompareTo("10.5") >= 0 ? ", dt.typerules, dt.nulls, dt.constraint_text" : "") + @"
--#>v95part
  ,dt.ARRAY_LENGTH
--#<v95part
--#>v97part
  , dt.ARRAYINDEXTYPEID, dt.ARRAYINDEXTYPELENGTH
  , dt.typemodulename, dt.published
  , m.moduletype
--#<v97part
FROM syscat.datatypes dt
--#>v97part
  LEFT JOIN SYSCAT.MODULES M ON DT.TYPEMODULEID=M.MODULEID
--#<v97part
LEFT OUTER JOIN syscat.datatypes sdt ON sdt.typeid = dt.sourcetypeid 
LEFT OUTER JOIN syscat.hierarchies hi
  ON  hi.sub_schema = dt.typeschema
  AND hi.sub_name = dt.typename 
  AND hi.metatype = dt.metatype

WHERE dt.metatype IN ('T', 'A', 'L')
--#>v97part
  AND M.MODULETYPE='M'
--#<v97part
--#>ClauseExtension
  AND dt.typeschema = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    return null;

                case CNS2Loader.QueryInd.ModuleCursorTypes:
                    if (IsBetween(version, Version97, null))
                    {
                        // Selects types with metatype 'C'. D is the dependency row whose BTYPE is
                        // not '*' and gives the base object, and A is the '*' row. ANCHORED is
                        // 'Yes' when A has a non-empty BNAME or the base type is 'v' or 'V'.
                        // GLOBAL_VAR_TYPE follows D to SYSCAT.VARIABLES and then to the variable's
                        // data type C. A C of metatype 'C', or of metatype 'S' named CURSOR, gives
                        // 'Cursor'. A C of metatype 'F', or of metatype 'S' named ROW, gives
                        // 'Row'. Anything else gives an empty string.
                        return new CNS2Loader.QueryParms(key, @"
SELECT SYSIBM.RTRIM(T.TYPESCHEMA) AS TYPESCHEMA, T.TYPENAME,
      T.TYPEMODULENAME, T.PUBLISHED,
      SYSIBM.RTRIM(D.BSCHEMA) AS BASESCHEMA, D.BNAME AS BASENAME,
      CASE D.BTYPE WHEN 'A' THEN 'Alias'
                   WHEN 'R' THEN 'Row type'  
                   WHEN 'T' THEN 'Table'
                   WHEN 'U' THEN 'Typed table'
                   WHEN 'V' THEN 'View'
                   WHEN 'W' THEN 'Typed view'
                   WHEN 'v' THEN 'Global variable'
              ELSE D.BTYPE END AS BASETYPE,
      CASE WHEN A.BNAME <> '' THEN 'Yes'
           WHEN (D.BTYPE = 'v') THEN 'Yes'
           WHEN (D.BTYPE = 'V') THEN 'Yes'
           ELSE 'No' END AS ANCHORED,
      CASE WHEN C.METATYPE = 'C' THEN 'Cursor'
           WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'CURSOR') THEN 'Cursor'
           WHEN C.METATYPE = 'F' THEN 'Row'
           WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'ROW') THEN 'Row'
           ELSE '' END AS GLOBAL_VAR_TYPE,
      T.REMARKS

FROM SYSCAT.DATATYPES T
--#>v97part
  LEFT JOIN SYSCAT.MODULES M ON T.TYPEMODULEID=M.MODULEID
--#<v97part
LEFT OUTER JOIN SYSCAT.DATATYPEDEP D ON T.TYPESCHEMA = D.TYPESCHEMA AND T.TYPENAME = D.TYPENAME AND D.BTYPE <> '*'
LEFT OUTER JOIN SYSCAT.DATATYPEDEP A ON T.TYPESCHEMA = A.TYPESCHEMA AND T.TYPENAME = A.TYPENAME AND A.BTYPE = '*'
LEFT OUTER JOIN SYSCAT.VARIABLES V ON D.BSCHEMA = V.VARSCHEMA AND D.BNAME = V.VARNAME
LEFT OUTER JOIN SYSCAT.DATATYPES C ON V.TYPESCHEMA = C.TYPESCHEMA AND V.TYPENAME = C.TYPENAME

WHERE T.METATYPE = 'C'
--#>v97part
  AND M.MODULETYPE='M'
--#<v97part
--#>ClauseExtension
  AND T.TYPESCHEMA = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    return null;

                case CNS2Loader.QueryInd.ModuleRowTypes:
                    if (IsBetween(version, Version97, null))
                    {
                        // Selects types with metatype 'F'. The same anchoring test appears in four
                        // CASE expressions: a '*' dependency row with a non-empty name, or a base
                        // of type 'v' whose data type is named CURSOR or ROW. When the test fails,
                        // BASESCHEMA, BASENAME and BASETYPE are empty strings rather than null.
                        // DISTINCT collapses identical rows that the chained outer joins can
                        // repeat. Module names are matched through COALESCE, so null module names
                        // on both sides count as equal.
                        return new CNS2Loader.QueryParms(key, @"
SELECT DISTINCT SYSIBM.RTRIM(T.TYPESCHEMA) AS TYPESCHEMA, T.TYPENAME,
    T.TYPEMODULENAME, T.PUBLISHED, T.ATTRCOUNT,
CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN 'Yes'
     ELSE 'No' END AS ANCHORED,      
CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN SYSIBM.RTRIM(D.BSCHEMA)
     ELSE '' END AS BASESCHEMA,
CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN D.BNAME
     ELSE '' END AS BASENAME,
CASE WHEN C.METATYPE = 'C' THEN 'Cursor'
     WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'CURSOR') THEN 'Cursor'
     WHEN C.METATYPE = 'F' THEN 'Row'
     WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'ROW') THEN 'Row'
     ELSE '' END AS GLOBAL_VAR_TYPE,
CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN
CASE D.BTYPE WHEN 'A' THEN 'Alias'
             WHEN 'R' THEN 'Row type'  
             WHEN 'T' THEN 'Table'
             WHEN 'U' THEN 'Typed table'
             WHEN 'V' THEN 'View'
             WHEN 'W' THEN 'Typed view'
             WHEN 'v' THEN 'Global variable'
                  ELSE D.BTYPE END
     ELSE '' END AS BASETYPE,
T.REMARKS

FROM SYSCAT.DATATYPES T
--#>v97part
  LEFT JOIN SYSCAT.MODULES M ON T.TYPEMODULEID=M.MODULEID
--#<v97part
LEFT OUTER JOIN SYSCAT.DATATYPEDEP D
  ON T.TYPESCHEMA = D.TYPESCHEMA
  AND COALESCE(T.TYPEMODULENAME, '`') = COALESCE(D.TYPEMODULENAME, '`')
  AND T.TYPENAME = D.TYPENAME
  AND D.BTYPE <> '*'
LEFT OUTER JOIN SYSCAT.DATATYPEDEP A
  ON T.TYPESCHEMA = A.TYPESCHEMA
  AND COALESCE(T.TYPEMODULENAME, '`') = COALESCE(A.TYPEMODULENAME, '`')
  AND T.TYPENAME = A.TYPENAME
  AND A.BTYPE = '*'
LEFT OUTER JOIN SYSCAT.VARIABLES V
  ON D.BSCHEMA = V.VARSCHEMA
  AND COALESCE(D.BMODULENAME, '`') = COALESCE(V.VARMODULENAME, '`')
  AND D.BNAME = V.VARNAME
LEFT OUTER JOIN SYSCAT.DATATYPES C
  ON V.TYPESCHEMA = C.TYPESCHEMA
  AND COALESCE(V.TYPEMODULENAME, '`') = COALESCE(C.TYPEMODULENAME, '`')
  AND V.TYPENAME = C.TYPENAME    

WHERE T.METATYPE = 'F'
--#>v97part
  AND M.MODULETYPE='M'
--#<v97part
--#>ClauseExtension
  AND T.TYPESCHEMA = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    return null;

                case CNS2Loader.QueryInd.ModuleRowTypeFields:
                    if (IsBetween(version, Version97, null))
                    {
                        // ORDER BY uses only F.ORDINAL, so the fields of different row types
                        // arrive interleaved. Each type's fields still appear in position order,
                        // but they are not grouped by type. The inner join to DATATYPES drops any
                        // field whose type row is not found. METATYPE maps 'S' to Built-In, 'R' to
                        // Structured and everything else to Distinct.
                        return new CNS2Loader.QueryParms(key, @"
SELECT SYSIBM.RTRIM(F.TYPESCHEMA) AS TYPESCHEMA, F.TYPENAME, 
      F.FIELDNAME, F.FIELDTYPESCHEMA, F.TYPEMODULENAME, F.FIELDTYPENAME, 
      F.ORDINAL, F.LENGTH, F.SCALE,
      T.SOURCESCHEMA, T.SOURCENAME, T.SOURCETYPEID,
      T.TYPEID AS BUILT_IN_TYPE_ID,
      CASE WHEN T.METATYPE = 'S' THEN 'Built-In'
           WHEN T.METATYPE = 'R' THEN 'Structured'
           ELSE 'Distinct' END METATYPE,
      F.CODEPAGE, F.COLLATIONSCHEMA, F.COLLATIONNAME

FROM SYSCAT.ROWFIELDS F
--#>v97part
LEFT JOIN SYSCAT.MODULES M ON F.TYPESCHEMA=M.MODULESCHEMA AND F.TYPEMODULENAME = M.MODULENAME
--#<v97part
INNER JOIN SYSCAT.DATATYPES T
    ON F.FIELDTYPESCHEMA = T.TYPESCHEMA
    AND COALESCE(F.FIELDTYPEMODULENAME,'`') = COALESCE(T.TYPEMODULENAME,'`')
    AND F.FIELDTYPENAME = T.TYPENAME

WHERE 1=1
--#>v97part
  AND M.MODULETYPE='M'
--#<v97part
--#>ClauseExtension
  AND F.TYPESCHEMA = {0}
--#<ClauseExtension
ORDER BY F.ORDINAL
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    return null;

                case CNS2Loader.QueryInd.ModuleRoutines:
                    if (IsBetween(version, Version97, null))
                    {
                        // Selects functions and procedures (routinetype F or P) with origin E, Q,
                        // M, U or F in 'M' modules. For CLR routines, external_name is jar_id,
                        // ':', class, '!' and implementation, so jar J1, class Cls and
                        // implementation Run give 'J1:Cls!Run'. Other languages use implementation
                        // as it is. A positive text_body_offset splits the text: an offset of 40
                        // gives a header of characters 1 to 39, a body from character 40 on, and a
                        // null text. Otherwise text holds the whole text and header and body are
                        // null, while catalogtext always holds the whole text. Y/N flags become
                        // smallint 1 or 0.
                        return new CNS2Loader.QueryParms(key, @"
SELECT SYSIBM.RTRIM(r.routineschema) AS routineschema, r.routinename, r.routinetype, r.specificname, r.routineid, r.class,
  r.origin, r.functiontype, r.parm_count, r.language,
  sysibm.nullif(SYSIBM.RTRIM(r.sourceschema),r.routineschema) AS sourceschema,
  r.sourcespecific,
  sysibm.smallint(CASE WHEN r.deterministic = 'Y' THEN 1 ELSE 0 END) AS deterministic,
  sysibm.smallint(CASE WHEN r.external_action = 'E' THEN 1 ELSE 0 END) AS external_action,
  sysibm.smallint(CASE WHEN r.nullcall = 'Y' THEN 1 ELSE 0 END) AS nullcall,
  sysibm.smallint(CASE WHEN r.cast_function = 'Y' THEN 1 ELSE 0 END) AS cast_function,
  sysibm.smallint(CASE WHEN r.assign_function = 'Y' THEN 1 ELSE 0 END) AS assign_function,
  r.scratchpad_length,
  sysibm.smallint(CASE WHEN r.finalcall = 'Y' THEN 1 ELSE 0 END) AS finalcall,
  sysibm.smallint(CASE WHEN r.parallel = 'Y' THEN 1 ELSE 0 END) AS parallel,
  r.parameter_style,
  sysibm.smallint(CASE WHEN r.fenced = 'Y' THEN 1 ELSE 0 END) AS fenced,
  r.sql_data_access,
  r.cardinality,
  sysibm.smallint(CASE WHEN r.dbinfo = 'Y' THEN 1 ELSE 0 END) AS dbinfo,
  r.programtype, r.commit_on_return, r.result_sets, r.spec_reg, r.federated,
  CASE r.language
  WHEN 'CLR' THEN concat(concat(concat(concat(r.jar_id, ':'),r.class),'!'),r.implementation)
  ELSE r.implementation END AS external_name,
  sysibm.smallint(CASE WHEN r.threadsafe = 'Y' THEN 1 ELSE 0 END) AS threadsafe,
  r.valid, sysibm.smallint(CASE WHEN r.methodimplemented = 'Y' THEN 1 ELSE 0 END) AS methodimplemented,
  r.methodeffect, r.type_preserving, r.with_func_access, r.overridden_methodid,
  sysibm.nullif(SYSIBM.RTRIM(r.subject_typeschema),r.routineschema) AS subject_typeschema,
  r.subject_typename, r.func_path, r.qualifier,  r.text_body_offset, r.text as catalogtext,
  CASE WHEN r.text_body_offset > 0 THEN NULL ELSE r.text END AS text,
  CASE WHEN r.text_body_offset > 0 THEN SUBSTR(r.text, 1, r.text_body_offset-1) ELSE NULL END AS header,
  CASE WHEN r.text_body_offset > 0 THEN SUBSTR(r.text, r.text_body_offset) ELSE NULL END AS body,
  sysibm.smallint(CASE WHEN r.newsavepointlevel = 'Y' THEN 1 ELSE 0 END) AS newsavepointlevel,
  sysibm.smallint(CASE WHEN r.debug_mode = 'ON' THEN 1 ELSE 0 END) AS debug_mode,
  r.trace_level, r.diagnostic_level, r.precompile_options, r.compile_options, r.definer,
--#>v9part
  rs.inheritlockrequest,
  r.owner, r.codepage, r.encoding_scheme,
--#<v9part
--#>v97part
  r.autonomous, r.dialect, r.routinemodulename, r.published,
--#<v97part
  r.remarks
--#>v10part
  , r.secure
--#<v10part

FROM syscat.routines r
--#>v97part
LEFT JOIN SYSCAT.MODULES M ON R.ROUTINESCHEMA=M.MODULESCHEMA AND R.ROUTINEMODULENAME=M.MODULENAME
--#<v97part
--#>v9part
LEFT OUTER JOIN sysibm.sysroutines rs on r.specificname = rs.specificname
--#<v9part

WHERE r.routinetype IN ('F','P')
  AND r.origin IN ('E','Q','M','U','F')
--#>v97part
  AND M.MODULETYPE='M'
--#<v97part
--#>ClauseExtension
  AND r.routineschema = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    return null;

                case CNS2Loader.QueryInd.ModuleRoutineParams:
                    if (IsBetween(version, Version97, null))
                    {
                        // For system types (pdt metatype 'S'), typeschema and typename are null
                        // and typeissystem is 1. The filter keeps every ordinal-0 row and every
                        // row whose origin is M, U or E. For other origins it also drops unnamed
                        // parameters and a parameter named SELF. ORDER BY specificname, ordinal
                        // delivers each routine's parameters together and in position order.
                        return new CNS2Loader.QueryParms(key, @"
SELECT SYSIBM.RTRIM(rp.routineschema) AS routineschema, rp.specificname, rp.parmname, rp.rowtype, rp.ordinal,
  CASE WHEN pdt.metatype = 'S' THEN null ELSE SYSIBM.RTRIM(rp.typeschema) END AS typeschema,
  CASE WHEN pdt.metatype = 'S' THEN null ELSE rp.typename END AS typename,
  rp.locator, rp.length, rp.scale, rp.codepage, rp.remarks,
  rp.transformgrpname as transgroup,
  r.routinetype,
  CASE WHEN pdt.metatype = 'S' THEN 1 ELSE 0 END AS typeissystem,
  pdt.typeid, pdt.metatype, pdt.SOURCETYPEID
--#>v97part
  , rp.default, r.routinemodulename, rp.typemodulename
--#<v97part

FROM syscat.routineparms rp
INNER JOIN syscat.routines r ON  r.routineschema = rp.routineschema AND r.specificname = rp.specificname
--#>v97part
    AND COALESCE(r.routinemodulename, '`') = COALESCE(rp.routinemodulename, '`')
LEFT JOIN SYSCAT.MODULES M ON R.ROUTINESCHEMA=M.MODULESCHEMA AND R.ROUTINEMODULENAME=M.MODULENAME
--#<v97part

INNER JOIN syscat.datatypes pdt ON  pdt.typeschema = rp.typeschema AND pdt.typename = rp.typename
--#>v97part
    AND COALESCE(pdt.typemodulename, '`') = COALESCE(rp.typemodulename, '`')
--#<v97part
--#>Scripter
LEFT OUTER JOIN syscat.datatypes dt
  ON  dt.typeschema = r.subject_typeschema
  AND dt.typename = r.subject_typename
--#<Scripter

WHERE r.origin IN ('E','Q','M','U','F') AND rp.rowtype IN ('C','P','R','O','B') AND r.routinetype IN ('F', 'P')
  AND (rp.ordinal = 0 OR r.origin IN ('M','U','E') OR (rp.parmname IS NOT NULL AND rp.parmname <> 'SELF'))
--#>v97part
  AND M.MODULETYPE='M'
--#<v97part
--#>ClauseExtension
  AND rp.routineschema = {0}
--#<ClauseExtension
ORDER BY rp.specificname, rp.ordinal
FOR READ ONLY WITH UR", SchemaName, Version97, null, 1);
                    }
                    return null;

                // QueryNotSupported builds the exception, and this switch throws it for any key
                // outside the nine in Keys.
                default:
                    throw QueryNotSupported();
            }
        }

        /// <summary>
        /// Each case wraps an instance method in a new ExtractRecord delegate, so every handler
        /// works on this loader's DB. The routine handler also works on this loader's dictionary.
        /// </summary>
        public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.Modules:
                    return new ExtractRecord(ModulesExtractor);

                case CNS2Loader.QueryInd.ModuleConditions:
                    return new ExtractRecord(ModuleConditionsExtractor);

                case CNS2Loader.QueryInd.ModuleVariables:
                    return new ExtractRecord(ModuleVariablesExtractor);

                case CNS2Loader.QueryInd.ModuleDatatypes:
                    return new ExtractRecord(ModuleDatatypesExtractor);

                case CNS2Loader.QueryInd.ModuleCursorTypes:
                    return new ExtractRecord(ModuleCursorTypesExtractor);

                case CNS2Loader.QueryInd.ModuleRowTypes:
                    return new ExtractRecord(ModuleRowTypesExtractor);

                case CNS2Loader.QueryInd.ModuleRowTypeFields:
                    return new ExtractRecord(ModuleRowTypeFieldsExtractor);

                case CNS2Loader.QueryInd.ModuleRoutines:
                    return new ExtractRecord(ModuleRoutinesExtractor);

                case CNS2Loader.QueryInd.ModuleRoutineParams:
                    return new ExtractRecord(ModuleRoutineParamsExtractor);

                default:
                    throw QueryNotSupported();
            }
        }

        #endregion Interface


        #region Extractors

        /// <summary>
        /// The module is looked up by a NodeId built from the trimmed schema and module names. It
        /// is created and added only when the lookup returns null, so a node added earlier under
        /// that id is reused rather than duplicated.
        /// </summary>
        private void ModulesExtractor(IDataRecord row)
        {
            var nodeId = NodeId.Create(((string)row["MODULESCHEMA"]).TrimEndDB2Name(), SQLObject.SCHEMA,
                ((string)row["MODULENAME"]).TrimEndDB2Name(), SQLObject.MODULE, null);


            var module = (CNS2Module_LUW)DB.FindNode(nodeId);
            if (module == null)
            {
                module = (CNS2Module_LUW)DB.NewNode(typeof(CNS2Module_LUW), nodeId.Name, nodeId.Parent);
                DB.Add(module);
            }

            // Phantom is cleared on every module that has a catalog row, whether the node was just
            // created or already existed, for example as a placeholder made by
            // GetModuleOrCreatePhantom.
            module.Phantom = false;
            module.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
        }

        /// <summary>
        /// Expects the module to be in DB already, for instance from the Modules rows, because this
        /// method only looks it up and never creates it. Schema and module names are trimmed, but
        /// the condition name is used exactly as read.
        /// </summary>
        private void ModuleConditionsExtractor(IDataRecord row)
        {
            var strSchema = ((string)row["CONDSCHEMA"]).TrimEndDB2Name();
            var strModuleName = ((string)row["CONDMODULENAME"]).TrimEndDB2Name();
            var strConditionName = (string)row["CONDNAME"];

            var mod = (CNS2Module_LUW)DB.FindNode(NodeId.Create(strSchema, SQLObject.SCHEMA, strModuleName, SQLObject.MODULE, null));

            // Published is true only when the PUBLISHED column holds exactly "Y".
            var condition = new CNS2Module_LUW.Condition
            {
                Name = strConditionName,
                SqlState = (string)row["SQLSTATE"],
                Published = (string) row["PUBLISHED"] == "Y",
            };

            // The condition name is the key under which the condition is stored in the module's
            // Conditions.
            mod.Conditions.Add(condition.Name, condition);
        }

        /// <summary>
        /// This extractor and the four after it pass the row and this loader's DB to the static
        /// extractors of the schema-level loaders, so module objects land in the same model as
        /// schema-level ones.
        /// </summary>
        private void ModuleVariablesExtractor(IDataRecord row)
        {
            VariableLoaderLuw.VariablesExtractor(row, DB);
        }

        private void ModuleDatatypesExtractor(IDataRecord row)
        {
            DatatypeLoaderLuw.DatatypesExtractor(row, DB);
        }

        private void ModuleCursorTypesExtractor(IDataRecord row)
        {
            CursorTypeLoaderLuw.CursorTypesExtractor(row, DB);
        }

        private void ModuleRowTypesExtractor(IDataRecord row)
        {
            RowTypeLoaderLuw.RowTypesExtractor(row, DB);
        }

        private void ModuleRowTypeFieldsExtractor(IDataRecord row)
        {
            RowTypeLoaderLuw.RowTypeFieldsExtractor(row, DB);
        }

        /// <summary>
        /// Lives as long as this loader and is handed to every RoutinesAndMethodsExtractor call, so
        /// that extractor sees the routines recorded from earlier rows. The parameter extractor is
        /// not given it.
        /// </summary>
        private readonly Dictionary<string, CNS2Routine> m_dictRoutinesProcessed =
            new Dictionary<string, CNS2Routine>();
        private void ModuleRoutinesExtractor(IDataRecord row)
        {
            RoutineLoaderLuw.RoutinesAndMethodsExtractor(row, DB, m_dictRoutinesProcessed);
        }

        private void ModuleRoutineParamsExtractor(IDataRecord row)
        {
            RoutineLoaderLuw.RoutineAndMethodParamsExtractor(row, DB);
        }

        #endregion Extractors

        /// <summary>
        /// Looks the module up by name in schema.Modules and treats a null result as absent. When
        /// absent, it creates the module under the schema, flags it Phantom and adds it, so the
        /// caller always receives a module. ModulesExtractor clears that flag on each module node
        /// it finds or creates.
        /// </summary>
        internal static CNS2Module_LUW GetModuleOrCreatePhantom(CNS2Schema schema, string moduleName)
        {
            CNS2Module_LUW mod = (CNS2Module_LUW)schema.Modules[moduleName];
            if (mod == null)
            {
                mod = (CNS2Module_LUW)schema.NewNode(typeof(CNS2Module_LUW), moduleName, schema);
                mod.Phantom = true;
                schema.Add(mod);
            }
            return mod;
        }
    }
}
