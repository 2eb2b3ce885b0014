/*
 * Lists row types, meaning SYSCAT.DATATYPES rows with METATYPE 'F', together with whether each is
 * anchored and, if so, the object it is anchored to. Init registers the "ROWTYPE" object type with
 * a factory for this list and another for single RowTypeTrl nodes. GenerateSql returns a templated
 * query whose count, schema and filter sections are delimited by markers instead of being fixed
 * SQL. The extra-column and filter properties expose those columns only on "DB2" connections.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.RowType
{
    [DB2InitStep(InitPriority.Medium)]
    public class RowTypeListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
        public RowTypeListTrl(IConnection conn, string schemaName = null)
            : this(CombineLocation(conn.TypeTrlPath, "ROWTYPE", schemaName), conn)
        {
            // The location is combined before this check runs, because the chained constructor
            // executes first.
            CheckStringIsNotTrl(schemaName);
        }

        /// <summary>
        /// 707 is the same image index that RowTypeTrl gives each row type node.
        /// </summary>
        private RowTypeListTrl(string trl, IConnection conn) 
            : base(GlobalString.RowTypes, 707, "77", trl, conn)
        {
        }

        /// <summary>
        /// In the joins, COALESCE(..., '`') makes two NULL module names compare equal, since NULL =
        /// NULL is not true in SQL. The backtick serves only as a shared substitute value.
        /// </summary>
        protected internal override Sql GenerateSql()
        {
            // A type counts as anchored when a '*' dependency row has a non-empty BNAME, or when
            // its base is a global variable ('v') whose own type is CURSOR or ROW. BASESCHEMA,
            // BASENAME and BASETYPE are filled only in that case and are NULL otherwise. DISTINCT
            // collapses the repeated rows that the dependency joins can produce.
            Sql sql = new Sql(GetType(),
                             GetType().FullName,
                             "Row Type List",
                             @"
WITH ALIASES (TYPENAME, TYPESCHEMA, METATYPE, ATTRCOUNT, ANCHORED, BASESCHEMA, BASENAME, BASETYPE, VALID, CREATE_TIME, ALTER_TIME, REMARKS)
AS
(SELECT DISTINCT T.TYPENAME, SYSIBM.RTRIM(T.TYPESCHEMA) AS TYPESCHEMA, T.METATYPE, T.ATTRCOUNT,      
      CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN 'Yes'
           ELSE 'No' END AS ANCHORED,      
      CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN SYSIBM.RTRIM(D.BSCHEMA)
           ELSE null END AS BASESCHEMA,
      CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN D.BNAME
           ELSE null END AS BASENAME,
      CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN
           CASE D.BTYPE WHEN 'A' THEN 'Alias'
                        WHEN 'R' THEN 'Row type'  
                        WHEN 'T' THEN 'Table'
                        WHEN 'U' THEN 'Typed table'
                        WHEN 'V' THEN 'View'
                        WHEN 'W' THEN 'Typed view'
                        WHEN 'v' THEN 'Global variable'
                        ELSE D.BTYPE END
           ELSE NULL                  
      END AS BASETYPE,
      CASE T.VALID WHEN 'Y' THEN 'Yes'
                   ELSE 'No' END AS VALID, 
      T.CREATE_TIME, T.ALTER_TIME, T.REMARKS 

FROM SYSCAT.DATATYPES T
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
WHERE 
T.TYPEMODULENAME IS NULL
)
SELECT
{{Count(Start)}}
TYPENAME, TYPESCHEMA, METATYPE, ATTRCOUNT, ANCHORED, BASESCHEMA, BASENAME, BASETYPE, VALID, CREATE_TIME, ALTER_TIME, REMARKS
{{Count(End)}} 
FROM ALIASES
WHERE METATYPE = 'F'{{Schema(Start)}} AND TYPESCHEMA = ? {{Schema(End)}} {{Filter}}   
{{Count(Start)}}ORDER BY TYPESCHEMA, TYPENAME {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "9.7");

            return sql;
        }

        protected override ITrl CreateTrl(Quest.FastData.FastRow row)
        {
            // Adds no behaviour to the base implementation.
            return base.CreateTrl(row);
        }

        public static new void Init()
        {
            // The first delegate builds this list for a connection and schema. The second builds a
            // RowTypeTrl for a single object path.
            DB2ObjectTypeInfo.Register("ROWTYPE", GlobalString.RowType, GlobalString.RowTypes,
                delegate(IConnection conn, string schema) { return new RowTypeListTrl(conn, schema); },
                delegate(string trl, IConnection conn) { return new RowTypeTrl(trl, conn); });
        }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columnList = new List<TrlExtraColumn>();
                // Other connection types get an empty list.
                if (Connection.Type == "DB2")
                {
                    // Each id is the zero-based position of a column in the query's select list.
                    // For example, "1" is TYPESCHEMA, "3" is ATTRCOUNT and "11" is REMARKS.
                    // TYPENAME (0) and METATYPE (2) are not offered.
                    columnList.Add(new SimpleExtraColumn(GlobalString.Schema, "1", false));
                    columnList.Add(new SimpleExtraColumn(Global.GetString("Fields"), "3", false));
                    columnList.Add(new SimpleExtraColumn(Global.GetString("Anchored"), "4", false));
                    columnList.Add(new SimpleExtraColumn(Global.GetString("Base Schema"), "5", false));
                    columnList.Add(new SimpleExtraColumn(Global.GetString("Base Name"), "6", false));
                    columnList.Add(new SimpleExtraColumn(Global.GetString("Base Type"), "7", false));
                    columnList.Add(new SimpleExtraColumn(Global.GetString("Valid"), "8", false));
                    columnList.Add(new SimpleExtraColumn(Global.GetString("Created"), "9", false));
                    columnList.Add(new SimpleExtraColumn(Global.GetString("Altered"), "10", false));
                    columnList.Add(new SimpleExtraColumn(GlobalString.Remarks, "11", false));
                }
                return columnList;
            }
        }

        public override Type FilterInfoType
        {
            get
            {
                // Only "DB2" connections get a filter type; all others get null.
                if (Connection.Type == "DB2")
                {
                    return typeof(RowTypeFilterInfo);
                }
                return null;
            }
        }

        protected override string FilterString
        {
            // The {{Filter}} marker in GenerateSql follows the existing condition METATYPE = 'F',
            // so filter text has to be joined with AND.
            get { return "AND"; }
        }

        public override string ParentDescription
        {
            // Places this list under the same data type folder that DistinctTypeListTrl uses.
            get { return DistinctTypeListTrl.DatatypeFolder; }
        }
    }
}
