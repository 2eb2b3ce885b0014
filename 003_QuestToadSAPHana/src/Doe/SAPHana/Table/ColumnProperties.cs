/*
 * Holds the editable definition of one table column for a property grid: name, comment, data type,
 * length, precision, scale, default, not-null and primary key flag. The setters for name, comment,
 * data type, primary key and not-null raise OnPropertiesUpdated only when the value changes. The
 * data type list depends on whether the table is a ROW table, and the data type falls back to that
 * list's first entry. PropertyFilter decides which size fields apply and stores that decision in
 * the *Visible flags, which AlterTableScriptGenerator.NewColumn reads when writing the column's
 * type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Util;
using Quest.Toad.Trl;
namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
    public sealed class ColumnProperties : GlobalizedObject, ICloneable
    {
        private readonly IConnection connection;
        private readonly ITrl trl;
        private string name;
        private string comment;
        private ITrl dataType;
        private bool notNull;
        private bool identity;
        private readonly bool unique;
        private int primaryKey;
        private bool encryptColumn = false;
        private int length;
        private int precision;
        private int scale;
        private string defaultValue;
        private bool lengthVisible;
        private bool precisionVisible;
        private bool scaleVisible;
        private bool notNullVisible;
        private readonly string checkExpression;
        private bool existing;
        private string originalColumnName;
        /// <summary>
        /// Chooses between the row and column type lists in DataTypeList.
        /// </summary>
        private Table_Type _tabletype;
        /// <summary>
        /// Each list is created on first use and then reused.
        /// </summary>
        private DataTypeListTrl _dataTypeList;
        private RowDataTypeListTrl _rowDataTypelist;
        
        /// <summary>
        /// The connection comes from trl, so trl must not be null. The column starts with no name
        /// or data type and with all flags false.
        /// </summary>
        public ColumnProperties(ITrl trl, Table_Type tabletype)
        {
            this.trl = trl;
            this.connection = trl.Connection;
            TrlParser parser = new TrlParser(trl.Connection.SchemaTrl);
            parser.Schema = trl.Parser.Schema;            
            _tabletype = tabletype;             
        }

        [GlobalizedName("Column Name")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("The name of the column.")]
        public string ColumnName
        {
            get { return name; }
            set
            {
                // Assigning the same value raises no update; Comment follows the same rule.
                if (name != value)
                {
                    this.name = value;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }
         [GlobalizedName("Column Comment")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(7)]
        [GlobalizedDescription("The comment of the column.")]
         public string Comment
        {
            get { return comment; }
            set
            {
                if (comment != value)
                {
                    this.comment = value;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }

        [TrlEditor("DataTypeList")]    
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Data Type")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("The column data type.")]
        public ITrl DataType
        {
            // Until a type is set, the getter takes the first entry of DataTypeList and keeps it.
            // A list that isn't a DataTypeListTrl is cast to RowDataTypeListTrl, matching the two
            // kinds DataTypeList returns.
            get
            {
                if (dataType == null)
                {
                    if (this.DataTypeList is DataTypeListTrl)
                    {
                        DataTypeListTrl columnTypeList = (DataTypeListTrl)this.DataTypeList;
                        dataType = columnTypeList.GetTrls()[0];
                    }
                    else
                    {
                        RowDataTypeListTrl rowTypeList = (RowDataTypeListTrl)this.DataTypeList;
                        dataType = rowTypeList.GetTrls()[0];
                    }
                }
                return dataType;
            }
            set
            {
                if (this.dataType != value)
                {
                    this.dataType = value;
                    // The new value must be a DataTypeTrl. The flags are only turned on here, from
                    // VariableLength, Precision and Scale; PropertyFilter recomputes all three
                    // from the current type, both on and off.
                    if (((DataTypeTrl)this.dataType).VariableLength)
                    {
                        lengthVisible = true;
                    }
                    if (((DataTypeTrl)this.dataType).Precision.HasValue)
                    {
                        precisionVisible = true;
                    }

                    if (((DataTypeTrl)this.dataType).Scale.HasValue)
                    {
                        scaleVisible = true;
                    }

                    this.OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }
       

        [Browsable(false)]
        public bool Existing
        {
            get { return existing; }
            set { existing = value; }
        }

        [Browsable(false)]
        public string OriginalColumnName
        {
            get { return originalColumnName; }
            set { originalColumnName = value; }
        }

        [Browsable(false)]
        public ITrl DataTypeList
        {
            // Returns the row-store type list for ROW tables and the other list for every other
            // table type, building it for the trl's schema and connection on first request.
            // Changing TableType later switches which cached list is returned without discarding
            // the other.
            get
            {
                ITrl row = null;
                if (_tabletype == Table_Type.ROW)
                {
                    if (_rowDataTypelist == null)
                    {
                        _rowDataTypelist = new RowDataTypeListTrl(this.trl.Parser.Schema, this.connection);
                    }
                    row = this._rowDataTypelist;
                }
                else
                {
                    if (_dataTypeList == null)
                    {
                        _dataTypeList = new DataTypeListTrl(this.trl.Parser.Schema, this.connection);
                    }
                    row = this._dataTypeList;                    
                }
                return row;
            }
        }

        [Browsable(false)]
        public Table_Type TableType
        {
            get 
            {
                return _tabletype;
            }
            set
            {
                _tabletype = value;
            }
        }

        [Browsable(false)]
        [GlobalizedName("Primary Key")] 
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("The column is a primary key.")]     
        public int PrimaryKey
        {
            // Stored as an int; PropertyFilter and NotNullRequiredDataType treat 0 as not part of
            // the key.
            get { return primaryKey; }
            set
            {
                if (primaryKey != value)
                {
                    primaryKey = value;
                    this.OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("The length of the column.")]
        public int Length
        {
            get { return length; }
            // Unlike the properties above, the Length, Precision, Scale and DefaultValue setters
            // raise no update event.
            set { this.length = value; }
        }

        [Browsable(false)]
        public bool LengthVisible
        {
            get
            {
                return lengthVisible;
            }
        }

        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(4)]
        [GlobalizedDescription("The precision of the column.")]
        public int Precision
        {
            get { return precision; }
            set { this.precision = value; }
        }

        [Browsable(false)]
        public bool PrecisionVisible
        {
            get
            {
                return precisionVisible;
            }
        }

        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("The scale of the column.")]
        public int Scale
        {
            get { return scale; }
            set { this.scale = value; }
        }

        [Browsable(false)]
        public bool ScaleVisible
        {
            get
            {
                return scaleVisible;
            }
        }

        [GlobalizedName("Default Value")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        [GlobalizedDescription("The default value of the column.")]
        public string DefaultValue
        {
            get { return defaultValue; }
            set { this.defaultValue = value; }
        }

        [GlobalizedName("Not Null")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("The column does not allow null values.")]
        public bool NotNull
        {
            get { return notNull; }
            set
            {
                if (notNull != value)
                {
                    notNull = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        public bool NotNullVisible
        {
            get
            {
                return notNullVisible;
            }
        }

        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            string name = oProp.Name;
            // enable all properties no matter what.  let the user shoot themselves if need be.
            return false;
        }

        /// <summary>
        /// Returns whether a property passes the filter. Length, Precision and Scale pass only when
        /// the current data type needs them; NotNull and Unique pass only when primaryKey is 0;
        /// everything else always passes. The size and not-null results are also stored in the
        /// *Visible flags, so those flags reflect the last filtering. Example: a non-user type with
        /// VariableLength true makes Length pass and sets lengthVisible to true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Length":
                    lengthVisible = this.LengthRequiredDataType();
                    return lengthVisible;
                case "Precision":
                    precisionVisible = this.PrecisionRequiredDataType();
                    return precisionVisible;
                case "Scale":
                    scaleVisible = this.ScaleRequiredDataType();
                    return scaleVisible;
                 case "NotNull":
                   notNullVisible = this.NotNullRequiredDataType();
                   return notNullVisible;
                case "Unique":
                   return primaryKey == 0; 
                default:
                    break;
            }
            return true;
        }

       

        /// <summary>
        /// User types never need a length, precision or scale. Otherwise length follows
        /// VariableLength, and precision and scale follow whether the type defines them.
        /// </summary>
        private bool LengthRequiredDataType()
        {
            DataTypeTrl trl = (DataTypeTrl)this.DataType;
            return (!trl.IsUserType && trl.VariableLength);
        }

        private bool PrecisionRequiredDataType()
        {
            DataTypeTrl trl = (DataTypeTrl)this.DataType;
            if (trl.IsUserType)
            {
                return false;
            }
            return (trl.Precision != null);
        }

        private bool ScaleRequiredDataType()
        {
            DataTypeTrl trl = (DataTypeTrl)this.DataType;
            if (trl.IsUserType)
            {
                return false;
            }
            return (trl.Scale != null);
        }

        private bool IdentityRequiredDataType()
        {
            DataTypeTrl trl = (DataTypeTrl)this.DataType;
            if (trl.CanSetIdentity)
            {
                return true;
            }
            return false;
        }
        
        private bool NotNullRequiredDataType()
        {
            return primaryKey == 0;
        }

        /// <summary>
        /// Used by Clone to build a copy field by field; the connection, trl and data type objects
        /// are shared with the source, not duplicated.
        /// </summary>
        private ColumnProperties(IConnection connection, ITrl trl, string name, ITrl dataType, bool notNull, bool identity, bool unique, int primaryKey, int length, int precision, int scale, string defaultValue, bool lengthVisible, bool precisionVisible, bool scaleVisible, string checkExpression, bool existing, string originalColumnName, bool encryptColumn)
        {
            this.connection = connection;
            this.trl = trl;
            this.name = name;
            this.dataType = dataType;
            this.notNull = notNull;
            this.unique = unique;
            this.primaryKey = primaryKey;
            this.length = length;
            this.precision = precision;
            this.scale = scale;
            this.defaultValue = defaultValue;
            this.lengthVisible = lengthVisible;
            this.precisionVisible = precisionVisible;
            this.scaleVisible = scaleVisible;
            this.checkExpression = checkExpression;
            this.existing = existing;
            this.encryptColumn = encryptColumn;
            this.originalColumnName = originalColumnName;
        }

        #region ICloneable Members

        public object Clone()
        {
            return new ColumnProperties(connection, trl, name, dataType, notNull, identity, unique, primaryKey, length, precision, scale, defaultValue, lengthVisible, precisionVisible, scaleVisible, checkExpression, existing, originalColumnName, encryptColumn);
        }

        #endregion

        /// <summary>
        /// Two columns are equal when name (case-sensitive), data type (by object.Equals),
        /// not-null, unique, length, precision, scale, encrypt flag and default value all match.
        /// Comment, primary key, existing and original name are not compared. Both default values
        /// are trimmed in place first, so surrounding whitespace doesn't count and the stored
        /// values stay trimmed.
        /// </summary>
        public override bool Equals(object obj) 
        {
            ColumnProperties oProp = obj as ColumnProperties;
            if (oProp == null) 
            {
                return false;
            }
            if (this.defaultValue != null)
                this.defaultValue = this.defaultValue.Trim();
            if (oProp.defaultValue != null)
                oProp.defaultValue = oProp.defaultValue.Trim();
            if (string.Equals(name, oProp.name) && 
				object.Equals(dataType, oProp.dataType) &&
                notNull.Equals(oProp.notNull) && 
				unique.Equals(oProp.unique) && 
				length.Equals(oProp.length) && 
				precision.Equals(oProp.precision) && 
				scale.Equals(oProp.scale) && 
				encryptColumn.Equals(oProp.encryptColumn) && 
				defaultValue == oProp.defaultValue)
			{
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds Key:value; text from the fields and adds DefaultValue only when it isn't null;
        /// GetHashCode hashes this text.
        /// </summary>
        public override string ToString()
        {
            string str= "ColumnName:" + this.name + ";" + "Datatype:" + this.dataType +";" + "NotNull:" + this.notNull +";"+ "Identity:" + this.identity.ToString() 
                        + ";" + "Unique:" + this.unique.ToString()+";"  + "PrimaryKey:" + this.primaryKey +";"+ "Length:" + this.length +";"+ "Precision:" + this.precision +";"+ "Scale:" + this.scale+";" ;
           
            
            if (defaultValue != null)
                str += "DefaultValue:" + this.defaultValue +";";
            return str;
        }

        /// <summary>
        /// There is no logical way to provide a GetHashCode merthod that obides by the rule that equal objects return equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
