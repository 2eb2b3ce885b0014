/*
 * Holds the editable settings of a DB2 distinct type for a property grid: the attributes give each
 * setting its caption, category and order, and PropertyFilter decides which settings appear and
 * clamps Length and PrecisionInt as it does so. An instance is either built blank around a
 * connection or filled from a DistinctTypePropertyTrl, whose catalog strings are parsed into enums
 * and integers. Connection.Version is read almost everywhere. It decides whether SourceDataType or
 * SourceDataTypeV9 is the active type, and which array, associative-index and type-rule settings
 * exist. The Check methods return false with a message in their ref argument, and Clone copies the
 * current settings into a new instance.
 */
namespace Quest.Toad.DB2.Doe.UDDT
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using Quest.Toad.Db;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using Quest.Toad.Trl.Simple;
	using Quest.Toad.DB2.Trl.DistinctType;
	using Quest.Toad.GlobalizedProperties;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.Exceptions;

	[XmlRoot(ElementName="UDDT")]
	public sealed class UDDTProperty : BaseObjectProperties, ICloneable
	{
		/// <summary>
		/// Leaves Connection unassigned, so Connection must be set before Precision, PropertyFilter
		/// or any Check method runs, because all of them read Connection.Version.
		/// </summary>
		public UDDTProperty()
		{
			SourceDataType = BuildInType.INTEGER;
			SourceDataTypeV9 = BuildInTypeV9.INTEGER;
			Unit = SizeUnit.None;
			ArrayIndexDataTypeV97 = BuildInAssociativeType.INTEGER;
		}

		/// <summary>
		/// Chains to the connection constructor first, so the INTEGER and None defaults stay in
		/// place for anything the version checks below skip.
		/// </summary>
		public UDDTProperty(DistinctTypePropertyTrl trl) : this(trl.Connection)
		{
			Connection = trl.Connection;
			Comment = trl.Comment;
			Published = trl.Published;
			Schema = trl.Schema;
			Module = trl.Parser.TryGetNotEmptyExtra(0);
			Name = trl.DistinctTypeName;
			MetaType = trl.MetaType;
			ForBitData = trl.ForBitData;
			// The catalog values are read only from the version that has them: array length from
			// V95, associative index from V97, and type rules, nulls and constraint from V105.
			if (Connection.Version >= Constants.Versions.V95)
			{
				ArrayLength = trl.ArrayLength;
			}
			if (Connection.Version >= Constants.Versions.V97 && MetaType == DistinctTypePropertyTrl.AssociatedMetaName)
			{
				ArrayIndexTypeLength = trl.ArrayIndexTypeLength;
				// Index type names other than INTEGER or VARCHAR leave the INTEGER default set by
				// the chained constructor.
				switch (trl.ArrayIndexTypeName.Trim().ToUpperInvariant())
				{
					case "INTEGER":
						ArrayIndexDataTypeV97 = BuildInAssociativeType.INTEGER;
						break;
					case "VARCHAR":
						ArrayIndexDataTypeV97 = BuildInAssociativeType.VARCHAR;
						break;
				}
			}
			// Normalised once here, so the DATALINK test and GetBuildInType both compare against
			// upper-case names without padding.
			string inType = trl.SourceDataType.Trim().ToUpperInvariant();
			if (inType == "DATALINK")
			{
				Length = 200;
			}
			else
			{
				Length = Int32.Parse(trl.Length);
			}
			// PrecisionInt and ScaleInt must be set before GetBuildInType runs, because its
			// DECFLOAT and TIMESTAMP cases overwrite PrecisionInt from these values; Int32.Parse
			// throws if Length or Scale is not numeric.
			PrecisionInt = Int32.Parse(trl.Length);
			ScaleInt = Int32.Parse(trl.Scale);
			SourceDataType = GetBuildInType(inType);
			// The V9 type is derived here, so on either kind of connection both type properties
			// start out consistent.
			SourceDataTypeV9 = BuildInTypeToBuildInTypeV9.ToBuildInTypeV9(SourceDataType);
			if (Connection.Version >= Constants.Versions.V105)
			{
				TypeRules = trl.TypeRules;
				Nulls = trl.Nulls;
				ConstraintText = trl.ConstraintText;
			}
		}

		public UDDTProperty(IConnection connection)
		{
			SourceDataType = BuildInType.INTEGER;
			SourceDataTypeV9 = BuildInTypeV9.INTEGER;
			Unit = SizeUnit.None;
			ArrayIndexDataTypeV97 = BuildInAssociativeType.INTEGER;
			Connection = connection;
		}

		/// <summary>
		/// Maps an upper-case catalog type name to BuildInType and adjusts PrecisionInt for some
		/// types; unmatched names, REFERENCE among them, fall back to INTEGER.
		/// </summary>
		private BuildInType GetBuildInType(string intype)
		{
			BuildInType dataType = BuildInType.INTEGER;
			switch (intype)
			{
				case "BIGINT":
					dataType = BuildInType.BIGINT;
					break;
				case "BLOB":
					dataType = BuildInType.BLOB;
					break;
				case "CHARACTER":
					dataType = BuildInType.CHARACTER;
					break;
				case "CLOB":
					dataType = BuildInType.CLOB;
					break;
				case "DATALINK":
					dataType = BuildInType.DATALINK;
					break;
				case "DATE":
					dataType = BuildInType.DATE;
					break;
				case "DBCLOB":
					dataType = BuildInType.DBCLOB;
					break;
				case "DECFLOAT":
					// The catalog length of a DECFLOAT is its byte size: 8 bytes gives precision
					// 16, and any other value gives 34.
					dataType = BuildInType.DECFLOAT;
					if (PrecisionInt == 8)
						PrecisionInt = 16;
					else
						PrecisionInt = 34;
					break;
				case "DECIMAL":
					dataType = BuildInType.DECIMAL;
					break;
				case "DOUBLE":
					dataType = BuildInType.DOUBLE;
					break;
				case "GRAPHIC":
					dataType = BuildInType.GRAPHIC;
					break;
				case "INTEGER":
					dataType = BuildInType.INTEGER;
					break;
				case "LONG VARCHAR":
					dataType = BuildInType.LONG_VARCHAR;
					break;
				case "LONG VARGRAPHIC":
					dataType = BuildInType.LONG_VARGRAPHIC;
					break;
				case "REAL":
					dataType = BuildInType.REAL;
					break;
				case "SMALLINT":
					dataType = BuildInType.SMALLINT;
					break;
				case "TIME":
					dataType = BuildInType.TIME;
					break;
				case "TIMESTAMP":
					dataType = BuildInType.TIMESTAMP;
					// From V97 the timestamp's fractional-second digits arrive in ScaleInt, so
					// they are copied into PrecisionInt, where the Precision property reads them.
					if (Connection.Version >= Constants.Versions.V97)
					{
						PrecisionInt = ScaleInt;
					}
					break;
				case "VARCHAR":
					dataType = BuildInType.VARCHAR;
					break;
				case "VARGRAPHIC":
					dataType = BuildInType.VARGRAPHIC;
					break;
				default:
					break;
			}
			return dataType;
		}

		/// <summary>
		/// Only a VARCHAR index takes a length, so PropertyFilter hides ArrayIndexTypeLength for
		/// INTEGER.
		/// </summary>
		private bool IsLengthAcceptable(BuildInAssociativeType inType)
		{
			switch (inType)
			{
				case BuildInAssociativeType.VARCHAR:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Used only by Clone.
		/// </summary>
		private UDDTProperty(IConnection connection, string name, string schema, string module, BuildInType sourceDataType, Int32 length, Int32 precision, Int32 scale, bool forBitData, SizeUnit unit, string comment, bool published, string metaType, int arrayLength, BuildInAssociativeType sourceArrayDataType, int sourceAssosArrayLength, TypeRulesInd typeRules, bool nulls, string constraint)
		{
			Connection = connection;
			Name = name;
			Schema = schema;
			Module = module;
			SourceDataType = sourceDataType;
			SourceDataTypeV9 = BuildInTypeToBuildInTypeV9.ToBuildInTypeV9(SourceDataType);
			Length = length;
			PrecisionInt = precision;
			ScaleInt = scale;
			ForBitData = forBitData;
			Unit = unit;
			Comment = comment;
			Published = published;
			MetaType = metaType;
			ArrayLength = arrayLength;
			_originalLength = length;
			ArrayIndexDataTypeV97 = sourceArrayDataType;
			ArrayIndexTypeLength = sourceAssosArrayLength;
			TypeRules = typeRules;
			Nulls = nulls;
			ConstraintText = constraint;
		}

		[Browsable(false)]
		public string Schema { get; set; }

		[Browsable(false)]
		public string Module { get; set; }

		[Browsable(false)]
		public string Name { get; set; }

		[Browsable(false)]
		[PropertyChange(true)]
		public string MetaType { get; set; }

		/// <summary>
		/// Converts Length to bytes according to Unit, widening to long and capping at
		/// Int32.MaxValue; 1 Mb gives 1048576, while 2 Gb gives 2147483648, which is capped to
		/// 2147483647.
		/// </summary>
		[Browsable(false)]
		public int LengthInt
		{
			get
			{
				switch (Unit)
				{
					case SizeUnit.Kb:
						return (int)Math.Min((long)Length * 1024, Int32.MaxValue);
					case SizeUnit.Mb:
						return (int)Math.Min((long)Length * 1024 * 1024, Int32.MaxValue);
					case SizeUnit.Gb:
						return (int)Math.Min((long)Length * 1024 * 1024 * 1024, Int32.MaxValue);
					default:
						return Length;
				}
			}
		}


		/// <summary>
		/// SourceDataType and SourceDataTypeV9 share a caption and order; PropertyFilter shows the
		/// first below V9 and the second from V9 on.
		/// </summary>
		[GlobalizedName("Source datatype")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public BuildInType SourceDataType { get; set; }

		[GlobalizedName("Source datatype")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public BuildInTypeV9 SourceDataTypeV9 { get; set; }

		[GlobalizedName("Type rules")]
		[GlobalizedCategory("Rules")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public TypeRulesInd TypeRules { get; set; }

		[GlobalizedName("Constraint")]
		[GlobalizedCategory("Rules")]
		[PropertyOrder(3)]
		public String ConstraintText { get; set; }

		[GlobalizedName("Nulls")]
		[GlobalizedCategory("Rules")]
		[PropertyOrder(4)]
		public bool Nulls { get; set; }

		[GlobalizedName("Length")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(5)]
		public Int32 Length { get; set; }

		[GlobalizedName("Unit")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(6)]
		public SizeUnit Unit { get; set; }

		/// <summary>
		/// Backing number for Precision; it can be written only inside this class, through
		/// Precision, the constructors and PropertyFilter's clamping.
		/// </summary>
		[Browsable(false)]
		public int PrecisionInt { get; private set; }

		[GlobalizedName("Precision")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(3)]
		public String Precision
		{
			get
			{
				// From V97 a timestamp precision of 0 is a real value and is shown as "0"; for
				// other types 0 means unset and is shown as empty.
				if (Connection.Version >= Constants.Versions.V97 && SourceDataTypeV9 == BuildInTypeV9.TIMESTAMP)
				{
					return PrecisionInt.ToString();
				}
				if (PrecisionInt != 0)
				{
					return PrecisionInt.ToString();
				}
				return string.Empty;
			}
			set
			{
				// From V95, setting a TIMESTAMP or DECFLOAT precision also rewrites Length, so
				// Length stays consistent with the precision.
				if (Connection.Version < Constants.Versions.V95)
				{
					PrecisionInt = GetInt(value);
				}
				else
				{
					if (SourceDataTypeV9 == BuildInTypeV9.TIMESTAMP)
					{
						// An empty timestamp precision becomes 6, which maps to a Length of 10.
						if (value == string.Empty)
						{
							PrecisionInt = 6;
						}
						else
						{
							PrecisionInt = GetInt(value);
						}
						Length = GetTimestampColumnLength(PrecisionInt);
					}
					else if (SourceDataTypeV9 == BuildInTypeV9.DECFLOAT)
					{
						// DECFLOAT has only two sizes, so the input is rounded up to one of them:
						// "10" gives precision 16 and Length 8, "20" gives 34 and Length 16, and
						// an empty value, parsed as 0, gives 16.
						PrecisionInt = GetInt(value);
						if (PrecisionInt <= 16)
						{
							PrecisionInt = 16;
							Length = 8;
						}
						else
						{
							PrecisionInt = 34;
							Length = 16;
						}
					}
					else
					{
						PrecisionInt = GetInt(value);
					}
				}
			}
		}

		[GlobalizedName("Datatype")]
		[GlobalizedCategory("Array index")]
		[PropertyOrder(6)]
		[PropertyChange(true)]
		public BuildInAssociativeType ArrayIndexDataTypeV97 { get; set; }

		[GlobalizedName("Length")]
		[GlobalizedCategory("Array index")]
		[PropertyOrder(7)]
		public int ArrayIndexTypeLength { get; set; }

		[GlobalizedName("Scale")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(4)]
		public String Scale
		{
			get
			{
				if (ScaleInt != 0)
				{
					return ScaleInt.ToString();
				}
				return string.Empty;
			}
			set { ScaleInt = GetInt(value); }
		}

		[Browsable(false)]
		public int ScaleInt { get; set; }

		[GlobalizedName("Array length")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(7)]
		public int ArrayLength { get; set; }
		[Browsable(false)]
		public bool UseTemporaryTables { get; set; }

		[GlobalizedName("For bit data")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(6)]
		public bool ForBitData { get; set; }

		[GlobalizedName("Comment")]
		[GlobalizedCategory("Miscellaneous")]
		[PropertyOrder(10)]
		public string Comment { get; set; }

		[GlobalizedName("Published")]
		[GlobalizedCategory("Miscellaneous")]
		[PropertyOrder(11)]
		public bool Published { get; set; }

		/// <summary>
		/// Below V97 every timestamp is 10 bytes; from V97 it is 7 bytes plus one per two
		/// fractional digits, so 0 gives 7, 3 gives 9 and 12 gives 13.
		/// </summary>
		public int GetTimestampColumnLength(int pPrecision)
		{
			if (Connection.Version < Constants.Versions.V97)
			{
				return 10;
			}
			int returnValue;
			switch (pPrecision)
			{
				case 0:
					returnValue = 7;
					break;
				case 1:
				case 2:
					returnValue = 8;
					break;
				case 3:
				case 4:
					returnValue = 9;
					break;
				case 5:
				case 6:
					returnValue = 10;
					break;
				case 7:
				case 8:
					returnValue = 11;
					break;
				case 9:
				case 10:
					returnValue = 12;
					break;
				case 11:
				case 12:
					returnValue = 13;
					break;
				// Precisions outside 0 to 12 fall back to 10, the same as precision 5 or 6.
				default:
					returnValue = 10;
					break;
			}
			return returnValue;
		}

		/// <summary>
		/// Null or empty input yields 0 and zero itself is accepted; non-numeric, overflowing and
		/// negative input all end in the catch and surface as an InformationException.
		/// </summary>
		public static int GetInt(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return 0;
			}
			try
			{
				int returnValue = Int32.Parse(value);
				// Throwing here sends negatives into the same catch as parse failures, so every
				// rejected input produces one message.
				if (returnValue < 0)
					throw new Exception("dummy");
				return returnValue;
			}
			catch
			{
				throw new InformationException(SystemIcons.Error, string.Format(GlobalString.ValidValueIsIntegerInTheRange, 1, Int32.MaxValue));
			}
		}

		/// <summary>
		/// Each unit has a bound equal to the same 2-gigabyte ceiling: 2097152 K = 2048 M = 2 G. A
		/// length of 0 fails in every unit, and an unknown unit fails as well.
		/// </summary>
		private bool checkLOBSize()
		{
			long nLengthLong = Length;
			switch (Unit)
			{
				case SizeUnit.None:
					return 0 < nLengthLong && (nLengthLong <= MAX_LOB);
				case SizeUnit.Kb:
					return 0 < nLengthLong && (nLengthLong <= 2097152);
				case SizeUnit.Mb:
					return 0 < nLengthLong && (nLengthLong <= 2048);
				case SizeUnit.Gb:
					return 0 < nLengthLong && (nLengthLong <= 2);
				default:
					return false;
			}
		}

		/// <summary>
		/// Same scheme as checkLOBSize at half the ceiling: 1048576 K = 1024 M = 1 G, or MAX_DBCLOB
		/// when no unit is given.
		/// </summary>
		private bool checkDBCLOBSize()
		{
			long nLengthLong = Length;
			switch (Unit)
			{
				case SizeUnit.None:
					return 0 < nLengthLong && (nLengthLong <= MAX_DBCLOB);
				case SizeUnit.Kb:
					return 0 < nLengthLong && (nLengthLong <= 1048576);
				case SizeUnit.Mb:
					return 0 < nLengthLong && (nLengthLong <= 1024);
				case SizeUnit.Gb:
					return 0 < nLengthLong && (nLengthLong <= 1);
				default:
					return false;
			}
		}

		/// <summary>
		/// Validates Length for the active type and writes error only when the check fails; a
		/// length of 0 passes for the fixed-bound types, and types not listed pass unchecked.
		/// </summary>
		public bool CheckLength(ref string error)
		{
			BuildInType dataType;
			// Below V9 the plain enum is the edited one; from V9 the V9 enum is converted back, so
			// a single switch serves both.
			if (Connection.Version < Constants.Versions.V9)
			{
				dataType = SourceDataType;
			}
			else
			{
				dataType = BuildInTypeToBuildInTypeV9.ToBuildInType(SourceDataTypeV9);
			}
			switch (dataType)
			{
				case BuildInType.CHARACTER:
					if (Length < 0 || Length > DatatypeLimits.MaxCharSize(Connection.Version))
					{
						error = String.Format(GlobalString.LengthMustBeBetween1And_0_InclusiveOrEmpty, DatatypeLimits.MaxCharSize(Connection.Version));
						return false;
					}
					break;
				case BuildInType.BLOB:
				case BuildInType.CLOB:
					if (!checkLOBSize())
					{
						error = GlobalString.LengthOfLOBCanBeUpTo2Gigabytes;
						return false;
					}
					break;
				case BuildInType.DBCLOB:
					if (!checkDBCLOBSize())
					{
						error = GlobalString.LengthOfDBLOBCanBeUpTo1073741823bytes;
						return false;
					}
					break;
				case BuildInType.DATALINK:
					if (Length < 0 || Length > MAX_DATALINK)
					{
						error = GlobalString.DATALINKLengthIsLimitedTo200;
						return false;
					}
					break;
				case BuildInType.VARCHAR:
					if (Length < 0 || Length > MAX_VARCHAR)
					{
						error = String.Format(GlobalString.VARCHARLengthCanBeUpTo_0, MAX_VARCHAR);
						return false;
					}
					break;
				case BuildInType.GRAPHIC:
					if (Length < 0 || Length > MAX_GRAPHIC)
					{
						error = GlobalString.LengthMustBeBetween1And127Inclusive;
						return false;
					}
					break;
				case BuildInType.VARGRAPHIC:
					if (Length < 0 || Length > MAX_VARGRAPHIC)
					{
						error = String.Format(GlobalString.VARGRAPHICLengthCanBeUpTo_0, MAX_VARGRAPHIC);
						return false;
					}
					break;
			}
			return true;
		}

		/// <summary>
		/// Only a VARCHAR index is checked against MAX_VARCHAR; an INTEGER index always passes.
		/// </summary>
		public bool CheckAssotiativeLength(ref string error)
		{
			BuildInAssociativeType dataType = ArrayIndexDataTypeV97;
			switch (dataType)
			{
				case BuildInAssociativeType.VARCHAR:
					if (ArrayIndexTypeLength < 0 || ArrayIndexTypeLength > MAX_VARCHAR)
					{
						error = String.Format(GlobalString.VARCHARLengthCanBeUpTo_0, MAX_VARCHAR);
						return false;
					}
					break;
			}
			return true;
		}

		/// <summary>
		/// Unlike CheckLength, error is assigned before the result is known, so callers must read
		/// it only when false is returned.
		/// </summary>
		public bool CheckPrecision(ref string error)
		{
			if (SourceDataType == BuildInType.DECIMAL && Connection.Version < Constants.Versions.V9)
			{
				error = GlobalString.TheMaximumPrecisionIs31;
				return 0 < PrecisionInt && PrecisionInt <= MAX_PRECISION;
			}
			if (SourceDataTypeV9 == BuildInTypeV9.DECIMAL && Connection.Version >= Constants.Versions.V9)
			{
				error = GlobalString.TheMaximumPrecisionIs31;
				return 0 < PrecisionInt && PrecisionInt <= MAX_PRECISION;
			}
			if (SourceDataTypeV9 == BuildInTypeV9.TIMESTAMP && Connection.Version >= Constants.Versions.V97)
			{
				error = GlobalString.TheMaximumPrecisionIs12;
				// Timestamp precision may be 0, but DECIMAL precision must be at least 1.
				return 0 <= PrecisionInt && PrecisionInt <= MAX_TIMESTAMP_PRECISION;
			}
			if (SourceDataTypeV9 == BuildInTypeV9.DECFLOAT && Connection.Version >= Constants.Versions.V95)
			{
				error = GlobalString.TheMaximumPrecisionIs34;
				// Only an upper bound is tested for DECFLOAT, since the Precision setter already
				// limits it to 16 or 34.
				return PrecisionInt <= MAX_DECFLOAT_PRECISION;
			}
			return true;
		}

		/// <summary>
		/// Scale must lie between 0 and the precision, inclusive, and is checked only for DECIMAL;
		/// as in CheckPrecision, error is set even when the check passes.
		/// </summary>
		public bool CheckScale(ref string error)
		{
			if (SourceDataType == BuildInType.DECIMAL && Connection.Version < Constants.Versions.V9)
			{
				error = GlobalString.TheScaleHasToBeLessThanPrecision;
				return 0 <= ScaleInt && ScaleInt <= PrecisionInt;
			}
			if (SourceDataTypeV9 == BuildInTypeV9.DECIMAL && Connection.Version >= Constants.Versions.V9)
			{
				error = GlobalString.TheScaleHasToBeLessThanPrecision;
				return 0 <= ScaleInt && ScaleInt <= PrecisionInt;
			}
			return true;
		}

		/// <summary>
		/// Upper bounds shared by CheckLength, CheckAssotiativeLength and the clamping in
		/// PropertyFilter.
		/// </summary>
		public static Int32 MAX_DBCLOB = 1073741823;
		public static Int32 MAX_LOB = 2147483647;
		public static Int32 MAX_DATALINK = 200;
		public static Int32 MAX_VARCHAR = 32672;
		public static Int32 MAX_GRAPHIC = 127;
		public static Int32 MAX_VARGRAPHIC = 16350;
		/// <summary>
		/// Precision limits used by CheckPrecision and PropertyFilter.
		/// </summary>
		private static int MAX_PRECISION = 31;
		private static int MAX_DECFLOAT_PRECISION = 34;
		private static int MAX_TIMESTAMP_PRECISION = 12;
		private Int32 _originalLength;

		public enum BuildInType
		{
			[GlobalizedName("BIGINT")]
			BIGINT,
			[GlobalizedName("BLOB")]
			BLOB,
			[GlobalizedName("CHARACTER")]
			CHARACTER,
			[GlobalizedName("CLOB")]
			CLOB,
			[GlobalizedName("DATE")]
			DATE,
			[GlobalizedName("DECFLOAT")]
			DECFLOAT,
			[GlobalizedName("DECIMAL")]
			DECIMAL,
			[GlobalizedName("DOUBLE")]
			DOUBLE,
			[GlobalizedName("INTEGER")]
			INTEGER,
			[GlobalizedName("LONG VARCHAR")]
			LONG_VARCHAR,
			[GlobalizedName("REAL")]
			REAL,
			[GlobalizedName("REFERENCE")]
			REFERENCE,
			[GlobalizedName("SMALLINT")]
			SMALLINT,
			[GlobalizedName("TIME")]
			TIME,
			[GlobalizedName("TIMESTAMP")]
			TIMESTAMP,
			[GlobalizedName("VARCHAR")]
			VARCHAR,
			[GlobalizedName("DBCLOB")]
			DBCLOB,
			[GlobalizedName("GRAPHIC")]
			GRAPHIC,
			[GlobalizedName("VARGRAPHIC")]
			VARGRAPHIC,
			[GlobalizedName("LONG VARGRAPHIC")]
			LONG_VARGRAPHIC,
			[GlobalizedName("DATALINK")]
			DATALINK
		};

		/// <summary>
		/// Same members as BuildInType minus REFERENCE and DATALINK, so from V9 those two cannot be
		/// chosen in the grid.
		/// </summary>
		public enum BuildInTypeV9
		{
			[GlobalizedName("BIGINT")]
			BIGINT,
			[GlobalizedName("BLOB")]
			BLOB,
			[GlobalizedName("CHARACTER")]
			CHARACTER,
			[GlobalizedName("CLOB")]
			CLOB,
			[GlobalizedName("DATE")]
			DATE,
			[GlobalizedName("DECFLOAT")]
			DECFLOAT,
			[GlobalizedName("DECIMAL")]
			DECIMAL,
			[GlobalizedName("DOUBLE")]
			DOUBLE,
			[GlobalizedName("INTEGER")]
			INTEGER,
			[GlobalizedName("LONG VARCHAR")]
			LONG_VARCHAR,
			[GlobalizedName("REAL")]
			REAL,
			[GlobalizedName("SMALLINT")]
			SMALLINT,
			[GlobalizedName("TIME")]
			TIME,
			[GlobalizedName("TIMESTAMP")]
			TIMESTAMP,
			[GlobalizedName("VARCHAR")]
			VARCHAR,
			[GlobalizedName("DBCLOB")]
			DBCLOB,
			[GlobalizedName("GRAPHIC")]
			GRAPHIC,
			[GlobalizedName("VARGRAPHIC")]
			VARGRAPHIC,
			[GlobalizedName("LONG VARGRAPHIC")]
			LONG_VARGRAPHIC
		};

		public enum BuildInAssociativeType
		{
			[GlobalizedName("INTEGER")]
			INTEGER,
			[GlobalizedName("VARCHAR")]
			VARCHAR
		};
		public enum TypeRulesInd
		{
			[GlobalizedName("Default")]
			Default,
			[GlobalizedName("Strong")]
			Strong,
			[GlobalizedName("Weak")]
			Weak
		};

		/// <summary>
		/// Returns true to show a property; asking about Length or Precision also clamps the stored
		/// value to the type's maximum, so merely displaying the grid can change the data.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			BuildInType dataType;
			if (Connection.Version < Constants.Versions.V9)
			{
				dataType = SourceDataType;
			}
			else
			{
				dataType = BuildInTypeToBuildInTypeV9.ToBuildInType(SourceDataTypeV9);
			}
			// Property names not matched below are always shown.
			switch (property.Name)
			{
				case "TypeRules":
					return (Connection.Version >= Constants.Versions.V105);
				case "Nulls":
				case "ConstraintText":
					return (Connection.Version >= Constants.Versions.V105 && TypeRules == TypeRulesInd.Weak);
				case "SourceDataType":
					return (Connection.Version < Constants.Versions.V9);
				case "SourceDataTypeV9":
					return (Connection.Version >= Constants.Versions.V9);
				case "Length":
					// Every time the editor asks about Length, the length as it stands before
					// clamping is kept in _originalLength.
					_originalLength = Length;
					// A stored length above the limit is lowered to it: a VARCHAR with Length
					// 40000 becomes 32672.
					if (dataType == BuildInType.CHARACTER && Length > DatatypeLimits.MaxCharSize(Connection.Version))
					{
						Length = DatatypeLimits.MaxCharSize(Connection.Version);
					}
					if (dataType == BuildInType.DATALINK && Length > 200)
					{
						Length = 200;
					}
					if (dataType == BuildInType.VARCHAR && Length > MAX_VARCHAR)
					{
						Length = MAX_VARCHAR;
					}
					if (dataType == BuildInType.GRAPHIC && Length > MAX_GRAPHIC)
					{
						Length = MAX_GRAPHIC;
					}
					if (dataType == BuildInType.VARGRAPHIC && Length > MAX_VARGRAPHIC)
					{
						Length = MAX_VARGRAPHIC;
					}
					if (dataType == BuildInType.DBCLOB && Length > MAX_DBCLOB)
					{
						Length = MAX_DBCLOB;
					}
					if (dataType == BuildInType.BLOB && Length > MAX_LOB)
					{
						Length = MAX_LOB;
					}
					// Before V9 DATALINK also has an editable length; from V9 it is left out,
					// because the V9 type list has no DATALINK.
					if (Connection.Version < Constants.Versions.V9)
					{
						switch (dataType)
						{
							case BuildInType.CHARACTER:
							case BuildInType.VARCHAR:
							case BuildInType.BLOB:
							case BuildInType.CLOB:
							case BuildInType.DATALINK:
							case BuildInType.DBCLOB:
							case BuildInType.GRAPHIC:
							case BuildInType.VARGRAPHIC:
								return true;
							default:
								return false;
						}
					}
					switch (dataType)
					{
						case BuildInType.CHARACTER:
						case BuildInType.VARCHAR:
						case BuildInType.BLOB:
						case BuildInType.CLOB:
						case BuildInType.DBCLOB:
						case BuildInType.GRAPHIC:
						case BuildInType.VARGRAPHIC:
							return true;
						default:
							return false;
					}
				// Only LOB types take a K, M or G unit.
				case "Unit":
					switch (dataType)
					{
						case BuildInType.BLOB:
						case BuildInType.CLOB:
						case BuildInType.DBCLOB:
							return true;
						default:
							return false;
					}
				// Precision is clamped first, then shown according to version: DECIMAL only below
				// V95, DECFLOAT added at V95, TIMESTAMP added at V97.
				case "Precision":
					if (dataType == BuildInType.DECIMAL && PrecisionInt > MAX_PRECISION)
					{
						PrecisionInt = MAX_PRECISION;
					}
					if (dataType == BuildInType.DECFLOAT && PrecisionInt > MAX_DECFLOAT_PRECISION)
					{
						PrecisionInt = MAX_DECFLOAT_PRECISION;
					}
					if (Connection.Version < Constants.Versions.V95)
					{
						return dataType == BuildInType.DECIMAL;
					}
					if (Connection.Version < Constants.Versions.V97)
					{
						return (dataType == BuildInType.DECIMAL || dataType == BuildInType.DECFLOAT);
					}
					return (dataType == BuildInType.DECIMAL || dataType == BuildInType.DECFLOAT
						|| dataType == BuildInType.TIMESTAMP);
				case "Scale":
					return dataType == BuildInType.DECIMAL;
				case "ForBitData":
					return (dataType == BuildInType.CHARACTER || dataType == BuildInType.VARCHAR);
				// Array length and index settings depend on MetaType alone, not on the version.
				case "ArrayLength":
					return MetaType == DistinctTypePropertyTrl.ArrayMetaName;
				case "ArrayIndexDataTypeV97":
					return MetaType == DistinctTypePropertyTrl.AssociatedMetaName;
				case "ArrayIndexTypeLength":
					return MetaType == DistinctTypePropertyTrl.AssociatedMetaName && IsLengthAcceptable(ArrayIndexDataTypeV97);
				// Comment and Published are mutually exclusive: a type without a Module shows
				// Comment, a type inside one shows Published.
				case "Comment":
					return string.IsNullOrEmpty(Module);
				case "Published":
					return !string.IsNullOrEmpty(Module);
			}
			return true;
		}

		/// <summary>
		/// Copies every editable setting, including SourceDataTypeV9.
		/// </summary>
		public object Clone()
		{
			// The private constructor derives SourceDataTypeV9 from SourceDataType, but the
			// setters never keep the two in step, so the next line copies the current V9 value to
			// keep the edited one.
			UDDTProperty copy = new UDDTProperty(Connection, Name, Schema, Module, SourceDataType, Length, PrecisionInt, ScaleInt, ForBitData, Unit, Comment, Published, MetaType, ArrayLength, ArrayIndexDataTypeV97, ArrayIndexTypeLength, TypeRules, Nulls, ConstraintText);
			copy.SourceDataTypeV9 = SourceDataTypeV9;
			return copy;
		}
	}
}
