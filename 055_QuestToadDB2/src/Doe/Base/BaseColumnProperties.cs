/*
 * Holds the editable properties of one DB2 table column for a property grid and keeps them
 * consistent as values change. Choosing a data type, through DatatypeTrl or the DataType string,
 * fills _typeAttrs with the attribute names the type accepts and resets length, precision and LOB
 * unit to type defaults. PropertyFilter then shows or hides grid rows based on those attributes,
 * the identity flags, the data generation choice and whether the column is being altered. Distinct
 * type schema and name are tracked as separate Trl objects, and the DataType getter turns them
 * into a qualified name that DataTypeDisplay and FormatDataTypeWithLength format with length,
 * precision or scale. Connection must be set before type changes, defaults or display text are
 * used, because the type lookup, DummyTrl and the version checks all read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Quest.FastData;
using Quest.Toad.DB2.Doe.Table;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Base
{
    public class BaseColumnProperties : GlobalizedObject, IBaseColumnProperties
    {
        /// <summary>
        /// Marker name of the type-list entry that stands for a distinct type; DatatypeTrl,
        /// DataType and DataTypeDisplay compare the selected Trl's Name to it to switch into
        /// distinct-type mode.
        /// </summary>
        private const string _userDefinedType = "<User defined>";
        /// <summary>
        /// The category names differ in how many tab characters come before the visible text, so
        /// any ordering by category string follows the tab count rather than the words.
        /// </summary>
        private const string GeneralCategory = "\t General";
        private const string OptionsCategory = "\t\t Options";
        private const string IdentityCategory = "\t\t\t Identity";
        /// <summary>
        /// Created by DummyTrl on first read and reused; it serves as the placeholder type-name Trl
        /// while no distinct type is chosen.
        /// </summary>
        private BaseTrl _dummyTrl;
        /// <summary>
        /// Cached type text. The DataType getter overwrites it on each read and DataTypeWithLength
        /// formats from it, so it can be stale until DataType is read again.
        /// </summary>
        protected string _datatype;
        protected ITrl _datatypeTrl;
        /// <summary>
        /// Attribute names the current type accepts, such as LENGTH, PRECISION, SCALE, NULLS or
        /// ASLOCATOR. DatatypeTrl and DistinctTypeName rebuild it, and PropertyFilter reads it to
        /// decide which size rows are shown.
        /// </summary>
        protected readonly HashSet<string> _typeAttrs = new HashSet<string>();
        private int _precision;
        private ColumnStringUnitEnum _stringUnitAttribute;
        private ITrl _distTypeSchemaTrl;
        private ITrl _distTypeNameTrl;
        private bool _notNull;
        private ColumnDataEnum _dataEnum;
        private ColumnGeneratedTypeEnum columnGeneratedType;
        private string _default;
        /// <summary>
        /// Set only by the four-argument constructor; when true, PropertyFilter can show the
        /// restart rows of an identity column.
        /// </summary>
        private readonly bool _isAlter;
        private ColumnDatatypeEnum colDataType;
        public BaseColumnProperties()
        {
        }
        /// <summary>
        /// Sets identity defaults (increment 1, no bounds, cache 20) and selects INTEGER through
        /// the DatatypeTrl setter so that its attribute list and length rules run. The
        /// distinct-type schema Trl is built from the connection's schema Trl base path, an encoded
        /// SCHEMA segment, a placeholder segment and the encoded schema name. The type name starts
        /// as the DummyTrl placeholder.
        /// </summary>
        public BaseColumnProperties(IConnection connection, string schema, bool isAlter, bool isNewColumn)
        {
            this._isAlter = isAlter;
            this.Increment = 1;
            this.NoMinValue = true;
            this.NoMaxValue = true;
            this.Cache = 20;
            this.Connection = connection;
            this.IsNewColumn = isNewColumn;

            // Must follow the Connection assignment: the lookup uses the connection, and the
            // setter's DummyTrl fallback reads it too.
            this.DatatypeTrl = TabColumnTypeListTrl.GetTabColumnTypeTrl("INTEGER", connection);

            TrlParser parser = new TrlParser(connection.SchemaTrl);
            string tmpLocation = parser.BaseTrl + "/" + TrlParser.Encode("SCHEMA") + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(schema);
            this._distTypeSchemaTrl = new SchemaTrl(tmpLocation, connection);
            this._distTypeNameTrl = DummyTrl;
        }
        [GlobalizedName("Name")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(1)]
        public virtual string Name { get; set; }
        [GlobalizedName("Comment")]
        [GlobalizedCategory(GeneralCategory)]
        public virtual string Comment { get; set; }
        /// <summary>
        /// For TIMESTAMP the setter also recomputes Length from the new precision; for example,
        /// precision 3 on a connection at V97 or later gives Length 9. Other types keep their
        /// Length.
        /// </summary>
        [GlobalizedName("Precision")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(3)]
        public virtual int Precision
        {
            get { return _precision; }
            set
            {
                this._precision = value;

                if (this.DataType == "TIMESTAMP")
                {
                    this.Length = this.GetTimestampColumnLength(this._precision);
                }
            }
        }
        /// <summary>
        /// Shown by PropertyFilter only when DataType is CHARACTER, VARCHAR or LONG VARCHAR.
        /// </summary>
        [GlobalizedName("For bit data")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(6)]
        public virtual bool IsForBitData
        {
            get;
            set;
        }
        /// <summary>
        /// Maps a TIMESTAMP precision to the value stored in Length. Connections below V97 always
        /// get 10. Otherwise precisions are grouped in pairs from 0 (giving 7) up to 11 and 12
        /// (giving 13), so 9 gives 12, and any precision outside 0 to 12 keeps the initial 10.
        /// </summary>
        public int GetTimestampColumnLength(int precision)
        {
            if (Connection.Version < Constants.Versions.V97)
            {
                return 10;
            }
            int result = 10;
            switch (precision)
            {
                case 0:
                    result = 7;
                    break;
                case 1:
                case 2:
                    result = 8;
                    break;
                case 3:
                case 4:
                    result = 9;
                    break;
                case 5:
                case 6:
                    result = 10;
                    break;
                case 7:
                case 8:
                    result = 11;
                    break;
                case 9:
                case 10:
                    result = 12;
                    break;
                case 11:
                case 12:
                    result = 13;
                    break;
            }
            return result;
        }
        [GlobalizedName("Scale")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(4)]
        public virtual int Scale { get; set; }
        /// <summary>
        /// Always false here, so PropertyFilter hides StringUnitAttribute; a subclass can override
        /// it to return true.
        /// </summary>
        [Browsable(false)]
        public virtual bool StringAttributeSupported
        {
            get
            {
                return false;
            }
        }
        [GlobalizedName("String Unit")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(4)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("FilterStringUnit")]
        public ColumnStringUnitEnum StringUnitAttribute
        {
            get { return _stringUnitAttribute; }
            set { _stringUnitAttribute = value; }
        }
        /// <summary>
        /// Filter named by the EnumFilter attribute on StringUnitAttribute; returning true for
        /// every value keeps all string units selectable.
        /// </summary>
        [Browsable(false)]
        public virtual bool FilterStringUnit(ColumnStringUnitEnum val)
        {
            return true;
        }
        /// <summary>
        /// For CLOB, BLOB and DBCLOB the number counts units of LobUnit; GetLengthInBytes converts
        /// it to bytes.
        /// </summary>
        [GlobalizedName("Length")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(5)]
        public virtual long Length { get; set; }
        [GlobalizedName("LOB Unit")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(6)]
        public SelectTypeControl.LOBUnits LobUnit { get; set; }
        /// <summary>
        /// Main type switch. The setter returns early for the same reference and, when both old and
        /// new values are set, for a new Trl with the same non-empty Name, so reselecting a type
        /// keeps the edited values. Every non-null value is cast to TabColumnTypeTrl for its length
        /// kind and default length. The setter then rebuilds the attribute set, sets ColDatatype
        /// and the type-name placeholder, and applies per-type defaults.
        /// </summary>
        [GlobalizedName("Type")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        [TrlEditor("ColumnTypeList", TrlDisplayType.ShowOnDisplayName)]
        [XmlIgnore]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        public virtual ITrl DatatypeTrl
        {
            get
            {
                return _datatypeTrl;
            }
            set
            {
                if (this._datatypeTrl == value)
                {
                    return;
                }
                // The previous type name and length are captured before any reset so the LOB
                // branch below can restore the length when moving between LOB types.
                string lastDatatype = string.Empty;
                long lastLength = 1;
                if (this._datatypeTrl != null && value != null)
                {
                    if (this._datatypeTrl.Name != string.Empty && this._datatypeTrl.Name == value.Name)
                    {
                        return;
                    }
                    lastDatatype = _datatypeTrl.Name;
                    lastLength = Length;
                    // A change of length kind resets Length to 1 with a byte unit; lastLength
                    // already holds the old value.
                    if (((TabColumnTypeTrl)_datatypeTrl).DTLengthType != ((TabColumnTypeTrl)value).DTLengthType)
                    {
                        this.Length = 1;
                        this.LobUnit = SelectTypeControl.LOBUnits.Bytes;
                    }
                }
                this._datatypeTrl = value;
                // Attributes are rebuilt from the new type's child Trls. A type that is not an
                // ITrlList leaves the set empty, which hides Length, Precision, Scale and Not null
                // in PropertyFilter.
                this._typeAttrs.Clear();

                ITrlList tl = this._datatypeTrl as ITrlList;

                if (tl != null)
                {
                    foreach (var item in tl.GetTrls())
                    {
                        if (!this._typeAttrs.Contains(item.Name))
                        {
                            this._typeAttrs.Add(item.Name);
                        }
                    }
                }
                if (this._datatypeTrl != null)
                {
                    // A DTLengthType of 0 copies the type's DTLength every time. Any other kind
                    // except NA copies it only when Length is still 0, and then also sets the LOB
                    // unit to bytes.
                    if (((TabColumnTypeTrl)this._datatypeTrl).DTLengthType == 0)
                    {
                        this.Length = ((TabColumnTypeTrl)this._datatypeTrl).DTLength;
                    }
                    else if (((TabColumnTypeTrl)this._datatypeTrl).DTLengthType != TabColumnTypeTrl.LengthType.NA &&
                             this.Length == 0)
                    {
                        this.Length = ((TabColumnTypeTrl)this._datatypeTrl).DTLength;
                        this.LobUnit = SelectTypeControl.LOBUnits.Bytes;
                    }

                    this.ColDatatype = ColumnDatatypeEnum.System;

                    // Picking the user-defined marker switches to distinct-type mode. A name Trl
                    // that is not a DistinctTypeTrl, such as the DummyTrl placeholder, is cleared,
                    // which leaves DistinctTypeName null until a distinct type is chosen. For
                    // system types, a missing name Trl is replaced by the placeholder.
                    if (this._datatypeTrl.Name == _userDefinedType)
                    {
                        this.ColDatatype = ColumnDatatypeEnum.UDDT;
                        if (this._distTypeNameTrl != null && !(this._distTypeNameTrl is DistinctTypeTrl))
                        {
                            this._distTypeNameTrl = null;
                        }
                    }
                    else if (this._distTypeNameTrl == null)
                    {
                        this._distTypeNameTrl = DummyTrl;
                    }
                    // These per-type defaults run after the generic length step and override it;
                    // for example, switching to VARCHAR always sets Length to 10.
                    switch (this._datatypeTrl.Name)
                    {
                        case "CHAR":
                        case "CHARACTER":
                        case "VARCHAR":
                        case "GRAPHIC":
                        case "VARGRAPHIC":
                            this.Length = 10;
                            break;
                        case "TIMESTAMP":
                            // Precision goes through the Precision setter, which already sees
                            // DataType as TIMESTAMP and computes a length; the next line then sets
                            // Length to 10 whatever the connection version is.
                            this.Precision = 6;
                            this.Length = 10;
                            break;
                        case "CLOB":
                        case "BLOB":
                        case "DBCLOB":
                            // Coming from a non-LOB type, the size starts at 1 MB, or at 1 byte
                            // for external-table columns. Moving between CLOB, BLOB and DBCLOB
                            // restores the previous number; for example, a BLOB of Length 5
                            // switched to CLOB gets Length 5 again, even if the length-kind reset
                            // above had set it to 1.
                            if (lastDatatype != "CLOB" && lastDatatype != "BLOB" && lastDatatype != "DBCLOB")
                            {
                                this.Length = 1;
                                if (this is LuwExternalTableColumnProperties)
                                {
                                    this.LobUnit = SelectTypeControl.LOBUnits.Bytes;
                                }
                                else
                                {
                                    this.LobUnit = SelectTypeControl.LOBUnits.MBytes;
                                }
                            }
                            else
                            {
                                this.Length = lastLength;
                            }
                            break;
                        // DECFLOAT and DECIMAL precision also pass through the Precision setter;
                        // because the type is not TIMESTAMP, Length stays as it is.
                        case "DECFLOAT":
                            this.Precision = 34;
                            break;
                        case "DECIMAL":
                            this.Precision = 5;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Assigning a schema with a different Location replaces the schema and clears the chosen
        /// type name, because that name was picked from the previous schema. A schema with the same
        /// Location keeps both the schema and the name.
        /// </summary>
        [GlobalizedName("Type Schema")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        [TrlEditor("SchemaList", TrlDisplayType.ShowOnDisplayName)]
        [XmlIgnore]
        [GlobalizedDescription("Schema of the returned column Distinct Type.")]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        public ITrl DistinctTypeSchema
        {
            get { return _distTypeSchemaTrl; }
            set
            {
                if (this._distTypeSchemaTrl.Location != value.Location)
                {
                    this._distTypeSchemaTrl = value;
                    this._distTypeNameTrl = null;
                }
            }
        }
        /// <summary>
        /// Setting a distinct type replaces the attribute set. The set is cleared, and ASLOCATOR is
        /// added only when the type's PROPERTIES row gives a source type whose built-in name ends
        /// in LOB. As a result, the Length, Precision, Scale and Not null rows disappear for
        /// distinct types. Setting null stores null and leaves the attribute set as it was.
        /// </summary>
        [GlobalizedName("Type Name")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(4)]
        [TrlEditor("DistinctTypeList", TrlDisplayType.ShowOnDisplayName, false)]
        [XmlIgnore]
        [PropertyChange(true)]
        [Required(typeof(TrlEditor))]
        [GlobalizedDescription("Name of the returned column Distinct Type.")]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        public ITrl DistinctTypeName
        {
            get
            {
                return _distTypeNameTrl;
            }
            set
            {
                this._distTypeNameTrl = value;

                if (this._distTypeNameTrl == null)
                {
                    return;
                }
                this._typeAttrs.Clear();
                // Reads the type's properties from a child location of the chosen Trl. Only the
                // first row is used, and an empty table or a missing SOURCETYPEID column adds
                // nothing.
                DistinctTypePropertyTrl distTypePropTrl = new DistinctTypePropertyTrl(this._distTypeNameTrl.Location + "/PROPERTIES", Connection);
                FastTable ft = distTypePropTrl.FastTable;
                if (ft != null && ft.Rows.Count >= 1)
                {
                    int tmp = ft.Columns.IndexOf("SOURCETYPEID");
                    if (tmp >= 0)
                    {
                        string sourceType = DBUtil.GetDB2ZOSBuiltInDT(Convert.ToInt32(ft.Rows[0][tmp]), 0);
                        // For example, a source type mapped to BLOB or DBCLOB ends in LOB and gets
                        // ASLOCATOR, while INTEGER does not; names shorter than three characters
                        // fail the length check.
                        if (sourceType.Length >= 3 && sourceType.Substring(sourceType.Length - 3) == "LOB")
                        {
                            if (!this._typeAttrs.Contains("ASLOCATOR"))
                            {
                                this._typeAttrs.Add("ASLOCATOR");
                            }
                        }
                    }
                }
            }
        }
        [GlobalizedName("Not null")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(5)]
        public virtual bool IsNotNulls
        {
            get
            {
                return this._notNull;
            }
            set
            {
                this._notNull = value;
            }
        }
        /// <summary>
        /// The setter derives IsIdentity, IsGenerated and IsDefault from the chosen value, so at
        /// most one of them is true right after each assignment; PropertyFilter uses these flags to
        /// show the identity and default rows.
        /// </summary>
        [GlobalizedName("Data Generation")]
        [GlobalizedCategory(OptionsCategory)]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public virtual ColumnDataEnum ColumnDataEnum
        {
            get { return _dataEnum; }
            set
            {
                this._dataEnum = value;
                this.IsIdentity = this._dataEnum == ColumnDataEnum.Identity;
                this.IsGenerated = this._dataEnum == ColumnDataEnum.Generated;
                this.IsDefault = this._dataEnum == ColumnDataEnum.UserDefault || this._dataEnum == ColumnDataEnum.SysDefault;
            }
        }
        /// <summary>
        /// Shown by PropertyFilter only while ColumnDataEnum is Generated.
        /// </summary>
        [GlobalizedName("Generate Type")]
        [GlobalizedCategory(OptionsCategory)]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public virtual ColumnGeneratedTypeEnum ColumnGeneratedType
        {
            get { return this.columnGeneratedType; }
            set { this.columnGeneratedType = value; }
        }
        /// <summary>
        /// In UserDefault mode the getter returns the typed text, and in SysDefault mode it returns
        /// the keyword matching SystemDefault; for example, SessionUser gives USER. Every other
        /// mode gives an empty string. The setter always stores the text, so the text comes back
        /// when UserDefault is chosen again.
        /// </summary>
        [GlobalizedName("Default")]
        [GlobalizedCategory(OptionsCategory)]
        [PropertyOrder(4)]
        public string DefaultValue
        {
            get
            {
                if (this._dataEnum == ColumnDataEnum.UserDefault)
                {
                    return this._default;
                }
                if (this._dataEnum == ColumnDataEnum.SysDefault)
                {
                    switch (this.SystemDefault)
                    {
                        case ColumnSystemDefaultEnum.CurrentDate:
                            return "CURRENT DATE";
                        case ColumnSystemDefaultEnum.CurrentSchema:
                            return "CURRENT SCHEMA";
                        case ColumnSystemDefaultEnum.CurrentTime:
                            return "CURRENT TIME";
                        case ColumnSystemDefaultEnum.CurrentTimestamp:
                            return "CURRENT TIMESTAMP";
                        case ColumnSystemDefaultEnum.CurrentMember:
                            return "CURRENT MEMBER";
                        case ColumnSystemDefaultEnum.CurrentUser:
                            return "CURRENT_USER";
                        case ColumnSystemDefaultEnum.SessionUser:
                            return "USER";
                        case ColumnSystemDefaultEnum.SystemUser:
                            return "SYSTEM_USER";
                        case ColumnSystemDefaultEnum.Null:
                            return "NULL";
                        default:
                            return string.Empty;
                    }
                }
                return string.Empty;
            }
            set
            {
                this._default = value;
            }
        }
        /// <summary>
        /// The offered values pass through FilterSystemDefault, which is named by the EnumFilter
        /// attribute; the row is shown only in SysDefault mode.
        /// </summary>
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("FilterSystemDefault")]
        [GlobalizedName("Default")]
        [GlobalizedCategory(OptionsCategory)]
        [PropertyOrder(5)]
        public ColumnSystemDefaultEnum SystemDefault
        {
            get;
            set;
        }
        [GlobalizedName("Generated by default")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(1)]
        public bool IsGenerateByDefault
        {
            get;
            set;
        }
        [GlobalizedName("Start with")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(2)]
        public long StartWith
        {
            get;
            set;
        }
        [GlobalizedName("Increment")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(3)]
        public int Increment
        {
            get;
            set;
        }
        /// <summary>
        /// Clearing this flag on an identity column makes PropertyFilter show MinValue; NoMaxValue
        /// works the same way for MaxValue.
        /// </summary>
        [GlobalizedName("No minimum")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        public bool NoMinValue
        {
            get;
            set;
        }
        [GlobalizedName("Minimum value")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(5)]
        public long MinValue
        {
            get;
            set;
        }
        [GlobalizedName("No maximum")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        public bool NoMaxValue
        {
            get;
            set;
        }
        [GlobalizedName("Maximum value")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(7)]
        public long MaxValue
        {
            get;
            set;
        }
        [GlobalizedName("Cycle value")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(8)]
        public bool IsCycle
        {
            get;
            set;
        }
        [GlobalizedName("Generate in order of request")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(9)]
        public bool IsOrder
        {
            get;
            set;
        }
        [GlobalizedName("Cache")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(10)]
        public int Cache
        {
            get;
            set;
        }
        [GlobalizedName("Restart")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(11)]
        [PropertyChange(true)]
        public bool IsRestart
        {
            get;
            set;
        }
        /// <summary>
        /// A null value is displayed as the placeholder text given in GlobalizedNullAs. The row is
        /// shown only when an identity column is being altered and Restart is checked.
        /// </summary>
        [GlobalizedName("Restart with")]
        [GlobalizedCategory(IdentityCategory)]
        [PropertyOrder(12)]
        [GlobalizedNullAs("<starting value>")]
        public long? RestartWith
        {
            get;
            set;
        }
        /// <summary>
        /// Holds System or UDDT and is set by DatatypeTrl; PropertyFilter shows the distinct-type
        /// schema and name rows only for UDDT.
        /// </summary>
        [Browsable(false)]
        public ColumnDatatypeEnum ColDatatype
        {
            get { return this.colDataType; }
            set { this.colDataType = value; }
        }
        [Browsable(false)]
        [XmlIgnore]
        public IConnection Connection
        {
            get;
            set;
        }
        /// <summary>
        /// Built on first read from the base path of the connection's type Trl and reused
        /// afterwards. Connection must already be set, and the parameterless constructor does not
        /// set it.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public BaseTrl DummyTrl
        {
            get
            {
                if (this._dummyTrl == null)
                {
                    TrlParser parser = new TrlParser(this.Connection.TypeTrl);
                    this._dummyTrl = new BaseTrl(parser.BaseTrl);
                }

                return this._dummyTrl;
            }
        }
        /// <summary>
        /// The getter recomputes and caches _datatype. For system types it returns the type Trl
        /// name. For distinct types it returns a leading space followed by the schema object and
        /// type name, for example " S1.MONEY", with ??? in place of the name when no real distinct
        /// type is chosen. It returns an empty string when no type Trl is set, or when a distinct
        /// type has no name Trl.
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        [XmlIgnore]
        public virtual string DataType
        {
            get
            {
                this._datatype = string.Empty;
                if (this._datatypeTrl != null)
                {
                    if (this._datatypeTrl.Name != _userDefinedType)
                    {
                        this._datatype = this._datatypeTrl.Name;
                    }
                    else if (this._distTypeNameTrl != null)
                    {
                        string typeName = (this._distTypeNameTrl is DistinctTypeTrl) ? this._distTypeNameTrl.Parser.DatabaseObject : "???";
                        this._datatype = " " + this._distTypeSchemaTrl.Parser.DatabaseObject + "." + typeName;
                    }
                }
                return this._datatype;
            }
            // The setter looks up the type by name and assigns it through DatatypeTrl, so those
            // defaults run first and this setter's defaults are applied on top. Precision is
            // written to the field directly, so the Precision setter's TIMESTAMP length step is
            // skipped here and Length is set explicitly instead.
            set
            {
                this.DatatypeTrl = TabColumnTypeListTrl.GetTabColumnTypeTrl(value, this.Connection);
                this._datatype = value.ToUpperInvariant();
                // New columns get fixed starting values. Existing columns only have gaps filled,
                // such as a DECIMAL with precision and scale both 0 getting precision 5, or a LOB
                // of 1 byte becoming 1 MB.
                if (IsNewColumn)
                {
                    switch (this._datatype)
                    {
                        case "CHARACTER":
                            this.Length = 10;
                            break;
                        case "BLOB":
                        case "CLOB":
                            this.Length = 1;
                            this.LobUnit = SelectTypeControl.LOBUnits.MBytes;
                            break;
                        case "DECIMAL":
                            this._precision = 5;
                            this.Scale = 0;
                            break;
                        case "DECFLOAT":
                            this._precision = 34;
                            break;
                        case "TIMESTAMP":
                            this._precision = 6;
                            this.Length = 10;
                            break;
                    }
                }
                else
                {
                    switch (this._datatype)
                    {
                        case "CLOB":
                        case "BLOB":
                            if (this.Length == 1 && this.LobUnit == SelectTypeControl.LOBUnits.Bytes)
                            {
                                this.Length = 1;
                                this.LobUnit = SelectTypeControl.LOBUnits.MBytes;
                            }
                            break;
                        case "DECIMAL":
                            if (this._precision == 0 && this.Scale == 0)
                            {
                                this._precision = 5;
                            }
                            break;
                        case "TIMESTAMP":
                            // TIMESTAMP is reset to precision 6 and length 10 for existing columns
                            // as well.
                            this._precision = 6;
                            this.Length = 10;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Chooses which set of defaults the DataType setter applies.
        /// </summary>
        [Browsable(false)]
        public bool IsNewColumn
        {
            get;
            set;
        }
        /// <summary>
        /// Source for the DistinctTypeName editor, which names it in its TrlEditor attribute.
        /// Returns null when no schema or an unnamed schema is set; otherwise it builds a new list
        /// on each read.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ITrl DistinctTypeList
        {
            get
            {
                if (this._distTypeSchemaTrl == null || string.IsNullOrEmpty(this._distTypeSchemaTrl.Name))
                {
                    return null;
                }
                return new DistinctTypeListTrl(this.Connection, this._distTypeSchemaTrl.Name);
            }
        }
        [Browsable(false)]
        [GlobalizedName("Identity")]
        [PropertyChange(true)]
        public bool IsIdentity
        {
            get;
            set;
        }
        [Browsable(false)]
        [GlobalizedName(" Default")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyChange(true)]
        public bool IsGenerated
        {
            get;
            set;
        }
        [Browsable(false)]
        [PropertyChange(true)]
        public bool IsDefault
        {
            get;
            set;
        }
        /// <summary>
        /// Hides CurrentMember on connections whose major version is below 10 and offers every
        /// other value.
        /// </summary>
        public bool FilterSystemDefault(ColumnSystemDefaultEnum value)
        {
            if (value == ColumnSystemDefaultEnum.CurrentMember && this.Connection.Version.Major < 10)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// With no type Trl, formats whatever _datatype holds. For a distinct type, returns the
        /// qualified name without a size. Otherwise, reads DataType first so that _datatype is
        /// refreshed before formatting.
        /// </summary>
        [Browsable(false)]
        public virtual string DataTypeDisplay
        {
            get
            {
                if (this._datatypeTrl == null)
                {
                    return this.DataTypeWithLength;
                }
                if (this._datatypeTrl.Name == _userDefinedType)
                {
                    return this.DataType;
                }
                // Without this refresh, DataTypeWithLength would format the last cached text,
                // which may be the upper-cased value from the DataType setter or an empty string.
                this._datatype = this.DataType;

                return this.DataTypeWithLength;
            }
        }
        /// <summary>
        /// Formats the cached _datatype rather than the current Trl; read DataType or
        /// DataTypeDisplay first to get current text.
        /// </summary>
        [Browsable(false)]
        public string DataTypeWithLength
        {
            get
            {
                return FormatDataTypeWithLength(this._datatype, this._precision, this.Scale, this.Length);
            }
        }
        /// <summary>
        /// Appends the size part each type needs, for example DECIMAL (5, 0) from precision and
        /// scale, BLOB (2M) from length and LobUnit, VARCHAR (10) only when length is above 0, and
        /// DECFLOAT (34) only when precision is above 0. Other type names are returned unchanged.
        /// The LOB suffix comes from the LobUnit property, not from a parameter.
        /// </summary>
        protected string FormatDataTypeWithLength(string datatype, int precision, int scale, long length)
        {
            string result = datatype;
            switch (result)
            {
                case "DECIMAL":
                case "DEC":
                case "NUMERIC":
                case "NUM":
                    result = result + " (" + precision + ", " + scale + ")";
                    break;
                case "CLOB":
                case "BLOB":
                case "DBCLOB":
                    string lobUnit = string.Empty;
                    switch (this.LobUnit)
                    {
                        case SelectTypeControl.LOBUnits.Bytes:
                            lobUnit = string.Empty;
                            break;
                        case SelectTypeControl.LOBUnits.KBytes:
                            lobUnit = "K";
                            break;
                        case SelectTypeControl.LOBUnits.MBytes:
                            lobUnit = "M";
                            break;
                        case SelectTypeControl.LOBUnits.GBytes:
                            lobUnit = "G";
                            break;
                    }
                    result = result + " (" + length + lobUnit + ")";
                    break;
                case "CHARACTER":
                case "CHAR":
                case "VARCHAR":
                case "GRAPHIC":
                case "VARGRAPHIC":
                    if (length > 0)
                    {
                        result = result + " (" + length + ")";
                    }
                    break;
                case "DECFLOAT":
                    if (precision > 0)
                    {
                        result = result + " (" + precision + ")";
                    }
                    break;
                // TIMESTAMP shows its precision unless the connection is DB2 below V97 or DB2ZOS
                // below V10, or the pair is precision 0 or 6 with length 10. For example, DB2 at
                // V97 with precision 3 and length 9 gives TIMESTAMP (3), while precision 6 with
                // length 10 gives plain TIMESTAMP.
                case "TIMESTAMP":
                    bool precAsLength = true;
                    if (Connection.Type == "DB2" && Connection.Version < Constants.Versions.V97)
                    {
                        precAsLength = false;
                    }
                    if (Connection.Type == "DB2ZOS" && Connection.Version < Constants.Versions.V10)
                    {
                        precAsLength = false;
                    }
                    else if (precision == 0 && length == 10 || precision == 6 && length == 10)
                    {
                        precAsLength = false;
                    }
                    if (precAsLength)
                    {
                        result = result + " (" + precision + ")";
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// Source for the type editor named in DatatypeTrl's TrlEditor attribute; it is fetched
        /// from the connection on each read.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual TrlCollection ColumnTypeList
        {
            get
            {
                return TabColumnTypeListTrl.GetColumnTypesCollection(this.Connection).GetTrls();
            }
        }
        /// <summary>
        /// Source for the schema editor named in DistinctTypeSchema's TrlEditor attribute.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ITrl SchemaList
        {
            get
            {
                return this.Connection.SchemaTrl;
            }
        }
        /// <summary>
        /// Multiplies Length by the unit factor; for example, Length 2 in MBytes gives 2 ×
        /// 1,048,576 = 2,097,152. Bytes, or any other unit, uses a factor of 1, and the product is
        /// a long because Length is a long.
        /// </summary>
        public long GetLengthInBytes()
        {
            int lobUnitBase = 1;
            switch (LobUnit)
            {
                case SelectTypeControl.LOBUnits.KBytes:
                    lobUnitBase = 1024;
                    break;
                case SelectTypeControl.LOBUnits.MBytes:
                    lobUnitBase = 1024 * 1024;
                    break;
                case SelectTypeControl.LOBUnits.GBytes:
                    lobUnitBase = 1024 * 1024 * 1024;
                    break;
            }
            return Length * lobUnitBase;
        }
        [Browsable(false)]
        [XmlIgnore]
        public virtual string OriginalName
        {
            get;
            set;
        }
        [Browsable(false)]
        [XmlIgnore]
        public string LastDatatype
        {
            get;
            set;
        }
        [Browsable(false)]
        [XmlIgnore]
        public long LastLength
        {
            get;
            set;
        }
        /// <summary>
        /// Decides, by property name, whether each grid row is shown; names not listed defer to the
        /// base class. Identity rows need IsIdentity, the bound values also need their No flag
        /// cleared, restart rows need alter mode, and the size rows depend on the type's attribute
        /// set.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "DistinctTypeName":
                case "DistinctTypeSchema":
                    return this.ColDatatype == ColumnDatatypeEnum.UDDT;
                case "MaxValue":
                    return this.IsIdentity && !this.NoMaxValue;
                case "MinValue":
                    return this.IsIdentity && !this.NoMinValue;
                case "IsGenerateByDefault":
                case "StartWith":
                case "Increment":
                case "NoMinValue":
                case "NoMaxValue":
                case "IsCycle":
                case "IsOrder":
                case "Cache":
                    return this.IsIdentity;
                case "ColumnGeneratedType":
                    return this.ColumnDataEnum == ColumnDataEnum.Generated;
                case "IsRestart":
                    return this._isAlter && this.IsIdentity;
                case "RestartWith":
                    return this._isAlter && this.IsIdentity && this.IsRestart;
                case "DefaultValue":
                    return this.ColumnDataEnum == ColumnDataEnum.UserDefault;
                case "SystemDefault":
                    return this.ColumnDataEnum == ColumnDataEnum.SysDefault;
                case "IsForBitData":
                    return this.DataType == "CHARACTER" || this.DataType == "VARCHAR" || this.DataType == "LONG VARCHAR";
                case "LobUnit":
                    return this.DataType == "BLOB" || this.DataType == "CLOB" || this.DataType == "DBCLOB";
                // Length is offered only for the listed character and LOB types, and only when the
                // type declares LENGTH; DECIMAL, TIMESTAMP and other types never show it.
                case "Length":
                    switch (this.DataType)
                    {
                        case "BLOB":
                        case "CHARACTER":
                        case "CLOB":
                        case "DBCLOB":
                        case "GRAPHIC":
                        case "VARCHAR":
                        case "VARGRAPHIC":
                            return this._typeAttrs.Contains("LENGTH");
                        default:
                            return false;
                    }
                // String unit support is checked only when a subclass enables
                // StringAttributeSupported. In that case the type text is mapped with
                // CNS2Datatype, which then reports whether the type supports string units.
                case "StringUnitAttribute":
                    if (!this.StringAttributeSupported)
                    {
                        return false;
                    }
                    DorleRia.Schema.Common.PlInterfaces.DataTypeInd tmpTypeName = DorleRia.Schema.DB2.DBModel.CNS2Datatype.SwitchType(this.DataType);
                    return DorleRia.Schema.DB2.DBModel.CNS2Datatype.StringUnitSupported(tmpTypeName);
                case "Precision":
                    return this._typeAttrs.Contains("PRECISION");
                case "Scale":
                    return this._typeAttrs.Contains("SCALE");
                case "IsNotNulls":
                    return this._typeAttrs.Contains("NULLS");
            }

            return base.PropertyFilter(oProp);
        }
    }
}
