/*
 * Builds DB2 routine nodes. One class lists the parameter data types offered for federated
 * routines, each tagged with the attributes it supports and default sizes. The other lists
 * functions or procedures with their parameters through catalog queries that also reach routines
 * inside modules. Both classes keep static state that their Init methods fill, so Init must run
 * before any list is built. FindSubroutines turns a set of known routine items into filtered list
 * queries, one per schema and type, whose where clause is a chain of SpecificName matches from
 * GetSpecificNamesWhereClause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Filter;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    /// <summary>
    /// Produces a fixed list of type nodes under its own Location. Only the connection type and
    /// version change what comes back.
    /// </summary>
    public sealed class SubroutineFederatedParamTypeListTrl : BaseTrl, ITrlList
    {
        #region Static Methods

        /// <summary>
        /// Shared by every instance and filled only by Init. Keys are attribute names from
        /// SubroutineParamTypeTrl with null values, so only the keys matter; supportsNone stays
        /// empty for types with no size attributes.
        /// </summary>
        private static StringDictionary supportsNone;
        private static StringDictionary charSupports;
        private static StringDictionary decimalSupports;
        private static StringDictionary graphicSupports;
        private static StringDictionary TSSupports;

        #endregion

        #region ITrlList Members

        public SubroutineFederatedParamTypeListTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
        }

        public TrlCollection GetTrls()
        {
            IConnection conn = this.Connection;
            bool hasVarcharMemSize = false;
            TrlCollection trls = new TrlCollection();

            // z/OS connections get an empty collection and none of the types below.
            if (this.Connection.Type == "DB2ZOS")
            {
                return trls;
            }

            // True for 9.7 or later: 10.1 passes on the major test, 9.7 passes on the minor test,
            // and 9.5 fails both.
            bool isNewOrEqual = this.Connection.Version.Major > 9 ||
                (this.Connection.Version.Major == 9 && this.Connection.Version.Minor >= 7);
            hasVarcharMemSize = isNewOrEqual;

            trls.AddRange(new SubroutineParamTypeTrl[] 
                {
                    new SubroutineParamTypeTrl(supportsNone, this.Location+"/BIGINT", conn),
                    new SubroutineParamTypeTrl(charSupports, this.Location+"/CHARACTER", conn),
                    new SubroutineParamTypeTrl(supportsNone, this.Location+"/DATE", conn), 
                    new SubroutineParamTypeTrl(decimalSupports, this.Location+"/DECIMAL", conn), 
                    new SubroutineParamTypeTrl(supportsNone, this.Location+"/DOUBLE", conn),
                    new SubroutineParamTypeTrl(graphicSupports, this.Location+"/GRAPHIC", conn),
                    new SubroutineParamTypeTrl(supportsNone, this.Location+"/INTEGER", conn),
                    new SubroutineParamTypeTrl(supportsNone, this.Location+"/REAL", conn),
                    new SubroutineParamTypeTrl(supportsNone, this.Location+"/SMALLINT", conn),
                    new SubroutineParamTypeTrl(supportsNone, this.Location+"/TIME", conn)
                });

            // TIMESTAMP gets the precision attribute set only on 9.7 or later; older servers get a
            // node with no size attributes.
            if (hasVarcharMemSize)
            {
                trls.Add(new SubroutineParamTypeTrl(TSSupports, this.Location + "/TIMESTAMP", conn));
            }
            else
            {
                trls.Add(new SubroutineParamTypeTrl(supportsNone, this.Location + "/TIMESTAMP", conn));
            }

            trls.AddRange(new SubroutineParamTypeTrl[]    // dt with length props
                {
                    new SubroutineParamTypeTrl(charSupports, this.Location+"/VARCHAR", conn),
                    new SubroutineParamTypeTrl(graphicSupports, this.Location+"/VARGRAPHIC", conn)
                });

            // Second pass over every node sets defaults by name. The cases match the suffixes
            // appended to Location above, so a type added there without a matching case ends up as
            // NA.
            foreach (SubroutineParamTypeTrl trl in trls)
            {
                trl.DTName = trl.Name;
                switch (trl.Name)
                {
                    case "CHARACTER":
                    case "GRAPHIC":
                    case "VARCHAR":
                    case "VARGRAPHIC":
                        // Variable-length types start at length 1, while the fixed types below
                        // carry their byte size, for example 8 for BIGINT and DOUBLE, 4 for
                        // INTEGER and REAL, and 2 for SMALLINT.
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 1;
                        break;
                    case "DATE":
                    case "TIME":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 3;
                        break;
                    case "DECIMAL":
                        // DECIMAL sets a precision instead of a length, defaulting to 5.
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.PrecisionBased;
                        trl.DTPrecision = 5;
                        break;
                    case "BIGINT":
                    case "DOUBLE":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 8;
                        break;
                    case "INTEGER":
                    case "REAL":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 4;
                        break;
                    case "SMALLINT":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 2;
                        break;
                    case "TIMESTAMP":
                        // TIMESTAMP gets precision 6 on every version; only the length type
                        // differs, matching the TSSupports choice made above.
                        if (hasVarcharMemSize)
                        {
                            trl.DTLengthType = SubroutineParamTypeTrl.LengthType.PrecisionBased;
                        }
                        else
                        {
                            trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        }
                        trl.DTPrecision = 6;
                        break;
                    default:
                        // no length props needed for DT
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                        break;
                }
            }
            return trls;
        }

        /// <summary>
        /// Builds new dictionaries on each call, so repeated calls raise no duplicate-key error.
        /// GetTrls passes these references to every node, so it must run after Init or the nodes
        /// receive null.
        /// </summary>
        public static void Init()
        {
            supportsNone = new StringDictionary();
            charSupports = new StringDictionary();
            charSupports.Add(SubroutineParamTypeTrl.attribLength, null);
            charSupports.Add(SubroutineParamTypeTrl.attribSubtype, null);
            charSupports.Add(SubroutineParamTypeTrl.attribCCSID, null);
            decimalSupports = new StringDictionary();
            decimalSupports.Add(SubroutineParamTypeTrl.attribPrecision, null);
            decimalSupports.Add(SubroutineParamTypeTrl.attribScale, null);
            graphicSupports = new StringDictionary();
            graphicSupports.Add(SubroutineParamTypeTrl.attribLength, null);
            graphicSupports.Add(SubroutineParamTypeTrl.attribCCSID, null);
            TSSupports = new StringDictionary();
            TSSupports.Add(SubroutineParamTypeTrl.attribPrecision, null);
        }
        #endregion
    }


    /// <summary>
    /// Lists functions or procedures. On LUW 9.7 or later it swaps in queries that include routines
    /// in modules, and every query it runs uses ForcedFilter.
    /// </summary>
    public class SubroutineFilteredListTrl : SubroutineListTrl
    {
        /// <summary>
        /// Static query holders; Init adds the DB2 9.7 text to each, and the constructor picks one
        /// by routine type and schema.
        /// </summary>
        private static Sql ListFunctionsSql = new Sql(typeof(SubroutineFilteredListTrl),
            "ListFunctionsM",
            "List functions including functions in modules");

        private static Sql ListAllFunctionsSql = new Sql(typeof(SubroutineFilteredListTrl),
            "ListAllFunctionsM",
            "List all functions in the server instance in modules");

        private static Sql ListProceduresSql = new Sql(typeof(SubroutineFilteredListTrl),
            "ListProceduresM",
            "List procedures including procedures in modules");

        private static Sql ListAllProceduresSql = new Sql(typeof(SubroutineFilteredListTrl),
            "ListAllProceduresM",
            "List all procedures in the server instance in modules");

        public static void Init()
        {
            // Each routine row is joined to its parameter rows, giving one row per parameter
            // ordered by Ordinal. The left join keeps routines with no matching parameters, and
            // only rows of type B, O or P are joined. The single ? binds the schema, and
            // {{Filter}} marks where extra conditions go.
            ListFunctionsSql.Add(@"
select {{Count(Start)}} r.RoutineSchema as Schema, r.RoutineName as Name,
    p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
    r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
    r.Language, r.Origin, r.Dialect, r.FunctionType, r.Remarks,
    r.subject_typeschema, r.subject_typename, r.text_body_offset,
    p.Length as Length, p.Scale as Scale, r.Owner, r.alter_time {{Count(End)}}
from Syscat.Routines r
{{Count(Start)}}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{{Count(End)}}
where r.RoutineSchema = ? and r.RoutineType = 'F' 
{{Filter}}
{{Count(Start)}} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {{Count(End)}}
for fetch only with UR", "DB2", "9.7");

            // Same shape as the schema query but with no schema condition and no parameter to
            // bind, and without the Owner column.
            ListAllFunctionsSql.Add(@"
select {{Count(Start)}} r.RoutineSchema as Schema, r.RoutineName as Name,
    p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
    r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
    r.Language, r.ORIGIN Origin, r.Dialect,
    r.FunctionType, r.Remarks, r.subject_typeschema, r.subject_typename, r.text_body_offset,
    p.Length as Length, p.Scale as Scale, r.alter_time {{Count(End)}}
from Syscat.Routines r
{{Count(Start)}}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{{Count(End)}}
where r.RoutineType = 'F' 
{{Filter}}
{{Count(Start)}} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {{Count(End)}}
for fetch only with UR", "DB2", "9.7");

            // Procedure counterpart of the schema-scoped function query; it differs only in
            // RoutineType 'P'.
            ListProceduresSql.Add(@"
select {{Count(Start)}} r.RoutineSchema as Schema, r.RoutineName as Name,
    p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
    r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
    r.Language, r.Origin, r.Dialect, r.FunctionType, r.Remarks,
    r.subject_typeschema, r.subject_typename, r.text_body_offset,
    p.Length as Length, p.Scale as Scale, r.Owner, r.alter_time {{Count(End)}}
from Syscat.Routines r
{{Count(Start)}}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{{Count(End)}}
where r.RoutineSchema = ? and  r.RoutineType = 'P'
{{Filter}}
{{Count(Start)}} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {{Count(End)}}
for fetch only with UR", "DB2", "9.7");

            // Instance-wide procedure query: no schema condition, no parameter to bind, and no
            // Owner column.
            ListAllProceduresSql.Add(@"
select {{Count(Start)}} r.RoutineSchema as Schema, r.RoutineName as Name,
    p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
    r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
    r.Language, r.Origin, r.Dialect, 
    r.FunctionType, r.Remarks, r.subject_typeschema, r.subject_typename, r.text_body_offset,
    p.Length as Length, p.Scale as Scale, r.alter_time {{Count(End)}}
from Syscat.Routines r
{{Count(Start)}}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{{Count(End)}}
where r.RoutineType = 'P' 
{{Filter}}
{{Count(Start)}} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {{Count(End)}}
for fetch only with UR", "DB2", "9.7");
        }

        public SubroutineFilteredListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }

        /// <summary>
        /// Only LUW servers at 9.7 or later switch queries. A FUNCTION or PROCEDURE path with a
        /// schema uses the schema-scoped query, one without a schema uses the instance-wide one,
        /// and any other type or server keeps the Sql set by the base constructor.
        /// </summary>
        public SubroutineFilteredListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, parser, conn)
        {
            if (conn.IsLuw() && conn.Version >= new DatabaseVersion("9.7"))
            {
                switch (parser.Type) {
                    case "FUNCTION": if (parser.Schema != null) { Sql = ListFunctionsSql; } else { Sql = ListAllFunctionsSql; } break;
                    case "PROCEDURE":if (Parser.Schema != null) { Sql = ListProceduresSql; } else { Sql = ListAllProceduresSql; } break;
                }
            }
        }

        /// <summary>
        /// Overrides whatever filter callers pass to the adapter, including when it is null.
        /// </summary>
        public FilterInfo ForcedFilter { get; set; }

        /// <summary>
        /// The filterInfo argument is ignored; the adapter is always built from ForcedFilter.
        /// </summary>
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            return base.CreateAdapter(connection, ForcedFilter, countOnly);
        }

        /// <summary>
        /// Groups the input by schema and then by type. Each group's first item supplies the
        /// location and connection for one list query, and the results from all groups are merged.
        /// </summary>
        public static IEnumerable<ITrl> FindSubroutines(IEnumerable<ITrl> subroutines)
        {
            var foundSubroutines = new List<ITrl>();

            var byDatabase = subroutines.GroupBy(ks => ks.Parser.Schema);
            foreach (var byDatabaseGroup in byDatabase)
            {
                var byType = byDatabaseGroup.GroupBy(ks => ks.Parser.Type);
                foreach (var byTypeGroup in byType)
                {
                    var firstone = byTypeGroup.First();
                    // Clearing DatabaseObject turns the item's path into the path of the list that
                    // contains it.
                    var trlParser = new TrlParser(firstone.Location) { DatabaseObject = null };

                    SubroutineFilteredListTrl packageListTrl;
                    // The where clause is built from the whole schema group, so it names every
                    // routine in that schema, not only those of this type.
                    packageListTrl = new SubroutineFilteredListTrl(trlParser.Trl, firstone.Connection);

                    //Create the where clause based on the Name
                    var databaseObjectWhereClause = GetSpecificNamesWhereClause(byDatabaseGroup);

                    //Create a where clause specific to this group. This one will use the or method for the objects
                    FixedFilterInfo filterInfo = new FixedFilterInfo(databaseObjectWhereClause);

                    // Set as ForcedFilter as well as passed below, because CreateAdapter uses only
                    // ForcedFilter.
                    packageListTrl.ForcedFilter = filterInfo;
                    var foundPackages = packageListTrl.GetFilteredTrls(filterInfo);
                    foundSubroutines.AddRange(foundPackages);
                }
            }

            // Distinct relies on ITrl equality to drop items found by more than one group query,
            // and it runs lazily when the result is enumerated.
            return foundSubroutines.Distinct();
        }

        public override TrlCollection GetFilteredTrls(FilterInfo info)
        {
            return base.GetFilteredTrls(info);
        }

        /// <summary>
        /// ORs one SpecificName test per item. For names A and O'B the result is "r.SpecificName =
        /// 'A'  OR r.SpecificName = 'O''B' ". Empty input gives an empty string.
        /// </summary>
        public static string GetSpecificNamesWhereClause(IEnumerable<ITrl> trls)
        {
            var condition = new System.Text.StringBuilder();

            var first = true;
            foreach (var trl in trls)
            {
                if (!first)
                {
                    condition.AppendFormat(" OR ");
                }

                switch (trl.Parser.Type)
                {
                    case "PROCEDURE":
                    case "FUNCTION":
                        // Quotes are doubled so a name stays one SQL literal. A null Name formats
                        // as an empty literal.
                        condition.AppendFormat("r.SpecificName = '{0}' ", trl.Name?.Replace("'", "''"));
                        break;
                    default:
                        // Any other type aborts the whole clause, even after earlier items have
                        // been appended.
                        throw new NotSupportedException(trl.Parser.Type + " is not supported");
                }

                if (first)
                {
                    first = false;
                }
            }
            return condition.ToString();
        }

    }
}
