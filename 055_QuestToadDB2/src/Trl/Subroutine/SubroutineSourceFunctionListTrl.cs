/*
 * Lists the functions in one schema that can act as a source function, each as a child node under
 * this location. The constructor binds the schema to a shared catalog query whose texts Init
 * registers per connection type and version. The filtered base class runs that query. Done
 * reshapes FastTable with a DBUtil helper chosen by connection type. CreateTrl then turns each row
 * into a BaseTrl whose location encodes the specific name, the function name and the parameter
 * list. Init has to run before any instance is built, because the constructor copies sqlFunctions,
 * which stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.DB;
using Quest.Toad;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    public sealed class SubroutineSourceFunctionListTrl : DB2FilteredSqlTrl
    {
        private static Sql sqlFunctions;
        public SubroutineSourceFunctionListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Description = Global.GetString("Source Functions {0}", parser.Schema);
            Name = Global.GetString("Source Functions");
            Sql = sqlFunctions;
            // The schema fills the single ? placeholder in whichever query text applies, the
            // schema comparison in its where clause.
            Parameters = new object[]
            {
                parser.Schema
            };
        }

        public SubroutineSourceFunctionListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        { }

        public static void Init()
        {
            // The z/OS text is tagged DB2ZOS. The two LUW texts are tagged DB2 with versions 8.1
            // and 9.7, and the 9.7 text differs only by also requiring RoutineModuleName is NULL.
            sqlFunctions = new Sql(typeof(SubroutineSourceFunctionListTrl),
                "ShowEligibleSourceFunctions",
                "Show Eligible Source Functions",
                strFunctions_ZOS,
                "DB2ZOS", "8.1");
            sqlFunctions.Add(strFunctions_LUW, "DB2", "8.1");
            sqlFunctions.Add(strFunctions_LUWV97, "DB2", "9.7");
        }
        /// <summary>
        /// The comparison against this list is exact and case-sensitive, so an entry matches only
        /// an upper-case name with its trailing blanks removed, as CreateTrl supplies.
        /// </summary>
        private static readonly List<string> listExcluded=new List<string>() { "COALESCE", "DATAPARTITIONNUM", "DBPARTITIONNUM", "GREATEST", "HASHEDVALUE", "LEAST", "MAX", "MIN", "NULLIF", "NVL", "RAISE_ERROR", "RID", "RID_BIT", "TYPE_ID", "TYPE_NAME", "TYPE_SCHEMA", "VALUE" };

        protected override ITrl CreateTrl(FastRow row)
        {
            // Only DB2 (LUW) rows with origin B are checked against listExcluded. For z/OS rows
            // and other origins this method builds a node for every row.
            if ((Connection.Type == "DB2") && ((row["ORIGIN"]).ToString() == "B"))
            {
                // TrimEnd strips trailing blanks because the LUW queries return names without
                // RTRIM, so a padded "MAX   " still matches the list.
                var name = ((row["NAME"]).ToString()).TrimEnd();
                if (listExcluded.Contains(name))
                    return null;
            }
            // Example: SPECIFICNAME "SQL1234 ", NAME "FOO" and PARAMS "INTEGER" give Location +
            // "/SQL1234/" + Encode("FOO") + "(INTEGER)". The name is encoded but the specific name
            // and parameter text are not.
            var brtrl = new BaseTrl(
                Location + @"/" +
                (row["SPECIFICNAME"].ToString()).TrimEnd() + @"/" +
                TrlParser.Encode(row["NAME"].ToString().TrimEnd()) + @"("
                + row["PARAMS"].ToString().TrimEnd() + @")", Connection);
            // The display name comes from Extra[0] of the newly parsed location, not straight from
            // the row.
            brtrl.Name = brtrl.Parser.Extra[0];
            brtrl.Description = Global.GetString("Eligible source function {0}", brtrl.Name);
            return brtrl;
        }

        protected override void Done(object sender, EventArgs args)
        {
            // The DBUtil helper differs between z/OS and LUW and runs before base.Done, so
            // FastTable is changed before the base class continues with it.
            if (Connection.Type == "DB2ZOS")
                DBUtil.AddZOSParamsToDataTable(FastTable, true);
            else if (Connection.Type == "DB2")
                DBUtil.AddParamsToDataTable(FastTable, true);
            base.Done(sender, args);
        }

        protected override Object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        /// <summary>
        /// The query trims names with RTRIM and joins SysParms on schema and specific name. It
        /// keeps functions of type S or C whose origin is not U, and orders by specific name then
        /// ordinal so each function's parameter rows stay together.
        /// </summary>
        private static string strFunctions_ZOS = "select {{Count(Start)}} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks, p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName, r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.Parm_Count, SYSIBM.RTRIM(r.Language) as Language, r.Origin, r.Function_Type as FunctionType, p.RoutineType, p.DataTypeID, p.SourceTypeID, p.Length, p.Scale, p.SubType, p.Encoding_Scheme, p.Locator, p.Table, p.Table_Colno {{Count(End)}} from Sysibm.SysRoutines r left outer join Sysibm.SysParms p on (r.Schema = p.Schema and r.SpecificName = p.SpecificName) where SYSIBM.RTRIM(r.Schema) = ? and r.RoutineType = 'F' and r.Function_Type in ('S', 'C') and r.Origin <> 'U' and p.Rowtype not in ('S', 'X', 'R')  {{Filter}} {{Count(Start)}} order by r.SpecificName, r.Schema, r.Name, p.Ordinal, p.Table_Colno {{Count(End)}} for fetch only with UR";

        /// <summary>
        /// The join and ordering are the same but use the Syscat tables, and only origins B, E and
        /// Q are kept. Names are not trimmed here, which is why CreateTrl calls TrimEnd.
        /// </summary>
        private const string strFunctions_LUW = "select {{Count(Start)}} r.RoutineSchema as Schema, r.RoutineName as Name, p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName, r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT, r.Language, r.ORIGIN Origin, r.FunctionType, r.subject_typeschema, r.subject_typename , p.Length as Length, p.Scale as Scale {{Count(End)}} from Syscat.Routines r left outer join Syscat.RoutineParms p on (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) where r.RoutineSchema = ? AND r.RoutineType = 'F' AND r.FunctionType in ('C', 'S') AND r.Origin in ('B', 'E', 'Q')  {{Filter}} {{Count(Start)}} order by r.SpecificName, r.RoutineSchema, r.RoutineName, p.Ordinal {{Count(End)}} for fetch only with UR";

        private const string strFunctions_LUWV97 = "select {{Count(Start)}} r.RoutineSchema as Schema, r.RoutineName as Name, p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName, r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT, r.Language, r.ORIGIN Origin, r.FunctionType, r.subject_typeschema, r.subject_typename , p.Length as Length, p.Scale as Scale {{Count(End)}} from Syscat.Routines r left outer join Syscat.RoutineParms p on (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) where r.RoutineSchema = ? AND r.RoutineType = 'F' AND r.RoutineModuleName is NULL AND r.FunctionType in ('C', 'S') AND r.Origin in ('B', 'E', 'Q')  {{Filter}} {{Count(Start)}} order by r.SpecificName, r.RoutineSchema, r.RoutineName, p.Ordinal {{Count(End)}} for fetch only with UR";

    }
}
