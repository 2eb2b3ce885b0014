/*
 * Lists the DB2 distinct types of a schema as child nodes, picking per-server SQL for LUW 8.1, LUW
 * 9.7 and z/OS 8.1. Init registers the type's list and item factories and builds a shared static
 * query. The single-argument constructor reuses that query to list distinct types sourced from the
 * integer and decimal ids the query labels, with scale 0, for sequences. CreateTrl copies
 * SOURCETYPEID onto each item and caches the column index. Extra columns and the filter type both
 * depend on the connection type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Quest.FastData;

using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Filter;

namespace Quest.Toad.DB2.Trl.DistinctType
{
	[DB2InitStep(InitPriority.Lowest)]
	public class DistinctTypeListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
	{
		public static readonly string DatatypeFolder = "Datatypes";

		/// <summary>
		/// The chained constructor runs first, so the path is built from TypeTrlPath,
		/// "DISTINCTTYPE" and the schema before CheckStringIsNotTrl sees the schema name.
		/// </summary>
		public DistinctTypeListTrl(IConnection conn, string schemaName)
			: this(CombineLocation(conn.TypeTrlPath, "DISTINCTTYPE", schemaName), conn)
		{
			CheckStringIsNotTrl(schemaName);
		}

		/// <summary>
		/// LUW query for the sequence list: the CASE turns each allowed SOURCETYPEID into a label,
		/// and rows whose scale is not zero are excluded.
		/// </summary>
		private const string baseSourceType_LUW = @"SELECT SYSIBM.RTRIM(A.TYPESCHEMA) as Schema, SYSIBM.RTRIM(A.TYPENAME) as Name, LENGTH , 
				sysibm.rtrim(case (sourcetypeid)
					when 28 then 'Smallint'
					when 24 then 'Integer'
					when 20 then 'Bigint'
					when 16 then 'Decimal'
					else 'Unknown' 
				end) as SOURCETYPE			
			FROM 
				SYSCAT.DATATYPES A 
			WHERE 
				metatype in ('T')
				and sourcetypeid in (16,20,24,28) 
				and scale=0
				{{Filter}} 
			{{Count(Start)}} order by SCHEMA, NAME {{Count(End)}}
			for fetch only with UR";

		private const string baseSourceType_zOS = @"SELECT SYSIBM.RTRIM(D.SCHEMA) as Schema, SYSIBM.RTRIM(D.NAME) as Name, LENGTH,
				case (sourcetypeid)
					when 500 then 'Smallint'
					when 496 then 'Integer'
					when 484 then 'Decimal'
					else 'Unknown'
				end as SOURCETYPE
			from SYSIBM.SYSDATATYPES D
			where 
				METATYPE in ('T')
				AND  D.sourcetypeid in (500,496,484) 
				and D.scale=0
				{{Filter}} 
			{{Count(Start)}} order by SCHEMA, NAME {{Count(End)}}
			for fetch only with UR";

		/// <summary>
		/// Holds the SOURCETYPEID column position once it is found; -1 means not looked up yet or
		/// not present.
		/// </summary>
		private int iSourceTypeIndex = -1;

		private DistinctTypeListTrl(string trl, IConnection conn) :
			base(GlobalString.DistinctTypes, 232, "31", trl, conn)
		{

		}

		/// <summary>
		/// Each variant is keyed by server type and version. The 9.7 variant skips types inside
		/// modules and rewrites SOURCENAME: a DECIMAL source of length 9 and scale 2 becomes
		/// "DECIMAL(9, 2)", and scale 0 gives "DECIMAL(9)". Id 108 becomes TIMESTAMP(n) only when
		/// the scale is not 6.
		/// </summary>
		protected internal override Sql GenerateSql()
		{
			Sql sql = new Sql(GetType(), GetType().FullName, "Distinct Type List",
	@"
SELECT {{Count(Start)}} TypeName, TypeSchema,  MetaType,
    sourceSchema, sourceName, length, remarks, SOURCETYPEID {{Count(End)}}

FROM SYSCAT.DATATYPES
WHERE Metatype in ('T') {{Schema(Start)}} and TYPESCHEMA = ? {{Schema(End)}}
 {{Filter}}
{{Count(Start)}} ORDER BY TYPESCHEMA, TYPENAME {{Count(End)}}
FOR FETCH ONLY with UR", "DB2", "8.1");

			sql.Add(@"SELECT {{Count(Start)}} TYPENAME, TYPESCHEMA,  METATYPE,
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
    LENGTH, REMARKS,
    SOURCETYPEID {{Count(End)}}

FROM SYSCAT.DATATYPES D
WHERE METATYPE IN ('T') AND TYPEMODULENAME IS NULL {{Schema(Start)}} AND TYPESCHEMA = ? {{Schema(End)}}
 {{Filter}}
{{Count(Start)}} ORDER BY TYPESCHEMA, TYPENAME {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "9.7");

			sql.Add(@"
SELECT {{Count(Start)}}
	SYSIBM.RTRIM(NAME) AS NAME,
	SYSIBM.RTRIM(SCHEMA) as SCHEMA,
	SOURCETYPEID, DATATYPEID, SYSIBM.RTRIM(OWNER) as OWNER, SYSIBM.RTRIM(CREATEDBY) as CREATEDBY, 
	SYSIBM.RTRIM(SOURCESCHEMA) as SOURCESCHEMA, SYSIBM.RTRIM(SOURCETYPE) as SOURCETYPE,
    LENGTH, SCALE, SUBTYPE, ENCODING_SCHEME, 
	CREATEDTS, REMARKS {{Count(End)}}

FROM SYSIBM.SYSDATATYPES 
WHERE METATYPE in ('T') {{Schema(Start)}} and SYSIBM.RTRIM(SCHEMA) = ? {{Schema(End)}}
	{{Filter}} 
{{Count(Start)}} order by SCHEMA, NAME {{Count(End)}}
FOR READ ONLY WITH UR ", "DB2ZOS", "8.1");

			return sql;
		}
		protected override ITrl CreateTrl(FastRow row)
		{
			ITrl trl = CreateTrl(row, "/");
			try
			{
				// Short-circuit: once the index is cached, the lookup is skipped. If the column is
				// absent, IndexOf returns -1 and the lookup runs again on every row.
				if (iSourceTypeIndex >= 0 || (iSourceTypeIndex = row.Table.Columns.IndexOf("SOURCETYPEID")) >= 0)
					((DistinctTypeTrl)trl).SourceTypeID = Convert.ToInt32(row[iSourceTypeIndex]);
			}
			catch { }

			return trl;
		}

		public static void Init()
		{
			DB2ObjectTypeInfo.Register(
				"DISTINCTTYPE", GlobalString.DistinctType, GlobalString.DistinctTypes,
				delegate(IConnection conn, string schema) { return new DistinctTypeListTrl(conn, schema); },
				delegate(string trl, IConnection conn) { return new DistinctTypeTrl(trl, conn); });

			// Builds the shared sequence query, so later single-argument constructors have a query
			// to assign.
			InitDistinctTypesForSequences();
		}

		/// <summary>
		/// Builds a new list on each read. The second argument matches the zero-based position of
		/// the column in the same server's select list, for example LENGTH is 5 on LUW and 8 on
		/// z/OS. Any other connection type gets an empty list.
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> columns = new List<TrlExtraColumn>();

				if (Connection.Type == "DB2")
				{
					columns.Add(new SimpleExtraColumn(GlobalString.Schema, "1", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Source Schema"), "3", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Source Name"), "4", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Length"), "5", false));
					columns.Add(new SimpleExtraColumn(GlobalString.Remarks, "6", false));
				}
				else if (Connection.Type == "DB2ZOS")
				{
					columns.Add(new SimpleExtraColumn(GlobalString.Schema, "1", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Source Data Type ID"), "2", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Data Type ID"), "3", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Owner"), "4", false));
					columns.Add(new SimpleExtraColumn(GlobalString.Creator, "5", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Source Schema"), "6", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Source Type"), "7", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Length"), "8", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Scale"), "9", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Subtype"), "10", false));
					columns.Add(new SimpleExtraColumn(Global.GetString("Encoding"), "11", false));
					columns.Add(new SimpleExtraColumn(GlobalString.CreatedTime, "12", false));
					columns.Add(new SimpleExtraColumn(GlobalString.Remarks, "13", false));
				}

				return columns;
			}
		}

		public override Type FilterInfoType
		{
			get 
			{
				if (this.Connection.Type == "DB2ZOS")
					return typeof(DistinctTypeFilterInfo);
				else if (this.Connection.Type == "DB2")
					return typeof(DistinctTypeFilterInfoLUW);
				// Connection types other than DB2 and DB2ZOS have no filter type.
				return null;
			}
		}

		protected override string FilterString
		{
			get
			{
				// Every query places {{Filter}} after at least one WHERE condition, which fits an
				// AND connector.
				return "AND";
			}
		}


		#region Distinct types for sequences

		public override string ParentDescription
		{
			get { return DatatypeFolder; }
		}

		private static Sql distinctTypesForSequences;
		/// <summary>
		/// Uses a fixed internal path instead of a schema path. If InitDistinctTypesForSequences
		/// has not yet run, Sql is set to null.
		/// </summary>
		public DistinctTypeListTrl(IConnection conn)
			: this(conn.TypeTrl + "INTERNAL_DISTINCT_TYPES_LIST", conn)
		{
			Sql = distinctTypesForSequences;
		}

		public static void InitDistinctTypesForSequences()
		{
			// Builds the query only on the first call. Later calls keep the existing object.
			if (distinctTypesForSequences == null)
			{
				distinctTypesForSequences = new Sql(typeof(DistinctTypeListTrl), "DistinctTypesForSequencesSourceType", "User defined distinct types as source type for sequences",
					baseSourceType_LUW, "DB2", "8.1");

				distinctTypesForSequences.Add(baseSourceType_zOS, "DB2ZOS", "8.1");
			}
		}
		#endregion
	}
}
