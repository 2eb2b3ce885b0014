/*
 * Loads DB2 LUW routines (functions, procedures and methods) and their parameters from the system
 * catalog into the schema node tree. GetQuery builds one catalog query per key, and GetExtractor
 * returns the callback that turns each result row into nodes. The routine extractor creates a
 * routine node per row, fills its attributes and, for SQL-bodied routines, parses the catalog text
 * into a body and a map from parameter ordinal to type details. The parameter extractor then finds
 * that routine node and adds return types, output columns, parameters and state variables, using
 * the parsed map for anchored and PL/SQL types. A per-loader dictionary of routines already seen
 * marks overloaded names.
 */
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel.Properties;
using DorleRia.Schema.DB2.DBModel.SingleTree;
using DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw;
using DorleRia.General.SysInterfaces;

using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
    /// <summary>
    /// Serves the four routine and method query keys; the text parsing helpers below are static so
    /// the static extractors can call them without a loader instance.
    /// </summary>
    internal class RoutineLoaderLuw : AbstractLoaderLuw
    {
        #region Fields

        /// <summary>
        /// Maps an override key (item type, schema, module and routine name) to the first routine
        /// seen with that key. It is shared by every row passed to the instance routine extractor,
        /// so both the Routines and Methods keys feed the same map, though method rows are never
        /// added.
        /// </summary>
        private readonly Dictionary<string, CNS2Routine> m_dictRoutinesProcessed = new Dictionary<string, CNS2Routine>();

        #endregion Fields

        #region Constants
        
        /// <summary>
        /// Shared select list for the Routines key; GetQuery appends the WHERE clause. Y/N catalog
        /// flags become smallint 0/1 so the extractor can read them with Int16ToBool. When
        /// text_body_offset is positive the text is split: with an offset of 40, header is
        /// characters 1 to 39 and body starts at character 40, and text is null. Sections between
        /// --#&gt; and --#&lt; markers are tagged by name, and the extractor reads the v9, v97 and
        /// v10 columns only after checking the server version. NULLIF makes sourceschema and
        /// subject_typeschema null when they equal the routine's own schema.
        /// </summary>
        internal const string RoutinesLoaderQuery =
            @"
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
";

        /// <summary>
        /// Shared select for the RoutineParams key. Parameters of system types (metatype S) get a
        /// null type schema and name and typeissystem 1. The COALESCE comparisons with a backtick
        /// let two null module names match, since a plain equality between nulls is never true. The
        /// Scripter section joins the subject datatype but selects none of its columns.
        /// </summary>
        internal const string RoutineParamsLoaderQuery =
            @"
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
";

        #endregion Constants

        #region Public

        /// <summary>
        /// The query keys this loader answers; GetQuery and GetExtractor throw for any other key.
        /// </summary>
        public override CNS2Loader.QueryInd[] Keys => new[] { CNS2Loader.QueryInd.Routines, CNS2Loader.QueryInd.Methods, CNS2Loader.QueryInd.RoutineParams, CNS2Loader.QueryInd.MethodParams };

        /// <summary>
        /// Builds the SQL for one key, with SchemaName passed as the argument for the {0}
        /// placeholder in the ClauseExtension section.
        /// </summary>
        public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, ICNSVersion version)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.Routines:
                    // Limits the rows to functions and procedures. The SystemObjects section drops
                    // origins B, R, S and T, and the v97 section keeps routines with no module or
                    // in a module of type M. The ClauseExtension section limits the rows to the
                    // loader's schema and to routines outside modules.
                    return new CNS2Loader.QueryParms(key, RoutinesLoaderQuery + @"
WHERE r.routinetype IN ('F','P')
--#>SystemObjects
  AND r.origin NOT IN ('B','R','S','T')
--#<SystemObjects
--#>v97part
  AND COALESCE(M.MODULETYPE, 'M') = 'M'
--#<v97part
--#>ClauseExtension
--#>v97part
  AND r.routinemodulename IS NULL
--#<v97part
  AND r.routineschema = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR", SchemaName);

                case CNS2Loader.QueryInd.Methods:
                    // Methods have their own select list without class, catalog text, published or
                    // secure. Only methods with origin E or Q are returned, so the origin switch
                    // in the extractor, which is skipped for methods, is never needed for them.
                    return new CNS2Loader.QueryParms(key,
                                @"SELECT SYSIBM.RTRIM(r.routineschema) AS routineschema, r.routinename, r.routinetype, r.specificname, r.routineid, r.origin, r.functiontype,
  r.parm_count, r.language, sysibm.nullif(SYSIBM.RTRIM(r.sourceschema),r.routineschema) AS sourceschema, r.sourcespecific,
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
  r.subject_typename, r.func_path, r.qualifier, r.text_body_offset,
  CASE WHEN r.text_body_offset > 0 THEN NULL ELSE r.text END AS text,
  CASE WHEN r.text_body_offset > 0 THEN SUBSTR(r.text, 1, r.text_body_offset-1) ELSE NULL END AS header,
  CASE WHEN r.text_body_offset > 0 THEN SUBSTR(r.text, r.text_body_offset) ELSE NULL END AS body,
  sysibm.smallint(CASE WHEN r.newsavepointlevel = 'Y' THEN 1 ELSE 0 END) AS newsavepointlevel,
  sysibm.smallint(CASE WHEN r.debug_mode = 'ON' THEN 1 ELSE 0 END) AS debug_mode,
  r.trace_level, r.diagnostic_level, r.precompile_options, r.compile_options, r.definer,
--#>v9part
  r.inheritlockrequest,
  r.owner, r.codepage, r.encoding_scheme,
--#<v9part
--#>v97part
  r.autonomous, r.dialect, r.ROUTINEMODULENAME,
--#<v97part
  r.remarks
  FROM syscat.routines r
  WHERE r.routinetype IN ('M')
  AND r.origin IN ('E','Q')
--#>ClauseExtension
  AND r.routineschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR"
                               ,
                               SchemaName);

                case CNS2Loader.QueryInd.RoutineParams:
                    // Ordered by specific name and then ordinal, because the parameter extractor
                    // appends parameters in row order, so this order becomes the parameter order
                    // of each routine.
                    return new CNS2Loader.QueryParms(key, RoutineParamsLoaderQuery + @"
WHERE rp.rowtype IN ('C','P','R','O','B') AND r.routinetype IN ('F', 'P')
  --AND (rp.ordinal = 0 OR r.origin IN ('M','U','E') OR (rp.parmname IS NOT NULL AND rp.parmname <> 'SELF'))
--#>SystemObjects
  AND r.origin NOT IN ('B','R','S','T')
--#<SystemObjects
--#>v97part
  AND COALESCE(M.MODULETYPE, 'M')='M'
--#<v97part
--#>ClauseExtension
--#>v97part
  AND r.routinemodulename IS NULL
--#<v97part
  AND rp.routineschema = {0}
--#<ClauseExtension
ORDER BY rp.specificname, rp.ordinal
FOR READ ONLY WITH UR", SchemaName);

                case CNS2Loader.QueryInd.MethodParams:
                    // The SELF parameter is excluded unless it is ordinal 0, and only rows of type
                    // C, P or R are returned. The subject type name is needed because the
                    // parameter extractor builds a method's node id under its datatype.
                    return new CNS2Loader.QueryParms(key,
                                @"SELECT SYSIBM.RTRIM(rp.routineschema) AS routineschema, rp.specificname, rp.parmname, rp.rowtype, rp.ordinal,
  CASE WHEN pdt.metatype = 'S' THEN null ELSE SYSIBM.RTRIM(rp.typeschema) END AS typeschema,
  CASE WHEN pdt.metatype = 'S' THEN null ELSE rp.typename END AS typename,
  rp.locator, rp.length, rp.scale, rp.codepage, rp.remarks, 
  rp.transformgrpname as transgroup,
  r.routinetype,
  sysibm.nullif(SYSIBM.RTRIM(r.subject_typeschema), rp.routineschema) AS subject_typeschema, r.subject_typename,
  CASE WHEN pdt.metatype = 'S' THEN 1 ELSE 0 END AS typeissystem,
  pdt.typeid, pdt.metatype, pdt.SOURCETYPEID
--#>v97part
  , rp.default
--#<v97part
  FROM syscat.routineparms rp
  INNER JOIN syscat.routines r ON  r.routineschema = rp.routineschema AND r.specificname = rp.specificname
  INNER JOIN syscat.datatypes pdt ON  pdt.typeschema = rp.typeschema AND pdt.typename = rp.typename
  WHERE   r.origin IN ('E','Q') AND rp.rowtype IN ('C','P','R') AND (rp.ordinal = 0 OR rp.parmname IS NOT NULL)
  AND (rp.ordinal = 0 OR rp.parmname <> 'SELF') AND r.routinetype IN ('M')
--#>ClauseExtension
  AND rp.routineschema = {0}
--#<ClauseExtension
  ORDER BY rp.specificname, rp.ordinal
  FOR READ ONLY WITH UR",
                                SchemaName);
                // Any key outside Keys is rejected.
                default:
                    throw QueryNotSupported();
            }
        }

        /// <summary>
        /// Routines and methods share one row extractor, and so do their parameters, because the
        /// static extractors branch on each row's ROUTINETYPE.
        /// </summary>
        public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.Routines:
                case CNS2Loader.QueryInd.Methods:
                    return new ExtractRecord(RoutinesAndMethodsExtractor);
                case CNS2Loader.QueryInd.RoutineParams:
                case CNS2Loader.QueryInd.MethodParams:
                    return new ExtractRecord(RoutineAndMethodParamsExtractor);
            }
            // Reached for any key that no case returns for.
            throw QueryNotSupported();
        }

        #endregion Public

        #region Extractors

        /// <summary>
        /// Binds the static extractor to this loader's database and override dictionary, so
        /// override detection spans every routine row this loader reads.
        /// </summary>
        private void RoutinesAndMethodsExtractor(IDataRecord row)
        {
            RoutinesAndMethodsExtractor(row, DB, m_dictRoutinesProcessed);
        }

        /// <summary>
        /// Creates or finds the routine node for one catalog row and fills it. The node id is
        /// schema, then module (9.7 and later, when present), then the subject datatype for
        /// methods, then the specific name. Sourced functions only get a source routine reference,
        /// templates get only the deterministic, commit and external action flags, and all others
        /// also get text, language and runtime options. A null dictionary turns off override
        /// detection.
        /// </summary>
        internal static void RoutinesAndMethodsExtractor(IDataRecord row, CNS2Database db, Dictionary<string, CNS2Routine> dictRoutinesProcessed)
        {
            SQLObject nodeType;

            // The first character of ROUTINETYPE chooses the node type; any letter other than F, P
            // or M throws, because the node id below needs a known type.
            switch (((string) row["ROUTINETYPE"])[0])
            {
                case 'F':
                    nodeType = SQLObject.Function;
                    break;
                case 'P':
                    nodeType = SQLObject.Procedure;
                    break;
                case 'M':
                    nodeType = SQLObject.Method;
                    break;
                default:
                    throw new ApplicationException("Unknown routine type: " + (row["ROUTINETYPE"]?.ToString()));
            }

            // Catalog names are end-trimmed so that ids built here match ids built from other
            // rows.
            NodeId nodeId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string) row["ROUTINESCHEMA"]), SQLObject.Schema,
                null);

            // ROUTINEMODULENAME is read only on 9.7 and later, where the query selects it; module
            // routines then sit under a module node.
            if (db.Connection.ServerVersion.CompareTo(AbstractLoader.Version97) >= 0 && row["ROUTINEMODULENAME"] != DBNull.Value)
            {
                nodeId += NodeId.Create(CNSTextHelper.TrimEndDB2Name((string) row["ROUTINEMODULENAME"]), SQLObject.Module,
                    null);
            }

            // Methods are nested under their subject datatype, so two methods with the same
            // specific name on different types get distinct ids.
            if (nodeType == SQLObject.Method)
            {
                nodeId +=
                        NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SUBJECT_TYPENAME"]), SQLObject.Datatype, null);
            }

            // The specific name, not the routine name, is the last part of the id, because
            // overloaded routines share a name but each has its own specific name.
            nodeId += NodeId.Create(CNSTextHelper.TrimEndDB2Name((string) row["SPECIFICNAME"]), nodeType, null);

            // Adds the node, or returns the one already there for this id, cast to the UDB routine
            // type used by the rest of this method.
            var routine = (CNS2Routine_UDB) db.CreateAddNode(nodeId);

            // Computed once here, so every later version check uses the same server version.
            bool dbVersionV9 = db.Connection.ServerVersion.CompareTo(AbstractLoader.Version9) >= 0;
            bool dbVersionV97 = db.Connection.ServerVersion.CompareTo(AbstractLoader.Version97) >= 0;
            bool dbVersionV10 = db.Connection.ServerVersion.CompareTo(AbstractLoader.Version10) >= 0;
            routine.TrueName = (string) row["ROUTINENAME"];
            routine.ParamsCount = Convert.ToInt32(row["PARM_COUNT"]);

            // A module ancestor is present only when the module part was added above; PUBLISHED is
            // read only then.
            var parent = nodeId.GetParent(SQLObject.Module);
            if (parent != null)
            {
                routine.Published = row["PUBLISHED"] as string == "Y";
            }

            // Function origins M, U and A are handled here, before the general origin switch.
            // Origin A has no case there, so the aggregate interface origin set here stays. Any
            // item type other than function, procedure or method throws.
            switch (routine.ItemType)
            {
                case SQLObject.Function:
                    switch (((string) row["ORIGIN"])[0])
                    {
                        case 'M':
                            routine.Template = true;
                            break;
                        case 'U':
                            routine.Sourced = true;
                            break;
                        case 'A':
                            routine.Origin = CNS2Routine.OriginInd.UserDefinedAggregateInterfaceFx;
                            break;
                    }
                    // The SECURE column exists only in the v10 part of the query, so it is read
                    // only on version 10 and later.
                    if(dbVersionV10)
                    {
                        if (routine is CNS2Function_UDB)
                        {
                            ((CNS2Function_UDB)routine).Secured = "Y".Equals(row["SECURE"]);
                        }
                    }
                    break;
                case SQLObject.Procedure:
                case SQLObject.Method:
                    break;
                default:
                    throw new ApplicationException(Properties.Resources.LogExc_CannotFindParentObject);
            }

            // Methods skip this because their origin is always E or Q from the Methods query.
            // Origin U marks a procedure as sourced only on 9.5 and later; for functions Sourced
            // was already set above.
            if (routine.ItemType != SQLObject.Method)
            {
                switch (row["ORIGIN"].ToString())
                {
                    case "B":
                        routine.Origin = CNS2Routine.OriginInd.BuiltIn;
                        break;
                    case "E":
                        routine.Origin = CNS2Routine.OriginInd.UserDefinedExternal;
                        break;
                    case "M":
                        routine.Origin = CNS2Routine.OriginInd.TemplateFx;
                        break;
                    case "F":
                        routine.Origin = CNS2Routine.OriginInd.Federated;
                        routine.Sourced = true;
                        break;
                    case "Q":
                        routine.Origin = CNS2Routine.OriginInd.SQLBodied;
                        break;
                    case "S":
                        routine.Origin = CNS2Routine.OriginInd.SystemGenerated;
                        break;
                    case "T":
                        routine.Origin = CNS2Routine.OriginInd.SysGenTransformFx;
                        break;
                    case "U":
                        routine.Origin = CNS2Routine.OriginInd.UserDefinedSourced;
                        if (db.Connection.ServerVersion.CompareTo(AbstractLoader.Version95) >= 0)
                        {
                            routine.Sourced = true;
                        }
                        break;
                }
            }

            // Column functions with the aggregate interface origin become
            // UserDefinedAggregateInterface, which later leads to the interface procedure names
            // being parsed and the body cleared. Letters other than C, R, S, T and blank leave
            // FunctionType unchanged.
            switch (((string) row["FUNCTIONTYPE"])[0])
            {
                case 'C':
                    if (routine.Origin == CNS2Routine.OriginInd.UserDefinedAggregateInterfaceFx)
                    {
                        routine.FunctionType = CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface;
                    }
                    else
                    {
                        routine.FunctionType = CNS2Routine.FunctionTypeInd.Column;
                    }
                    break;
                case 'R':
                    routine.FunctionType = CNS2Routine.FunctionTypeInd.Row;
                    break;
                case 'S':
                    routine.FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
                    break;
                case 'T':
                    routine.FunctionType = CNS2Routine.FunctionTypeInd.Table;
                    break;
                case ' ':
                    routine.FunctionType = CNS2Routine.FunctionTypeInd.Blank;
                    break;
            }

            // For CLR routines the query has already built jar_id:class!implementation; for other
            // languages this is the implementation column.
            routine.ExternalName = NotDBNullString(row["EXTERNAL_NAME"]);
            // A VALID value of Y or blank counts as valid; any other first letter marks the
            // routine invalid.
            routine.Invalid = ((string) row["VALID"])[0] != 'Y' && ((string) row["VALID"])[0] != ' ';
            // The dialect is only selected on 9.7 and later; a PL/SQL dialect switches parameter
            // parsing to PL/SQL types.
            if(dbVersionV97)
            {
                string dialect = row["DIALECT"].ToString().TrimEnd();
                if(dialect == "PL/SQL")
                {
                    routine.PLSQL = true;
                }
            }
            // The catalog pads the qualifier, so trailing spaces are removed.
            routine.Qualifier = ((string) row["QUALIFIER"]).TrimEnd();

            if (row["FUNC_PATH"] != DBNull.Value)
            {
                routine.FuncPath = row["FUNC_PATH"].ToString();
            }

            // M and S map to MAIN and SUB; any other letter, including blank, maps to None.
            switch (((string) row["PROGRAMTYPE"])[0])
            {
                case 'M':
                    routine.ProgramType = CNS2Routine.ProgramTypeInd.MAIN;
                    break;
                case 'S':
                    routine.ProgramType = CNS2Routine.ProgramTypeInd.SUB;
                    break;
                default:
                    routine.ProgramType = CNS2Routine.ProgramTypeInd.None;
                    break;
            }

            // Sourced functions only record the schema and specific name of their source function,
            // with the routine's own schema used when SOURCESCHEMA is null because it equals it.
            // No text, language or runtime options are read for them.
            if (routine.Sourced && routine.ItemType == SQLObject.Function)
            {
                routine.SourceRoutine = NodeId.Create(row["SOURCESCHEMA"] as string ?? nodeId.SchemaName, SQLObject.Schema,
                    (string) row["SOURCESPECIFIC"], SQLObject.Function, null);
            }
            else
            {
                // Templates have no body, so they skip text parsing and the runtime options and
                // keep only the three flags set after this block.
                if (!routine.Template)
                {
                    // TEXT is set when the catalog gave no body offset, BODY when it did; with
                    // neither there is no text to parse.
                    if (row["TEXT"] != DBNull.Value || row["BODY"] != DBNull.Value)
                    {
                        if (routine.RootManager.PLSettings.GetBoolean(PlOptionIdx.ProcessOriginalText))
                        {
                            // Concatenating HEADER and BODY is only meaningful in the BODY case.
                            // When only TEXT is set, both are null and the concatenation yields an
                            // empty string.
                            routine.OriginalText = (row["HEADER"] as string) + (row["BODY"] as string);
                        }

                        // Non-PL/SQL procedures are parsed from the full catalog text, and
                        // ParseRoutineParams may already set Body from the parse tree.
                        if (routine.ItemType == SQLObject.Procedure && !routine.PLSQL)
                        {
                            string body = row["BODY"] as string ?? "";
                            // The parameter map is built only when catalog text exists; otherwise
                            // ParameterInfo stays as it was.
                            if (row["CATALOGTEXT"] != DBNull.Value)
                            {
                                routine.CatalogText = (string) row["CATALOGTEXT"];
                                routine.ParameterInfo = ParseRoutineParams(routine);
                            }

                            // If body is not found then maybe it is because that body
                            // and header from syscat.routines cannot be concatenated while vary too much
                            // Let us try to parse body out in this case
                            if (String.IsNullOrEmpty(routine.Body))
                            {
                                // Used only when parsing gave no body; an empty string is passed
                                // through FixText when BODY was null.
                                body = CNS2Loader.TextsParser.FixText(body, routine.ItemType);
                                routine.Body = body;
                            }
                        }
                        else
                        {
                            // Methods never receive catalog text here, and their query does not
                            // select CATALOGTEXT.
                            if (routine.ItemType != SQLObject.Method && row["CATALOGTEXT"] != DBNull.Value)
                            {
                                routine.CatalogText = (string) row["CATALOGTEXT"];
                            }
                            // Only functions get a parameter map from the catalog text on this
                            // path, so PL/SQL procedures get none here.
                            if(nodeType==SQLObject.Function && !string.IsNullOrEmpty(routine.CatalogText))
                            {
                                    routine.ParameterInfo = ParseRoutineParams(routine);
                            }
                            // Holds the TEXT column, which is set only when the catalog gave no
                            // body offset.
                            string creationText = null;
                            // Use the text from syscat.routines row but split it further according to routine template
                            if (row["TEXT"] != DBNull.Value)
                            {
                                creationText = (string) row["TEXT"];
                            }
                            // Runs only when no body was set yet. TEXT is preferred, and the
                            // catalog text is used when TEXT is null or empty.
                            if (String.IsNullOrEmpty(routine.Body) && (!string.IsNullOrEmpty(creationText) || !string.IsNullOrEmpty(routine.CatalogText)))
                            {
                                string originalText = !string.IsNullOrEmpty(creationText) ? creationText : routine.CatalogText;
                                string usedText = originalText;
                                // ParseText consumes the routine header from usedText and returns
                                // what is left. With 100 characters of text and 30 left after
                                // parsing, Substring(70) takes the last 30 characters of the
                                // original as the body.
                                int initialUsedTextLength = usedText.Length;
                                try
                                {
                                    // Besides trimming the header, this may set other properties
                                    // on the routine it is given.
                                    CNS2Loader.TextsParser.ParseText(routine.ItemType, DBInd.UDB, ref usedText, out usedText, routine);
                                    routine.Body = CNS2Loader.TextsParser.FixText(originalText.Substring(initialUsedTextLength - usedText.Length), routine.ItemType).TrimEnd();
                                }
                                catch (Exception ex)
                                {
                                    // When header parsing fails, the whole text is kept through
                                    // SetText and the exception is logged, so one unparsable
                                    // routine does not stop the load.
                                    routine.SetText(CNS2Loader.TextsParser.FixText(originalText, routine.ItemType));
                                    db.RootManager.PLLogger.LogException(ex);
                                }
                            }
                        }
                    }
                    // Only routines with a subject type, such as methods, get this reference; a
                    // null schema means the routine's own schema.
                    if (row["SUBJECT_TYPENAME"] != DBNull.Value)
                    {
                        routine.SubjectType = NodeId.Create(row["SUBJECT_TYPESCHEMA"] as string ?? nodeId.SchemaName, SQLObject.Schema,
                            (string) row["SUBJECT_TYPENAME"], SQLObject.Datatype, null);
                    }

                    // The return datatype starts as NONE; the parameter extractor fills it from
                    // the C row.
                    routine.ReturnType.Datatype.TypeInd = DataTypeInd.NONE;
                    routine.SetLanguage((string) row["LANGUAGE"]);

                    // Only JAVA is handled: the external name becomes the trimmed class, a dot and
                    // the external name up to the first parenthesis, so class util with external
                    // name calc(int) gives util.calc. Methods keep the value from the query.
                    switch (routine.Language)
                    {
                        case CNS2Routine.LanguageInd.JAVA:
                            if (nodeId.Type != SQLObject.Method)
                            {
                                routine.ExternalName = ((string) row["CLASS"]).Trim() + "." +
                                                       ((string) row["EXTERNAL_NAME"]).TrimEnd().Split('(')[0];
                            }
                            break;
                    }

                    // RESULT_SETS is cast directly to Int16, so the column must arrive as a
                    // smallint.
                    routine.DynamicResSets = (Int16) row["RESULT_SETS"];
                    // The catalog pads these codes with trailing spaces, so they are trimmed
                    // before matching; an unknown style leaves ParameterStyle unchanged.
                    switch (((string) row["PARAMETER_STYLE"]).TrimEnd())
                    {
                        case "SQL":
                            routine.ParameterStyle = CNS2Routine.ParameterStyleInd.SQL;
                            break;
                        case "DB2SQL":
                            routine.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2SQL;
                            break;
                        case "DB2GENRL":
                            routine.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2GENERAL;
                            break;
                        case "GENERAL":
                            routine.ParameterStyle = CNS2Routine.ParameterStyleInd.GENERAL;
                            break;
                        case "GNRLNULL":
                            routine.ParameterStyle = CNS2Routine.ParameterStyleInd.GENERAL_WITH_NULLS;
                            break;
                        case "JAVA":
                            routine.ParameterStyle = CNS2Routine.ParameterStyleInd.JAVA;
                            break;
                        case "DB2DARI":
                            routine.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2DARI;
                            break;
                    }

                    // The first letter of SQL_DATA_ACCESS gives the access level; other letters
                    // leave it unchanged.
                    switch (((string) row["SQL_DATA_ACCESS"])[0])
                    {
                        case 'C':
                            routine.SqlDataAccess = CNS2Routine.DataAccessInd.CONTAINS_SQL;
                            break;
                        case 'M':
                            routine.SqlDataAccess = CNS2Routine.DataAccessInd.MODIFIES_SQL_DATA;
                            break;
                        case 'N':
                            routine.SqlDataAccess = CNS2Routine.DataAccessInd.NO_SQL;
                            break;
                        case 'R':
                            routine.SqlDataAccess = CNS2Routine.DataAccessInd.READS_SQL_DATA;
                            break;
                    }
                    
                    if (((string) row["SPEC_REG"]).Length > 0)
                    {
                        routine.InheritSpecialRegisters = ((string) row["SPEC_REG"])[0] == 'I';
                    }
                    // These columns are the 0/1 smallints produced by the CASE expressions in the
                    // query.
                    routine.Fenced = (AbstractLoader.Int16ToBool(row["FENCED"]));
                    routine.Threadsafe = (AbstractLoader.Int16ToBool(row["THREADSAFE"]));
                    routine.NullCall = (AbstractLoader.Int16ToBool(row["NULLCALL"]));
                    routine.ScratchpadLength = Convert.ToInt32(row["SCRATCHPAD_LENGTH"]);
                    if(routine.FunctionType == CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface)
                    {
                        // Neither routine query selects a SCRATCHPAD column, so it is read only
                        // when the record supplies one for aggregate-interface functions.
                        object scratchpad;
                        CNS2Loader.TryGetRowValue(row, "SCRATCHPAD", out scratchpad);
                        string scratchpadText = scratchpad as string;
                        if (!string.IsNullOrEmpty(scratchpadText))
                        {
                            routine.Scratchpad = scratchpadText[0] == 'Y';
                        }
                    }
                    routine.FinalCalls = AbstractLoader.Int16ToBool(row["FINALCALL"]);
                    routine.AllowParallel = AbstractLoader.Int16ToBool(row["PARALLEL"]);
                    routine.HasDbInfo = AbstractLoader.Int16ToBool(row["DBINFO"]);
                    routine.Cardinality = Convert.ToDouble(row["CARDINALITY"]);
                    // INHERITLOCKREQUEST and ENCODING_SCHEME are in the v9 part of the query. The
                    // lock flag comes from the outer-joined sysibm.sysroutines in the Routines
                    // query but from syscat.routines in the Methods query.
                    if(dbVersionV9)
                    {
                        routine.InheritLockRequest = ((string)row["INHERITLOCKREQUEST"])[0] == 'Y';
                        switch (((string)row["ENCODING_SCHEME"])[0])
                        {
                            case ' ':
                                routine.ParameterCCSID = DB2EncodingInd.None;
                                break;
                            case 'A':
                                routine.ParameterCCSID = DB2EncodingInd.ASCII;
                                break;
                            case 'U':
                                routine.ParameterCCSID = DB2EncodingInd.UNICODE;
                                break;
                        }
                    }
                    routine.NewSavePoint = AbstractLoader.Int16ToBool(row["NEWSAVEPOINTLEVEL"]);
                    // AUTONOMOUS exists only in the v97 part of the query.
                    if(dbVersionV97)
                    {
                        routine.Autonomous = row["AUTONOMOUS"].ToString()=="Y";
                    }

                }
                // Set for every routine that is not a sourced function, templates included.
                routine.Deterministic = AbstractLoader.Int16ToBool(row["DETERMINISTIC"]);
                routine.CommitOnReturn = ((string) row["COMMIT_ON_RETURN"] == "Y");
                routine.HasExternalAction = AbstractLoader.Int16ToBool(row["EXTERNAL_ACTION"]);
            }
            // Aggregate interface functions have no body of their own, so any body set by parsing
            // is cleared here, after all other text handling.
            if (routine.FunctionType == CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface)
            {
                routine.Body = null;
            }
            // Empty or null remarks give NotDBNullAndEmptyString's result rather than the raw
            // value.
            routine.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            // add to dictionary of routines processed...so if we see the 
            // same object again we know it has an override.

            if (dictRoutinesProcessed != null && routine.ItemType != SQLObject.Method)
            {
                // The key uses the routine name, not the specific name, so overloads share it. Two
                // functions named F in schema S outside modules both get Function#S##F.
                String testKey = routine.ItemType.ToString() + "#" + routine.ParentSchema.Name + "#" + (parent != null ? parent.Name : string.Empty) + "#" + routine.TrueName;
                // On a repeated key the new routine and the first routine stored under that key
                // are both flagged; a third overload flags itself and the first again. Only the
                // first routine per key is kept in the dictionary.
                if (dictRoutinesProcessed.ContainsKey(testKey))
                {
                    // flag override right here 
                    routine.HasOverrides = true;
                    dictRoutinesProcessed[testKey].HasOverrides = true;
                }
                else
                {
                    dictRoutinesProcessed.Add(testKey, routine);
                }
            }
        }

        /// <summary>
        /// Parameters need no override dictionary, so only the database is passed.
        /// </summary>
        private void RoutineAndMethodParamsExtractor(IDataRecord row)
        {
            RoutineAndMethodParamsExtractor(row, DB);
        }

        /// <summary>
        /// Attaches one parameter row to its routine. It looks the routine up with FindNode instead
        /// of creating it, so the routine rows must already be extracted or parent is null. The
        /// first letter of ROWTYPE chooses whether the row fills the return type, an output column,
        /// the cast-from type, a parameter or a state variable.
        /// </summary>
        internal static void RoutineAndMethodParamsExtractor(IDataRecord row, CNS2Database db)
        {
            // The node id is built in the same order as in the routine extractor: schema, module,
            // subject type for methods, then specific name.
            var parentId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string) row["ROUTINESCHEMA"]), SQLObject.Schema, null);

            bool dbVersionV97 = db.Connection.ServerVersion.CompareTo(AbstractLoader.Version97) >= 0;
            // TryGetRowValue is used because the MethodParams query does not select
            // ROUTINEMODULENAME; the module part is added only when the value is a string.
            if (dbVersionV97)
            {
                object val;
                CNS2Loader.TryGetRowValue(row, "ROUTINEMODULENAME", out val);
                if ((val = val as string) != null)
                {
                    parentId += NodeId.Create((string) val, SQLObject.Module, null);
                }
            }

            SQLObject nodeType;
            // Unlike the routine extractor, an unknown routine type here throws a bare exception
            // with no message.
            switch (((string) row["ROUTINETYPE"])[0])
            {
                case 'F':
                    nodeType = SQLObject.Function;
                    break;
                case 'P':
                    nodeType = SQLObject.Procedure;
                    break;
                case 'M':
                    nodeType = SQLObject.Method;
                    parentId +=
                        NodeId.Create((string) row["SUBJECT_TYPENAME"], SQLObject.Datatype, null);
                    break;
                default:
                    throw new Exception();
            }

            // The specific name is the last part of the id, matching the routine extractor.
            parentId += NodeId.Create((string) row["SPECIFICNAME"], nodeType, null);

            // The cast fails with an exception if the found node is not a UDB routine.
            var parent = (CNS2Routine_UDB) db.FindNode(parentId);
            CNS2Schema parentSchema = parent.ParentSchema;
            Int16 ordinal;
            // If the ordinal cannot be parsed, ordinal stays 0 and the row is then treated like
            // the return value in the parameter-info lookups.
            Int16.TryParse(row["ORDINAL"].ToString(), out ordinal);

            // The first non-empty transform group seen for a routine is kept; later rows do not
            // replace it.
            if (string.IsNullOrEmpty(parent.TransformGroup))
            {
                parent.TransformGroup = row["TRANSGROUP"].ToString();
            }

            // Rows of type C, R, B, O, P, S and Q have cases; any other type is ignored.
            switch (((string) row["ROWTYPE"])[0])
            {
                case 'C':
                    CNS2Loader.FillDatatype_UDB(parent.ReturnType.Datatype, row, parentSchema);
                    // Only a leading Y in LOCATOR marks the return value as a locator.
                    parent.ReturnType.AsLocator = ((string)row["LOCATOR"])[0] == 'Y' ? true : false;
                    // The return value is looked up under key 0 in ParameterInfo, the key
                    // ParseRoutineParams uses for a scalar RETURNS clause.
                    if (parent.PLSQL)
                    {
                        GetParamPLSQLType(parent, (CNS2Parameter_UDB) parent.ReturnType, 0);
                    }
                    else if (parent.Language == CNS2Routine.LanguageInd.SQL && (parent.ParameterInfo != null && ordinal == 0))
                    {
                        GetParamExtraInfo(parent, (CNS2Parameter_UDB) parent.ReturnType, 0);
                    }
                    else if (parent.ReturnType.Datatype.TypeInd == DataTypeInd.VECTOR)
                    {
                        // A VECTOR return type is recorded as a custom type named after the
                        // routine's owner and true name.
                        parent.ReturnType.Datatype.SetCustom(parent.RealFullID.Owner, parent.TrueName);
                    }
                    break;
                // For row and table functions an R row is an output column; for other function
                // types it is the type the result is cast from.
                case 'R':
                    switch (parent.FunctionType)
                    {
                        case CNS2Routine.FunctionTypeInd.Row:
                        case CNS2Routine.FunctionTypeInd.Table:
                            // Output columns are child nodes under the routine's full id, named by
                            // PARMNAME.
                            var parmNodeId = NodeId.Create(parent.RealFullID, (string) row["PARMNAME"],
                                SQLObject.OutputColumn, null);
                            var parm = (CNS2Parameter_UDB) db.CreateAddNode(parmNodeId);
                            parm.SeqNo = Convert.ToInt32(row["ORDINAL"]);
                            CNS2Loader.FillDatatype_UDB(parm.Datatype, row, parentSchema);
                            parm.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                            // Table columns are stored in ParameterInfo under negative ordinals,
                            // so the third column, ordinal 3, is looked up as -3, matching the
                            // third COLUMN_SPEC in ParseRoutineParams.
                            if (parent.Language == CNS2Routine.LanguageInd.SQL && (parent.ParameterInfo != null && ordinal > 0))
                            {
                                GetParamExtraInfo(parent, parm, (short) -ordinal);
                            }
                            break;
                        default:
                            //for scalar functions, cast functions, etc.
                            CNS2Loader.FillDatatype_UDB(parent.ReturnTypeCastFrom.Datatype, row, parentSchema);
                            parent.ReturnTypeCastFrom.AsLocator = ((string)row["LOCATOR"])[0] == 'Y' ? true : false;
                            break;
                    }
                    break;
                // Parameters are made with NewNode and added to the Parameters list in row order;
                // the query's ORDER BY ordinal keeps them in declaration order.
                case 'B':
                case 'O':
                case 'P':
                    //in out, out, in parameters
                    //parameter is null for system-generated fx (mostly CAST)
                    string name = row["PARMNAME"] != DBNull.Value
                        ? (string) row["PARMNAME"]
                        : CNS2Node.GenerateFakeName(row["ORDINAL"].ToString());
                    // The name comes from PARMNAME or, when that is null, is generated from the
                    // ordinal.
                    var p = (CNS2Parameter_UDB) parent.NewNode(typeof (CNS2Parameter_UDB), name, parent);
                    p.Parent = parent;
                    p.SeqNo = Convert.ToInt32(row["ORDINAL"]);
                    switch (((string) row["ROWTYPE"])[0])
                    {
                        case 'B':
                            p.Type = CNS2Parameter.ParmTypeInd.INOUT;
                            break;
                        case 'O':
                            p.Type = CNS2Parameter.ParmTypeInd.OUT;
                            break;
                        case 'P':
                            p.Type = CNS2Parameter.ParmTypeInd.IN;
                            break;
                    }
                    // Added before its datatype is filled; FillDatatype_UDB then sets the type on
                    // the same object.
                    parent.Parameters.Add(p);
                    CNS2Loader.FillDatatype_UDB(p.Datatype, row, parentSchema);
                    p.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                    // DEFAULT is only selected on 9.7 and later.
                    if (dbVersionV97)
                    {
                        p.DataDefault = (row["DEFAULT"] == DBNull.Value) ? null : (string)row["DEFAULT"];
                    }
                    // Positive ordinals match ParseRoutineParams, which numbers PARAM_SPEC nodes
                    // from 1, so the second declared parameter has key 2. PL/SQL routines take
                    // their type name from the map; other SQL functions, and procedures on 9.7 and
                    // later, take anchor or reference information.
                    if (parent.Language == CNS2Routine.LanguageInd.SQL && (parent.ParameterInfo != null && ordinal > 0))
                    {
                        if (parent.PLSQL)
                        {
                            GetParamPLSQLType(parent, p, ordinal);
                        }
                        else if (parent.ItemType == SQLObject.Function || (dbVersionV97 && parent.ItemType == SQLObject.Procedure))
                        {
                            GetParamExtraInfo(parent, p, ordinal);
                        }
                    }
                    break;
                // State variable rows become state variable nodes and raise the routine's count by
                // one per row.
                case 'S':
                    //state variable parameter type code
                    var name3 = row["PARMNAME"] != DBNull.Value
                        ? (string) row["PARMNAME"]
                        : CNS2Node.GenerateFakeName(row["ORDINAL"].ToString());
                    var sv =
                        (CNS2StateVariable_UDB)
                            parent.NewNode(typeof (CNS2StateVariable_UDB), name3, parent);
                    sv.Parent = parent;
                    sv.SeqNo = Convert.ToInt32(row["ORDINAL"]);
                    parent.StateVariables.Add(sv);
                    parent.StateVariablesCount++;
                    CNS2Loader.FillDatatype_UDB(sv.Datatype, row, parentSchema);
                    sv.Comments = NotDBNullAndEmptyString(row["REMARKS"]);

                    break;
                // Q rows are accepted and ignored.
                case 'Q':
                    //self-qualified columns. only for methods
                    break;
            }
        }

        #endregion Extractors

        #region Private

        /// <summary>
        /// Each read creates a new parser shell for DB2 LUW with fixed parse info version and
        /// language extensions, so a caller can change the extensions, as ParseRoutineParams does
        /// for PL/SQL, without affecting other callers.
        /// </summary>
        public static Quest.QP5.Shell Shell
        {
            get
            {
                // Init and the system message setup run on every read, before the shell is
                // created.
                Quest.QP5.Shell.Init(0L);
                Quest.Toad.Parser.ParserShell.SetQp5SystemMessage();
                var shell = new Quest.QP5.Shell(Quest.QP5.Language.UDB);
                shell.SetParseInfoVersion(Quest.QP5.ParseInfoVersion.V32);
                shell.SetLanguageExtensions(Quest.QP5.LanguageExtensions.Db2Luw);
                return shell;
            }
        }

        /// <summary>
        /// Parses a routine's catalog CREATE text and returns a map from ordinal to type details:
        /// parameters from 1 upward, a scalar return at 0 and table columns at -1, -2 and so on. It
        /// can also set the routine's body and, for aggregate interface functions, the interface
        /// procedure names and module. It returns an empty map when there is no routine or text and
        /// null when parsing yields no entries.
        /// </summary>
        private static Dictionary<short, string> ParseRoutineParams(CNS2Routine_UDB oRoutine)
        {
            string ptext = null;
            Dictionary<short, string> retParamInfo = new Dictionary<short, string>();
            // ptext is assigned inside the condition and used later as the full text that body
            // offsets point into.
            if ((oRoutine == null) || (string.IsNullOrEmpty(ptext = oRoutine.CatalogText)))
            {
                return retParamInfo;
            }
            try
            {
                // A new shell from the Shell property, so the PL/SQL switch below affects only
                // this parse.
                Quest.QP5.Shell Qp5 = Shell;
                // PL/SQL routines are parsed with the embedded PL/SQL extension instead of the DB2
                // LUW one.
                if (oRoutine.PLSQL)
                {
                    Qp5.SetLanguageExtensions(Quest.QP5.LanguageExtensions.OraEmbPlSql);
                }
                // Only the first chunk that is a CREATE PROCEDURE or CREATE FUNCTION body is
                // processed; the break at the end of that branch stops the loop.
                foreach(Quest.QP5.Chunk chunk in Qp5.Chunks(ptext))
                {
                    if ((chunk.ChunkType == Quest.QP5.ChunkTypes.ChunkCreateProcedureBody)
                        || (chunk.ChunkType == Quest.QP5.ChunkTypes.ChunkCreateFunctionBody))
                    {
                        // XPath locations in the parse tree, chosen by chunk type. Procedures have
                        // no RETURNS path, so return handling runs only for functions.
                        string routinePartPath = chunk.ChunkType == Quest.QP5.ChunkTypes.ChunkCreateProcedureBody ? "PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY/PARAM_SPEC_LIST/PARAM_SPEC" : "PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/PARAM_SPEC_LIST/PARAM_SPEC";
                        string returnPath = chunk.ChunkType == Quest.QP5.ChunkTypes.ChunkCreateFunctionBody ? "PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/RETURNS" : string.Empty;
                        string bodyPath = chunk.ChunkType == Quest.QP5.ChunkTypes.ChunkCreateProcedureBody ? "PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY/BLOCK" : "PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/BLOCK";
                        string commentPath = chunk.ChunkType == Quest.QP5.ChunkTypes.ChunkCreateProcedureBody ? "PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY/COMMENT" : "PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/COMMENT";

                        
                        // Offsets and comments are kept so the body can be cut from the original
                        // text and preceded by the comments that come before it.
                        XmlDocument ParseTree = chunk.ParseInfo(Quest.QP5.ParseInfoFlag.KeepComments | Quest.QP5.ParseInfoFlag.KeepLabels | Quest.QP5.ParseInfoFlag.KeepOffsetInfo | Quest.QP5.ParseInfoFlag.ProcessIncludes | Quest.QP5.ParseInfoFlag.Xml);

                        XmlNodeList bodyNodes = ParseTree.SelectNodes(bodyPath);
                        if (bodyNodes != null && bodyNodes.Count > 0)
                        {
                            XmlNode bodyNode = bodyNodes[0];
                            // Without both offset and size attributes the body is left unchanged.
                            if (bodyNode.Attributes["offset"] != null && bodyNode.Attributes["size"] != null)
                            {
                                int bodyOffset = 0, labelOrdinal = 0, size = 0;
                                if (int.TryParse(bodyNode.Attributes["offset"].Value, out bodyOffset) && int.TryParse(bodyNode.Attributes["size"].Value, out size))
                                {
                                    var node = bodyNode.PreviousSibling;
                                    // A label just before the block moves the body start back to
                                    // the label. With a label at offset 120 and a block at 130,
                                    // bodyOffset becomes 120 and size grows by 10.
                                    if (node != null && node.Name == "LABEL" && int.TryParse(node.Attributes["offset"].Value, out labelOrdinal) && bodyOffset > labelOrdinal)
                                    {
                                        size += bodyOffset - labelOrdinal;
                                        bodyOffset = labelOrdinal;
                                    }
                                    // The body is each parsed comment that starts before the body
                                    // offset, followed by the text from the offset to the end,
                                    // joined with CRLF.
                                    oRoutine.Body = String.Join("\r\n", ParseTree.SelectNodes(commentPath)
                                                                                .Cast<XmlNode>()
                                                                                .Where(n => int.Parse(n.Attributes["offset"].Value) < bodyOffset)
                                                                                .Select(n => n.InnerText)
                                                                                .Concat(new[] { ptext.Substring(bodyOffset) })
                                                                                .ToArray());
                                }
                            }
                        }

                        // Counts PARAM_SPEC nodes so the first parameter gets key 1, matching the
                        // catalog ordinals used by the parameter extractor.
                        short iOrdinal = 0;
                        // PL/SQL parameters record only the type name; others record an anchor or
                        // type category with a qualified name.
                        foreach (XmlNode paramnode in ParseTree.SelectNodes(routinePartPath))
                        {
                            iOrdinal++;
                            if (oRoutine.PLSQL)
                            {
                                InspectPLSQLParam(paramnode, iOrdinal, retParamInfo);
                            }
                            else
                            {
                                InspectParam(paramnode, iOrdinal, retParamInfo);
                            }
                        }
                        // For aggregate interface functions the tokens directly under
                        // FUNCTION_BODY are walked by a small state machine to collect the names
                        // of the initialize, accumulate, merge and finalize routines and an IN
                        // MODULE name.
                        if (oRoutine.FunctionType == CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface)
                        {
                            XmlNode BodyNode = ParseTree.DocumentElement.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/FUNCTION_BODY");
                            AggInterfProcType cParseState = AggInterfProcType.NONE;
                            string InitFuncName = string.Empty;
                            string AccuFuncName = string.Empty;
                            string MergFuncName = string.Empty;
                            string FinaFuncName = string.Empty;
                            // IN sets bAssignModuleFound; a following MODULE sets
                            // bAssignModuleNext; the next token is then taken as the module name
                            // and both flags are cleared.
                            bool bAssignModuleNext = false;
                            bool bAssignModuleFound = false;
                            // Only TOKEN children are considered; other child nodes are skipped.
                            foreach (XmlNode BodyTreeElementNode in BodyNode.ChildNodes)
                            {
                                if (BodyTreeElementNode.Name == "TOKEN" &&
                                    BodyTreeElementNode.Attributes["value"].Value != null)
                                {
                                    // Checked before the state switch so the module name token is
                                    // never added to a procedure name.
                                    if (bAssignModuleNext)
                                    {
                                        oRoutine.ModuleName = BodyTreeElementNode.Attributes["value"].Value;
                                        bAssignModuleFound = bAssignModuleNext = false;
                                        cParseState = AggInterfProcType.NONE;
                                        continue;
                                    }
                                    // In each named state, tokens other than its keywords are
                                    // concatenated. If the tokens after INITIALIZE are PROCEDURE,
                                    // S, a dot and P, InitFuncName becomes S.P. Meeting the next
                                    // section's keyword moves to that state.
                                    switch (cParseState)
                                    {
                                        case AggInterfProcType.INIT:
                                            switch (
                                                BodyTreeElementNode.Attributes["value"].Value.ToUpper())
                                            {
                                                case "PROCEDURE":
                                                    continue;
                                                case "SPECIFIC":
                                                    oRoutine.IsInitializeProcNameSpecific = true;
                                                    continue;
                                                case "ACCUMULATE":
                                                    cParseState = AggInterfProcType.ACCUM;
                                                    continue;
                                                default:
                                                    InitFuncName +=
                                                                    BodyTreeElementNode.Attributes[
                                                                        "value"].
                                                                            Value;
                                                    break;
                                            }
                                            break;
                                        case AggInterfProcType.ACCUM:
                                            switch (
                                                BodyTreeElementNode.Attributes["value"].Value.ToUpper())
                                            {
                                                case "PROCEDURE":
                                                    continue;
                                                case "SPECIFIC":
                                                    oRoutine.IsInitializeProcNameSpecific = true;
                                                    continue;
                                                case "MERGE":
                                                    cParseState = AggInterfProcType.MERGE;
                                                    continue;
                                                default:
                                                    AccuFuncName +=
                                                                    BodyTreeElementNode.Attributes[
                                                                        "value"].
                                                                            Value;
                                                    break;
                                            }
                                            break;
                                        case AggInterfProcType.MERGE:
                                            switch (
                                                BodyTreeElementNode.Attributes["value"].Value.ToUpper())
                                            {
                                                case "PROCEDURE":
                                                    continue;
                                                case "SPECIFIC":
                                                    oRoutine.IsInitializeProcNameSpecific = true;
                                                    continue;
                                                case "FINALIZE":
                                                    cParseState = AggInterfProcType.FINAL;
                                                    continue;
                                                default:
                                                    MergFuncName +=
                                                                    BodyTreeElementNode.Attributes["value"].
                                                                        Value;
                                                    break;
                                            }
                                            break;
                                        // FINAL has no keyword that leaves it, so every later
                                        // token except FUNCTION and SPECIFIC is appended to the
                                        // finalize name.
                                        case AggInterfProcType.FINAL:
                                            switch (
                                                BodyTreeElementNode.Attributes["value"].Value.ToUpper())
                                            {
                                                case "FUNCTION":
                                                    continue;
                                                case "SPECIFIC":
                                                    oRoutine.IsInitializeProcNameSpecific = true;
                                                    continue;
                                                default:
                                                    FinaFuncName +=
                                                                    BodyTreeElementNode.Attributes["value"].Value;
                                                    break;
                                            }
                                            break;
                                        // From NONE a section keyword enters that section; IN and
                                        // MODULE drive the module flags, and any other token
                                        // clears both flags.
                                        case AggInterfProcType.NONE:
                                            switch (
                                                BodyTreeElementNode.Attributes["value"].Value.ToUpper())
                                            {
                                                case "INITIALIZE":
                                                    cParseState = AggInterfProcType.INIT;
                                                    break;
                                                case "ACCUMULATE":
                                                    cParseState = AggInterfProcType.ACCUM;
                                                    break;
                                                case "MERGE":
                                                    cParseState = AggInterfProcType.MERGE;
                                                    break;
                                                case "FINALIZE":
                                                    cParseState = AggInterfProcType.FINAL;
                                                    break;
                                                // IN alone does not assign anything; the following
                                                // token must be MODULE.
                                                case "IN":
                                                    bAssignModuleFound = true;
                                                    continue;
                                                case "MODULE":
                                                    if (!bAssignModuleFound)
                                                    {
                                                        continue;
                                                    }
                                                    // The token after MODULE becomes the module name
                                                    // through the check at the top of the loop.
                                                    bAssignModuleNext = true;
                                                    continue;
                                                default:
                                                    bAssignModuleNext =
                                                        bAssignModuleFound = false;
                                                    break;
                                            }
                                            break;
                                    }
                                }
                            }
                            // Names are stored even when empty, which happens when a section
                            // keyword never appeared.
                            oRoutine.InitializeProcName = InitFuncName;
                            oRoutine.AccumulateProcName = AccuFuncName;
                            oRoutine.MergeProcName = MergFuncName;
                            oRoutine.FinalizeFuncName = FinaFuncName;
                        }

                        // Only function chunks have a return path.
                        if (!string.IsNullOrEmpty(returnPath))
                        {
                            foreach (XmlNode returnnode in ParseTree.SelectNodes(returnPath))
                            {
                                // Reset for each RETURNS node so a scalar return is stored at key
                                // 0 and table columns count down from -1.
                                iOrdinal = 0;
                                XmlNode typenode = null;
                                if ((typenode = returnnode.SelectSingleNode(@"./TYPE")) != null)
                                {
                                    // For RETURNS TABLE, each COLUMN_SPEC is stored at a negative
                                    // ordinal and no scalar entry is made; the break stops after
                                    // this RETURNS node.
                                    if (typenode.Attributes.Count > 0 &&
                                        typenode.Attributes["cat"] != null
                                        && typenode.Attributes["cat"].Value.ToUpperInvariant() == "TABLE")
                                    {
                                        XmlNode tableTypeNode = typenode.SelectSingleNode("./TABLE");
                                        if (tableTypeNode != null)
                                        {
                                            foreach (XmlNode columnNode in
                                                tableTypeNode.SelectNodes("COLUMN_SPEC"))
                                            {
                                                iOrdinal++;
                                                // The first column is stored at -1, matching the
                                                // negative lookup the parameter extractor uses for R
                                                // rows of table functions.
                                                InspectParam(columnNode, (short) -iOrdinal, retParamInfo);
                                            }
                                        }
                                        break;
                                    }

                                    // A scalar return is stored under key 0 with the same
                                    // inspection rules as parameters.
                                    if (oRoutine.PLSQL)
                                    {
                                        InspectPLSQLParam(returnnode, iOrdinal, retParamInfo);
                                    }
                                    else
                                    {
                                        InspectParam(returnnode, iOrdinal, retParamInfo);
                                    }
                                    // Only the first RETURNS node that has a TYPE child is used.
                                    break;
                                }
                            }
                        }
                        // Stops the chunk loop after the first procedure or function body chunk.
                        break;
                    }
                    chunk.Dispose();
                }
            }
            catch
            {
            }

            // Any exception in parsing, such as a duplicate key in the map, ends parsing and keeps
            // the entries collected so far; an empty map becomes null so callers can test
            // ParameterInfo for null.
            return retParamInfo.Count == 0 ? null : retParamInfo;
        }

        /// <summary>
        /// Records a PL/SQL parameter's type name, upper-cased, under its ordinal; nothing is
        /// stored when there is no TYPE/QNAME.
        /// </summary>
        private static void InspectPLSQLParam(XmlNode paramnode, short paramOrdinal, Dictionary<short, string> retParamInfo)
        {
            XmlNode PlstypeNode = paramnode.SelectSingleNode(@"./TYPE/QNAME");
            if (PlstypeNode != null)
            {
                // Dictionary.Add throws on a repeated ordinal, which ends the caller's parse.
                retParamInfo.Add(paramOrdinal, PlstypeNode.Attributes["value"].Value.ToUpperInvariant());
            }
        }

        /// <summary>
        /// Stores "CATEGORY:qualified name" for a parameter. An ANCHOR child of TYPE takes priority
        /// over the TYPE's own category, so an anchor with cat row and qname S.T gives ROW:S.T.
        /// Parameters without a category or qualified name store nothing.
        /// </summary>
        private static void InspectParam(XmlNode paramnode, short paramOrdinal, Dictionary<short, string> retParamInfo)
        {
            XmlNode typenode;
            if ((typenode = paramnode.SelectSingleNode(@"./TYPE")) == null)
            {
                return;
            }
            // Anchored types such as ROW or TYPE anchors keep the anchor's category.
            XmlNode anchornode = typenode.SelectSingleNode(@"./ANCHOR");
            if (anchornode != null && anchornode.Attributes != null && anchornode.Attributes.Count > 0
                && anchornode.Attributes["cat"] != null)
            {
                string category = anchornode.Attributes["cat"].Value.ToUpperInvariant() + ":";
                XmlNode qnameNode = anchornode.SelectSingleNode(@"./QNAME");
                if (qnameNode != null)
                {
                    retParamInfo.Add(paramOrdinal, category + qnameNode.Attributes["value"].Value);
                }
            }
            else if (typenode.Attributes != null && typenode.Attributes.Count > 0 &&
                     typenode.Attributes["cat"] != null)
            {
                // Without an anchor the TYPE node's own category is used, for example a REF type.
                string category = typenode.Attributes["cat"].Value.ToUpperInvariant() + ":";
                XmlNode qnameNode = typenode.SelectSingleNode(@"./QNAME");
                if (qnameNode != null)
                {
                    retParamInfo.Add(paramOrdinal, category + qnameNode.Attributes["value"].Value);
                }
            }
        }

        /// <summary>
        /// Sets the parameter's type indicator from the PL/SQL type name parsed for this ordinal;
        /// missing ordinals are skipped.
        /// </summary>
        private static void GetParamPLSQLType(CNS2Routine_UDB oRoutine, CNS2Parameter_UDB oParameter, short ordinal)
        {
            if ((oRoutine.ParameterInfo != null) && (oRoutine.ParameterInfo.ContainsKey(ordinal)))
            {
                try
                {
                    // A type name that SwitchType rejects leaves the datatype unchanged.
                    oParameter.Datatype.TypeInd = CNS2Datatype.SwitchType(oRoutine.ParameterInfo[ordinal]);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Applies parsed anchor or reference information to a parameter. Callers make sure
        /// ParameterInfo is not null before calling.
        /// </summary>
        private static void GetParamExtraInfo(CNS2Routine_UDB oRoutine, CNS2Parameter_UDB oParameter, short ordinal)
        {
            // Ordinals with no parsed entry leave the parameter unchanged.
            if (!oRoutine.ParameterInfo.ContainsKey(ordinal))
            {
                return;
            }
            string paramValue = oRoutine.ParameterInfo[ordinal];
            int indexOfColon = paramValue.IndexOf(':');
            // The shortest handled prefixes, REF and ROW, have three letters, so a colon before
            // index 3 cannot follow one of them. The text after the colon is parsed as a qualified
            // name.
            if (indexOfColon >= 3)
            {
                var nameInfo = CNS2FullName.ParseName(paramValue.Substring(indexOfColon + 1));
                // REF gives a custom datatype, ROW a row anchor and TYPE an object anchor. Any
                // other prefix, such as a plain type category, changes nothing.
                if (paramValue.StartsWith("REF"))
                {
                    oParameter.Datatype.SetCustom(nameInfo.Schema, nameInfo.Name, SQLObject.Datatype);
                }
                else if (paramValue.StartsWith("ROW"))
                {
                    oParameter.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.ROW;
                    oParameter.AnchoredTo = nameInfo;
                }
                else if (paramValue.StartsWith("TYPE"))
                {
                    oParameter.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.OBJECT;
                    oParameter.AnchoredTo = nameInfo;
                }
            }
        }

        /// <summary>
        /// States of the aggregate interface token walk in ParseRoutineParams; NONE is the starting
        /// state and the state after a module name is taken.
        /// </summary>
        private enum AggInterfProcType
        {
            NONE,
            INIT,
            ACCUM,
            MERGE,
            FINAL,
        }

        #endregion Private
    }
}
