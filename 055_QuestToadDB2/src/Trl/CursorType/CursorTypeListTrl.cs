/*
 * Lists the cursor types of a DB2 database, optionally for one schema, and registers the factories
 * that create this list and single cursor-type objects. GenerateSql returns a SQL template whose
 * brace markers mark out the select list, the schema predicate, the filter and the ordering.
 * ExtraColumnsAvailable offers optional columns by their position in that select list. Filtering
 * and extra columns are offered only on DB2 connections.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl;
using Quest.FastData;
using Quest.Toad.Loading;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.CursorType
{
    [DB2InitStep(InitPriority.Level1)]
    public class CursorTypeListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Builds the list location from the connection's type path, the cursor-type key and the
        /// optional schema. The schema name is then checked to be a plain name, not a location.
        /// </summary>
        public CursorTypeListTrl(IConnection conn, string schemaName = null)
            : this(CombineLocation(conn.TypeTrlPath, DB2TypeStrings.CURSORTYPE, schemaName), conn)
        {
            CheckStringIsNotTrl(schemaName);
        }

        private CursorTypeListTrl(string trl, IConnection conn)
            : base(GlobalString.CursorTypes, (int)Common.DB2Images.UserDefinedType, DB2VersionStrings.V8, trl, conn)
        {
        }

        /// <summary>
        /// The CTE joins each type twice to SYSCAT.DATATYPEDEP: D holds base objects other than '*'
        /// and A holds the '*' row. ANCHORED is Yes when A has a non-empty BNAME or the base kind
        /// is 'v' or 'V'. Types in a module (TYPEMODULENAME set) are excluded, and only METATYPE
        /// 'C' rows are listed.
        /// </summary>
        protected internal override Sql GenerateSql()
        {
            return new Sql(this.GetType(),
                                this.GetType().FullName,
                                "Cursor Type List",
                                @"
WITH ALIASES (TYPENAME, TYPESCHEMA, METATYPE, ANCHORED, BASESCHEMA, BASENAME, BASETYPE,VALID, CREATE_TIME, ALTER_TIME, REMARKS ) 
AS (SELECT T.TYPENAME, SYSIBM.RTRIM(T.TYPESCHEMA) as TYPESCHEMA, T.METATYPE, 
CASE WHEN A.BNAME <> '' THEN 'Yes'
     WHEN (D.BTYPE = 'v') THEN 'Yes'
     WHEN (D.BTYPE = 'V') THEN 'Yes'
     ELSE 'No' END AS ANCHORED,
SYSIBM.RTRIM(D.BSCHEMA) AS BASESCHEMA, D.BNAME AS BASENAME,
CASE D.BTYPE WHEN 'A' THEN 'Alias'
             WHEN 'R' THEN 'User-defined type'
             WHEN 'T' THEN 'Table'
             WHEN 'U' THEN 'Typed table'
             WHEN 'V' THEN 'View'
             WHEN 'W' THEN 'Typed view'
             WHEN 'v' THEN 'Global variable'
        ELSE D.BTYPE END AS BASETYPE,
CASE T.VALID WHEN 'Y' THEN 'Yes'
             ELSE 'No' END AS VALID,
T.CREATE_TIME, T.ALTER_TIME, T.REMARKS 
FROM SYSCAT.DATATYPES T
LEFT OUTER JOIN SYSCAT.DATATYPEDEP D ON D.TYPEMODULENAME IS NULL AND T.TYPESCHEMA = D.TYPESCHEMA AND T.TYPENAME = D.TYPENAME AND D.BTYPE <> '*'
LEFT OUTER JOIN SYSCAT.DATATYPEDEP A ON A.TYPEMODULENAME IS NULL AND T.TYPESCHEMA = A.TYPESCHEMA AND T.TYPENAME = A.TYPENAME AND A.BTYPE = '*'
WHERE T.TYPEMODULENAME IS NULL
)
SELECT 
{{Count(Start)}} 
TYPENAME, TYPESCHEMA, METATYPE, ANCHORED, BASESCHEMA, BASENAME, BASETYPE,VALID, CREATE_TIME, ALTER_TIME, REMARKS 
{{Count(End)}} 
FROM ALIASES
WHERE METATYPE = 'C'
    {{Schema(Start)}} AND TYPESCHEMA = ? {{Schema(End)}}
{{Filter}}   
{{Count(Start)}} ORDER BY TYPESCHEMA, TYPENAME {{Count(End)}}
FOR FETCH ONLY WITH UR", DB2TypeStrings.DB2, DB2VersionStrings.V97);
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return base.CreateTrl(row);
        }

        /// <summary>
        /// Registers cursor types with DB2ObjectTypeInfo: one factory builds this list for a
        /// connection and optional schema, the other builds a single CursorTypeTrl from a location.
        /// </summary>
        public static new void Init()
        {
            DB2ObjectTypeInfo.Register(DB2TypeStrings.CURSORTYPE, GlobalString.CursorType, GlobalString.CursorTypes,
                                       delegate(IConnection conn, string schema)
                                       {
                                           return new CursorTypeListTrl(conn, schema);
                                       },
                                       delegate(string trl, IConnection conn)
                                       {
                                           return new CursorTypeTrl(trl, conn);
                                       });
        }

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Indexes are zero-based positions in the select list: TYPENAME is 0 and TYPESCHEMA is 1,
        /// so "1" is Schema and "10" is REMARKS. METATYPE at 2 is not offered. Non-DB2 connections
        /// get an empty list.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> colList = new List<TrlExtraColumn>();

                if (Connection.Type == DB2TypeStrings.DB2)
                {
                    colList.Add(new SimpleExtraColumn(GlobalString.Schema, "1", false));
                    colList.Add(new SimpleExtraColumn(Global.GetString("Anchored"), "3", false));
                    colList.Add(new SimpleExtraColumn(Global.GetString("Base Schema"), "4", false));
                    colList.Add(new SimpleExtraColumn(Global.GetString("Base Name"), "5", false));
                    colList.Add(new SimpleExtraColumn(Global.GetString("Base Type"), "6", false));
                    colList.Add(new SimpleExtraColumn(Global.GetString("Valid"), "7", false));
                    colList.Add(new SimpleExtraColumn(Global.GetString("Created"), "8", false));
                    colList.Add(new SimpleExtraColumn(Global.GetString("Altered"), "9", false));
                    colList.Add(new SimpleExtraColumn(GlobalString.Remarks, "10", false));
                }
                return colList;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Only DB2 connections support filtering; other types return null.
        /// </summary>
        public override Type FilterInfoType
        {
            get
            {
                if (Connection.Type == DB2TypeStrings.DB2)
                {
                    return typeof(Quest.Toad.DB2.Filter.CursorTypeFilterInfo);
                }
                return null;
            }
        }

        /// <summary>
        /// The template's filter marker follows an existing WHERE condition, so added predicates
        /// are joined with AND.
        /// </summary>
        protected override String FilterString
        {
            get
            {
                return "AND";
            }
        }

        /// <summary>
        /// Returns the display name of the parent object.
        /// </summary>
        public override String ParentDescription
        {
            // Uses the distinct-type list's folder name, so cursor types appear under the same
            // datatype parent.
            get
            {
                return Quest.Toad.DB2.Trl.DistinctType.DistinctTypeListTrl.DatatypeFolder;
            }
        }

        #endregion

    }
}
