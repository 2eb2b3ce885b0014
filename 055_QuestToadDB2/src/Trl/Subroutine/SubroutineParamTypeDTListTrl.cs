/*
 * Lists the distinct types (METATYPE 'T') of one schema and turns each result row into a
 * DistinctTypeTrl that names that type. Init must run before any instance is built, because the
 * constructor assigns the static Sql it fills, which holds a DB2 LUW 8.1 query, a LUW 9.7 query
 * and a z/OS query. Each query keeps a {{Filter}} placeholder, and FilterInfoType chooses a
 * different filter description for z/OS and for LUW connections. Fetched data is wrapped in a
 * FilterLiveCache by EncapsulateData.
 */
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Subroutine
{
	public class SubroutineParamTypeDTListTrl : DB2FilteredSqlTrl, ITrlTypeExtended, ITrlType
	{
		/// <summary>
		/// LUW 8.1 query; its single placeholder is bound to the schema that the constructor puts
		/// in Parameters.
		/// </summary>
		private const string strDistinctTypes =
			"select TypeName, TypeSchema,  MetaType, sourceSchema, sourceName, length, remarks from SysCat.Datatypes where Metatype = 'T' and TypeSchema = ? {{Filter}} ORDER BY TypeName FOR FETCH ONLY with UR";
		/// <summary>
		/// Builds SOURCENAME in SQL for two cases: the DECIMAL branch gives 'DECIMAL(9, 2)' for
		/// length 9 and scale 2, or 'DECIMAL(9)' when scale is 0. The TIMESTAMP branch gives
		/// 'TIMESTAMP(12)' for scale 12, but keeps the plain source name for scale 6. Types that
		/// belong to a module are left out by TYPEMODULENAME IS NULL.
		/// </summary>
		private const string strDistinctTypes_97 =
			"SELECT TYPENAME, TYPESCHEMA,  METATYPE, SOURCESCHEMA, "
			+ "CASE (SOURCETYPEID) "
			+ "WHEN 16 THEN "
			+ "CASE WHEN SCALE > 0 "
			+ "THEN 'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')' "
			+ "ELSE 'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ')' "
			+ "END "
			+ "WHEN 108 THEN "
			+ "CASE WHEN SCALE <> 6 "
			+ "THEN 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')' "
			+ "ELSE SOURCENAME "
			+ "END "
			+ "ELSE SOURCENAME "
			+ "END AS SOURCENAME, "
			+ "LENGTH, REMARKS FROM SYSCAT.DATATYPES D WHERE METATYPE = 'T' AND TYPEMODULENAME IS NULL AND TYPESCHEMA = ? {{Filter}} ORDER BY TYPENAME FOR FETCH ONLY WITH UR";
		/// <summary>
		/// z/OS query; names are trimmed in SQL, and SOURCETYPEID is selected so CreateTrl can copy
		/// it onto each child.
		/// </summary>
		private const string strDistinctTypes_ZOS =
			@"select 
				SYSIBM.RTRIM(NAME) AS NAME,
				SYSIBM.RTRIM(SCHEMA) as SCHEMA,
				SOURCETYPEID, DATATYPEID, SYSIBM.RTRIM(OWNER) as OWNER, SYSIBM.RTRIM(CREATEDBY) as CREATEDBY, 
				SYSIBM.RTRIM(SOURCESCHEMA) as SOURCESCHEMA, SYSIBM.RTRIM(SOURCETYPE) as SOURCETYPE,
        LENGTH, SCALE, SUBTYPE, ENCODING_SCHEME, 
				CREATEDTS, REMARKS {{Count(End)}}
			from SYSIBM.SYSDATATYPES 
			where METATYPE = 'T' and SYSIBM.RTRIM(SCHEMA) = ?
		  {{Filter}} 
			order by SCHEMA, NAME 
			for read only with UR ";

		/// <summary>
		/// Shared by every instance and null until Init has run.
		/// </summary>
		static Sql sqlUDDT;

		public SubroutineParamTypeDTListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlUDDT;
			// One value for the single schema placeholder that each query variant has.
			Parameters = new object[] { parser.Schema };
			Description = Global.GetString("{0} {1}", GlobalString.DistinctTypes, Parser.Schema);
			// The same icon index serves as both the normal and the selected image.
			imageIndex = 232;
		}

		/// <summary>
		/// Parses trl itself and then uses the main constructor.
		/// </summary>
		public SubroutineParamTypeDTListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		public override string Name
		{
			get
			{
				return GlobalString.DistinctTypes;
			}
		}
		public static void Init()
		{
			sqlUDDT = new Sql(typeof(SubroutineParamTypeDTListTrl), "ShowDistinctTypesDOE", "User defined distinct types for DOEs", strDistinctTypes, "DB2", "8.1");
			sqlUDDT.Add(strDistinctTypes_97, "DB2", "9.7");
			sqlUDDT.Add(strDistinctTypes_ZOS, "DB2ZOS", "8.1");
		}

		#region PD overrides
		/// <summary>
		/// The child address comes from a parser seeded with this Trl, whose object name and schema
		/// are replaced by the first two columns with trailing spaces trimmed. On z/OS the source
		/// type id is also copied across.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			TrlParser Parser = new TrlParser(this);
			Parser.DatabaseObject = row[0].ToString().TrimEnd();
			Parser.Schema = row[1].ToString().TrimEnd();
			DB2.Trl.DistinctType.DistinctTypeTrl result = new DB2.Trl.DistinctType.DistinctTypeTrl(Parser.Trl, Connection);
			if (Connection.Type == "DB2ZOS")
			{
				// The column index is cached in iSourceTypeIndex. Because of short-circuit
				// evaluation, the lookup repeats only while the cached value is still negative.
				if (iSourceTypeIndex >= 0 || (iSourceTypeIndex = row.Table.Columns.IndexOf("SOURCETYPEID")) >= 0)
				{
					// If the value is not a boxed int, for example DBNull, the cast throws and the
					// error is swallowed, so SourceTypeID keeps whatever value DistinctTypeTrl
					// gives it.
					try
					{
						result.SourceTypeID = (int)row[iSourceTypeIndex];
					}
					catch { }
				}
			}
			return result;
		}
		private readonly int imageIndex;
		/// <summary>
		/// -1 means the SOURCETYPEID column has not been found yet.
		/// </summary>
		private int iSourceTypeIndex = -1;
		#endregion

		#region ITrl Members
		public int ImageIndex
		{
			get { return imageIndex; }
		}
		public int SelectedImageIndex
		{
			get { return imageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		public string HelpTopic
		{
			get
			{
				return "1003";
			}
		}

		public string HelpFile
		{
			get
			{
				return "Toad.chm";
			}
		}
		#endregion

		#region Filterable Members
		/// <summary>
		/// Returns null for any connection type other than DB2ZOS or DB2.
		/// </summary>
		public override System.Type FilterInfoType
		{
			get
			{
				if (Connection.Type == "DB2ZOS")
					return typeof(Quest.Toad.DB2.Filter.DistinctTypeFilterInfo);
				else if (Connection.Type == "DB2")
					return typeof(Quest.Toad.DB2.Filter.DistinctTypeFilterInfoLUW);
				else
					return null;
			}
		}

		protected override object EncapsulateData(object data)
		{
			return new FilterLiveCache(this, data);
		}
		#endregion

		#region ITrlTypeExtended

		/// <summary>
		/// Reported as available in every schema, but SupportsAllSchemas is false, so listing stays
		/// tied to one schema.
		/// </summary>
		public bool AvailableInSchema(string schema)
		{
			return true;
		}

		public bool SupportsAllSchemas
		{
			get { return false; }
		}

		public bool SupportsColumnCategories
		{
			get { return false; }
		}

		public bool InSchema
		{
			get { return true; }
		}

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}
		#endregion
	}
}
