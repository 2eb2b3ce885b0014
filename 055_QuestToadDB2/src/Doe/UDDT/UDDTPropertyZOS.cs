/*
 * Holds the editable settings of a DB2 for z/OS distinct, array or associative array type for a
 * property-grid editor, and converts between two built-in type enums of UDDTProperty. An instance
 * is filled in one of three ways: from a parsed definition object, which turns length, scale,
 * subtype and encoding text into typed fields; from per-connection defaults; or by Clone.
 * PropertyFilter decides which properties are shown, mostly from the source data type name and the
 * meta type. Along the way it also clamps Length and precision and resets SubType and
 * EncodingScheme. The Check methods validate length, precision, scale and index length against the
 * MAX limits and report a failure through a ref error string.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.UDDT
{
	/// <summary>
	/// Converts by member name, so a value survives only if the target enum has a member with the
	/// same name; Enum.Parse throws ArgumentException otherwise.
	/// </summary>
	public static class BuildInTypeToBuildInTypeV9
	{
		public static UDDTProperty.BuildInTypeV9 ToBuildInTypeV9(this UDDTProperty.BuildInType type )
		{
			return (UDDTProperty.BuildInTypeV9) Enum.Parse(typeof(UDDTProperty.BuildInTypeV9 ), type.ToString());
		}

		public static UDDTProperty.BuildInType ToBuildInType( this UDDTProperty.BuildInTypeV9 type)
		{
			return (UDDTProperty.BuildInType) Enum.Parse(typeof(UDDTProperty.BuildInType), type.ToString());
		}

	}
	/// <summary>
	/// Serialized to XML under the root element UDDT; members marked XmlIgnore, such as
	/// SourceTypeList, are left out.
	/// </summary>
	[XmlRoot(ElementName = "UDDT")]
	public sealed class UDDTPropertyZOS : BaseObjectProperties, ICloneable
	{
		#region Enum and Constants

		/// <summary>
		/// Data types allowed for the index of an associative array; the ITrl constructor maps only
		/// the names INTEGER and VARCHAR onto it.
		/// </summary>
		public enum BuildInAssociativeType
		{
			[GlobalizedName("INTEGER")]
			INTEGER = 0,
			[GlobalizedName("VARCHAR")]
			VARCHAR = 1
		}

		/// <summary>
		/// NONE has an empty display name, so the grid shows a blank when no encoding is set; the
		/// ITrl constructor falls back to it for any text other than ASCII, EBCDIC or UNICODE.
		/// </summary>
		public enum zOS_EncodingScheme
		{
			[GlobalizedName("")]
			NONE = 0,
			[GlobalizedName("ASCII")]
			ASCII = 1,
			[GlobalizedName("EBCDIC")]
			EBCDIC = 2,
			[GlobalizedName("UNICODE")]
			UNICODE = 3
		}

		public enum zOS_SubType
		{
			[GlobalizedName("")]
			NONE = 0,
			[GlobalizedName("SBCS")]
			SBCS = 1,
			[GlobalizedName("MIXED")]
			MIXED = 2,
			[GlobalizedName("BIT")]
			BIT = 3
		}

		/// <summary>
		/// Same as zOS_SubType but without BIT, used for CLOB, so FOR BIT DATA maps to NONE here.
		/// </summary>
		public enum zOS_SubType_CLOB
		{
			[GlobalizedName("")]
			NONE = 0,
			[GlobalizedName("SBCS")]
			SBCS = 1,
			[GlobalizedName("MIXED")]
			MIXED = 2
		}


		/// <summary>
		/// Upper bounds used by the Check methods and by the Length clamping in PropertyFilter;
		/// MAX_LOB equals int.MaxValue, which is why LengthInt caps at it.
		/// </summary>
		public static int MAX_DBCLOB = 1073741823;
		public static int MAX_LOB = 2147483647;
		public static int MAX_CHAR = 255;
		public static int MAX_VARGRAPHIC = 16352;
		public static int MAX_VARCHAR = 32704;
		public static int MAX_GRAPHIC = 127;
		/// <summary>
		/// Precision limits for DECIMAL and DECFLOAT, enforced by the Precision setter,
		/// CheckPrecision and PropertyFilter.
		/// </summary>
		private static int MAX_PRECISION = 31;
		private static int MAX_DECFLOAT_PRECISION = 34;
		#endregion
		#region Private fields
		/// <summary>
		/// Length as recorded at construction and on each Length pass of PropertyFilter, before
		/// that pass clamps it.
		/// </summary>
		private int _originalLength;
		/// <summary>
		/// Backing value for Precision and PrecisionInt; for DECFLOAT it holds 16 or 34 digits
		/// while Length holds the matching 8 or 16 bytes.
		/// </summary>
		private int _precision;
		#endregion
		#region Constructors
		/// <summary>
		/// Fills the object from a parsed definition. trl must be a DistinctTypePropertyTrl,
		/// because the as cast gives null for any other type and the member access after it then
		/// throws. The chained constructor runs first, so any field not set here keeps its default,
		/// such as ArrayIndexDataType INTEGER.
		/// </summary>
		public UDDTPropertyZOS(ITrl trl) : this(trl.Connection)
		{
			this.Connection = trl.Connection;
			var trlObject = trl as DistinctTypePropertyTrl;
			this.Comment = trlObject.Comment;
			this.Schema = trlObject.Schema;
			this.Name = trlObject.DistinctTypeName;
			// The parser type text picks the meta type; anything other than the two array kinds is
			// treated as a plain distinct type.
			if (trl.Parser.Type == "ARRAYTYPE")
			{
				this.MetaType = DistinctTypePropertyTrl.ArrayMetaName;
			}
			else if(trl.Parser.Type == "ASSOCIATIVEARRAYTYPE")
			{
				this.MetaType = DistinctTypePropertyTrl.AssociatedMetaName;
			}
			else
			{ 
				this.MetaType = DistinctTypePropertyTrl.DistinctMetaName;
			}

			// Array length is read only for V11 and later connections; on earlier ones it stays 0.
			if(this.Connection.Version >= Constants.Versions.V11)
			{
				this.ArrayLength = trlObject.ArrayLength;
			}
			// int.Parse throws FormatException unless Length and Scale are plain integer text.
			// Precision starts equal to the length and is adjusted below for DECFLOAT and
			// TIMESTAMP.
			this.Length = int.Parse(trlObject.Length);
			this._originalLength = this.Length;
			this._precision = int.Parse(trlObject.Length);
			this.ScaleInt = int.Parse(trlObject.Scale);
			// The source type must be set here, before the switch on SourceDataType.Name below
			// reads it.
			this.SourceDataType = TabColumnTypeListTrl.GetTabColumnTypeTrl(trlObject.SourceDataType.Trim().ToUpperInvariant(), this.Connection);

			if (this.Connection.Version >= Constants.Versions.V11 && this.MetaType == DistinctTypePropertyTrl.AssociatedMetaName)
			{
				this.ArrayIndexTypeLength = trlObject.ArrayIndexTypeLength;
				// Any index type name other than INTEGER or VARCHAR leaves the INTEGER default
				// from the chained constructor.
				switch (trlObject.ArrayIndexTypeName.Trim().ToUpperInvariant())
				{
					case "INTEGER":
						{
							this.ArrayIndexDataType = BuildInAssociativeType.INTEGER;
							break;
						}
					case "VARCHAR":
						{
							this.ArrayIndexDataType = BuildInAssociativeType.VARCHAR;
							break;
						}
				}
			}
			switch (this.SourceDataType.Name)
			{
				case "DECFLOAT":
					{
						// DECFLOAT is stored by byte length: 8 bytes means 16 digits and any other
						// length means 34, so a length of 16 gives precision 34.
						this._precision = this._precision == 8 ? 16 : 34;
						break;
					}
				case "TIMESTAMP WITH TIME ZONE":
				case "TIMESTAMP":
					{
						// From V10 on, a timestamp's precision is taken from the scale; before V10
						// it stays equal to the length.
						if (this.Connection.Version >= Constants.Versions.V10)
						{
							this._precision = int.Parse(trlObject.Scale);
						}
						break;
					}
			}

		    // One subtype text sets both subtype properties, since PropertyFilter shows at most
		    // one of them for a given source type. FOR BIT DATA has no CLOB counterpart, so
		    // SubType_CLOB becomes NONE.
		    switch (trlObject.SubType)
		    {
		        case "FOR BIT DATA":
		            this.SubType = zOS_SubType.BIT;
		            this.SubType_CLOB = zOS_SubType_CLOB.NONE;
		            break;
		        case "FOR SBCS DATA":
		            this.SubType = zOS_SubType.SBCS;
		            this.SubType_CLOB = zOS_SubType_CLOB.SBCS;
		            break;
		        case "FOR MIXED DATA":
		            this.SubType = zOS_SubType.MIXED;
		            this.SubType_CLOB = zOS_SubType_CLOB.MIXED;
		            break;
		        default:
		            this.SubType = zOS_SubType.NONE;
		            this.SubType_CLOB = zOS_SubType_CLOB.NONE;
		            break;
		    }

		    switch (trlObject.EncodingScheme)
		    {
		        case "ASCII":
		            this.EncodingScheme = zOS_EncodingScheme.ASCII;
		            break;
		        case "EBCDIC":
		            this.EncodingScheme = zOS_EncodingScheme.EBCDIC;
		            break;
		        case "UNICODE":
		            this.EncodingScheme = zOS_EncodingScheme.UNICODE;
		            break;
		        default:
		            this.EncodingScheme = zOS_EncodingScheme.NONE;
		            break;
		    }
		}

		/// <summary>
		/// Builds an empty definition with INTEGER as both source type and index type, and no
		/// subtype, encoding or unit; the ITrl constructor chains here for these defaults.
		/// </summary>
		public UDDTPropertyZOS(IConnection connection)
		{
			this.Connection = connection;
			this.SubType_CLOB = zOS_SubType_CLOB.NONE;
			this.EncodingScheme = zOS_EncodingScheme.NONE;
			this.Unit = SizeUnit.None;
			this.SubType = zOS_SubType.NONE;
		  this.SourceDataType =
		    TabColumnTypeListTrl.GetTabColumnTypeTrl("INTEGER", this.Connection);
		  this.ArrayIndexDataType = BuildInAssociativeType.INTEGER;
		}

		/// <summary>
		/// Used only by Clone.
		/// </summary>
		private UDDTPropertyZOS(IConnection connection, string name, string schema, string sourceDataType,
				int length, int precision, int scale, int arrayLength, zOS_EncodingScheme encodingScheme, zOS_SubType subType, 
				zOS_SubType_CLOB subTypeClob, SizeUnit unit, string comment, string metatype,  BuildInAssociativeType sourceArrayDataType, int sourceAssosArrayLength)
		{
			// The source type is looked up again by name on this connection, and _originalLength
			// starts equal to the copied length.
			this.Connection = connection;
			this.Name = name;
			this.Schema = schema;
            this.SourceDataType = TabColumnTypeListTrl.GetTabColumnTypeTrl(sourceDataType, this.Connection);
			this.Length = length;
			this._precision = precision;
			this.ScaleInt = scale;
			this._originalLength = length;
			this.EncodingScheme = encodingScheme;
			this.SubType = subType;
			this.SubType_CLOB = subTypeClob;
			this.Unit = unit;
			this.Comment = comment;
			this.MetaType = metatype;
			this.ArrayLength = arrayLength;
			this.ArrayIndexDataType = sourceArrayDataType;
			this.ArrayIndexTypeLength = sourceAssosArrayLength;
		}
		#endregion
		#region Public properties
		[Browsable(false)]
		public string Schema { get; set; }
		[Browsable(false)]
		public string Name { get; set; }
		[Browsable(false), PropertyChange(true)]
		public string MetaType{get; set;}
		#endregion
		#region Non browsable properties
		/// <summary>
		/// Converts Length to bytes according to Unit. The product is computed as a long so it
		/// cannot overflow, then capped at MAX_LOB: 2 with Gb gives 2147483648, which becomes
		/// 2147483647. With no unit, Length is returned unchanged.
		/// </summary>
		[Browsable(false)]
		public int LengthInt
		{
			get
			{
				switch (this.Unit)
				{
					case SizeUnit.Kb:
						{
							return (int)Math.Min((long)this.Length * 1024, MAX_LOB);
						}
					case SizeUnit.Mb:
						{
							return (int)Math.Min((long)this.Length * 1024 * 1024, MAX_LOB);
						}
					case SizeUnit.Gb:
						{
							return (int)Math.Min((long)this.Length * 1024 * 1024 * 1024, MAX_LOB);
						}
					default:
						{
							return this.Length;
						}
				}
			}
		}

		[Browsable(false)]
		public int PrecisionInt
		{
			get { return this._precision; }
		}

		[Browsable(false)]
		public int ScaleInt { get; set; }


		#endregion
		#region Private methods
		/// <summary>
		/// Delegates to UDDTProperty.GetInt, which turns the text given to the Precision and Scale
		/// setters into an int.
		/// </summary>
		private int GetInt(string value)
		{
			return UDDTProperty.GetInt(value); ;
		}

		/// <summary>
		/// True when Length in the chosen Unit is positive and at most 2 GB: 2147483647 bytes,
		/// 2097152 Kb, 2048 Mb or 2 Gb. Zero, negative values and any unit outside these four cases
		/// fail.
		/// </summary>
		private bool CheckLobSize()
		{
			// make sure it's within the range.
			long tmpLength = this.Length;


			switch (this.Unit)
			{
				case SizeUnit.None:
					return ((tmpLength > 0 && tmpLength <= MAX_LOB));
				case SizeUnit.Kb:
					return ((tmpLength > 0 && (tmpLength <= 2097152 /* 2048 * 1024*/)));
				case SizeUnit.Mb:
					return ((tmpLength > 0 && (tmpLength <= 2048 /* 2 * 1024 */)));
				case SizeUnit.Gb:
					return ((tmpLength > 0 && (tmpLength <= 2)));
				default:
					return false;
			}
		}

		/// <summary>
		/// Same as CheckLobSize with half the limits, matching MAX_DBCLOB of 1073741823 bytes:
		/// 1048576 Kb, 1024 Mb or 1 Gb.
		/// </summary>
		private bool CheckDbclobSize()
		{
			// make sure it's within the range.
			long tmpLength = this.Length;


			switch (this.Unit)
			{
				case SizeUnit.None:
					return ((tmpLength > 0 && (tmpLength <= MAX_DBCLOB)));
				case SizeUnit.Kb:
					return ((tmpLength > 0 && (tmpLength <= 1048576 /* 1024 * 1024*/)));
				case SizeUnit.Mb:
					return ((tmpLength > 0 && (tmpLength <= 1024 /* 1 * 1024 */)));
				case SizeUnit.Gb:
					return ((tmpLength > 0 && (tmpLength <= 1)));
				default:
					return false;
			}
		}


		#endregion
		#region Public methods
		/// <summary>
		/// Checks Length against the limit of the current source type and returns false with a
		/// message in error when it is out of range; error is left untouched on success. Character
		/// and graphic types accept 0 as an empty length, while LOB types need a positive size.
		/// Types not listed always pass.
		/// </summary>
		public bool CheckLength(ref string error)
		{
			switch (this.SourceDataType.Name)
			{
				case "CHARACTER":
					{
						if (!(this.Length >= 0 && this.Length <= MAX_CHAR))
						{
							error = string.Format(GlobalString.LengthMustBeBetween1And_0_InclusiveOrEmpty, MAX_CHAR);
							return false;
						}
						break;
					}
				case "VARCHAR":
					{
						if (!(this.Length >= 0 && this.Length <= MAX_VARCHAR))
						{
							error = string.Format(GlobalString.VARCHARLengthCanBeUpTo_0, MAX_VARCHAR);
							return false;
						}
						break;
					}
				case "DBCLOB":
					{
						if (!(this.CheckDbclobSize()))
						{
							// make sure it's within the range.
							error = GlobalString.LengthOfDBLOBCanBeUpTo1073741823bytes;
							return false;
						}
						break;
					}
				case "BLOB":
				case "CLOB":
					{
						if (!(this.CheckLobSize()))
						{
							// make sure it's within the range.
							error = GlobalString.LengthOfLOBCanBeUpTo2Gigabytes;
							return false;
						}
						break;
					}

				case "GRAPHIC":
					{
						if (!(this.Length >= 0 && this.Length <= MAX_GRAPHIC))
						{
							error = GlobalString.LengthMustBeBetween1And127Inclusive;
							return false;
						}
						break;
					}
				case "VARGRAPHIC":
					{
						if (!(this.Length >= 0 && this.Length <= MAX_VARGRAPHIC))
						{
							error = string.Format(GlobalString.VARGRAPHICLengthCanBeUpTo_0, MAX_VARGRAPHIC);
							return false;
						}
						break;
					}
			}

			return true;
		}

		/// <summary>
		/// error is assigned before the result is known, so callers should read it only when false
		/// comes back. DECIMAL needs 1 to 31, DECFLOAT has only the upper bound 34, and every other
		/// type passes.
		/// </summary>
		public bool CheckPrecision(ref string error)
		{
			if (this.SourceDataType.Name == "DECIMAL")
			{
				error = GlobalString.TheMaximumPrecisionIs31;
				return ((0 < this._precision && this._precision <= MAX_PRECISION));
			}
			else
			{
				if (this.SourceDataType.Name == "DECFLOAT")
				{
					error = GlobalString.TheMaximumPrecisionIs34;
					return this._precision <= MAX_DECFLOAT_PRECISION;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Scale for DECIMAL must lie between 0 and the current precision, so precision 5 allows
		/// scale 0 to 5. As with CheckPrecision, error is set whatever the result.
		/// </summary>
		public bool CheckScale(ref string error)
		{
			if (this.SourceDataType.Name == "DECIMAL")
			{
				error = GlobalString.TheScaleHasToBeLessThanPrecision;
				return ((0 <= this.ScaleInt && this.ScaleInt <= this._precision));
			}
			return true;
		}

		/// <summary>
		/// Only a VARCHAR index has a length to check, bounded 0 to MAX_VARCHAR; an INTEGER index
		/// always passes.
		/// </summary>
		public bool CheckAssotiativeLength(ref string error)
		{
			switch (this.ArrayIndexDataType)
			{
			  case BuildInAssociativeType.VARCHAR:
			  {
			    if (this.ArrayIndexTypeLength < 0 || this.ArrayIndexTypeLength > MAX_VARCHAR)
			    {
			      error = String.Format(GlobalString.VARCHARLengthCanBeUpTo_0, MAX_VARCHAR);
			      return false;
			    }
			    break;
			  }
			  default:
			  {
			    return true;
			  }
			}
			return true;
		}
		#endregion

		#region Public Property
		/// <summary>
		/// Almost every visibility and clamping decision in PropertyFilter keys on this value's
		/// Name, so changing it changes which size, subtype and encoding properties apply.
		/// </summary>
		[GlobalizedName("Source datatype"), GlobalizedCategory(" General"), PropertyOrder(1), PropertyChange(true)]
		[TrlEditor("SourceTypeList"),
		Editor(typeof (TrlEditor), typeof (UITypeEditor))]
		public ITrl SourceDataType { get; set; }

		/// <summary>
		/// Builds a new collection from the connection's column types on every read, dropping XML
		/// and Distinct Type so neither is offered as a source type.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public TrlCollection SourceTypeList
		{
			get
			{
				var types = new TrlCollection(
					TabColumnTypeListTrl
						.GetColumnTypesCollection(this.Connection).GetTrls().ToArray());
				types.RemoveAll((trl => trl.Name == "XML" || trl.Name=="Distinct Type"));
				return types;
			}
			
		}

		[GlobalizedName("Length"), GlobalizedCategory(" Size"), PropertyOrder(1)]
		public int Length { get; set; }

		[GlobalizedName("Precision"), GlobalizedCategory(" Size"), PropertyOrder(2)]
		public string Precision
		{
			// For DECFLOAT the entered digits snap to 16 or 34, and Length is set to match: "20"
			// gives precision 34 and Length 16, while "10" gives 16 and 8. Other types keep the
			// value but cap it at 31.
			set
			{
				if (this.SourceDataType.Name == "DECFLOAT")
				{
					this._precision = this.GetInt(value);
					if (this._precision <= 16)
					{
						this._precision = 16; 
						Length = 8;
					}
					else 
					{
						this._precision = 34;
						Length = 16;
					}
					this._precision = this._precision > MAX_DECFLOAT_PRECISION
										? MAX_DECFLOAT_PRECISION
										: this._precision;
				}
				else
				{
					this._precision = this.GetInt(value) > MAX_PRECISION ? MAX_PRECISION : this.GetInt(value);
				}
			}
			get
			{
				// A precision of 0 is shown as an empty cell.
				return this._precision == 0 ? string.Empty : this._precision.ToString();
			}
		}

		[GlobalizedName("Scale"), GlobalizedCategory(" Size"), PropertyOrder(3)]
		public string Scale
		{
			set
			{
				// ScaleInt takes the parsed value; like Precision, the getter shows 0 as empty.
				this.ScaleInt = this.GetInt(value);
			}
			get
			{
				return this.ScaleInt == 0 ? string.Empty : this.ScaleInt.ToString();
			}
		}

		[GlobalizedName("Array length"), GlobalizedCategory(" General"), PropertyOrder(7)]
		public int ArrayLength { get; set; }

		[GlobalizedName("Inline Length"), GlobalizedCategory(" Size"), PropertyOrder(4)]
		public int InlineLength { get; set; }

		/// <summary>
		/// SubType and SubType_CLOB share a display name and order; PropertyFilter shows the first
		/// only for CHARACTER and VARCHAR and the second only for CLOB, so at most one appears.
		/// </summary>
		[GlobalizedName("Subtype"), GlobalizedCategory(" General"), PropertyOrder(2)]
		public zOS_SubType SubType { get; set; }

		[GlobalizedName("Subtype"), GlobalizedCategory(" General"), PropertyOrder(2)]
		public zOS_SubType_CLOB SubType_CLOB { get; set; }

		[GlobalizedName("Encoding scheme"), GlobalizedCategory(" General"), PropertyOrder(3)]
		public zOS_EncodingScheme EncodingScheme { get; set; }

		[GlobalizedName("Unit"), GlobalizedCategory(" Size"), PropertyOrder(4)]
		public SizeUnit Unit { get; set; }

		[GlobalizedName("Comment"), GlobalizedCategory("Miscellaneous"), PropertyOrder(10)]
		public string Comment { get; set; }

		[Browsable(false)]
		public bool UseTemporaryTables { get; set; }
		[GlobalizedName("Datatype"), GlobalizedCategory("Array index"), PropertyOrder(6), PropertyChange(true)]
		public BuildInAssociativeType ArrayIndexDataType { get; set; }
		[GlobalizedName("Length"), GlobalizedCategory("Array index"), PropertyOrder(7)]
		public int ArrayIndexTypeLength { get; set; }

		#endregion

		#region Overloading PropertyFilter
		/// <summary>
		/// Decides for each property whether it is shown, keyed mostly on SourceDataType.Name and
		/// MetaType; property names not handled here are shown. Several cases also change state:
		/// Length is clamped, precision is capped, and SubType and EncodingScheme are reset to NONE
		/// when hidden.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "InlineLength":
					{
						return Constants.DataTypes.SupportsInlineLength(this.SourceDataType.Name, this.Connection);
					}
				case "Length":
					{
						// The length as it stands is kept in _originalLength and then clamped to
						// the limit of the current source type, so this filter changes state as
						// well as visibility.
						this._originalLength = this.Length;
						// GRAPHIC is checked twice, first against MAX_VARGRAPHIC and then against
						// MAX_GRAPHIC, so the net cap is 127: a length of 500 passes the first
						// check and becomes 127 at the second. VARBINARY is also raised to at
						// least 1.
						if (this.SourceDataType.Name == "BINARY" && this.Length > MAX_CHAR)
							this.Length = MAX_CHAR;
						if (this.SourceDataType.Name == "DBCLOB" && this.Length > MAX_DBCLOB)
							this.Length = MAX_DBCLOB;
						if (this.SourceDataType.Name == "BLOB" && this.Length > MAX_LOB)
							this.Length = MAX_LOB;
						if (this.SourceDataType.Name == "CHARACTER" && this.Length > MAX_CHAR)
							this.Length = MAX_CHAR;
						if (this.SourceDataType.Name == "GRAPHIC" && this.Length > MAX_VARGRAPHIC)
							this.Length = MAX_VARGRAPHIC;
						if (this.SourceDataType.Name == "VARBINARY")
						{
							if (this.Length > MAX_VARCHAR)
								this.Length = MAX_VARCHAR;
							if (this.Length < 1)
								this.Length = 1;
						}						
						if (this.SourceDataType.Name == "VARCHAR" && this.Length > MAX_VARCHAR)
							this.Length = MAX_VARCHAR;
						if (this.SourceDataType.Name == "GRAPHIC" && this.Length > MAX_GRAPHIC)
							this.Length = MAX_GRAPHIC;
						// Length is shown only for types that take one; CLOB and VARGRAPHIC are
						// shown but not clamped above.
						return ((this.SourceDataType.Name == "BINARY") ||
								(this.SourceDataType.Name == "CHARACTER") || 
								(this.SourceDataType.Name == "VARCHAR") || 
								(this.SourceDataType.Name == "BLOB") ||
								(this.SourceDataType.Name == "CLOB") ||
								(this.SourceDataType.Name == "DBCLOB") ||
								(this.SourceDataType.Name == "GRAPHIC") ||
								(this.SourceDataType.Name == "VARBINARY") ||
								(this.SourceDataType.Name == "VARGRAPHIC"));
					}
				case "Unit":
					{
						// Unit applies only to LOB types, matching the unit handling in LengthInt
						// and the LOB size checks.
						return ((this.SourceDataType.Name == "BLOB") ||
								(this.SourceDataType.Name == "CLOB") ||
								(this.SourceDataType.Name == "DBCLOB"));
					}
				// Precision is capped at the type maximum before being shown. Timestamps show it
				// only on z/OS connections at V10 or later, and every other type hides it.
				case "Precision":
					{
						bool showPrecision = false;
						switch (this.SourceDataType.Name)
						{
							case "DECIMAL":
								{
									if (this._precision > MAX_PRECISION)
									{
										this._precision = MAX_PRECISION;
									}
									showPrecision = true;
									break;
								}
							case "DECFLOAT":
								{
									if (this._precision > MAX_DECFLOAT_PRECISION)
									{
										this._precision = MAX_DECFLOAT_PRECISION;
									}
									showPrecision = true;
									break;
								}
							case "TIMESTAMP":
							case "TIMESTAMP WITH TIME ZONE":
								{
									if (this.Connection.IsZos())
									{
									  showPrecision = this.Connection.Version >= Constants.Versions.V10;
									}
									break;
								}
						}

						return showPrecision;
					}	
				case "Scale":
					{
						return (this.SourceDataType.Name == "DECIMAL");
					}
				// Hiding SubType also clears it to NONE, so a subtype chosen under a character
				// source type does not carry over to another type.
				case "SubType":
					{
						if (this.SourceDataType.Name == "CHARACTER" ||
							this.SourceDataType.Name == "VARCHAR")
						{
							return true;
						}
						this.SubType = zOS_SubType.NONE;
						return false;
					}
				case "SubType_CLOB":
					{
						return (this.SourceDataType.Name == "CLOB");
					}
				// Encoding is also shown when the associative index is VARCHAR, whatever the
				// source type; otherwise it is hidden and reset to NONE.
				case "EncodingScheme":
					{
						// CHAR, VARCHAR, CLOB,GRAPHIC,VARGRAPHIC,DBCLOB 
						if (this.SourceDataType.Name == "CHARACTER" ||
							this.SourceDataType.Name == "VARCHAR" ||
							this.SourceDataType.Name == "CLOB" ||
							this.SourceDataType.Name == "GRAPHIC" ||
							this.SourceDataType.Name == "VARGRAPHIC" ||
							this.SourceDataType.Name == "DBCLOB")
						{
							return true;
						}
						if(this.ArrayIndexDataType == BuildInAssociativeType.VARCHAR)
						{
							return true;
						}
						this.EncodingScheme = zOS_EncodingScheme.NONE;
						return false;
					}
			  // Array length belongs to array types, the index data type to associative arrays,
			  // and the index length only to associative arrays with a VARCHAR index.
			  case "ArrayLength":
			  {
			    return this.MetaType == DistinctTypePropertyTrl.ArrayMetaName;
			  }
			  case "ArrayIndexDataType":
			  {
			    return this.MetaType == DistinctTypePropertyTrl.AssociatedMetaName;
			  }
			  case "ArrayIndexTypeLength":
			  {
			    return this.MetaType == DistinctTypePropertyTrl.AssociatedMetaName && IsLengthAcceptable(this.ArrayIndexDataType);
			  }
      }

			return true;
		}

		/// <summary>
		/// True only for VARCHAR, the one index type that takes a length.
		/// </summary>
		private bool IsLengthAcceptable(BuildInAssociativeType inType)
		{
			switch (inType)
			{
			  case BuildInAssociativeType.VARCHAR:
			  {
			    return true;
			  }
			  default:
			  {
			    return false;
			  }
			}
		}
		#endregion

		#region ICloneable

		/// <summary>
		/// Copies through the private constructor, passing the source type by name, or null when it
		/// is unset. InlineLength and UseTemporaryTables are not among the arguments, so the copy
		/// holds their defaults.
		/// </summary>
		public object Clone()
		{
            return new UDDTPropertyZOS(this.Connection, this.Name, this.Schema, 
                (this.SourceDataType!=null?(this.SourceDataType.Name):null),
				this.Length, this._precision, this.ScaleInt, this.ArrayLength, this.EncodingScheme,
				this.SubType, this.SubType_CLOB, this.Unit, this.Comment, this.MetaType, 
				this.ArrayIndexDataType, this.ArrayIndexTypeLength);
		}
		#endregion

	}
}
