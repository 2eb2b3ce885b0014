using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using System.Collections.Generic;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;

namespace Quest.Toad.SAPHana.Doe.SAPHana.DataType
{
    /// <summary>
    /// Basic class which holds properties of the column being edited.
    /// </summary>
    public sealed class ColumnProperties : GlobalizedObject, ICloneable
    {
        private readonly IConnection connection;
        private readonly ITrl trl;
        private string name;
        private ITrl dataType;
        private bool identity;
        /// <summary>
        /// Readonly, so only the clone constructor sets it. Instances built by the public
        /// constructor keep false.
        /// </summary>
        private readonly bool unique;
        private int primaryKey;
        private bool encryptColumn;
        private int length;
        private int precision;
        private int scale;
        private string defaultValue;
        private bool lengthVisible;
        private bool precisionVisible;
        private bool scaleVisible;
        private readonly string checkExpression;
        private bool existing;
        private string originalColumnName;
        private Table_Type _tabletype;
        /// <summary>
        /// Cached TEXT and SHORTTEXT trls that are taken out of the data type list for row tables.
        /// They are kept so they can be added back when the table type changes.
        /// </summary>
        private List<ITrl> _findList;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ColumnProperties(ITrl trl, Table_Type tabletype)
        {
            // This will occur if called in at design-time.
            if (trl == null)
                return;

            this.trl = trl;
            connection = trl.Connection;

            // The parser is created and given the schema, but it is not stored or used afterwards.
            TrlParser parser = new TrlParser(trl.Connection.SchemaTrl);
            parser.Schema = trl.Parser.Schema;
            _tabletype = tabletype;
        }

        /// <summary>
        /// Name of the column.
        /// </summary>
        [GlobalizedName("Column Name")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("The name of the column.")]
        public String ColumnName
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Name of the data type.
        /// </summary>
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [Required(typeof(TrlEditor))]
        [TrlEditor("DataTypeList", TrlDisplayType.ValueOnly)]
        [GlobalizedName("Data Type")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("The column data type.")]
        public ITrl DataType
        {
            get
            {
                // Falls back lazily to the first entry of the list. The list must not be empty, or
                // the indexer throws.
                if (dataType == null)
                {
                    DataTypeListTrl dataTypeListTrl = (DataTypeListTrl)DataTypeList;
                    // Set the first trl to be the default
                    dataType = dataTypeListTrl.GetTrls()[0];
                }

                return dataType;
            }
            set
            {
                if (dataType != value)
                {
                    dataType = value;

                    // Check the visibility of the length, precision and scale properties.
                    if ((
                        ((DataTypeTrl) dataType).VariableLength == true
                        ))
                    {
                        lengthVisible = true;
                    }
                    if (((DataTypeTrl)dataType).Precision.HasValue)
                    {
                        precisionVisible = true;
                    }
                    if (((DataTypeTrl) dataType).Scale.HasValue)
                    {
                        scaleVisible = true;
                    }
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }
    
        [Browsable(false)]
        public bool Existing
        {
            get { return (existing); }
            set { existing = value; }
        }

        [Browsable(false)]
        public string OriginalColumnName
        {
            get { return (originalColumnName); }
            set { originalColumnName = value; }
        }

        /// <summary>
        /// List of all supported data types.
        /// </summary>
        [Browsable(false)]
        public ITrl DataTypeList
        {
            // Builds a new DataTypeListTrl on every call. The removals below only change that
            // fresh instance's collection.
            get
            {
                var trlCollection = new DataTypeListTrl(trl.Parser.Schema, connection);
                if (_tabletype == Table_Type.ROW)
                {
                    TrlCollection trls = trlCollection.GetTrls();
                    // The search runs once, while the cache is empty. Later calls reuse the cached
                    // trls and remove them by reference from the new collection.
                    if (_findList == null || _findList.Count == 0)
                    {
                        _findList = trls.FindAll(datatypeTrl =>
                        {
                            return datatypeTrl.Name == "TEXT" || datatypeTrl.Name == "SHORTTEXT";
                        });
                    }
                    foreach (var datatypeTrl in _findList)
                    {
                        trls.Remove(datatypeTrl);                       
                    }

                }
                return trlCollection;
            }
        }

        /// <summary>
        /// Type of the table the column belongs to; row tables do not offer the text data types.
        /// </summary>
        [Browsable(false)]
        public Table_Type TableType
        {
            get { return (_tabletype); }
            // The collection changed here comes from a fresh DataTypeList call. It is not the one
            // the DataType getter or later callers see.
            set
            {
                _tabletype = value;
                if (_tabletype == Table_Type.ROW)
                {
                    TrlCollection trls = DataTypeList.GetTrls();
                    // This uses the same cache logic as the DataTypeList getter. Both fill
                    // _findList only when it is null or empty.
                    if (_findList == null || _findList.Count == 0)
                    {
                        _findList = trls.FindAll(datatypeTrl =>
                        {
                            return datatypeTrl.Name == "TEXT" || datatypeTrl.Name == "SHORTTEXT";
                        });
                    }
                    foreach (var datatypeTrl in _findList)
                    {
                        trls.Remove(datatypeTrl);
                    }
                }
                else
                {
                    TrlCollection trls = DataTypeList.GetTrls();
                    if (_findList != null)
                    {
                        // For column tables the cached text types are added back. _findList is not
                        // cleared, so they stay available for a later switch back to row.
                        trls.AddRange(_findList);
                    }
                }
            }
        }

        /// <summary>
        /// Column is a primary key.
        /// </summary>
        [Browsable(false)]
        [GlobalizedName("Primary Key")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("The column is a primary key.")]
        public int PrimaryKey
        {
            get { return (primaryKey); }
            // Changes are raised only when the value differs, so setting the same value twice
            // fires one notification at most.
            set
            {
                if (primaryKey != value)
                {
                    primaryKey = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Length of the column - visible for data types with a variable length.
        /// </summary>
        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("The length of the column.")]
        public int Length
        {
            get { return (length); }
            // Length, precision and scale do not raise OnPropertiesUpdated, unlike the name, data
            // type and primary key setters.
            set { length = value; }
        }

        /// <summary>
        /// Determines if the Length attribute should be visible.  Set in PropertyFilter().
        /// </summary>
        [Browsable(false)]
        public bool LengthVisible
        {
            get { return (lengthVisible); }
        }

        /// <summary>
        /// Precision of the column - visible for data types that have a precision.
        /// </summary>
        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(4)]
        [GlobalizedDescription("The precision of the column.")]
        public int Precision
        {
            get { return (precision); }
            set { precision = value; }
        }

        /// <summary>
        /// Determines if the Precision attribute should be visible.  Set in PropertyFilter().
        /// </summary>
        [Browsable(false)]
        public bool PrecisionVisible
        {
            get { return (precisionVisible); }
        }

        /// <summary>
        /// Scale of the column - visible for data types that have a scale.
        /// </summary>
        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("The scale of the column.")]
        public int Scale
        {
            get { return (scale); }
            set { scale = value; }
        }

        /// <summary>
        /// Determines if the Scale attribute should be visible.  Set in PropertyFilter().
        /// </summary>
        [Browsable(false)]
        public bool ScaleVisible
        {
            get { return (scaleVisible); }
        }

        /// <summary>
        /// No property is forced to be read-only.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            string sPropertyName = oProp.Name;

            return (false);
        }

        /// <summary>
        /// Display or suppress certain properties dynamically.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            string sPropertyName = oProp.Name;

            switch (sPropertyName)
            {
                // The base class loops through these properties four times,
                // the first being before the Property object is instantiated.
                // Because of this, there will be four different times when
                // "Length" is not selectable.  In cases we want to hide a
                // certain property, we need to ensure it doesn't flicker in
                // and out of existance.
                case "Length":
                    // Each visibility flag is recomputed from the current data type whenever the
                    // grid filters properties. The getters below report the value from the last
                    // pass.
                    lengthVisible = LengthRequiredDataType();
                    return (lengthVisible);

                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return (precisionVisible);

                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return (scaleVisible);

                case "Unique":
                    // No need to have the unique constraint if you are primary
                    //keying the column.
                    return (primaryKey == 0);
            }

            return (true);
        }

        /// <summary>
        /// Returns true if he current data type has a length specified.
        /// </summary>
        private bool LengthRequiredDataType()
        {
            DataTypeTrl dataType = (DataTypeTrl)this.DataType;

            // User-defined types never show length, precision or scale, even when the underlying
            // type has them.
            return ((!dataType.IsUserType) && (dataType.VariableLength));
        }

        /// <summary>
        /// Returns true if he current data type has a precision specified.
        /// </summary>
        private bool PrecisionRequiredDataType()
        {
            DataTypeTrl dataType = (DataTypeTrl)this.DataType;

            if (dataType.IsUserType)
                return (false);

            return (dataType.Precision.HasValue);
        }

        /// <summary>
        /// Returns true if he current data type has a scale specified.
        /// </summary>
        private bool ScaleRequiredDataType()
        {
            DataTypeTrl dataType = (DataTypeTrl)this.DataType;

            if (dataType.IsUserType)
                return (false);

            return (dataType.Scale.HasValue);
        }

        /// <summary>
        /// Returns true if a data type allows identity.
        /// </summary>
        private bool IdentityRequiredDataType()
        {
            DataTypeTrl dataType = (DataTypeTrl)this.DataType;

            if (dataType.CanSetIdentity)
                return (true);

            return (false);
        }

        /// <summary>
        /// Returns true if a data type allows "not null".
        /// </summary>
        private bool NotNullRequiredDataType()
        {
            // A primary-key column cannot be nullable, so not null is only offered when primaryKey
            // is 0.
            if(primaryKey!=0)
            {
                return false;
            }
            else
            {
                return true;
            }
            
        }

        /// <summary>
        /// Private constructor used only by this object with the Clone method.
        /// </summary>
        private ColumnProperties(IConnection connection, ITrl trl, String name, ITrl dataType, bool identity, bool unique, int primaryKey, int length, int precision, int scale, string defaultValue, bool lengthVisible, bool precisionVisible, bool scaleVisible, string checkExpression, bool existing, string originalColumnName, bool encryptColumn)
        {
            this.connection = connection;
            this.trl = trl;
            this.name = name;
            this.dataType = dataType;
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

        /// <summary>
        /// Clones the ColumnProperties object.
        /// </summary>
        public Object Clone()
        {
            return (new ColumnProperties(connection, trl, name, dataType, identity, unique, primaryKey, length, precision, scale, defaultValue, lengthVisible, precisionVisible, scaleVisible, checkExpression, existing, originalColumnName, encryptColumn));
        }

        /// <summary>
        /// Overridden method to assist in determination of contents equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            ColumnProperties other = obj as ColumnProperties;
            if (other == null)
            {
                return (false);
            }

            // Equality trims the default value of both objects in place. This changes the compared
            // object as a side effect.
            if (defaultValue != null)
                defaultValue = defaultValue.Trim();

            if (other.defaultValue != null)
                other.defaultValue = other.defaultValue.Trim();

            // The comparison covers name, type, unique, length, precision, scale, encryption and
            // default value, but leaves out primary key, identity and existing.
            if (!string.Equals(name, other.name))
                return (false);

            if (!object.Equals(dataType, other.dataType))
                return (false);

            if (!unique.Equals(other.unique))
                return (false);

            if (!length.Equals(other.length))
                return (false);

            if (!precision.Equals(other.precision))
                return (false);

            if (!scale.Equals(other.scale))
                return (false);

            if (encryptColumn != other.encryptColumn)
                return (false);

            if (defaultValue != other.defaultValue)
                return (false);

            return (true);
        }

        /// <summary>
        /// Overridden method for debugging purposes.
        /// </summary>
        public override string ToString()
        {
            string output =
                "ColumnName:" + name + ";" +
                "Datatype:" + (dataType)?.ToString() + ";" +
                "Identity:" + identity.ToString() + ";" +
                "Unique:" + unique.ToString() + ";" +
                "PrimaryKey:" + primaryKey.ToString() + ";" +
                "Length:" + length.ToString() + ";" +
                "Precision:" + precision.ToString() + ";" +
                "Scale:" + scale.ToString() + ";";
          
                if (defaultValue != null)
                {
                    output += "DefaultValue:" + defaultValue + ";";
                }
       

            return (output);
        }

        /// <summary>
        /// The hash comes from ToString, which includes identity and primary key. Equals ignores
        /// those, so two equal objects can still have different hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
