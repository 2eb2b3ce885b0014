using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using Quest.Toad.GlobalizedProperties;

using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.Enums;

using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Constraint;
using Quest.Toad.Oracle.Doe.Table.External.AccessParameters;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Doe.Table.Columns
{
    /// <summary>
    /// Class AttrColumn. - Defines Columns for a Table
    /// </summary>
    public sealed class AttrColumn : GlobalizedObject
    {
        /// <summary>
        /// The _attr changed delegate
        /// </summary>
        private AttributesChangedEventHandler _attrChangedDelegate = null;

        /// <summary>
        /// The _smart data type
        /// </summary>
        private ColumnDataType _smartDataType = null;
        /// <summary>
        /// The _length
        /// </summary>
        private string _length = "";
        /// <summary>
        /// The _not null
        /// </summary>
        private bool _notNull = false;
        /// <summary>
        /// The _byte or character
        /// </summary>
        private TableEnumByteOrChar _byteOrChar = TableEnumByteOrChar.Byte;
        /// <summary>
        /// Precision
        /// </summary>
        private string _precision = "";
        /// <summary>
        /// The _scale
        /// </summary>
        private string _scale = "";
        /// <summary>
        /// The _default value
        /// </summary>
        private string _defaultValue = "";        

        /// <summary>
        /// The _name
        /// </summary>
        private string _name = "";        
        /// <summary>
        /// The _comment
        /// </summary>
        private string _comment = "";

        /// <summary>
        /// The _upper bound
        /// </summary>
        private string _upperBound = "";
        /// <summary>
        /// The _renamed column
        /// </summary>
        private bool _renamedColumn = false;
        /// <summary>
        /// The _deleted column
        /// </summary>
        private bool _deletedColumn = false;
        /// <summary>
        /// The _added column
        /// </summary>
        private bool _addedColumn = false;
        /// <summary>
        /// The _original column index
        /// </summary>
        private int _originalColumnIndex = 0;
        /// <summary>
        /// The _allow change position
        /// </summary>
        private bool _allowChangePosition = true;
        /// <summary>
        /// The _table attributes
        /// </summary>
        private TableAttributes _tableAttr = null;
        /// <summary>
        /// The _fractional seconds precision
        /// </summary>
        private string _fractional_seconds_precision = "6";
        /// <summary>
        /// The _year precision
        /// </summary>
        private string _year_precision = "2";
        /// <summary>
        /// The _day precision
        /// </summary>
        private string _day_precision = "2";

        /// <summary>
        /// The _attribute field for grid
        /// </summary>
        private AttrFieldForGrid _attrFieldForGrid = null;

        /// <summary>
        /// The _column identifier
        /// </summary>
        private int _columnId = 0;

        /// <summary>
        /// The _sort order
        /// </summary>
        private int _sortOrder = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="AttrColumn" /> class.
        /// </summary>
        /// <param name="attrChangedDelegate">The attr changed delegate.</param>
        /// <param name="tableAttr">The table attribute.</param>
        public AttrColumn(AttributesChangedEventHandler attrChangedDelegate, TableAttributes tableAttr)
            : base()
        {            
            // A new column starts as VARCHAR2; the data type must be set before Length below,
            // because length validation reads SmartDataType.
            _smartDataType = new ColumnDataType(EnumBuiltInDatatype.VARCHAR2);
            _attrChangedDelegate = attrChangedDelegate;
            _tableAttr= tableAttr;
            // The counter is raised before it is read, so each column gets the next id; ids are
            // not reused when columns are removed.
            _tableAttr.ColumnIdCounter++;
            // This subscription keeps the column alive as long as the table attributes live;
            // Dispose removes it.
            _tableAttr.AttributesChanged += _tableAttrs_AttributesChanged;            
            _columnId = _tableAttr.ColumnIdCounter;
            _attrFieldForGrid = new AttrFieldForGrid(this, null);
            // Runs the length validation once so a new column starts with the VARCHAR2 default
            // length instead of an empty size.
            validateLength();
            
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && _tableAttr != null)
            {
                _tableAttr.AttributesChanged -= _tableAttrs_AttributesChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets or sets the column identifier.
        /// </summary>
        /// <value>The column id.</value>
        [Browsable(false)]
        public int ColumnID
        {
            get { return _columnId; }
            set { _columnId = value; }
        }

        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        [PropertyOrder(10)]
        [Required("Missing column name", "You must specify table column name")]
        [GlobalizedCategory("General")]
        [GlobalizedName("Column Name")]
        public string ColumnName
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    // Constraint lists are updated before _name changes, because the lookup
                    // searches for the old name.
                    ChangeColumnInDestinationColumnsLists(_name, value);
                    _name = value;
                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the column for editor.
        /// </summary>
        /// <value>The name of the column for editor.</value>
        [Browsable(false)]
        public string ColumnNameForEditor
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    ChangeColumnInDestinationColumnsLists(_name, value);
                    // The editor path renames without raising change notifications, unlike
                    // ColumnName.
                    _name = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets an existent datatype string.
        /// The column datatype is being set according to the underlying 'dataTypeString' parameter value,
        /// if the 'dataTypeString' has a valid syntax of "column datatype" on the first place.
        /// Returns column datatype with lengths / presicion / scale:
        /// eg.: "varchar2(100)", "number(36,10)".
        /// </summary>
        /// <value>The data type string.</value>
        [Browsable(false)]
        public string DataTypeString
        {
            get
            {
                return DataTypeWithLength;
            }
            set
            {
                // Parsing also writes the parsed length, precision, scale and byte/char choice
                // into this column, so those values are set before SmartDataType is replaced.
                ColumnDataType oTempDataTypeDesc = GetColumData(value, this);
                if (oTempDataTypeDesc != null)
                {
                    // Validation runs after the new type is in place, so values are clamped to the
                    // new type's limits. Text that does not parse leaves the column unchanged.
                    SmartDataType = oTempDataTypeDesc;
                    validateLength();
                    validatePresision();
                    validateScale();
                    notifyAboutChanges();                   
                }
            }
        }
        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        /// <value>The data type.</value>
        [PropertyOrder(15)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Data Type")]
        [Browsable(false)]
        public string DataType
        {
            get
            {
                return this.SmartDataType.ToString();
            }
            set
            {
                // Only a changed type name replaces the descriptor and revalidates, so picking the
                // same type again keeps the entered size.
                if (SmartDataType.ToString() != value)
                {
                    SmartDataType = new ColumnDataType(value);
                    validateLength();
                    validatePresision();
                    validateScale();
                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the data type column for the editor.
        /// </summary>
        /// <value>The data type column for the editor.</value>
        [Browsable(false)]
        public string DataTypeForEditor
        {
            get
            {
                return this.SmartDataType.ToString();
            }
            set
            {
                if (SmartDataType.ToString() != value)
                {
                    // Unlike DataType, this path does not revalidate the size, precision or scale
                    // against the new type.
                    SmartDataType = new ColumnDataType(value);
                    OnPropertiesUpdated(this, null);
                }
            }
        }

    

        /// <summary>
        /// Gets or sets the data type browsable.
        /// </summary>
        /// <value>The data type browsable.</value>
        [PropertyOrder(20)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Type")]
        [Required("Wrong data type", "Description")]
        [Editor(typeof(SortedDropDownEditor), typeof(UITypeEditor))]
        public EditorData DataTypeBrowsable
        {
            get
            {
                EditorData ed = new EditorData();
                ed.ToStringValue = this.DataType;
                ed.ObjectValue = this.SmartDataType;
                ed.ValuesList = ColumnDataType.DataTypesObjectList;
                
                return ed;
            }
            set
            {
                // The type is taken from the chosen object's text, so it passes through the same
                // validation as DataType.
                this.DataType = value.ObjectValue.ToString();                
            }
        }
        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        [PropertyOrder(30)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Size")]
        public string Length
        {
            get
            {
                return _length;
            }
            set
            {
                if( _length != value)
                {
                    string prevValue = _length;
                    _length = value;
                    validateLength(prevValue);
                }
            }
        }
        /// <summary>
        /// Gets or sets the length byte.
        /// </summary>
        /// <value>The length byte.</value>
        [PropertyOrder(32)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Byte/Char")]
        public TableEnumByteOrChar ByteOrChar
        {
            get
            {
                return _byteOrChar;
            }
            set
            {
                if (_byteOrChar != value)
                {                    
                    _byteOrChar = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the presission.
        /// </summary>
        /// <value>The precision.</value>
        [PropertyOrder(34)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Precision")]
        public string Precision
        {
            get { return _precision; }
            set
            {
                if (_precision != value)
                {
                    string prevValue = _precision;
                    _precision = value;
                    validatePresision(prevValue);
                }
            }
        }
        /// <summary>
        /// Gets or sets the scale.
        /// </summary>
        /// <value>The scale.</value>
        [PropertyOrder(36)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Scale")]
        public string Scale
        {
            get { return _scale; }
            set
            {
                if (_scale != value)
                {
                    string prevValue = _scale;
                    _scale = value;
                    validateScale(prevValue);
                }
            }
        }
         /// <summary>
        /// Gets or sets the day precision.
        /// </summary>
        /// <value>The day precision.</value>
        [PropertyOrder(37)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Day Precision")]
        public string Day_precision
        {
            get { return _day_precision; }
            set
            {
                if (_day_precision != value)
                {
                    string prevValue = _day_precision;
                    _day_precision = value;
                    // The day precision is checked with the year precision rules, so its value is
                    // limited only when the type has a year precision.
                    validateYear_precision(prevValue);
                }
            }
        }
       /// <summary>
        /// Gets or sets the year precision.
        /// </summary>
        /// <value>The year precision.</value>
        [PropertyOrder(38)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Year Precision")]
        public string Year_precision
        {
            get { return _year_precision; }
            set
            {
                if (_year_precision != value)
                {
                    string prevValue = _year_precision;
                    _year_precision = value;
                    validateYear_precision(prevValue);
                }
            }
        }

         /// <summary>
        /// Gets or sets the fractional seconds precision.
        /// </summary>
        /// <value>The fractional seconds precision.</value>
        [PropertyOrder(39)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Fractional Seconds Precision")]
        public string Fractional_seconds_precision
        {
            get { return _fractional_seconds_precision; }
            set
            {
                if (_fractional_seconds_precision != value)
                {
                    string prevValue = _fractional_seconds_precision;
                    _fractional_seconds_precision = value;
                    validateFractional_seconds_precision(prevValue);
                }
            }
        }
        /// <summary>
        /// Gets or sets the not null.
        /// </summary>
        /// <value>The not null.</value>
        [PropertyOrder(40)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Not Null")]
        public bool NotNull
        {
            get
            {
                return _notNull;
            }
            set
            {
                if (_notNull != value)
                {
                    _notNull = value;
                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the not null for editor.
        /// </summary>
        /// <value>The not null for editor.</value>
        [Browsable(false)]
        public bool NotNullForEditor
        {
            get
            {
                return _notNull;
            }
            set
            {
                if (_notNull != value)
                {
                    NotNull = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        [PropertyOrder(50)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Default Value")]
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                if (_defaultValue != value)
                {                    
                    _defaultValue = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        [PropertyOrder(60)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Comment")]
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if( _comment != value)
                {                    
                    _comment = value;
                }
            }
        }
        /// <summary>
        /// Gets the data type with length.
        /// </summary>
        /// <value>The data type with length.</value>
        [Browsable(false)]
        public string DataTypeWithLength
        {
            get
            {
                string length = "";
                // Character types get an explicit BYTE or CHAR unit; Default adds no unit.
                // Example: length 100 with Char gives "VARCHAR2(100 CHAR)".
                if (this.SmartDataType.WithMandatoryLength)
                {
                    if (SmartDataType.DataTypeEnum == EnumBuiltInDatatype.CHAR ||
                        SmartDataType.DataTypeEnum == EnumBuiltInDatatype.VARCHAR2 ||
                        SmartDataType.DataTypeEnum == EnumBuiltInDatatype.VARCHAR)
                    {
                        string byteChar = "";
                        if (this.ByteOrChar == TableEnumByteOrChar.Byte)
                        {
                            byteChar = " BYTE";
                        }
                        if (this.ByteOrChar == TableEnumByteOrChar.Char)
                        {
                            byteChar = " CHAR";
                        }
                                               
                        length = "(" + this.Length + byteChar + ")";
                    }
                    else
                    {
                        length = "(" + this.Length + ")";
                    }
                }
                else
                {

                    // Precisions equal to the database defaults (2 for day, 6 for fractional
                    // seconds) are left out. Example: day 3 and fractional 6 give "INTERVAL DAY(3)
                    // TO SECOND".
                    if (SmartDataType.DataTypeEnum == EnumBuiltInDatatype.INTERVAL__DAY__TO__SECOND)
                    {
                        string typeString = "INTERVAL DAY";
                        if (!String.IsNullOrEmpty(Day_precision.Trim()) && Day_precision.Trim() != "2")
                        {
                            typeString = typeString + "(" + Day_precision.Trim() + ")";
                        }
                        typeString = typeString + " TO SECOND";
                        if (!String.IsNullOrEmpty(Fractional_seconds_precision.Trim()) && Fractional_seconds_precision.Trim() != "6")
                        {
                            typeString = typeString + "(" + Fractional_seconds_precision.Trim() + ")";                            
                        }
                        return typeString;
                    }

                    if (SmartDataType.DataTypeEnum == EnumBuiltInDatatype.INTERVAL__YEAR__TO__MONTH)
                    {
                        string typeString = "INTERVAL YEAR";
                        if (!String.IsNullOrEmpty(Year_precision.Trim()) && Year_precision.Trim() != "2")
                        {
                            typeString = typeString + "(" + Year_precision.Trim() + ")";
                        }
                        typeString = typeString + " TO MONTH";
                        return typeString;
                    }

                    if (SmartDataType.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP ||
                        SmartDataType.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP__WITH__TIME__ZONE  ||
                        SmartDataType.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP__WITH__LOCAL__TIME__ZONE)
                    {
                        // The type text is built here instead of using SmartDataType.ToString(),
                        // so the precision can sit between TIMESTAMP and the time zone words.
                        string typeString = "TIMESTAMP";
                        if (!String.IsNullOrEmpty(Fractional_seconds_precision.Trim()) && Fractional_seconds_precision.Trim() != "6")
                        {
                            typeString = typeString + "(" + Fractional_seconds_precision.Trim() + ")";
                        }
                        if (SmartDataType.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP__WITH__TIME__ZONE)
                        {
                            typeString = typeString + " WITH TIME ZONE";
                        }
                        else if (SmartDataType.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP__WITH__LOCAL__TIME__ZONE)
                        {
                            typeString = typeString + " WITH LOCAL TIME ZONE";
                        }
                        return typeString;
                    }


                    string length1 = "";
                    string precision = "";
                    string scale = "";
                    string prec = "";
                    if (SmartDataType.WithOptionalLength && !String.IsNullOrEmpty(Length))
                    {
                        length1 = Length;
                    }
                    if (SmartDataType.WithPrecision && !String.IsNullOrEmpty(this.Precision))
                    {
                        precision = Precision;
                    }
                    if (SmartDataType.WithScale && !String.IsNullOrEmpty(this.Scale))
                    {
                        scale = Scale;
                    }
                    if (!String.IsNullOrEmpty(precision))
                    {
                        prec = precision;
                    }
                    // Without a precision, an optional length stands in for it.
                    if (String.IsNullOrEmpty(prec))
                    {
                        prec = length1;
                    }
                    if (!String.IsNullOrEmpty(scale))
                    {
                        if (!String.IsNullOrEmpty(prec))
                        {
                            length = "(" + prec + ", " + scale + ")";
                        }
                        else
                        {
                            // A scale without any precision is written with * in front, e.g.
                            // scale 2 alone gives "(*, 2)".
                            length = "(*, " + scale + ")";
                        }
                    }
                    else if (!String.IsNullOrEmpty(prec))
                    {
                        length = "(" + prec + ")";
                    }
                }

                return this.SmartDataType.ToString() + length;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [with length].
        /// </summary>
        /// <value><c>true</c> if [with length]; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public bool WithLengthType
        {
            get { return SmartDataType.WithMandatoryLength || SmartDataType.WithOptionalLength; }
        }

        /// <summary>
        /// Gets or sets the data type descriptor.
        /// </summary>
        /// <value>The data type descriptor.</value>
        [Browsable(false)]
        public ColumnDataType SmartDataType
        {
            get {
                return _smartDataType; 
            }
            set
            {
                _smartDataType = value;
            }
        }

        /// <summary>
        /// Gets the table attributes.
        /// </summary>
        /// <value>The table attributes.</value>
        [Browsable(false)]
        public TableAttributes CommonTableAttributes
        {  
            
            get{return _tableAttr;}
        }

        /// <summary>
        /// Gets or sets the external field attribute.
        /// </summary>
        /// <value>The external field attribute.</value>
        [Browsable(false)]
        public AttrFieldForGrid ExternalFieldAttr
        {
            get { return _attrFieldForGrid; }
            set {_attrFieldForGrid = value; }
        }

        /// <summary>
        /// Gets or sets the upper bound.
        /// </summary>
        /// <value>The upper bound.</value>
        [Browsable(false)]
        public string UpperBound
        {
            get { return _upperBound; }
            set { _upperBound = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [renamed column].
        /// </summary>
        /// <value><c>true</c> if [renamed column]; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public bool RenamedColumn
        {
            get { return _renamedColumn; }
            set { _renamedColumn = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [deleted column].
        /// </summary>
        /// <value><c>true</c> if [deleted column]; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public bool DeletedColumn
        {
            get { return _deletedColumn; }
            set { _deletedColumn = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [added column].
        /// </summary>
        /// <value><c>true</c> if [added column]; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public bool AddedColumn
        {
            get { return _addedColumn; }
            set { _addedColumn = value; }
        }

        /// <summary>
        /// Gets or sets the index of the original column.
        /// </summary>
        /// <value>The index of the original column.</value>
        [Browsable(false)]
        public int OriginalColumnIndex
        {
            get { return _originalColumnIndex; }
            set { _originalColumnIndex = value; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [allow change position].
        /// </summary>
        /// <value><c>true</c> if [allow change position]; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public bool AllowChangePosition
        {
            get { return _allowChangePosition; }
            set { _allowChangePosition = value; }
        }

        /// <summary>
        /// Gets or sets the primary key.
        /// </summary>
        /// <value>The primary key.</value>
        [Browsable(false)]
        public int PrimaryKey
        {
            get
            {
                int _ret = 0;
                if (_tableAttr == null)
                {
                    return _ret;
                }

                for (int i = 0; i < _tableAttr.TableConstraintList.Count; i++)
                {
                    AttrConstraint constr = (AttrConstraint)_tableAttr.TableConstraintList[i];

                    if (TableEnumConstraintType.PrimaryKey == constr.ConstraintTypeEnum)
                    {
                        // The loop does not stop on the first match; if several primary key
                        // constraints exist, the last one decides the result.
                        _ret = isColumnNameExists(constr.DestinationColumnsList);
                    }
                }
                
                return _ret;
            }
            set
            {
                // A column without a name is never added to or removed from the key, but listeners
                // are still notified.
                if (!string.IsNullOrEmpty(_name))
                {
                    if (value == 0)
                    {
                        dropPrimaryKey();
                    }
                    else
                    {
                        setPrimaryKey();
                    }
                }
                notifyAboutChanges();
            }
        }

        /// <summary>
        /// Gets or sets the sorting order of the column.
        /// </summary>
        /// <value>The sort order.</value>
        [Browsable(false)]
        public int SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        /// <summary>
        /// Notifies about changes.
        /// </summary>
        private void notifyAboutChanges()
        {
            if (_attrChangedDelegate != null)
            {
                _attrChangedDelegate(this, new EventArgs());
            }
            OnPropertiesUpdated(this, null);
        }

        /// <summary>
        /// Handles the AttributesChanged event of the _tableAttrs control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="arg">The argument.</param>
        private void _tableAttrs_AttributesChanged(object source, EventArgs arg)
        {
            try
            {
                TableAttributes tableAttributes = source as TableAttributes;
                if (tableAttributes != null)
                {                    
                    OnPropertiesUpdated(this, null);
                }
            }
            catch (Exception ex)
            {
                Quest.Toad.Notification.NotificationManager.Exception(this, ex, false);
            }
        }

        /// <summary>
        /// Validates the length.
        /// </summary>
        private void validateLength()
        {
            if (WithLengthType)
            {                
                this.Length = validateInteger(this.Length, SmartDataType.LengthMin, SmartDataType.LengthMax, SmartDataType.LengthPossible, SmartDataType.LengthDefault);
            }
        }

        /// <summary>
        /// Validates the length.
        /// </summary>
        /// <param name="prevValue">The previous value.</param>
        private void validateLength(string prevValue)
        {
            if (WithLengthType)
            {
                // The first pass uses the previous length as its fallback, so unreadable input
                // keeps the old value; the second pass then clamps that result, or falls back to
                // the type default if the old value is itself unreadable.
                string validateLength = validateInteger(this.Length, SmartDataType.LengthMin, SmartDataType.LengthMax, SmartDataType.LengthPossible, prevValue);
                // Assigning Length here re-enters the setter, which runs this validation again on
                // the already clamped value; the recursion stops because the setter does nothing
                // when the value is unchanged.
                this.Length = validateInteger(validateLength, SmartDataType.LengthMin, SmartDataType.LengthMax, SmartDataType.LengthPossible, SmartDataType.LengthDefault);
            }
        }
       /// <summary>
        /// Validates the presision.
        /// </summary>
        private void validatePresision()
        {
            if (SmartDataType.WithPrecision)
            {                
                this.Precision = validateInteger(this.Precision , SmartDataType.PrecisionMin, SmartDataType.PrecisionMax,SmartDataType.PrecisionPossible, SmartDataType.PrecisionDefault);
            }
        }
      
        /// <summary>
        /// Validates the presision.
        /// </summary>
        /// <param name="prevValue">The previous value.</param>
        private void validatePresision(string prevValue)
        {
            if (SmartDataType.WithPrecision)
            {
                // Same two-pass rule as for length: the previous precision is the first fallback,
                // the type default the second.
                string validatePresision = validateInteger(this.Precision, SmartDataType.PrecisionMin, SmartDataType.PrecisionMax, SmartDataType.PrecisionPossible,  prevValue);
                this.Precision = validateInteger(validatePresision, SmartDataType.PrecisionMin, SmartDataType.PrecisionMax, SmartDataType.PrecisionPossible, SmartDataType.PrecisionDefault);
            }    
        }

        /// <summary>
        /// Validates the scale.
        /// </summary>
        private void validateScale()
        {
            if (SmartDataType.WithScale)
            {                
                this.Scale = validateInteger(this.Scale, SmartDataType.ScaleMin, SmartDataType.ScaleMax, SmartDataType.ScalePossible, SmartDataType.ScaleDefault);
            }
        }

        /// <summary>
        /// Validates the scale.
        /// </summary>
        /// <param name="prevValue">The previous value.</param>
        private void validateScale(string prevValue)
        {
            if (SmartDataType.WithScale)
            {                
                // Same two-pass rule as for length, keeping the previous scale for unreadable
                // input.
                string validatescale = validateInteger(this.Scale, SmartDataType.ScaleMin, SmartDataType.ScaleMax, SmartDataType.ScalePossible, prevValue);
                this.Scale = validateInteger(validatescale, SmartDataType.ScaleMin, SmartDataType.ScaleMax, SmartDataType.ScalePossible, SmartDataType.ScaleDefault);
            }
        }
       /// <summary>
        /// Validates the fractional seconds precision.
        /// </summary>
        private void validateFractional_seconds_precision()
        {
            if (SmartDataType.WithFsp)
            {                
                this.Fractional_seconds_precision = validateInteger(this.Fractional_seconds_precision, SmartDataType.FspMin, SmartDataType.FspMax, SmartDataType.FspPossible, SmartDataType.FspDefault);
            }
        }

        /// <summary>
        /// Validates the fractional seconds precision.
        /// </summary>
        /// <param name="prevValue">The previous value.</param>
        private void validateFractional_seconds_precision(string prevValue)
        {
            if (SmartDataType.WithFsp)
            {              
                // Same two-pass rule, keeping the previous fractional seconds precision for
                // unreadable input.
                string validatescale = validateInteger(this.Fractional_seconds_precision, SmartDataType.FspMin, SmartDataType.FspMax, SmartDataType.FspPossible,  prevValue);
                this.Fractional_seconds_precision = validateInteger(validatescale, SmartDataType.FspMin, SmartDataType.FspMax, SmartDataType.FspPossible, SmartDataType.FspDefault);
            }
        }
      /// <summary>
        /// Validates the year precision.
        /// </summary>
        /// <param name="prevValue">The previous value.</param>
        private void validateYear_precision(string prevValue)
        {
            if (SmartDataType.WithYearP)
            {              
                // Same two-pass rule, keeping the previous year precision for unreadable input.
                string validatescale = validateInteger(this.Year_precision, SmartDataType.YearPMin, SmartDataType.YearPMax, SmartDataType.YearPPossible,  prevValue);
                this.Year_precision = validateInteger(validatescale, SmartDataType.YearPMin, SmartDataType.YearPMax, SmartDataType.YearPPossible, SmartDataType.YearPDefault);
            }
        }

        /// <summary>
        /// Validates the integer.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="possibleValue">The possible value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>System.String.</returns>
        private static string validateInteger(string str, int minValue, int maxValue, string possibleValue, string defaultValue)
        {
            // Two-pass rule: the value first matches the type's special token (possibleValue) or
            // the default, ignoring case; otherwise only its digits are kept, a leading '-'
            // restored, and the parsed number clamped to [minValue, maxValue]. Example: " 4x0 "
            // with range 1..4000 becomes "40"; "9999" becomes "4000"; "-5" becomes "1". Text with
            // no digits returns defaultValue. A null str throws here, so callers must pass a
            // non-null string.
            string tmpStr = str.Trim();
            if (String.Compare(tmpStr, possibleValue, true) == 0)
            {
                return possibleValue;
            }
            else
            {
                string validated = DoeUtils.RemoveNonNumber(tmpStr.ToCharArray());
                if (string.Compare(validated, possibleValue, true) == 0)
                {
                    return possibleValue;
                }
                else if (string.Compare(validated, defaultValue, true) == 0)
                {
                    return defaultValue;
                }
                else
                {
                    // The minus sign is checked on the trimmed input, not on the digit-only text,
                    // because RemoveNonNumber strips it; without this, negative entries would
                    // clamp from the wrong side.
                    if (tmpStr.Length > 0 && tmpStr[0] == '-')
                    {
                        validated = "-" + validated;
                    }

                    int value = 0;
                    // Parsing fails on empty digit text or on digits beyond Int32 range, and both
                    // fall back to defaultValue rather than being clamped to maxValue.
                    bool err = !Int32.TryParse(validated, out value);
                    if (err)
                    {
                        return defaultValue;
                    }
                    else
                    {
                        if (value < minValue)
                        {
                            return minValue.ToString();
                        }
                        else if (value > maxValue)
                        {
                            return maxValue.ToString();
                        }
                        else
                        {
                            return value.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [is column name exists] [the specified columns list].
        /// </summary>
        /// <param name="columnsList">The columns list.</param>
        /// <returns>1 if the column name is in the specified columns list; otherwise, 0.</returns>
        private int isColumnNameExists(string columnsList)
        {
            // Names are matched exactly and case-sensitively after trimming, so a quoted or
            // differently cased entry is not found.
            string[] columns = columnsList.Split(new char[]{','});
            for (int i = 0; i < columns.Length; i++)
            {
                string columnName = columns[i].Trim();
                if (_name.Equals(columnName))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets the primary key.
        /// </summary>
        private void setPrimaryKey()
        {
            if (_tableAttr == null)
            {
                return;
            }
            AttrConstraint newPrimaryKey = null;
            if ((newPrimaryKey = this.FindConstraint(TableEnumConstraintType.PrimaryKey)) != null)
            {
                if (newPrimaryKey.DestinationColumnsList.Length > 0)
                {
                    // The name is added without checking whether it is already listed, so setting
                    // the key twice repeats the column.
                    newPrimaryKey.DestinationColumnsList += ", " + ColumnName;
                }
                else
                {
                    newPrimaryKey.DestinationColumnsList = ColumnName;
                }
                return;
            }

            // The id is raised before the constraint is built so the new key gets a fresh id;
            // dropPrimaryKey lowers it again when it removes the key.
            _tableAttr.MaxConstraintID++;
            newPrimaryKey = new AttrConstraint(TableEnumConstraintType.PrimaryKey, _tableAttr.AttributesChangedDelegate, _tableAttr, _tableAttr.MaxConstraintID);
            newPrimaryKey.DestinationColumnsList = newPrimaryKey.DestinationColumnsList + " " + this.ColumnName;
            // The key name is the unquoted table name plus "_PK", quoted again as needed.
            newPrimaryKey.ConstraintName = TableAttributes.SmartQuoteStr(DoeUtils.UnquoteSql(_tableAttr.TableName) + "_PK");
            _tableAttr.TableConstraintList.Add(newPrimaryKey);       
        }

        /// <summary>
        /// Drops the primary key.
        /// </summary>
        private void dropPrimaryKey()
        {
            if (_tableAttr == null)
            {
                return;
            }
            AttrConstraint primaryKey = null;
            // remove from previous primary key
            if ((primaryKey = this.FindConstraint(TableEnumConstraintType.PrimaryKey)) == null)
            {
                return;
            }
            string[] destinationPKList = primaryKey.DestinationColumnsList.Split(new char[] { ',' });

            StringBuilder sb = new StringBuilder(String.Empty);
            for (int i = 0; i < destinationPKList.Length; i++)
            {
                string curColumn = destinationPKList[i].Trim();
                // Comparison is exact and case-sensitive against the current name; the remaining
                // columns are joined with "," without a space.
                if (!curColumn.Equals(ColumnName))
                {
                    sb.Append(curColumn).Append(",");
                }
            }
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            primaryKey.DestinationColumnsList = sb.ToString();
            // When the last column leaves the key, the whole constraint is removed and the id
            // counter is lowered.
            if (primaryKey.DestinationColumnsList.Length == 0)
            {
                _tableAttr.MaxConstraintID--;
                _tableAttr.TableConstraintList.Remove(primaryKey);
            }
        }

        /// <summary>
        /// Finds the constraint.
        /// </summary>
        /// <param name="constrType">Type of the constr.</param>
        /// <returns>AttrConstraint.</returns>
        private AttrConstraint FindConstraint(TableEnumConstraintType constrType)
        {
            if (_tableAttr == null)
            {
                return null;
            }
            // Only the first constraint of the given type is returned.
            for (int i = 0; i < _tableAttr.TableConstraintList.Count; i++)
            {
                AttrConstraint tempAttrConstraint = (AttrConstraint)_tableAttr.TableConstraintList[i];
                if (constrType == tempAttrConstraint.ConstraintTypeEnum)
                {
                    return tempAttrConstraint;
                }
            }
            return null;
        }

        /// <summary>
        /// Changes the column in destination columns lists.
        /// </summary>
        /// <param name="origColumnName">Name of the original column.</param>
        /// <param name="newColumnName">Name of the new column.</param>
        private void ChangeColumnInDestinationColumnsLists(string origColumnName, string newColumnName)
        {
            if (_tableAttr == null)
            {
                return;
            }

            for (int i = 0; i < _tableAttr.TableConstraintList.Count; i++)
            {
                AttrConstraint tempAttrConstraint = (AttrConstraint)_tableAttr.TableConstraintList[i];
                if (IsColumnInDestList(tempAttrConstraint, origColumnName))
                {
                    // Only whole names are replaced, so a longer name that contains the old name
                    // is kept.
                    tempAttrConstraint.ChangedColumnList = Regex.Replace(tempAttrConstraint.ChangedColumnList, "(?<![\\w$#\"])" + Regex.Escape(origColumnName) + "(?![\\w$#\"])", m => newColumnName);
                }
            }
        }

        /// <summary>
        /// Determines whether [is column in dest list] [the specified constr].
        /// </summary>
        /// <param name="constr">The constr.</param>
        /// <param name="colName">Name of the col.</param>
        /// <returns><c>true</c> if [is column in dest list] [the specified constr]; otherwise, <c>false</c>.</returns>
        private static bool IsColumnInDestList(AttrConstraint constr, string colName)
        {
            bool ret = false;
            // Check and unique constraints are left out, so renaming does not touch their column
            // lists.
            if (constr.ConstraintTypeEnum == TableEnumConstraintType.Check ||
                constr.ConstraintTypeEnum == TableEnumConstraintType.Unique ||
                String.IsNullOrEmpty(constr.DestinationColumnsList))
            {
                return ret;
            }

            string[] destinationColumns = constr.DestinationColumnsList.Split(new char[] { ',' });
            for (int i = 0; i < destinationColumns.Length; i++)
            {
                destinationColumns[i] = destinationColumns[i].Trim();
                if (destinationColumns[i].Equals(colName))
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns>AttrColumn.</returns>
        public AttrColumn Copy()
        {
            // The constructor gives the copy a new ColumnID and subscribes it to the same table
            // attributes.
            AttrColumn col = new AttrColumn(_attrChangedDelegate, _tableAttr);
            col._length = _length;
            col._byteOrChar = _byteOrChar;
            col._precision = _precision;
            col._scale = _scale;
            col._day_precision = _day_precision;
            col._year_precision = _year_precision;
            col._fractional_seconds_precision = _fractional_seconds_precision;
            col._notNull = _notNull;
            // The data type descriptor object is shared by both columns.
            col._smartDataType = _smartDataType;
            col._defaultValue = _defaultValue;
            // The name is set through the field, so constraint lists are not changed for the copy.
            col._name = _name;
            col._comment = _comment;
            col._upperBound = _upperBound;
            col._originalColumnIndex = _originalColumnIndex;
            return col;
        }


        /// <summary>
        /// Sets the name of the column.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        public void SetColumnName(string columnName)
        {
            // Setting the name through the property descriptor lets the property grid machinery
            // handle the change as well as the ColumnName setter.
            this.GetProperties()["ColumnName"].SetValue(this, columnName);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return (ColumnName);
        }

        /// <summary>
        /// Forces the read only.
        /// </summary>
        /// <param name="oProp">The property description.</param>
        /// <returns>Always <c>false</c>.</returns>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            return false;
        }


        /// <summary>
        /// Properties the filter.
        /// </summary>
        /// <param name="oProp">The property description.</param>
        /// <returns><c>true</c> if the property is shown, <c>false</c> otherwise.</returns>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            bool ret = true;

            if (oProp.Name == "Length")
            {
                ret = WithLengthType;
            }
            else if (oProp.Name == "DataType" || oProp.Name == "PrimaryKey")
            {
                // DataType and PrimaryKey are always hidden in the grid; the type is edited
                // through DataTypeBrowsable.
                ret = false;
            }
            else if (oProp.Name == "ByteOrChar")
            {
                ret = SmartDataType.WithByteChar;
            }
            else if (oProp.Name == "Precision")
            {
                ret = SmartDataType.WithPrecision;
            }
            else if (oProp.Name == "Scale")
            {
                ret = SmartDataType.WithScale;
            }
            else if (oProp.Name == "Fractional_seconds_precision")
            {
                ret = SmartDataType.WithFsp;
            }
            else if (oProp.Name == "Year_precision")
            {
                ret = SmartDataType.WithYearP;
            }
            else if (oProp.Name == "Day_precision")
            {
                ret = SmartDataType.WithDayP;
            }
            else if (oProp.Name == "Comment")
            {
                // Column comments are shown only for tables that are not external.
                ret = CommonTableAttributes.TableType != TableEnumTableType.External;
            }

            return ret;
        }



        /// <summary>
        /// Gets the colum data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="attrColumn">The column that receives the parsed length, precision and scale.</param>
        /// <returns>ColumnDataType.</returns>
        private static ColumnDataType GetColumData(string value, AttrColumn attrColumn)
        {
            try
            {
                ColumnDataType dataTypeDescriptor = null;
                value = value.Trim();

                // Groups: 1 the type name, 2 the length or precision, 3 the scale (a minus sign is
                // allowed but not captured), 4 an optional CHAR or BYTE unit.
                const string regexStr = "^\\s*([^\\(]+?)\\s*(?:\\(\\s*(\\d+\\s*)(?:\\s*,\\s*[-]?\\s*(\\d+\\s*))?\\s*(char|byte)?\\))?\\s*$";
                Regex reg = new Regex(regexStr, RegexOptions.IgnoreCase);

                EnumBuiltInDatatype dataTypeEnum = EnumBuiltInDatatype.None;
                string length = null;
                string scale = null;
                string byteChar = null;

                Match m = reg.Match(value);
                // When the text does not match, group 1 has no capture and this line throws; the
                // catch below then returns null.
                string dataTypeStr = m.Groups[1].Captures[0].ToString();

                // NVARCHAR2 is checked by prefix before the general lookup.
                if (value.IndexOf("NVARCHAR2", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    dataTypeEnum = EnumBuiltInDatatype.NVARCHAR2;
                }
                else
                {
                    dataTypeEnum = GetEnumTypeFromString(dataTypeStr);
                }

                if (dataTypeEnum == EnumBuiltInDatatype.None)
                {
                    return null;
                }

                dataTypeDescriptor = new ColumnDataType(dataTypeEnum);

                for (; m.Success; m = m.NextMatch())
                {
                    // Group indexes run up to Groups.Count; the last index is out of range and
                    // returns an empty group, so the loop body adds nothing for it.
                    for (int j = 2; j <= m.Groups.Count; j++)
                    {
                        Group g = m.Groups[j];
                        CaptureCollection cc = g.Captures;
                        for (int i = 0; i < cc.Count; i++)
                        {
                            Capture c = cc[i];
                            if (j == 2)
                            {
                                length = c.ToString();
                            }
                            else if (j == 3)
                            {
                                scale = c.ToString();
                            }
                            else if (j == 4)
                            {
                                byteChar = c.ToString();
                            }
                        }
                    }
                }

                if (dataTypeEnum == EnumBuiltInDatatype.NUMBER)
                {

                    if (!String.IsNullOrEmpty(length))
                    {
                        // For NUMBER the first number is the precision, and the scale is used only
                        // when a precision is given.
                        attrColumn.Precision = length;

                        if (!String.IsNullOrEmpty(scale))
                        {
                            attrColumn.Scale = scale;
                        }
                    }
                }
                else
                {
                    if (dataTypeEnum == EnumBuiltInDatatype.VARCHAR2 || dataTypeEnum == EnumBuiltInDatatype.NVARCHAR2 ||
                        dataTypeEnum == EnumBuiltInDatatype.VARCHAR || dataTypeEnum == EnumBuiltInDatatype.CHAR ||
                        dataTypeEnum == EnumBuiltInDatatype.NCHAR)
                    {
                        if (!String.IsNullOrEmpty(length))
                        {
                            attrColumn._length = length;
                        }

                        if (dataTypeEnum == EnumBuiltInDatatype.VARCHAR2 || dataTypeEnum == EnumBuiltInDatatype.CHAR)
                        {
                            if (byteChar != null && String.Compare(byteChar, "BYTE", true) == 0)
                            {
                                attrColumn.ByteOrChar = TableEnumByteOrChar.Byte;
                            }
                            else if (byteChar != null && String.Compare(byteChar, "CHAR", true) == 0)
                            {
                                attrColumn.ByteOrChar = TableEnumByteOrChar.Char;
                            }
                            else
                            {
                                // A VARCHAR2 or CHAR without a unit is set to Default, which
                                // DataTypeWithLength writes without BYTE or CHAR.
                                attrColumn.ByteOrChar = TableEnumByteOrChar.Default;
                            }
                        }
                    }
                    else
                    {
                        if (dataTypeEnum == EnumBuiltInDatatype.TIMESTAMP)
                        {
                            if (!String.IsNullOrEmpty(length))
                            {
                                // For TIMESTAMP the number in brackets is the fractional seconds
                                // precision.
                                attrColumn.Fractional_seconds_precision = length;
                            }

                        }
                    }

                }


                return dataTypeDescriptor;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the type of the enum.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>EnumBuiltInDatatype.</returns>
        private static EnumBuiltInDatatype GetEnumTypeFromString(string type)
        {
            EnumBuiltInDatatype enumType = EnumBuiltInDatatype.None;
            // Spaces and underscores are removed and case ignored on both sides, so the type name
            // matches the enum member name.
            string compType = type.ToUpper().Trim().Replace(" ", "").Replace("_", "");
            foreach (EnumBuiltInDatatype currEnumType in Enum.GetValues(typeof(EnumBuiltInDatatype)))
            {
                if (currEnumType.ToString().ToUpper().Trim().Replace(" ", "").Replace("_", "") == compType)
                {
                    enumType = currEnumType;
                    break;
                }
            }
            return enumType;
        }
    }
}
