/*
 * Holds the editable properties of a DB2 data type mapping between a local built-in type and a
 * remote data source type, for property-window display and XML serialization. An instance starts
 * empty, from a connection, or from a TypeMappingTrl; in the last case InitProperty reads the
 * first catalog row under that object's "/PROPERTIES" location. Remote length and scale bounds are
 * stored as -1 and exposed as nullable values, and PropertyFilter uses those values with the
 * remote bit-data flag to decide which dependent fields it accepts. Reading ServerType re-queries
 * the selected server and overwrites the server type, version and wrapper fields, so it also
 * refreshes ServerVersion and WrapName.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Doe.Uddt;
using Quest.Toad.DB2.Doe.UDDT;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.TypeMapping
{
	/// <summary>
	/// Serialized under the element name TypeMapping; ServerList carries XmlIgnore and is computed
	/// from the connection on each read, so it is never stored.
	/// </summary>
	[XmlRoot(ElementName = "TypeMapping")]
	public sealed class TypeMappingProperty : BaseObjectProperties, ICloneable
	{
		#region Base Fields

		/// <summary>
		/// Created at field initialization for the public constructors; the private cloning
		/// constructor replaces it with a clone of the source's base type.
		/// </summary>
		private readonly BuiltInTypeProperty _baseType = new BuiltInTypeProperty();

		private string _name;

		#endregion

		#region Remote Fields

		private MappingDirection _mappingDirection;

		private ITrl _serverName;

		private string _serverType;

		private string _serverVersion;

		private string _wrapName;

		private string _remoteTypeSchema;

		private string _remoteTypeName;

		/// <summary>
		/// The four remote bounds use -1 to mean "no value"; the nullable properties below turn -1
		/// into null and null back into -1, so a real bound of -1 cannot be represented.
		/// </summary>
		private int _remoteLowerLen = -1;

		private int _remoteUpperLen = -1;

		private short _remoteLowerScale = -1;

		private short _remoteUpperScale = -1;

		private OperationType _remoteOperationType;

		private bool _remoteIsForBitData;

		#endregion

		#region Comment Fields

		private string _remarks;

		#endregion

		#region Constructor

		public TypeMappingProperty()
		{
			// Every public constructor chains here, so each one calls ExcludeTypes with Xml and
			// DB2SecurityLabel. The private constructor does not chain, so it relies on whatever
			// the cloned base type carries.
			_baseType.ExcludeTypes(BuildInType.Xml, BuildInType.DB2SecurityLabel);
		}

		public TypeMappingProperty(IConnection connection)
			: this()
		{
			Connection = connection;
		}

		/// <summary>
		/// trl.Connection is read before anything else, so trl must not be null.
		/// </summary>
		public TypeMappingProperty(TypeMappingTrl trl)
			: this(trl.Connection)
		{
			InitProperty(trl);
		}

		/// <summary>
		/// Used only by Clone. It assigns every field directly, cloning the base type while keeping
		/// the same ServerName reference.
		/// </summary>
		private TypeMappingProperty(IConnection connection, BuiltInTypeProperty baseType, string typeMapping,
			MappingDirection mappingDirection, string wrapName, ITrl serverName, string serverType,
			string serverVersion, string remoteTypeSchema, string remoteTypeName, int remoteLowerLen,
			int remoteUpperLen, short remoteLowerScale, short remoteUpperScale, OperationType remoteOperationType,
			bool remoteIsForBitData, string remarks)
		{
			Connection = connection;
			_baseType = baseType.Clone();
			_name = typeMapping;
			_mappingDirection = mappingDirection;
			_wrapName = wrapName;
			_serverName = serverName;
			_serverType = serverType;
			_serverVersion = serverVersion;
			_remoteTypeSchema = remoteTypeSchema;
			_remoteTypeName = remoteTypeName;
			_remoteLowerLen = remoteLowerLen;
			_remoteUpperLen = remoteUpperLen;
			_remoteLowerScale = remoteLowerScale;
			_remoteUpperScale = remoteUpperScale;
			_remoteOperationType = remoteOperationType;
			_remoteIsForBitData = remoteIsForBitData;
			_remarks = remarks;
		}

		private void InitProperty(TypeMappingTrl trl)
		{
			// Only the first row is read; with no rows every field keeps its default, which leaves
			// the name null and the remote bounds at -1.
			TypeMappingPropertyTrl propertyTrl = new TypeMappingPropertyTrl(trl.Location + "/PROPERTIES", trl.Connection);
			Connection = propertyTrl.Connection;
			if (propertyTrl.FastTable.Rows.Count > 0)
			{
				FastRow fastRow = propertyTrl.FastTable.Rows[0];

				// A hard cast: a value in TYPE_MAPPING that is not a string throws, while the
				// other text columns use "as" and turn into null instead.
				_name = (string)fastRow["TYPE_MAPPING"];
				// Any value other than "F" maps to Reverse.
				_mappingDirection = (string)fastRow["MAPPINGDIRECTION"] == "F"
					? MappingDirection.Forward
					: MappingDirection.Reverse;
				_wrapName = fastRow["WRAPNAME"] as string;
				string serverName = fastRow["SERVERNAME"] as string;
				if (!string.IsNullOrEmpty(serverName))
				{
					// Reuses the mapping's TRL with its type switched to SERVER and the
					// trailing-space-trimmed server name as the object, then turns it into a
					// ServerTrl on the same connection.
					TrlParser parser = new TrlParser(trl)
					{
						Type = "SERVER",
						DatabaseObject = fastRow["SERVERNAME"].ToString().TrimEnd(),
						Extra = null
					};
					_serverName = new ServerTrl(parser.ToString(), Connection);
				}

				_serverType = fastRow["SERVERTYPE"] as string;
				_serverVersion = fastRow["SERVERVERSION"] as string;
				_remoteTypeSchema = fastRow["REMOTE_TYPESCHEMA"] as string;
				_remoteTypeName = fastRow["REMOTE_TYPENAME"] as string;
				// A missing or non-int catalog value loads as -1, so after loading,
				// RemoteLowerLen and the other remote bounds read back as null.
				_remoteLowerLen = fastRow["REMOTE_LOWER_LEN"] is int ? (int)fastRow["REMOTE_LOWER_LEN"] : -1;
				_remoteUpperLen = fastRow["REMOTE_UPPER_LEN"] is int ? (int)fastRow["REMOTE_UPPER_LEN"] : -1;
				_remoteLowerScale = fastRow["REMOTE_LOWER_SCALE"] is short
					? (short)fastRow["REMOTE_LOWER_SCALE"]
					: (short)-1;
				_remoteUpperScale = fastRow["REMOTE_UPPER_SCALE"] is short
					? (short)fastRow["REMOTE_UPPER_SCALE"]
					: (short)-1;
				_remoteOperationType = String2OperationType(fastRow["REMOTE_S_OPR_P"] as string);
				_remoteIsForBitData = fastRow["REMOTE_BIT_DATA"] as string == "Y";
				_remarks = fastRow["REMARKS"] as string;

				// TYPENAME must be a string, or the cast throws. LENGTH and SCALE are only copied
				// when they come back as int and short.
				_baseType.ItemType = BuildInTypeConvertor.StringToBuildInType((string)fastRow["TYPENAME"]);
				if (fastRow["LENGTH"] is int)
					_baseType.Length = (int)fastRow["LENGTH"];
				if (fastRow["SCALE"] is short)
					_baseType.Scale = (short)fastRow["SCALE"];
				_baseType.Measure = SizeUnit.None;
				// For CLOB, DBCLOB and BLOB the byte length is shown in the largest unit that
				// divides it exactly. For example, 2097152 is not a multiple of 1073741824 but is
				// a multiple of 1048576, so it becomes 2 Mb, while 1000 stays 1000 with no unit. A
				// length of 0 passes the first test and becomes 0 Gb.
				if (_baseType.ItemType == BuildInType.Clob || _baseType.ItemType == BuildInType.DBClob ||
					_baseType.ItemType == BuildInType.Blob)
					if (_baseType.Length % 1073741824 == 0)
					{
						_baseType.Length /= 1073741824;
						_baseType.Measure = SizeUnit.Gb;
					}
					else if (_baseType.Length % 1048576 == 0)
					{
						_baseType.Length /= 1048576;
						_baseType.Measure = SizeUnit.Mb;
					}
					else if (_baseType.Length % 1024 == 0)
					{
						_baseType.Length /= 1024;
						_baseType.Measure = SizeUnit.Kb;
					}

				_baseType.ForBitData = fastRow["BIT_DATA"] as string == "Y";
			}
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Copies each field through the private constructor. The base type is cloned, but the
		/// server TRL object is shared between the original and the copy.
		/// </summary>
		public object Clone()
		{
			return new TypeMappingProperty(Connection, _baseType, _name, _mappingDirection, _wrapName, _serverName,
				_serverType, _serverVersion, _remoteTypeSchema, _remoteTypeName, _remoteLowerLen, _remoteUpperLen,
				_remoteLowerScale, _remoteUpperScale, _remoteOperationType, _remoteIsForBitData, _remarks);
		}

		#endregion

		#region Base Properties

		[Browsable(false)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		#endregion

		#region Property Window Rendering

		/// <summary>
		/// Answers per property name. Every name gets true except the conditional cases below, and
		/// names in the first group fall through to the final true.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name.ToUpper())
			{
				case "REMOTETYPESCHEMA":
				case "REMOTEMETATYPE":
				case "REMOTEISFORBITDATA":
				case "REMOTETYPENAME":
				case "MAPPINGDIRECTION":
				case "LOWERLEN":
				case "UPPERLEN":
				case "LOWERSCALE":
				case "UPPERSCALE":
				case "SERVERNAME":
				case "SERVERTYPE":

					break;
				case "WRAPNAME":
					// Each check reads ServerVersion, which is only refreshed when ServerType is
					// read. So the result for WRAPNAME depends on whether the SERVERVERSION check
					// ran first.
					return ServerVersion != null && ServerVersion.Trim().Length > 0;
				case "SERVERVERSION":
					// Reading ServerType here queries the selected server each time this filter is
					// evaluated.
					return ServerType != null && ServerType.Trim().Length > 0;
				case "REMOTELOWERLEN":
					// Turning on RemoteIsForBitData makes every remote bound and the operation
					// type return false. Turning it off makes them depend on RemoteLowerLen, and
					// for the upper scale on RemoteLowerScale as well.
					return !RemoteIsForBitData;
				case "REMOTEUPPERLEN":
				case "REMOTELOWERSCALE":
				case "REMOTEOPERATIONTYPE":
					return RemoteLowerLen != null && !RemoteIsForBitData;
				case "REMOTEUPPERSCALE":
					return RemoteLowerScale != null && RemoteLowerLen != null && !RemoteIsForBitData;
			}

			return true;
		}

		#endregion

		#region Base Type

		[GlobalizedName("Mapping Direction")]
		[GlobalizedCategory("  General")]
		[PropertyOrder(0)]
		[Description("Indicates whether this type mapping is a forward or a reverse type mapping.")]
		public MappingDirection MappingDirection
		{
			get { return _mappingDirection; }
			set { _mappingDirection = value; }
		}

		[GlobalizedName("Local Type")]
		[GlobalizedCategory("  General")]
		[PropertyOrder(1)]
		[Description("Local type in a data type mapping.")]
		public BuiltInTypeProperty BaseType
		{
			get { return _baseType; }
		}

		#endregion

		#region Remote

		[GlobalizedName("Server")]
		[GlobalizedCategory(" Remote")]
		[PropertyOrder(0)]
		[PropertyChange(true)]
		[TrlEditor("ServerList")]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[Description("Name of the server.")]
		public ITrl ServerName
		{
			get { return _serverName; }
			set { _serverName = value; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public ITrl ServerList
		{
			get
			{
				// Needs a non-null Connection. The string "SERVERNAME" is appended to the type TRL
				// location with no separator.
				ITrl trl = Connection.TypeTrl;
				string extra = trl.Location + "SERVERNAME";
				DB2FilteredSqlTrl sqlTrl = new ServerListTrl(extra, Connection);
				return sqlTrl;
			}
		}

		[GlobalizedName("Server Type")]
		[GlobalizedCategory(" Remote")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		[ReadOnly(true)]
		[Description("Type of server.")]
		public string ServerType
		{
			// With no server selected this just returns the stored value, which may have been
			// loaded or set directly.
			get
			{
				SelectedServerTrl serverTrl = null;
				if (_serverName != null)
				{
					// Builds a fresh SelectedServerTrl from the server's location on every read.
					// If several rows come back, the last row with a non-null value wins for each
					// of the three fields.
					serverTrl = new SelectedServerTrl(_serverName.Location, Connection);
					FastTable table = serverTrl.Data as FastTable;
					if (table != null && table.Rows.Count > 0)
					{
						foreach (FastRow row in table.Rows)
						{
							// Only a C# null is skipped. A DBNull value passes this test, and its
							// ToString gives an empty string.
							if (row["SERVERTYPE"] != null)
								_serverType = row["SERVERTYPE"].ToString();
							if (row["SERVERVERSION"] != null)
								_serverVersion = row["SERVERVERSION"].ToString();
							if (row["WRAPNAME"] != null)
								_wrapName = row["WRAPNAME"].ToString();
						}
					}
				}

				return _serverType;
			}
			set { _serverType = value; }
		}

		[GlobalizedName("Server Version")]
		[GlobalizedCategory(" Remote")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		[ReadOnly(true)]
		[Description("Server version.")]
		public string ServerVersion
		{
			get { return _serverVersion; }
			set { _serverVersion = value; }
		}

		[GlobalizedName("Wrapper")]
		[GlobalizedCategory(" Remote")]
		[PropertyOrder(3)]
		[ReadOnly(true)]
		[Description("Data access protocol (wrapper) to which this mapping applies.")]
		public string WrapName
		{
			get { return _wrapName; }
			set { _wrapName = value; }
		}

		[GlobalizedName("Remote Type Schema")]
		[GlobalizedCategory(" Remote Type")]
		[PropertyOrder(1)]
		[Description("Schema name of the data source data type.")]
		public string RemoteTypeSchema
		{
			get { return _remoteTypeSchema; }
			set { _remoteTypeSchema = value; }
		}

		[GlobalizedName("Remote Type")]
		[GlobalizedCategory(" Remote Type")]
		[PropertyOrder(2)]
		[Description("Unqualified name of the data source data type.")]
		public string RemoteTypeName
		{
			get { return _remoteTypeName; }
			set { _remoteTypeName = value; }
		}

		[GlobalizedName("Remote For Bit Data")]
		[GlobalizedCategory(" Remote Type")]
		[PropertyOrder(3)]
		[PropertyChange(true)]
		[Description("Indicates whether or not this remote character type is for bit data.")]
		public bool RemoteIsForBitData
		{
			get { return _remoteIsForBitData; }
			set { _remoteIsForBitData = value; }
		}

		[GlobalizedName("Remote Lower Len")]
		[GlobalizedCategory(" Remote Type")]
		[PropertyOrder(4)]
		[PropertyChange(true)]
		[Description("Minimum length or precision of the remote data type in this mapping, or the null value.")]
		public int? RemoteLowerLen
		{
			// A stored -1 reads back as null, and assigning either null or -1 stores -1.
			get { return _remoteLowerLen == -1 ? null : (int?)_remoteLowerLen; }
			set { _remoteLowerLen = value ?? -1; }
		}

		[GlobalizedName("Remote Upper Len")]
		[GlobalizedCategory(" Remote Type")]
		[PropertyOrder(5)]
		[Description("Maximum length or precision of the remote data type in this mapping, or the null value.")]
		public int? RemoteUpperLen
		{
			get { return _remoteUpperLen == -1 ? null : (int?)_remoteUpperLen; }
			set { _remoteUpperLen = value ?? -1; }
		}

		[GlobalizedName("Remote Lower Scale")]
		[GlobalizedCategory(" Remote Type")]
		[PropertyOrder(6)]
		[PropertyChange(true)]
		[Description(
			"Minimum number of digits in the fractional part of a remote decimal value or the minimum number of digits of fractional seconds of a remote TIMESTAMP value in this mapping, or the null value.")]
		public short? RemoteLowerScale
		{
			// Same -1 sentinel scheme as the length bounds, using short.
			get { return _remoteLowerScale == -1 ? null : (short?)_remoteLowerScale; }
			set { _remoteLowerScale = value ?? -1; }
		}

		[GlobalizedName("Remote Upper Scale")]
		[GlobalizedCategory(" Remote Type")]
		[PropertyOrder(7)]
		[Description(
			"Maximum number of digits in the fractional part of a remote decimal value or the maximum number of digits of fractional seconds of a remote TIMESTAMP value in this mapping, or the null value.")]
		public short? RemoteUpperScale
		{
			get { return _remoteUpperScale == -1 ? null : (short?)_remoteUpperScale; }
			set { _remoteUpperScale = value ?? -1; }
		}

		[GlobalizedName("Remote Operation Type")]
		[GlobalizedCategory(" Remote Type")]
		[PropertyOrder(8)]
		[Description("Relationship between the scale and precision of a remote decimal value in this mapping.")]
		public OperationType RemoteOperationType
		{
			get { return _remoteOperationType; }
			set { _remoteOperationType = value; }
		}

		#endregion

		#region Comment

		[GlobalizedName("Comment")]
		[GlobalizedCategory("Comment")]
		[PropertyOrder(0)]
		[Description("User-provided comments.")]
		public string Remarks
		{
			get => _remarks;
		    set => _remarks = value;
		}

		#endregion

		#region Static

		/// <summary>
		/// Turns the catalog's comparison text into an OperationType. Null, empty or any unlisted
		/// text gives Unknown, so InitProperty never fails on this column.
		/// </summary>
		public static OperationType String2OperationType(string operationType)
		{
			switch (operationType)
			{
				case "=":
					return OperationType.Equal;
				case "<":
					return OperationType.Less;
				case ">":
					return OperationType.More;
				case "<=":
					return OperationType.LessOrEqual;
				case ">=":
					return OperationType.MoreOrEqual;
				case "<>":
					return OperationType.NotEqual;
				default:
					return OperationType.Unknown;
			}
		}

		/// <summary>
		/// The inverse of String2OperationType for the six comparison values. Unknown and any other
		/// value give null, and null maps back to Unknown, so the pair round-trips.
		/// </summary>
		public static string OperationType2String(OperationType operationType)
		{
			switch (operationType)
			{
				case OperationType.Equal:
					return "=";
				case OperationType.Less:
					return "<";
				case OperationType.More:
					return ">";
				case OperationType.LessOrEqual:
					return "<=";
				case OperationType.MoreOrEqual:
					return ">=";
				case OperationType.NotEqual:
					return "<>";

			}

			return null;
		}

		#endregion
	}
}
