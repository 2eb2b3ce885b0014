using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Lib.Processing;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    /// <summary>
    /// Column settings for the table designer grid; PropertyFilter decides per data type and
    /// provider which settings are shown, and ForceReadOnly locks Identity on existing columns.
    /// </summary>
    public sealed class ColumnProperties : GlobalizedObject, ICloneable
    {
        #region Fields (23)

        private readonly IConnection connection;
        private readonly ITrl trl;
        private string name;
        private ITrl dataType;
        private ITrl encryptionKey;
        private bool notNull;
        private bool identity;
        private readonly bool unique;
        private bool m_isUserDefindedtype;
        private string m_userDefindedDatatype;
        private int primaryKey;
        private bool encryptColumn;
        private int length;
        private int precision;
        private int scale;
        private string defaultValue;
        private bool lengthVisible;
        private bool precisionVisible;
        private bool scaleVisible;
        private bool identityVisible;
        private bool notNullVisible;
        private readonly string checkExpression;
        private string originalColumnName;

        #endregion Fields

        #region Properties (22)

        [Browsable(false)]
        public bool Existing { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnProperties(ITrl trl)
        {
            // The connection is taken from the trl once here, so EncryptionKeyList and
            // DataTypeList keep querying that same connection.
            this.trl = trl;
            this.connection = trl.Connection;
            // This parser is built and given the schema but is never stored or used after the
            // constructor returns.
            var parser = new TrlParser(trl.Connection.SchemaTrl)
            {
                Schema = trl.Parser.Schema
            };
        }

        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        [GlobalizedName("Column Name")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("The name of the column.")]
        public string ColumnName
        {
            get { return name; }
            set
            {
                // Setting the same name again raises no update event, so repeated assignments from
                // the grid do not mark the table as changed.
                if (name == value) return;
                name = value;
                // Unlike the other setters this raises the event with null arguments, so handlers
                // must not read the EventArgs.
                OnPropertiesUpdated(this, null);
            }
        }

        [Browsable(false)]
        public string OriginalColumnName
        {
            get { return originalColumnName; }
            set { originalColumnName = value; }
        }

        /// <summary>
        /// Gets or sets the column data type.
        /// </summary>
        /// <value>The column data type.</value>
        [TrlEditor("DataTypeList")]
        [Required(typeof(TrlEditor))]//MQ-17665 Column Editor -Need to hightlight that column name and data type are the mandatory field
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]//MQ-17665 Column Editor -Need to hightlight that column name and data type are the mandatory field
        [GlobalizedName("Data Type")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("The column data type.")]
        public ITrl DataType
        {
            get
            {
                // Lazy default: with no type chosen, the first entry of a freshly built data type
                // list becomes the type. This throws if the list is empty.
                if (dataType != null) return dataType;
                var trl = (DataTypeListTrl)DataTypeList;
                var dataTypes = trl.GetTrls();
                dataType = dataTypes[0];
                return dataType;
            }
            set
            {
                // A null assignment is ignored, so the getter never falls back to the default
                // again once a type has been set.
                if (value == null)
                    return;
                if (dataType != value)
                {
                    dataType = value;
                    // These flags are only ever switched on here; PropertyFilter recomputes them
                    // from the type whenever the grid asks, which is what switches them back off.
                    if (((DataTypeTrl)dataType).VariableLength)
                    {
                        lengthVisible = true;
                    }
                    if (((DataTypeTrl)dataType).Precision.HasValue)
                        precisionVisible = true;
                    if (((DataTypeTrl)dataType).Scale.HasValue)
                        scaleVisible = true;
                    // Raised only when a different type instance is assigned; the flags above are
                    // not touched when the same type is assigned again.
                    this.OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [GlobalizedName("Encrypt column")]
        [GlobalizedCategory(" Encryption")]
        [GlobalizedDescription("Encrypt this column.")]
        [PropertyOrder(1)]
        public bool EncryptColumn
        {
            get { return encryptColumn; }
            set
            {
                // Toggling to the current value raises no event.
                if (encryptColumn == value) return;
                encryptColumn = value;
                OnPropertiesUpdated(this, new EventArgs());

            }

        }

        /// <summary>
        /// Gets or sets the key used for encryption.
        /// </summary>
        [TrlEditor("EncryptionKeyList")]
        [Required(typeof(TrlEditor))] //MQ-17665 Column Editor -Need to hightlight that column name and data type are the mandatory field
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]//MQ-17665 Column Editor -Need to hightlight that column name and data type are the mandatory field
        [GlobalizedName("Encryption Key")]
        [GlobalizedCategory(" Encryption")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Key to encrypt the column with.")]
        public ITrl EncryptionKey
        {
            get
            {
                // A key is looked up only on Sybase providers; on any other provider this keeps
                // returning null until a key is assigned.
                if (encryptionKey != null) return encryptionKey;
                if (!(trl.Connection.Provider is SybaseProvider)) return encryptionKey;
                var tmp = (EncryptionKeyListTrl)EncryptionKeyList;
                // When the list is empty the key stays null and the list is queried again on the
                // next read.
                if (tmp.GetTrlCount() > 0)
                {
                    encryptionKey = tmp.GetTrls()[0];
                }
                return encryptionKey;
            }
            set
            {
                // Assigning null clears the key; the next read then picks the first available key
                // again.
                if (encryptionKey == value) return;
                encryptionKey = value;
                OnPropertiesUpdated(this, new EventArgs());
            }
        }

        [Browsable(false)]
        public ITrl EncryptionKeyList
        {
            // Each read builds a new list object, so callers that need the count and the items
            // should keep one instance.
            get
            {
                return
                    new EncryptionKeyListTrl(trl.Parser.Schema, connection);
            }
        }

        [Browsable(false)]
        public bool IsUserDefindedtype { get { return m_isUserDefindedtype; } set { m_isUserDefindedtype = value; } }

        [Browsable(false)]
        public string UserDefindedDatatype { get { return m_userDefindedDatatype; } set { m_userDefindedDatatype = value; } }

        [Browsable(false)]
        public ITrl DataTypeList
        {
            // As with EncryptionKeyList, every access builds a new list for the current schema and
            // connection.
            get
            {
                return new Quest.Toad.SAP.Trl.ASE.Datatype.DataTypeListTrl(
                    trl.Parser.Schema, connection);
            }
        }

        /// <summary>
        /// Zero means the column is not part of the primary key; PropertyFilter shows Unique and
        /// NotNull only in that case.
        /// </summary>
        [Browsable(false)]
        [GlobalizedName("Primary Key")]
        [GlobalizedCategory(" General")]
        [GlobalizedDescription("The column is a primary key.")]
        public int PrimaryKey
        {
            get { return primaryKey; }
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
        /// Gets or sets the length of the column.
        /// </summary>
        /// <value>The length of the column.</value>
        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("The length of the column.")]
        public int Length
        {
            get { return length; }
            // Length, Precision and Scale raise no update event, unlike NotNull or Identity.
            set { length = value; }
        }

        /// <summary>
        /// Gets whether to length should be visible for the selected data type
        /// </summary>
        [Browsable(false)]
        public bool LengthVisible { get { return lengthVisible; } }

        /// <summary>
        /// Gets or sets the precision of the column.
        /// </summary>
        /// <value>The precision of the column.</value>
        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("The precision of the column.")]
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        /// <summary>
        /// Gets whether to precision should be visible for the selected data type
        /// </summary>
        [Browsable(false)]
        public bool PrecisionVisible { get { return precisionVisible; } }

        /// <summary>
        /// Gets or sets the scale of the column.
        /// </summary>
        /// <value>The scale of the column.</value>
        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(4)]
        [GlobalizedDescription("The scale of the column.")]
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Gets whether to scale should be visible for the selected data type
        /// </summary>
        [Browsable(false)]
        public bool ScaleVisible { get { return scaleVisible; } }

        /// <summary>
        /// Gets or sets the default value of the column.
        /// </summary>
        /// <value>The default value of the column.</value>
        [GlobalizedName("Default Value")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        [GlobalizedDescription("The default value of the column.")]
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// Gets or sets whether the column is not null or may only have values.
        /// </summary>
        /// <value>If the column allows null values.</value>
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

        /// <summary>
        /// Is Not null visible depending on the data type
        /// </summary>
        [Browsable(false)]
        public bool NotNullVisible { get { return notNullVisible; } }

        /// <summary>
        /// Gets or sets if the column is a identity column.
        /// </summary>
        /// <value>If the column is an identity.</value>
        [GlobalizedName("Identity")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Is the column a identity column")]
        public bool Identity
        {
            get { return identity; }
            set
            {
                if (identity != value)
                {
                    identity = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Is Identity visible depending on the data type
        /// </summary>
        [Browsable(false)]
        public bool IdentityVisible { get { return identityVisible; } }

        #endregion Properties

        #region Methods (11)

        // Protected Methods (2)

        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            // A property is made read-only by returning true for its name; every other property
            // stays editable.
            switch (oProp.Name)
            {
                case "Identity":
                    //Only allow identity to be set when creating table
                    return Existing;
            }
            return false;
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Returning false hides the property from the grid. The visibility flags are also
            // cached here for the *Visible getters.
            switch (oProp.Name)
            {
                case "Length":
                    lengthVisible = LengthRequiredDataType();
                    return lengthVisible;

                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return precisionVisible;

                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return scaleVisible;
                case "Identity":
                    identityVisible = IdentityRequiredDataType();
                    return identityVisible;

                case "NotNull":
                    notNullVisible = NotNullRequiredDataType();
                    return notNullVisible;

                // For example, a column with primaryKey 1 hides Unique; with 0 it is shown.
                case "Unique":
                    // Unique is not supported on Table when PrimaryKey is specified
                    return primaryKey == 0;

                case "EncryptionKey":
                case "EncryptColumn":
                    // Do not display Encryption Key if provider is NONE ASE, or no key trl for current user
                    // Do not allow child initiated encryption in ASA/QP
                    if (trl.Connection.Provider is IQProvider || trl.Connection.Provider is SQLAnywhereProvider)
                        return false;
                    var keyTrl = (EncryptionKeyListTrl)EncryptionKeyList;
                    return keyTrl.GetTrlCount() > 0;
            }

            return true;
        }

        private bool LengthRequiredDataType()
        {
            var currentDataType = (DataTypeTrl)DataType;
            // User types carry their own length, so Length is hidden for them even if the type is
            // variable length.
            return !currentDataType.IsUserType && currentDataType.VariableLength;
        }

        private bool PrecisionRequiredDataType()
        {
            var currentDataType = (DataTypeTrl)DataType;
            if (currentDataType.IsUserType)
                return false;
            return currentDataType.Precision.HasValue;
        }

        private bool ScaleRequiredDataType()
        {
            var currentDataType = (DataTypeTrl)DataType;
            if (currentDataType.IsUserType)
                return false;
            return currentDataType.Scale.HasValue;
        }

        private bool IdentityRequiredDataType()
        {
            var currentDataType = (DataTypeTrl)DataType;

            // Only these type names, compared ignoring case, offer the Identity setting; any other
            // name hides it.
            if (currentDataType.Name.Equals("bigint", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("int", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("integer", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("tinyint", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("smallint", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("unsigned bigint", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("unsigned int", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("decimal", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("double", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("float", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("real", StringComparison.InvariantCultureIgnoreCase)
                || currentDataType.Name.Equals("numeric", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        private bool NotNullRequiredDataType()
        {//MQ-16902 Default is Not null for primary key
            // Primary key columns hide the NotNull setting; any other column shows it.
            return primaryKey == 0;
        }

        /// <summary>
        /// Used only by Clone. Existing, the encryption settings, the user-defined type fields and
        /// the cached identity and not-null visibility are not copied and start at their defaults.
        /// </summary>
        private ColumnProperties(IConnection connection, ITrl trl, string name, ITrl dataType, bool notNull, bool identity, bool unique, int primaryKey, int length, int precision, int scale, string defaultValue, bool lengthVisible, bool precisionVisible, bool scaleVisible, string checkExpression, string originalColumnName)
        {
            this.connection = connection;
            this.trl = trl;
            this.name = name;
            this.dataType = dataType;
            this.notNull = notNull;
            this.identity = identity;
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
            this.originalColumnName = originalColumnName;
        }

        public object Clone()
        {
            // The trl, connection and data type are shared by reference with the clone, not
            // duplicated.
            return new ColumnProperties(connection, trl, name, dataType, notNull, identity, unique, primaryKey, length, precision, scale, defaultValue, lengthVisible, precisionVisible, scaleVisible, checkExpression, originalColumnName);
        }

        public override bool Equals(object obj)
        {
            var c = obj as ColumnProperties;
            if (c == null) return false;
            // A column with no name or data type yet matches only another column that also has
            // none.
            if (!String.Equals(name, c.name)) return false;
            if (!Equals(dataType, c.dataType)) return false;
            if (!notNull.Equals(c.notNull)) return false;
            if (!identity.Equals(c.identity)) return false;
            if (!unique.Equals(c.unique)) return false;
            if (!length.Equals(c.length)) return false;
            if (!precision.Equals(c.precision)) return false;
            // Null and empty defaults count as equal. PrimaryKey, the encryption settings and the
            // check expression are not compared.
            return scale.Equals(c.scale) && ((String.IsNullOrEmpty(defaultValue) && String.IsNullOrEmpty(c.defaultValue)) || defaultValue == c.defaultValue);
        }

        public override string ToString()
        {
            var s = "ColumnName:" + name + ";" +
                "Datatype:" + dataType + ";" +
                "NotNull:" + notNull + ";" +
                "Identity:" + identity + ";" +
                "Unique:" + unique + ";" +
                "PrimaryKey:" + primaryKey + ";" +
                "Length:" + length + ";" +
                "Precision:" + precision + ";" +
                "Scale:" + scale + ";";
            // A null default is left out of the text, but an empty default is written, so two
            // columns that Equals treats as equal can still differ here.
            if (defaultValue != null)            
                    s = s + "DefaultValue:" + defaultValue + ";";
            return s;
        }

        public override int GetHashCode()
        {
            // Because the hash comes from ToString, which includes PrimaryKey, two objects that
            // Equals reports as equal can hash differently.
            return ToString().GetHashCode();
        }

        #endregion Methods
    }
}
