/*
 * Holds the editable properties of one DB2 z/OS column or parameter for a property grid, and
 * converts them to and from the CNS2 column model. A column is filled by InitFromCnsColumn, edited
 * through setters that mostly raise the shared common-updated event, checked by Validate and
 * written back by SaveCnsColumn. The chosen data type trl drives most behaviour: the names of its
 * child trls fill _typeAttrs, which decides which size fields PropertyFilter shows, how
 * DataTypeDisplay formats the type and which defaults the setters apply. Distinct types are
 * tracked by a separate schema trl and name trl. DummyTrl sits in the name slot while a built-in
 * type is chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe.TableZOS;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Gui.Confirmations;
using System.Linq;
using DorleRia.General.SysInterfaces;

namespace Quest.Toad.DB2.Doe.Base
{
    /// <summary>
    /// Base class that holds the shared column fields and properties
    /// </summary>
    public abstract class BaseColumnProperties_ZOS : GlobalizedObject, IBaseColumnProperties_ZOS, IHasConnection, IHasComment
    {
        #region Fields

        private string _name = null;
        private string _label = null;
        /// <summary>
        /// Starts at 1. DataTypeDisplay treats 1 as unset for DECFLOAT and replaces it with 34 when
        /// the display is read.
        /// </summary>
        protected int _precision = 1;   //Change type from string to int by F1 change request 35379 
        private int _scale = 1;         //Change type from string to int by F1 change request 35379 
        /// <summary>
        /// Length in the current size unit. A negative value means the default length for VARCHAR
        /// and NAME; see the Length getter.
        /// </summary>
        protected int _length = 1;  //Change type from string to int by F1 change request 35379 
        /// <summary>
        /// Length as loaded from the model. Validate compares it with Length to warn when an
        /// existing column shrinks during an alter.
        /// </summary>
        private int _origLength = 1;
        /// <summary>
        /// Name as loaded. When altering, SaveCnsColumn creates the column under this name and
        /// records a rename if Name differs.
        /// </summary>
        private string _originalName = null;
        private string _comment = null;
        private bool _notNull = false;
        /// <summary>
        /// Unit for _length. It is reset to Bytes whenever the type's length kind changes, and
        /// recomputed by XlateLength for types with a UNIT attribute.
        /// </summary>
        private SubroutineZOS.SizeTypeEnum _sizeType = SubroutineZOS.SizeTypeEnum.Bytes;
        /// <summary>
        /// Attribute names of the current type, taken from the child trls of DatatypeTrl, plus
        /// ASLOCATOR for distinct types whose source type is a LOB. The DatatypeTrl and
        /// DistinctType setters rebuild it. It is exposed as Available, and PropertyFilter and
        /// DataTypeDisplay read it.
        /// </summary>
        protected readonly HashSet<string> _typeAttrs = new HashSet<string>();

        /// <summary>
        /// Current type, distinct-type schema and distinct-type name trls. The name trl holds
        /// DummyTrl while a built-in type is chosen. It is null while a distinct type still has to
        /// be picked.
        /// </summary>
        protected ITrl _datatypeTrl = null;
        protected ITrl _distinctTypeSchemaTrl = null;
        protected ITrl _distinctTypeNameTrl = null;
        private IConnection connection;
        /// <summary>
        /// Created lazily by the DummyTrl property.
        /// </summary>
        private BaseTrl _dummyTrl;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// The connection must be stored first, because the DatatypeTrl setter called next reads
        /// connection.Version and, through DummyTrl, Connection.TypeTrl. Every new column starts as
        /// INTEGER.
        /// </summary>
        public BaseColumnProperties_ZOS(IConnection connection, string schema)
        {
            this.connection = connection;

            DatatypeTrl = TabColumnTypeListTrl.GetTabColumnTypeTrl("INTEGER", Connection);

            TrlParser parser = new TrlParser(Connection.SchemaTrl);
            // Builds the distinct-type schema location from the base of the connection's schema
            // trl, the encoded SCHEMA segment, a fixed placeholder segment and the encoded schema
            // name.
            string trl = String.Format("{0}/{1}/{2}/{3}", parser.BaseTrl, TrlParser.Encode("SCHEMA"), "QUEST_SCHEMA_PLACE_HOLDER", TrlParser.Encode(schema));
            _distinctTypeSchemaTrl = new SchemaTrl(trl, Connection);
            // The INTEGER setter call has already put DummyTrl here; it is assigned again. Because
            // DummyTrl is not a DistinctTypeTrl, switching to Distinct Type later clears it to
            // null.
            _distinctTypeNameTrl = DummyTrl;
        }

        /// <summary>
        /// Runs the basic constructor first, so the type, schema and name trls exist before the
        /// model column overwrites them.
        /// </summary>
        public BaseColumnProperties_ZOS(IConnection connection, string schema, CNS2Column_ZOS cnsColumn, bool isCreateLike):this(connection, schema)
        {
            InitFromCnsColumn(cnsColumn, isCreateLike);
        }

        #endregion Constructors

        #region Events
        /// <summary>
        /// Key under which the common-updated handler is stored in Events; OnCommonUpdated looks it
        /// up there.
        /// </summary>
        protected static readonly object commonUpdatedEvent = new object();
        #endregion Events

        #region Properties

        #region Browsable( false )
        /// <summary>
        /// Formats the current type as SQL-like text. For example, VARCHAR with LENGTH and Length
        /// 10 gives "VARCHAR(10)". DECIMAL with PRECISION and SCALE, no LENGTH, Precision 7 and
        /// Scale 2 gives "DECIMAL(7, 2)". A distinct type gives " SCHEMA.NAME" with a leading
        /// space. Validate picks its checks from the prefix of this text.
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        [XmlIgnore]
        public string DataTypeDisplay
        {
            get
            {
                // With no type chosen the result is empty, which Validate reports as an undefined
                // datatype.
                if (_datatypeTrl == null)
                {
                    return string.Empty;
                }
                String distinctTypeName;
                if (_datatypeTrl.Name != "Distinct Type")
                {
                    string result = _datatypeTrl.Name;
                    switch (result)
                    {
                        case "DEC":
                        case "DECIMAL":
                        case "CHAR":
                        case "CHARACTER":
                        case "VARCHAR":
                        case "CLOB":
                        case "GRAPHIC":
                        case "VARGRAPHIC":
                        case "DBCLOB":
                        case "DECFLOAT":
                        case "BINARY":
                        case "VARBINARY":
							// LENGTH takes priority over PRECISION. A type with neither attribute,
							// or with a non-positive value, is shown bare. A VARCHAR with length
							// -1 reads as 20 through the Length getter and shows "VARCHAR(20)".
							if (_typeAttrs.Contains("LENGTH") && Length > 0)
                                result += "(" + Length + ")";
                            else if (_typeAttrs.Contains("PRECISION") && Precision > 0)
                            {   // DB2 ZOS 9
                                result += "(" + Precision;
                                if (_typeAttrs.Contains("SCALE") && Precision >= 0)
                                    result += ", " + Scale;
                                result += ")";
                            }
                            // Reading the display has a side effect: a DECFLOAT whose precision is
                            // still the initial 1 gets 34. That value also satisfies the DECFLOAT
                            // check in Validate.
                            if (result.Contains("DECFLOAT"))
                            {
                                if (_precision == 1) // set default value
                                    _precision = 34; // for DECFLOAT type
                            }
                            break;
                        case "TIMESTAMP":
                        case "TIMESTAMP WITH TIME ZONE":    //change request #70465:461019
                            // From V10 on, the fractional precision is shown unless the pair is
                            // the 6/10 default. For example, Precision 3 gives "TIMESTAMP (3)",
                            // while Precision 6 with length 10 gives plain "TIMESTAMP".
                            if (connection.Version >= Constants.Versions.V10)
                            {
                                if (Precision > 0)
                                {
                                    if (_precision != 6 || _length != 10)
                                    {
                                        result += " (" + Precision + ")";
                                    }
                                }
                            }
                            break;
                    }
                    return result;
                }
                // For Distinct Type, a name trl that is not a DistinctTypeTrl shows as "???". A
                // null name trl, left after a schema change or type switch, falls through to an
                // empty string, so Validate flags it.
                if (_distinctTypeNameTrl != null)
                {
                    if (_distinctTypeNameTrl == null ||
                       !(_distinctTypeNameTrl is DistinctTypeTrl))
                        distinctTypeName = "???";
                    else
                        distinctTypeName = _distinctTypeNameTrl.Name;
                    return " " + _distinctTypeSchemaTrl.Name + "." + distinctTypeName;
                }
                return string.Empty;
            }
            // Compares the upper-cased text with each name in ColumnTypeList. If several match,
            // the last one wins. If none match, the type is left unchanged.
            set
            {
                foreach (ITrl trl in ColumnTypeList)
                {
                    if (trl.Name == value.ToUpperInvariant())
                    {
                        this.DatatypeTrl = trl;
                    }
                }
            }
        }
        #endregion Browsable( false )

        #region Common

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Comment")]
        [PropertyOrder(4)]
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Type")]
        [TrlEditor("ColumnTypeList", TrlDisplayType.Default, null, null, true)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [XmlIgnore]
        public ITrl DatatypeTrl
        {
            get { return _datatypeTrl; }
            set
            {
                // Both the old and the new trl are cast to TabColumnTypeTrl, so only that kind may
                // be assigned. A change of length kind discards the old size: length becomes 1 and
                // the unit Bytes.
                if (_datatypeTrl != null && value != null && ((TabColumnTypeTrl)_datatypeTrl).DTLengthType != ((TabColumnTypeTrl)value).DTLengthType)
                {
                    _length = 1;
                    _sizeType = SubroutineZOS.SizeTypeEnum.Bytes;
                }

                // The attribute set is cleared and refilled from the child trl names. A trl
                // without children leaves it empty, which hides the attribute-driven size fields
                // in PropertyFilter. Assigning null clears the set and raises no event.
                _datatypeTrl = value; _typeAttrs.Clear();
                ITrlList trlList = _datatypeTrl as ITrlList;
                if (trlList != null)
                {
                    foreach (ITrl trl in trlList.GetTrls())
                    {
                        if (!_typeAttrs.Contains(trl.Name))
                            _typeAttrs.Add(trl.Name);
                    }
                }

                if (_datatypeTrl != null)
                {
                    // Byte-measured types always take the type's own DTLength. Other sized types
                    // take it only when the current length is 0. Types with a UNIT attribute then
                    // pass the byte count through XlateLength, which rewrites both length and
                    // unit.
                    if (((TabColumnTypeTrl) _datatypeTrl).DTLengthType == TabColumnTypeTrl.LengthType.Bytes)
                    {
                        _length = ((TabColumnTypeTrl)_datatypeTrl).DTLength; // In BYTES
                    }
                    else if (((TabColumnTypeTrl) _datatypeTrl).DTLengthType !=
                             TabColumnTypeTrl.LengthType.NA && _length == 0)
                    {
                        _length = ((TabColumnTypeTrl) _datatypeTrl).DTLength; // In BYTES
                        _sizeType = SubroutineZOS.SizeTypeEnum.Bytes;
                        if (_typeAttrs.Contains("UNIT"))
                        {
                            SubroutineZOS.SubroutineZOSProperties.XlateLength(_length, out _length, out _sizeType);
                        }
                    }

                    // Keeps the distinct-type name only if it is a real DistinctTypeTrl; otherwise
                    // it becomes null so one must be picked. Leaving Distinct Type puts DummyTrl
                    // back into an empty name slot.
                    if (_datatypeTrl.Name == "Distinct Type")
                    {
                        if (_distinctTypeNameTrl != null)
                            if (!(_distinctTypeNameTrl is DistinctTypeTrl))
                                _distinctTypeNameTrl = null;
                    }
                    else
                    {
                        if (_distinctTypeNameTrl == null)
                            _distinctTypeNameTrl = DummyTrl;
                    }

                    // New character and graphic columns get length 10 through the Length setter,
                    // which also raises the update event. Existing columns keep their loaded
                    // length.
                    if (!IsExisting)
                    {
                        switch (_datatypeTrl.Name)
                        {
                            case "CHARACTER":
                            case "CHAR":
                            case "VARCHAR":
                            case "GRAPHIC":
                            case "VARGRAPHIC":
                                Length = 10; // Change request 34453
                                break;
                        }
                    }

                    // From V10 on, timestamps are reset to fractional precision 6 with length 10.
                    // InitFromCnsColumn sets loaded sizes after this. SaveCnsColumn writes Length
                    // and Precision into the model's precision and scale.
                    if (connection.Version >= Constants.Versions.V10)
                    {
                        if (_datatypeTrl.Name == "TIMESTAMP" ||
                              _datatypeTrl.Name == "TIMESTAMP WITH TIME ZONE")
                        {
                            Precision = 6;
                            Length = 10; // For some reason 10 is needed to get the 
                                         // correct length for XMLLENGTH function 
                                         // however TIMESTAMP always has 6.
                                         // For qualifier purpose it does not matter
                                         // DDL issues will dictate implementation method
                        }
                    }

                    // Raised once more at the end, after any events from nested setters, so
                    // listeners see the fully updated column.
                    OnCommonUpdated(this, null);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual TrlCollection ColumnTypeList
        {
            // Fetched from the connection on every read. Both the type editor named in
            // DatatypeTrl's attribute and the DataTypeDisplay setter use this list.
            get { return TabColumnTypeListTrl.GetColumnTypesCollection(Connection).GetTrls(); }
        }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Distinct Type Name")]
        [TrlEditor("DistinctTypeSchema", TrlDisplayType.Default, "DISTINCTTYPE", null, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [PropertyOrder(5)]
        [GlobalizedDescription("Name of the returned column Distinct Type.")]
        [XmlIgnore]
        public ITrl DistinctType
        {
            get { return _distinctTypeNameTrl; }
            set
            {
                _distinctTypeNameTrl = value;
                if (_distinctTypeNameTrl != null)
                {
                    _typeAttrs.Clear();

                    // Reads the PROPERTIES child of the distinct type. Only the first row's
                    // SOURCETYPEID is used; a missing table, row or column skips the LOB check.
                    DistinctTypePropertyTrl trlProperty = new DistinctTypePropertyTrl(_distinctTypeNameTrl.Location + "/PROPERTIES", Connection);
                    FastTable sourceTypeIDs = trlProperty.FastTable;
                    if (sourceTypeIDs != null)
                    {
                        if (sourceTypeIDs.Rows.Count >= 1)
                        {
                            int sTypeIndex = sourceTypeIDs.Columns.IndexOf("SOURCETYPEID");
                            if (sTypeIndex >= 0)
                            {
                                string typeName = DBUtil.GetDB2ZOSBuiltInDT((int)sourceTypeIDs.Rows[0][sTypeIndex], 0);
                                if (typeName.Length >= 3)
                                {
                                    if (typeName.Substring(typeName.Length - 3) == "LOB")
                                    {
                                        if (!_typeAttrs.Contains("ASLOCATOR"))
                                            _typeAttrs.Add("ASLOCATOR");
                                    }
                                }
                            }
                        }
                    }
                }
                OnCommonUpdated(this, null);
            }
        }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Distinct Type Schema")]
        [TrlEditor("SchemaList", TrlDisplayType.Default)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Schema of the returned column Distinct Type.")]
        [XmlIgnore]
        public ITrl DistinctTypeSchema
        {
            get { return _distinctTypeSchemaTrl; }
            set
            {
                // Compares locations, so reselecting the same schema keeps the chosen name; value
                // must not be null. A real change clears the name, so a distinct type from the new
                // schema has to be chosen.
                if (_distinctTypeSchemaTrl.Location != value.Location)
                {
                    // change request #38306
                    _distinctTypeSchemaTrl = value;
                    _distinctTypeNameTrl = null; // set a null value to
                                                 // distinct type name 
                                                 // trl box mark it enabled
                    OnCommonUpdated(this, null);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl SchemaList
        {
            // Source for the schema picker named in DistinctTypeSchema's editor attribute.
            get { return Connection.SchemaTrl; }
        }

        [Required(null)]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Common")]
        [GlobalizedName("Name")]
        [PropertyOrder(1)]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnCommonUpdated(this, null);
            }
        }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Label")]
        [PropertyOrder(5)]
        public string Label
        {
            get { return _label; }
            // Unlike Name and the size setters, changing the label raises no update event.
            set
            {
                _label = value;
            }
        }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Not Null")]
        [PropertyOrder(3)]
        public bool IsNotNulls
        {
            get { return _notNull; }
            set
            {
                _notNull = value;
                OnCommonUpdated(this, null);
            }
        }
        #endregion Common

        #region Precision
        [Required(null)]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Size")]
        [GlobalizedName("Precision")]
        [PropertyOrder(2)]
        public int Precision
        {
            get { return _precision; }
            set
            {
                _precision = value; // Change type from string to int by F1 change request 35379 
                OnCommonUpdated(this, null);
            }
        }
        #endregion

        #region Scale
        [GlobalizedCategory(" Size")]
        [GlobalizedName("Scale")]
        [PropertyOrder(3)]
        public int Scale
        {
            get { return _scale; }
            set
            {
                _scale = value; // Change type from string to int by F1 change request 35379 
                OnCommonUpdated(this, null);
            }
        }
        #endregion Scale

        #region Length (common for column and parameter)
        [Required(null)]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Size")]
        [GlobalizedName("Length")]
        [PropertyOrder(1)]
        public int Length
        {
            get
            {
				// VARCHAR is the only built-in type that can 
                // hold negative value for length. The value -1 
				// will specify the default to be used.
                if (_length < 0)
                {
                    // Only the getter substitutes 20; the stored value stays negative.
                    // SaveCnsColumn and Validate read Length, so they see 20. Other types return
                    // the negative value as is.
                    if (DatatypeTrl.Name == "VARCHAR" ||
                        DatatypeTrl.Name == "NAME")
                        return 20; // default length for DB2ZOS VARCHAR (Change request 34453)
                }
                return _length; // Change type from string to int by F1 change request 35379 
            }
            set
            {
                _length = value; // Change type from string to int by F1 change request 35379 
                OnCommonUpdated(this, null);
            }
        }
        #endregion Length (common for column and parameter)

        [Browsable(false)]
        [XmlIgnore]
        public HashSet<String> Available
        {
            // Returns the field itself, not a copy, so FindDatatypeTrls can add ASLOCATOR to it in
            // place.
            get { return _typeAttrs; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public string OriginalName
        {
            get { return _originalName; }
            set { _originalName = value; }
        }

        /// <summary>
        /// When false, the DatatypeTrl setter applies default lengths. When true during an alter,
        /// SaveCnsColumn tracks renames and copies permissions, and Validate warns about shrinking.
        /// </summary>
        [Browsable(false)]
        public bool IsExisting { get; set; }

        [Browsable(false)]
        [XmlIgnore]
        public IConnection Connection
        {
            get { return connection; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public int OrigLength
        {
            get { return _origLength; }
            set { _origLength = value; }
        }
        #endregion Properties

        #region SubType
        [GlobalizedCategory(" Common")]
        [GlobalizedName("SubType")]
        [PropertyOrder(2)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("FilterSubTypes")]
        public TableZOS.TabColSubTypeEnum SubType { get; set; }

        /// <summary>
        /// Named by the EnumFilter attribute on SubType to decide which subtypes are offered. Both
        /// CCSID subtypes are dropped when the connection type is "DB2" or the major version is
        /// below 12. Otherwise CCSID_1200 appears only when the type description is GRAPHIC, and
        /// CCSID_1208 only when it is not. For example, a VARCHAR column on version 12 offers
        /// CCSID_1208 but not CCSID_1200.
        /// </summary>
        public bool FilterSubTypes(TableZOS.TabColSubTypeEnum val)
        {
            // 29854 - CCSID 1200/1208 subtypes are only offered for DB2 z/OS version 12 and higher.
            if (connection.Type == "DB2" || connection.Version.Major < 12)
            {
                if (val == TableZOS.TabColSubTypeEnum.CCSID_1200 || val == TableZOS.TabColSubTypeEnum.CCSID_1208)
                {
                    return false;
                }
            }
            // Existing GUI supports selecting subtype only for SBCS, Bit, Mixed columns.
            // Following is required to support CIDs when datatype is GRAPHIC
            if (val == TableZOS.TabColSubTypeEnum.CCSID_1200 && this.DatatypeTrl.Description != "GRAPHIC")
            {
                return false;
            }
            if (val == TableZOS.TabColSubTypeEnum.CCSID_1208 && this.DatatypeTrl.Description == "GRAPHIC")
            {
                return false;
            }

            return true;
        }
        #endregion SubType


        /// <summary>
        /// Resolves a stored type into trls without touching an instance. A null or empty schema
        /// means a built-in type: it is looked up among the parameter types, and if absent a new
        /// trl is built at a PARAMETERTYPES location; both distinct outputs are null. A schema
        /// means a distinct type, built from the trimmed schema and name. available only gains
        /// ASLOCATOR here and is never cleared.
        /// </summary>
        public static void FindDatatypeTrls(IConnection connection, string dtSchema, string dtName, HashSet<string> available, out TabColumnTypeTrl dataTypeTrl, out SchemaTrl distinctSchemaTrl, out DistinctTypeTrl distinctTypeTrl)
        {
            // The parser is only used for the distinct-type location below.
            TrlParser parser = new TrlParser(connection.TypeTrl.Location);

            if (dtSchema == null || dtSchema == string.Empty)
            {
                TabColumnTypeTrl trl = null; // Reset the Trl
                TabColumnTypeListTrl bmi = TabColumnTypeListTrl.GetParameterTypesCollection(connection);
                {
                    foreach (TabColumnTypeTrl o in bmi.GetTrls())
                    {
                        // The first match on DTName wins; string comparison here is exact and
                        // case-sensitive.
                        if (o.DTName == dtName)
                        {
                            trl = o;
                            break;
                        }
                    }
                }

                if (trl == null)
                {
                    trl = new TabColumnTypeTrl(new TrlCollection(), connection.TypeTrl.Location + "PARAMETERTYPES/" + TrlParser.Encode(dtName), connection);
                }

                dataTypeTrl = trl;
                distinctSchemaTrl = null;
                distinctTypeTrl = null;
            }
            else
            {
                dataTypeTrl = new TabColumnTypeTrl(new TrlCollection(), connection.TypeTrl.Location + TrlParser.Encode("PARAMETERTYPES") + "/" + TrlParser.Encode("Distinct Type"), connection);
                distinctSchemaTrl = new SchemaTrl(connection.SchemaTrl.Location + "/" + TrlParser.Encode(dtSchema.TrimEnd()), connection);
                distinctTypeTrl = new DistinctTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("DISTINCTTYPE") + "/" + TrlParser.Encode(dtSchema.TrimEnd()) + "/" + TrlParser.Encode(dtName.TrimEnd()), connection);

                // Column: SOURCETYPEID contains the type id for the base type 
                // of the distinct type. Use it to determine if the base type
                // is a LOB-type. If it is, include the "AS LOCATOR" clause as 
                // part of the parameter type declaration.
                DistinctTypePropertyTrl trlProperty = new DistinctTypePropertyTrl(distinctTypeTrl.Location + "/PROPERTIES", connection);
                FastTable sourceTypeIDs = trlProperty.FastTable;
                if (sourceTypeIDs != null)
                {
                    if (sourceTypeIDs.Rows.Count >= 1)
                    {
                        int sTypeIndex = sourceTypeIDs.Columns.IndexOf("SOURCETYPEID");
                        if (sTypeIndex >= 0)
                        {
                            // DBUtil gives the built-in type name for the numeric id. For example,
                            // CLOB ends in LOB and adds ASLOCATOR, while VARCHAR does not.
                            string typeName = DBUtil.GetDB2ZOSBuiltInDT((int)sourceTypeIDs.Rows[0][sTypeIndex], 0);
                            if (typeName.Length >= 3)
                            {
                                if (typeName.Substring(typeName.Length - 3) == "LOB")
                                {
                                    if (!available.Contains("ASLOCATOR"))
                                        available.Add("ASLOCATOR");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies a model column into this object through the public setters, so each step raises
        /// the update event and applies setter defaults. The type is resolved first and the sizes
        /// afterwards, so loaded sizes overwrite the defaults set by the DatatypeTrl setter.
        /// OriginalName and OrigLength capture the loaded values for the later rename and shrink
        /// checks.
        /// </summary>
        private void InitFromCnsColumn(CNS2Column_ZOS cnsColumn, bool IsCreateLike)
        {
            this.Name = DB2BaseDoeForm.NameToUI(cnsColumn.Name);
            OriginalName = Name;

            // The enum name is the default type name; the switch handles the cases whose trl name
            // differs. For example, Float with precision 4 becomes "Real" and any other precision
            // "Double".
            string sDatatype = cnsColumn.Datatype.TypeInd.ToString();
            switch (cnsColumn.Datatype.TypeInd)
            {
                case DataTypeInd.Float: // Change request #42004
                    if (cnsColumn.Datatype.Precision == 4)
                        sDatatype = "Real";
                    else
                        sDatatype = "Double";
                    break;
                case DataTypeInd.LONG_VARCHAR: // Change request #42004
                    sDatatype = "Long Varchar";
                    break;
                case DataTypeInd.LONG_VARGRAPHIC: // Change request #42004
                    sDatatype = "Long Vargraphic";
                    break;
                case DataTypeInd.DistinctType: //change request #39614
                    sDatatype = "Distinct Type";
                    break;
                case DataTypeInd.TIMESTAMP_TZ: // Change request #44352 
                    sDatatype = "Timestamp With Time Zone";
                    break;

            }
            // The setter rebuilds the attributes and may apply the timestamp defaults before the
            // sizes below are loaded.
            DatatypeTrl = TabColumnTypeListTrl.GetTabColumnTypeTrl(sDatatype, Connection);

            switch (cnsColumn.Datatype.TypeInd)
            {
                // Timestamps keep fractional digits in the model's scale and the length in its
                // precision. This is the inverse of the mapping in SaveCnsColumn.
                case DataTypeInd.Timestamp:
                case DataTypeInd.TIMESTAMP_TZ:
                    Precision = cnsColumn.Datatype.Scale;
                    Length = cnsColumn.Datatype.Precision;
                    break;
                // Decimal keeps both precision and scale, and its length is set to 0.
                case DataTypeInd.Decimal:	// Change request 34013
                    Precision = cnsColumn.Datatype.Precision;
                    Scale = cnsColumn.Datatype.Scale;
                    Length = 0;
                    break;
                case DataTypeInd.Real:  // Change request #56107
                    Precision = cnsColumn.Datatype.Precision;
                    break;
                // The trls are resolved from the stored owner and name. Assigning the type trl
                // clears a name trl that is not a DistinctTypeTrl. The schema and name are then
                // set, and the DistinctType setter's rebuild of _typeAttrs, including ASLOCATOR,
                // is what remains.
                case DataTypeInd.DistinctType:
                    {
                        string dtSchema = string.Empty;
                        dtSchema = cnsColumn.Datatype.Custom.Owner.TrimEnd();
                        string dtName = cnsColumn.Datatype.Custom.Name.TrimEnd();

                        TabColumnTypeTrl dataTypeTrl;
                        SchemaTrl distinctSchemaTrl;
                        DistinctTypeTrl distinctTypeTrl;
                        
                        FindDatatypeTrls(Connection, dtSchema, dtName, Available, out dataTypeTrl, out distinctSchemaTrl, out distinctTypeTrl);

                        DatatypeTrl = dataTypeTrl;
                        if (distinctSchemaTrl != null)
                        {
                            DistinctTypeSchema = distinctSchemaTrl;
                            DistinctType = distinctTypeTrl;
                        }
                        break;
                    }
                // Other types keep their size in the model's precision, which maps to Length.
                default:
                    Length = cnsColumn.Datatype.Precision;
                    break;
            }

            // Taken after all size setters, so it matches the length the user starts editing from.
            OrigLength = Length;
            IsNotNulls = cnsColumn.NotNullable;
            // Any subtype not listed maps to None.
            switch (cnsColumn.Datatype.Subtype) 
            {
                case CNS2Datatype.SubtypeInd.FOR_BIT_DATA:
                    SubType = TableZOS.TabColSubTypeEnum.Bit;
                    break;
                case CNS2Datatype.SubtypeInd.FOR_MIXED_DATA:
                    SubType = TableZOS.TabColSubTypeEnum.Mixed;
                    break;
                case CNS2Datatype.SubtypeInd.SBCS:
                    SubType = TableZOS.TabColSubTypeEnum.SBCS;
                    break;
                case CNS2Datatype.SubtypeInd.CCSID_1200:
                    SubType = TableZOS.TabColSubTypeEnum.CCSID_1200;
                    break;
                case CNS2Datatype.SubtypeInd.CCSID_1208:
                    SubType = TableZOS.TabColSubTypeEnum.CCSID_1208;
                    break;
                default:
                    SubType = TableZOS.TabColSubTypeEnum.None;
                    break;
            }

            Comment = cnsColumn.Comments;
            Label = cnsColumn.Label;
        }

        /// <summary>
        /// Looks up the handler stored under commonUpdatedEvent in Events and invokes it. Nothing
        /// happens when no handler is stored. Every caller in this class passes this and null.
        /// </summary>
        protected void OnCommonUpdated(object sender, EventArgs args)
        {
            EventHandler commonUpdated = (EventHandler)Events[commonUpdatedEvent]; // Change request 35665
            if (commonUpdated != null)
                commonUpdated(sender, args);
        }

        [Browsable(false)]
        [XmlIgnore]
        public BaseTrl DummyTrl
        {
            // Created once per instance, on first read, from the base of the connection's type
            // trl. It is a plain BaseTrl, never a DistinctTypeTrl. That is how the setters and
            // DataTypeDisplay tell it apart from a real distinct type.
            get
            {
                if (_dummyTrl == null)
                {
                    TrlParser parser = new TrlParser(Connection.TypeTrl);
                    _dummyTrl = new BaseTrl(parser.BaseTrl);
                }
                return _dummyTrl;
            }
        }

        #region Protected Methods

        /// <summary>
        /// Decides visibility per property name from the current type. The distinct-type fields
        /// appear only for Distinct Type. Length appears only for the listed type descriptions that
        /// also carry LENGTH. Precision, Scale, SubType and NotNull follow their attributes, and
        /// other names go to the base filter. DatatypeTrl must be set when one of these names is
        /// asked.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "DistinctTypeSchema":
                case "DistinctType":
                    return DatatypeTrl.Name == "Distinct Type";
                case "Length":
                    switch (DatatypeTrl.Description)
                    {
                        case "CHARACTER":
                        case "VARCHAR":
                        case "CLOB":
                        case "GRAPHIC":
                        case "VARGRAPHIC":
                        case "DBCLOB":
                        case "DECIMAL":
                        case "BINARY":    //Change request #42178
                        case "VARBINARY": //Change request #42178
                        case "BLOB":      //Change request #42178
                            return _typeAttrs.Contains("LENGTH");
                        default:
                            return false;
                    }
                case "Precision":
                    return _typeAttrs.Contains("PRECISION");
                case "Scale":
                    return _typeAttrs.Contains("SCALE");
                case "NotNull":
                    return _typeAttrs.Contains("NULLS");
                case "SubType":
                    return _typeAttrs.Contains("SUBTYPE");
                default:
                    return base.PropertyFilter(oProp);
            }
        }
        #endregion Protected Methods

        /// <summary>
        /// Maps a type name to the model enum; any name the converter returns as Undefined yields
        /// DistinctType.
        /// </summary>
        public static DataTypeInd SetScriptDatatype(string colType)
        {
            DataTypeInd tmp = Constants.DataTypes.ConvertToCnsTypeInd(colType); // Change request #39614
            switch (tmp)
            {
                case DataTypeInd.Undefined:
                    return DataTypeInd.DistinctType; // Workaround to a 
                default:                      // dbscripter bug
                    return tmp;
            }
        }

        /// <summary>
        /// Writes this column into targetTable as a new model column at position seqNo. During an
        /// alter the column is created under its original name, and a rename is expressed through
        /// renamedColumns, mapping original to new in model form. GeneratedAlways is carried over
        /// from a same-named column in origTable. Type, sizes, subtype, null flag, comment, label
        /// and, for existing altered columns, permissions are then filled in.
        /// </summary>
        public void SaveCnsColumn(CNS2Table_ZOS targetTable, CNS2Table_ZOS origTable, bool IsAlter, SortedList<string, string> renamedColumns, int seqNo)
        {
            string cname = Name;
            if (IsAlter)
            {
                // Falls back to Name when there is no original name.
                cname = OriginalName ?? Name;
            }
            
            // A rename is recorded only for existing columns whose model-form name actually
            // changed, and not when the key is already present.
            if (IsAlter && IsExisting == true && DB2BaseDoeForm.NameToModel(Name) != DB2BaseDoeForm.NameToModel(OriginalName) && !renamedColumns.ContainsKey(OriginalName))
            {
                renamedColumns.Add(DB2BaseDoeForm.NameToModel(OriginalName), DB2BaseDoeForm.NameToModel(Name));
            }

            CNS2Column_ZOS newColumn = (CNS2Column_ZOS)targetTable.CreateColumn(DB2BaseDoeForm.NameToModel(cname), seqNo);
            // Finds the original column by the created name, which during an alter is the original
            // name.
            CNS2Column_ZOS origColumn = (CNS2Column_ZOS)origTable.Columns.Where(i => i.Name == newColumn.Name).FirstOrDefault();
            if (origColumn != null)
            {
                newColumn.GeneratedAlways = origColumn.GeneratedAlways;
            }
            // The model type comes from the trl's name through SetScriptDatatype.
            newColumn.Datatype.TypeInd = BaseColumnProperties_ZOS.SetScriptDatatype(DatatypeTrl.Name);

            // Reset the subtype; it is set below where the datatype supports it.
            newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.NONE;

            switch (newColumn.Datatype.TypeInd)
            {
                case DataTypeInd.Decimal:
                    newColumn.Datatype.Precision = Precision;
                    newColumn.Datatype.Scale = Scale;
                    break;
                case DataTypeInd.DistinctType: // change request #39614
                    {
                        // Stored as the schema trl's name plus the type trl's name.
                        newColumn.Datatype.SetCustom(DistinctTypeSchema.Name, DistinctType.Name);
                        //
                        // Change Request #60264
                        //
                        // Alter Column does not respect owner as we overwrite as needed. After alter
                        // the custom type for columns using non-user owned custom types irrevocably
                        // have a user-owned owner in colsdef2
                        //
                        // Change Request #62026 - Added ALTER as alter column is only case this is
                        // hurting wrongly.
                        //
                        if (IsAlter && origTable != null)
                        {
                            // During an alter, if the original column had the same distinct type
                            // name, owners are compared after treating an owner equal to the
                            // column's own schema as empty. If they match, the original datatype
                            // is cloned in, which keeps its stored owner. For example, an owner
                            // equal to the schema on one side and an empty owner on the other
                            // count as equal.
                            CNS2Column origIntoNew = (CNS2Column)origTable.Columns[newColumn.RealFullID];
                            if (origIntoNew != null && origIntoNew.Datatype.TypeInd == DataTypeInd.DistinctType
                                && origIntoNew.Datatype.Custom.Name == newColumn.Datatype.Custom.Name)
                            {
                                // If changing from one UDT to another in the same schema
                                //   leave the owner alone.
                                if ((origIntoNew.Datatype.Custom.Owner == origIntoNew.FullID.GetParent(SQLObject.Schema).Name ? "" :
                                     origIntoNew.Datatype.Custom.Owner ?? "") ==
                                    (newColumn.Datatype.Custom.Owner == newColumn.FullID.GetParent(SQLObject.Schema).Name ? "" :
                                     newColumn.Datatype.Custom.Owner ?? ""))
                                {
                                    newColumn.Datatype = origIntoNew.Datatype.Clone();
                                }
                            }
                        }
                    }
                    break;
                case DataTypeInd.Timestamp:
                case DataTypeInd.TIMESTAMP_TZ:
                    // Before V10 the model always gets precision 10 and scale 6. From V10 on,
                    // Length goes to precision and Precision to scale, matching how
                    // InitFromCnsColumn reads them back.
                    newColumn.Datatype.Precision = 10; // This needs to always be 10 for default support
                    newColumn.Datatype.Scale = 6; // This needs to always be 6 for default support
                    if (connection.Version >= Constants.Versions.V10)
                    {
                        newColumn.Datatype.Precision = Length; // for this type precision uses 
                        newColumn.Datatype.Scale = Precision; // length and scale uses precision
                    }
                    break;
                case DataTypeInd.Real:
                    newColumn.Datatype.Precision = Precision;
                    break;
                default:
                    // Uses the Length getter, so a negative VARCHAR length is saved as 20.
                    newColumn.Datatype.Precision = Length;
                    break;
            }

            // Update subtype as needed
            if (newColumn.Datatype.TypeInd == DataTypeInd.Char || newColumn.Datatype.TypeInd == DataTypeInd.Varchar
                || newColumn.Datatype.TypeInd == DataTypeInd.LONG_VARCHAR || newColumn.Datatype.TypeInd == DataTypeInd.LONG_VARGRAPHIC
                || newColumn.Datatype.TypeInd == DataTypeInd.Graphic)
            {
                // Only the character-like types above carry a subtype. With no subtype chosen,
                // CHAR and VARCHAR default to SBCS and the others to NONE.
                switch (SubType)
                {
                    case TableZOS.TabColSubTypeEnum.Bit:
                        newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.FOR_BIT_DATA;
                        break;
                    case TableZOS.TabColSubTypeEnum.Mixed:
                        newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.FOR_MIXED_DATA;
                        break;
                    case TableZOS.TabColSubTypeEnum.SBCS:
                        newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.SBCS;
                        break;
                    case TableZOS.TabColSubTypeEnum.CCSID_1200:
                        newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.CCSID_1200;
                        break;
                    case TableZOS.TabColSubTypeEnum.CCSID_1208:
                        newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.CCSID_1208;
                        break;
                    default:
                        if (newColumn.Datatype.TypeInd == DataTypeInd.Char || newColumn.Datatype.TypeInd == DataTypeInd.Varchar)
                        {
                            newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.SBCS;
                        }
                        else
                        {
                            newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.NONE;
                        }
                        break;
                }
            }
            else
            {
                newColumn.Datatype.Subtype = CNS2Datatype.SubtypeInd.NONE;
            }

            newColumn.NotNullable = IsNotNulls;

            //Change request #43393 - make sure to reset identity when altering a table
            newColumn.Identity = false;

            // An empty comment or label leaves the model value as CreateColumn created it.
            if (!string.IsNullOrEmpty(Comment))
            {
                newColumn.Comments = Comment;
            }

            if (!string.IsNullOrEmpty(Label))
            {
                newColumn.Label = Label;
            }

            // Pass through other properties
            if (IsAlter && IsExisting)
            {
                // Permissions are copied from the original column with the new column's name; if
                // none is found, nothing is copied.
                CNS2Column_ZOS origColumn2 = (CNS2Column_ZOS)origTable.Columns[newColumn.Name];
                if (origColumn2 != null)
                {
                    origColumn2.CopyCollectionTo(origColumn2.Permissions, newColumn, newColumn.Permissions);
                }
            }
        }
        /// <summary>
        /// Adds a ScriptError to info for each problem found, pointing at the column page, the grid
        /// and the property to focus. No check stops the others, so several errors can be reported
        /// for one column. Most checks key off the text of DataTypeDisplay, so reading it here can
        /// also set the DECFLOAT default precision.
        /// </summary>
        public void Validate(ScriptInfo info, IBaseTableProperties_ZOS tableProps, bool IsAlter, DoePageControl pageColumns, LivePropertyGrid columnPropertyGrid)
        {
            // The first four characters pick the check; for example, "VARCHAR(10)" gives "VARC". A
            // distinct type starts with a space and matches no case. A negative VARCHAR length
            // reads as 20 through the Length getter and passes.
            if (DataTypeDisplay.Length > 3)
            {
                switch (DataTypeDisplay.Substring(0, 4))
                {
                    case "CHAR":
                    case "BLOB":
                    case "CLOB":
                    case "DBCL":
                    case "GRAP":
                    case "VARC":
                    case "VARG":
                        if (Length < 1)
                        {
                            info.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column length"),
                                Util.Global.GetString("Column length must be > 0"), pageColumns, columnPropertyGrid, "Length"));
                        }
                        break;
                    case "DECI":
                        if (Precision < 1)
                        {
                            info.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column precision"),
                                Util.Global.GetString("Column precision must be > 0"), pageColumns, columnPropertyGrid, "Precision"));
                        }
                        if (Scale < 0)
                        {
                            info.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column scale"),
                                Util.Global.GetString("Column scale must be > 0"), pageColumns, columnPropertyGrid, null));
                        }
                        break;
                }
            }

			if (string.IsNullOrWhiteSpace(Name))
			{
				info.Errors.Add(new ScriptError(Util.Global.GetString("Missing column name"),
					Util.Global.GetString("Please enter a column name"), pageColumns, columnPropertyGrid, "Name"));
			}

            if (DataTypeDisplay.StartsWith("BINARY"))
            {
                if (Length < 0 || Length > 255)
                {
                    info.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column length"),
                        Util.Global.GetString("Valid range for BINARY columns is 1-255"), pageColumns, columnPropertyGrid, "Length"));
                }
            }

            // An empty display means either no type or a distinct type with no name chosen, so the
            // error points at the distinct type field.
            if (string.IsNullOrEmpty(DataTypeDisplay))
            {
                info.Errors.Add(new ScriptError(Util.Global.GetString("Not defined datatype"),
                    Util.Global.GetString("Datatype was not completely defined"), pageColumns, columnPropertyGrid, "DistinctType"));
            }

            // "VARBINARY" does not start with "BINARY", so each column gets at most one of the two
            // range checks: 255 for BINARY and 32704 for VARBINARY.
            if (DataTypeDisplay.StartsWith("VARBINARY"))
            {
                if (Length < 0 || Length > 32704)
                {
                    info.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column length"),
                        Util.Global.GetString("Valid range for VARBINARY columns is 1-32704"), pageColumns, columnPropertyGrid, "Length"));
                }
            }

            // Asks once for each shrunk existing column during an alter; for example, OrigLength
            // 50 and Length 30 triggers it. OK lets the change through, and Cancel turns it into
            // an error.
            if (IsAlter && IsExisting && Length < OrigLength)
            {
                DialogResult res = ConfirmationForm.Show(Confirmations.WarningAlterWillLoseData, ConfirmationButtons.OKCancel, SystemIcons.Information, Util.Global.ApplicationTitle,
                    "One or more columns definitions have decreased in length. Data may be lost when reloading the table. Continue with changes?");
                if (res == DialogResult.Cancel)
                {
                    info.Errors.Add(new ScriptError(Util.Global.GetString("Column length decreased"),
                        Util.Global.GetString("Existing data may be lost"), pageColumns, columnPropertyGrid, "Length"));
                }
            }
            if (DataTypeDisplay.StartsWith("DECFLOAT"))
            {
                // A DECFLOAT precision is accepted only as 16 or 34.
                if ((Precision != 16) && (Precision != 34))
                {
                    info.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column precision"),
                        Util.Global.GetString("DECFLOAT column must have a precision of either 16 or 34"), pageColumns, columnPropertyGrid, "Datatype"));
                }
            }
        }

    }
}
