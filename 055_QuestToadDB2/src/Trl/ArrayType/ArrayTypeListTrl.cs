/*
 * Lists the array types of a connection, optionally limited to one schema, and registers the
 * ARRAYTYPE object kind with factories for the list and for single ArrayTypeTrl nodes. GenerateSql
 * supplies the catalog query in three platform and version variants. The extra-column indexes,
 * filter type, filter joiner and parent folder tell the shared list base how to present and narrow
 * the rows, reusing the distinct type filters and folder.
 */
using System;
using System.Data;
using System.Text;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Loading;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.ArrayType
{
    [DB2InitStep(InitPriority.OBJECTS)]
    public class ArrayTypeListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
		/// <summary>
		/// Builds the location from the connection's type path, ARRAYTYPE and the schema; the check
		/// on schemaName runs after the chained constructor has already used it.
		/// </summary>
		public ArrayTypeListTrl(IConnection conn, string schemaName = null) : this(CombineLocation(conn.TypeTrlPath, "ARRAYTYPE", schemaName), conn) 
		{
			CheckStringIsNotTrl(schemaName);
		}

	    private ArrayTypeListTrl(string trl, IConnection conn) : base(GlobalString.ArrayTypes, 733, "31", trl, conn) 
		{
		}

        protected internal override Sql GenerateSql()
        {
            // SOURCENAME is formatted from the source type id. With 16, length 10 and scale 2 it
            // reads 'DECIMAL(10, 2)', and with scale 0 it reads 'DECIMAL(10)'. With 108 and scale
            // 3 it reads 'TIMESTAMP(3)', while scale 6 keeps the plain source name. The Schema
            // section holds the only ? placeholder.
            Sql sql1 = new Sql(GetType(), GetType().FullName, "Array Type List",
@"
SELECT {{Count(Start)}} TYPENAME, TYPESCHEMA,  METATYPE,
    SOURCESCHEMA,
    CASE (SOURCETYPEID)
    WHEN 16 THEN
    CASE
    WHEN SCALE > 0 THEN
    'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')'
    ELSE
    'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ')'
    END
    WHEN 108 THEN
    CASE
    WHEN SCALE <> 6 THEN
    'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')'
    ELSE
    SOURCENAME
    END
    ELSE
    SOURCENAME
    END AS SOURCENAME,
    LENGTH, REMARKS
{{Count(End)}}
FROM SYSCAT.DATATYPES D
WHERE METATYPE = 'A' 
{{Schema(Start)}} AND TYPESCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}} ORDER BY TYPESCHEMA, TYPENAME {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "9.5");

            // Same as the 9.5 text, but excludes rows that have a TYPEMODULENAME, leaving only
            // types that belong to no module.
            sql1.Add(
@"
SELECT {{Count(Start)}} TYPENAME, TYPESCHEMA,  METATYPE,
    SOURCESCHEMA,
    CASE (SOURCETYPEID)
    WHEN 16 THEN
    CASE
    WHEN SCALE > 0 THEN
    'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')'
    ELSE
    'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ')'
    END
    WHEN 108 THEN
    CASE
    WHEN SCALE <> 6 THEN
    'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')'
    ELSE
    SOURCENAME
    END
    ELSE
    SOURCENAME
    END AS SOURCENAME,
    LENGTH, REMARKS
{{Count(End)}}
FROM SYSCAT.DATATYPES D
WHERE METATYPE = 'A' AND TYPEMODULENAME IS NULL 
{{Schema(Start)}} AND TYPESCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}} ORDER BY TYPESCHEMA, TYPENAME {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "9.7");

            // The z/OS variant reads SYSIBM.SYSDATATYPES and aliases NAME, SCHEMA and SOURCETYPE
            // to the LUW column names, so the list sees one column set; no DECIMAL or TIMESTAMP
            // formatting is done here.
            sql1.Add(
                @"
SELECT
  {{Count(Start)}}
  NAME as TYPENAME,
  SCHEMA as TYPESCHEMA,
  METATYPE,
  SOURCESCHEMA,
  SOURCETYPE as SOURCENAME,
  LENGTH,
  REMARKS
{{Count(End)}}
FROM
  SYSIBM.SYSDATATYPES D
WHERE
  METATYPE = 'A'
{{Schema(Start)}} AND SCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}} ORDER BY SCHEMA, NAME {{Count(End)}}
FOR FETCH ONLY
WITH
  UR", "DB2ZOS", "11");


            return sql1;
        }


        /// <summary>
        /// Defers to the base with no change.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            return base.CreateTrl(row);
        }

        public static void Init()
        {
            // Registers the kind so callers can build either the list for a schema or a single
            // node from its location.
            DB2ObjectTypeInfo.Register("ARRAYTYPE", GlobalString.ArrayType, GlobalString.ArrayTypes,
                (conn, schema) => new ArrayTypeListTrl(conn, schema),                 (trl, conn) => new ArrayTypeTrl(trl, conn));
        }

        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // The indexes follow the select order: TYPENAME 0, TYPESCHEMA 1, METATYPE 2,
                // SOURCESCHEMA 3, SOURCENAME 4, LENGTH 5, REMARKS 6; indexes 0 and 2 are not
                // offered. A new list is built on every read.
                System.Collections.Generic.List<TrlExtraColumn> list =
                    new System.Collections.Generic.List<TrlExtraColumn>();
                
                list.Add(new SimpleExtraColumn(GlobalString.Schema, "1", false));
                
                list.Add(new SimpleExtraColumn(Util.Global.GetString("Source Schema"), "3", false));
                list.Add(new SimpleExtraColumn(Util.Global.GetString("Source Name"), "4", false));
                list.Add(new SimpleExtraColumn(Util.Global.GetString("Length"), "5", false));
                list.Add(new SimpleExtraColumn(GlobalString.Remarks, "6", false));
                

                return list;
            }
        }

       
        public override Type FilterInfoType
        {
            get
            {
                // Only DB2 gets the LUW filter type; every other connection type, z/OS included,
                // gets the general distinct type filter.
                string type = Connection.Type;
                if (type == "DB2")
                {
                    return typeof(DistinctTypeFilterInfoLUW);
                }
                return typeof(DistinctTypeFilterInfo);
            }
        }

        protected override string FilterString
        {
            // The filter text is joined with AND, matching the WHERE clause that comes before
            // {{Filter}} in every variant.
            get { return "AND"; }
        }

        public override string ParentDescription
        {
            // Places the list under the same data type folder as distinct types.
            get { return DistinctTypeListTrl.DatatypeFolder; }
        }
    }
}
