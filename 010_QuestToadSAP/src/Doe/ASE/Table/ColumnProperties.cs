/*
 * Holds the editable settings of one table column for a property grid. The data type, encryption
 * database and encryption key are filled in lazily from lists read over the column's connection
 * the first time they are asked for. The grid hooks PropertyFilter and ForceReadOnly decide,
 * property by property, whether each one is shown and editable, from the chosen data type, the
 * primary key position, the provider and server version, and the table compression copied from an
 * attached options object. Most setters raise OnPropertiesUpdated only on a real change, so the
 * grid re-runs those hooks. Clone, Equals, PropertiesEqual, ToString and GetHashCode let callers
 * copy a column and compare two column definitions.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;

using Sybase.Data.AseClient;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    /// <summary>
    /// Instances come either from a column's ITrl, which supplies the connection and parser schema,
    /// or from Clone through the private copy constructor.
    /// </summary>
    public sealed class ColumnProperties : GlobalizedObject, ICloneable
    {
        /// <summary>
        /// Each member is a distinct bit, so callers can OR several together and pass the mix to
        /// PropertiesEqual. Equals passes all fourteen.
        /// </summary>
        [Flags]
        public enum EqualityPropertyFlags
        {
            Name = 1,
            DataType = 2,
            NotNull = 4,
            Identity = 8,
            Unique = 16,
            Length = 32,
            Precision = 64,
            Scale = 128,
            EncryptColumn = 256,
            EncryptionKey = 512,
            DefaultValue = 1024,
            Compressed = 2048,
            LobCompressionLevel = 4096,
            EncryptionPassword = 8192
        }
        /// <summary>
        /// Both are fixed at construction. The connection supplies the provider and server version,
        /// and is the source for the database, data type and key lists.
        /// </summary>
        private readonly IConnection connection;
        private readonly ITrl trl;
        /// <summary>
        /// Only servers from version 15.7.0 show the compression properties, and only they write
        /// them in ToString.
        /// </summary>
        private static DatabaseVersion minTableCompVersion = new DatabaseVersion("15.7.0");

        private string name;
        private ITrl dataType;
        private ITrl encryptionKey;
        /// <summary>
        /// Cache of the symmetric keys for the current encryption database. It is rebuilt when
        /// EncryptionDatabase is set, and replaced with an empty collection on every read against
        /// servers below 12.5.4.
        /// </summary>
        private TrlCollection encryptionKeyList;
        private ITrl encryptionDatbase;
        private bool notNull;
        private bool identity;
        /// <summary>
        /// unique and checkExpression are readonly and set only through the private copy
        /// constructor, so the public constructor leaves them false and null.
        /// </summary>
        private readonly bool unique;
        /// <summary>
        /// Zero means the column is not part of the primary key. A nonzero value hides NotNull and
        /// Unique in the grid.
        /// </summary>
        private int primaryKey;
        private bool encryptColumn;
        /// <summary>
        /// These two user-defined type fields are plain stored values. They play no part in
        /// visibility, equality, cloning or ToString.
        /// </summary>
        private bool m_isUserDefindedtype = false;
        private string m_userDefindedDatatype;

        private int length;
        private int precision;
        private int scale;
        private string defaultValue;
        /// <summary>
        /// The Visible flags cache the last answer from PropertyFilter. DataType's setter can only
        /// switch the length, precision and scale flags on.
        /// </summary>
        private bool lengthVisible;
        private bool precisionVisible;
        private bool scaleVisible;
        private bool identityVisible;
        private bool notNullVisible;
        private readonly string checkExpression;
        /// <summary>
        /// existing marks a column already present in the table, and it makes Identity read-only.
        /// </summary>
        private bool existing;
        /// <summary>
        /// originalColumnName is carried through Clone but left out of Equals and ToString, so it
        /// can differ between two columns that compare equal.
        /// </summary>
        private string originalColumnName;
        private bool compressed;

        private OptionProperties optionsTabProperties;
        /// <summary>
        /// A copy of the options object's setting, refreshed by its update event. It feeds
        /// IsCompressionVisible.
        /// </summary>
        private TableCompressionEnum tableCompression;
        private LOBCompressionColumnEnum lobCompLvl;

        private string _encryptionPassword;

        /// <summary>
        /// The connection is taken from the given ITrl, so neither trl nor trl.Connection may be
        /// null. No lists or defaults are read here; each loads on first access to its property.
        /// </summary>
        public ColumnProperties(ITrl trl)
        {
            this.trl = trl;
            connection = trl.Connection;

            TrlParser parser = new TrlParser(trl.Connection.SchemaTrl);
            parser.Schema = trl.Parser.Schema;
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
                // Comparing before storing keeps the event from firing when the grid writes back
                // the same name. Handlers receive null event args from this setter.
                if (name != value)
                {
                    name = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [TrlEditor("DataTypeList"), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
         GlobalizedName("Data Type"), GlobalizedCategory(" General"), PropertyChange(true), PropertyOrder(2)]
        [GlobalizedDescription("The column data type.")]
        public ITrl DataType
        {
            get
            {
                // With no type chosen yet, the first entry of a DataTypeListTrl built for the
                // parser schema becomes the type, and a new list is built for each such read.
                if (dataType == null)
                {
                    DataTypeListTrl dataTypes = (DataTypeListTrl)DataTypeList;
                    dataType = dataTypes.GetTrls()[0];
                }
                return dataType;
            }
            set
            {
                if (dataType != value)
                {
                    dataType = value;
					
					// These lines only raise the flags for the new type. PropertyFilter later
					// overwrites them with freshly computed values when the grid asks.
					if (((DataTypeTrl)dataType).VariableLength == true)
						lengthVisible = true;

					if (((DataTypeTrl)dataType).Precision != null)
						precisionVisible = true;

					if (((DataTypeTrl)dataType).Scale != null)
						scaleVisible = true;

                    // A new type raises an update, so the grid recomputes which size, identity and
                    // compression properties apply.
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [GlobalizedName("Encrypt column"), GlobalizedCategory(" Encryption"), GlobalizedDescription("Encrypt this column."), PropertyOrder(1)]
        public bool EncryptColumn
        {
            get { return encryptColumn; }
            set
            {
                if (encryptColumn != value)
                {
                    encryptColumn = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [TrlEditor("DatabaseList", TrlDisplayType.DelimitedForceds), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
        GlobalizedName("Encryption Database"), GlobalizedCategory(" Encryption"), PropertyChange(true), PropertyOrder(2)]
        [GlobalizedDescription("Database of the encrypt .")]
        public ITrl EncryptionDatabase
        {
            get
            {
                // Only a SybaseProvider connection gets a default; with any other provider the
                // value stays null.
                if (encryptionDatbase == null && trl.Connection.Provider is SybaseProvider)
                {
                    DatabaseListTrl databases = (DatabaseListTrl)DatabaseList;
                    if (databases.GetTrlCount() > 0)
                    {
                        // The database whose name matches the parser schema is preferred;
                        // otherwise the first listed database is used. With an empty list the
                        // value stays null.
                        encryptionDatbase = databases.GetTrls().Find(db => db.Name == trl.Parser.Schema);
                        if (encryptionDatbase == null)
                        {
                            encryptionDatbase = databases.GetTrls()[0];
                        }
                    }
                }
                return encryptionDatbase;
            }
            set
            {
                if (encryptionDatbase != value)
                {
                    encryptionDatbase = value;
                    // Changing the database reloads the key list from the new database, keeping
                    // only symmetric keys. The selected key is reset to the first of them, or to
                    // null, so a key from the previous database is not kept.
                    EncryptionKeyListTrl encryptionKeyListTrl = new EncryptionKeyListTrl(EncryptionDatabase.Name, connection);
                    encryptionKeyList = new TrlCollection(encryptionKeyListTrl.GetTrls().Where(w => ((EncryptionKeyTrl)w).EncryptionKeyData.IsSymetricKey).ToArray());
                    if (encryptionKeyList.Count > 0)
                    {
                        encryptionKey = encryptionKeyList[0];
                    }
                    else
                    {
                        encryptionKey = null;
                    }

                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        public ITrl DatabaseList
        {
            get
            {
                // Each read builds a new DatabaseListTrl, so repeated reads produce separate list
                // objects.
                return new DatabaseListTrl(connection);
            }
        }

        [TrlEditor("EncryptionKeyList", TrlDisplayType.DelimitedForceds), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
         GlobalizedName("Encryption Key"), GlobalizedCategory(" Encryption"), PropertyChange(true), PropertyOrder(3)]
        [GlobalizedDescription("Key to encrypt the column with.")]
        public ITrl EncryptionKey
        {
            get
            {
                // The first entry of EncryptionKeyList becomes the default only on Sybase
                // connections. Any other provider, or an empty list, leaves the key null.
                if (encryptionKey == null)
                {
                    if (trl.Connection.Provider is SybaseProvider)
                    {
                        if (EncryptionKeyList.Count > 0)
                        {
                            encryptionKey = EncryptionKeyList[0];
                        }
                    }
                }
                return encryptionKey;
            }
            set
            {
                if (encryptionKey != value)
                {
                    encryptionKey = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [GlobalizedName("Encryption password"), GlobalizedCategory(" Encryption"), GlobalizedDescription("Set password if the encryption key with user defined password is used"), PropertyOrder(4)]
        [PasswordPropertyText(true)]
        public string EncryptionPassword
        {
            get { return _encryptionPassword; }
            // Unlike most setters this raises no update event, yet the value still takes part in
            // Equals.
            set { _encryptionPassword = value; }
        }

        [Browsable(false)]
        public TrlCollection EncryptionKeyList
        {
            get
            {
                // Below 12.5.4 a new empty collection replaces the cache on every read, including
                // one just assigned through the setter.
                if (connection.Version < new DatabaseVersion("12.5.4"))
                {
                    encryptionKeyList = new TrlCollection();
                }
                else if (encryptionKeyList == null)
                {
                    // This reads EncryptionDatabase, which may pick its own default first. Only
                    // keys whose IsSymetricKey is set are kept.
                    EncryptionKeyListTrl encryptionKeyListTrl = new EncryptionKeyListTrl(EncryptionDatabase.Name, connection);
                    encryptionKeyList = new TrlCollection(encryptionKeyListTrl.GetTrls().Where(w => ((EncryptionKeyTrl)w).EncryptionKeyData.IsSymetricKey).ToArray());
                }

                return encryptionKeyList;
            }
            set
            {
                encryptionKeyList = value;
            }
        }
        [Browsable(false)]
        public bool IsUserDefindedtype
        {
            get { return m_isUserDefindedtype; }
            set { m_isUserDefindedtype = value; }
        }

        [Browsable(false)]
        public string UserDefindedDatatype
        {
            get { return m_userDefindedDatatype; }
            set { m_userDefindedDatatype = value; }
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
            get
            {
                // Built on each read from the parser schema, so both DataType's default and the
                // grid's type editor draw on that schema's types.
                return new DataTypeListTrl(trl.Parser.Schema, connection);
            }
        }

        [Browsable(false), GlobalizedName("Primary Key"), GlobalizedCategory(" General"),
         GlobalizedDescription("The column is a primary key.")]
        public int PrimaryKey
        {
            get { return primaryKey; }
            set
            {
                if (primaryKey != value)
                {
                    // A primary key change raises an update so the grid re-runs PropertyFilter,
                    // which shows or hides NotNull and Unique from this value.
                    primaryKey = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [GlobalizedName("Length"), GlobalizedCategory(" General"), PropertyOrder(3)]
        [GlobalizedDescription("The length of the column.")]
        public int Length
        {
            get { return length; }
            // Length, Precision, Scale and DefaultValue store their value without raising an
            // update, so changing them does not make the grid re-run its hooks.
            set { length = value; }
        }

        [Browsable(false)]
        public bool LengthVisible
        {
            get { return lengthVisible; }
        }

        [GlobalizedName("Precision"), GlobalizedCategory(" General"), PropertyOrder(3)]
        [GlobalizedDescription("The precision of the column.")]
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        [Browsable(false)]
        public bool PrecisionVisible
        {
            get { return precisionVisible; }
        }

        [GlobalizedName("Scale"), GlobalizedCategory(" General"), PropertyOrder(4)]
        [GlobalizedDescription("The scale of the column.")]
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        [Browsable(false)]
        public bool ScaleVisible
        {
            get { return scaleVisible; }
        }

        [GlobalizedName("Default Value"), GlobalizedCategory(" General"), PropertyOrder(6)]
        [GlobalizedDescription("The default value of the column.")]
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        [GlobalizedName("Not Null"), GlobalizedCategory(" General"), PropertyOrder(2)]
        [GlobalizedDescription("The column does not allow null values.")]
        public bool NotNull
        {
            get { return notNull; }
            set
            {
                if (notNull != value)
                {
                    // NotNull and Identity, like the other event-raising setters, fire only when
                    // the stored value actually changes.
                    notNull = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        public bool NotNullVisible
        {
            get { return notNullVisible; }
        }

        [GlobalizedName("Identity")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Is the column a identity column")]
        public bool Identity
        {
            get => identity;
            set
            {
                if (identity != value)
                {
                    identity = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        public bool IdentityVisible
        {
            get => identityVisible;
        }

        [GlobalizedName("Compressed")]
        [GlobalizedCategory(" Table Compression")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Is the column included in the table compression")]
        [TypeConverter(typeof(BooleanConverter))]
        public bool? Compressed
        {
            // Returns null while compression is hidden, so the grid and ToString treat the setting
            // as absent. The setter ignores null and keeps the stored flag. For example, with
            // table compression None a read gives null even if compressed holds true.
            get => IsCompressionVisible() ? compressed : new bool?();
            set
            {
                if (value != null && compressed != value)
                {
                    compressed = (bool)value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [GlobalizedName("LOB Compression Level")]
        [GlobalizedCategory(" Table Compression")]
        [PropertyOrder(2)]
        [GlobalizedDescription("LOB compression level for the column")]
        public LOBCompressionColumnEnum LobCompLvl
        {
            // Returns Default when the type is not a LOB or the server is older than 15.7.0. The
            // stored level is still used by Equals and Clone.
            get => IsLobCompLvlVisible() ? lobCompLvl : LOBCompressionColumnEnum.Default;
            set
            {
                if (lobCompLvl != value)
                {
                    lobCompLvl = value;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        public OptionProperties OptionsTabProperties
        {
            get { return optionsTabProperties; }
            set
            {
                // The previous options object is unhooked so only the current one drives this
                // column. The new object's TableCompression is cached before it is stored.
                if (optionsTabProperties != null)
                {
                    optionsTabProperties.PropertiesUpdated -= optionsTabProperties_PropertiesUpdated;
                }
                value.PropertiesUpdated += optionsTabProperties_PropertiesUpdated;
                tableCompression = value.TableCompression;
                optionsTabProperties = value;
            }
        }

        private void optionsTabProperties_PropertiesUpdated(object sender, EventArgs e)
        {
            // An update is raised only when the table compression actually changed, so the grid
            // re-checks whether Compressed and LobCompLvl are visible.
            if (tableCompression != optionsTabProperties.TableCompression)
            {
                tableCompression = optionsTabProperties.TableCompression;
                OnPropertiesUpdated(this, new EventArgs());
            }
        }

        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            // These two column names make every property read-only, whatever other state the
            // column has.
            if (ColumnName == "SYB_IDENTITY_COL" || ColumnName == "CIS_IDENTITY_COL")
            {
                return true;
            }

            switch (oProp.Name)
            {
                case "Identity":
                    // Identity can be changed only on columns not yet in the table.
                    return Existing;
                default:
                    return false;
            }
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Length":
                    // Each size property is shown only when the current type calls for it, and the
                    // answer is kept in the matching Visible flag.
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
                case "Unique":
                    // Unique is shown only while the column is outside the primary key, that is,
                    // while primaryKey is zero.
                    return primaryKey == 0;

                case "EncryptionKey":
                case "EncryptColumn":
                case "EncryptionDatabase":
                case "EncryptionPassword":
                    // Encryption settings are hidden for IQ and SQL Anywhere providers and for
                    // Sybase servers before 12.5.4. Otherwise they appear only if
                    // EncryptionKeyView finds a symmetric key in some database.
                    if (trl.Connection.Provider is IQProvider
                        || trl.Connection.Provider is SQLAnywhereProvider
                        || (trl.Connection.Provider is SybaseProvider && trl.Connection.Version < new DatabaseVersion("12.5.4")))
                    {
                        return false;
                    }
                    else
                    {
                        return EncryptionKeyView();
                    }
            }
            // Any property not named above, ColumnName and DataType among them, is shown.
            if (oProp.Name == "Compressed")
            {
                return IsCompressionVisible();
            }
            else if (oProp.Name == "LobCompLvl")
            {
                return IsLobCompLvlVisible();
            }
            else
            {
                return true;
            }
        }
        
        private bool LengthRequiredDataType()
        {
            var ourType = (DataTypeTrl)DataType;

            // User types never show a length; built-in types show one when VariableLength is set.
            return !ourType.IsUserType && ourType.VariableLength;
        }

        private bool PrecisionRequiredDataType()
        {
            var ourType = (DataTypeTrl)DataType;

            // User types never show precision; built-in types show it when the type carries a
            // precision value.
            if (ourType.IsUserType)
            {
                return false;
            }
            else
            {
                return ourType.Precision != null ;
            }
        }

        private bool ScaleRequiredDataType()
        {
            var ourType = (DataTypeTrl)DataType;

            // Scale follows the same rule as precision, keyed on the type's Scale value.
            if (ourType.IsUserType)
            {
                return false;
            }
            else
            {
                return ourType.Scale != null;
            }
        }

        private bool IdentityRequiredDataType()
        {
            var ourType = (DataTypeTrl)DataType;

            // Identity is shown exactly when the type's CanSetIdentity is true.
            if (ourType.CanSetIdentity)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool NotNullRequiredDataType()
        {
            // Membership in the primary key hides NotNull.
            return primaryKey == 0;
        }

        private bool EncryptionKeyView()
        {
            // Servers below 12.5.4 return false without listing any databases.
            if (trl.Connection.Version < new DatabaseVersion("12.5.4"))
            {
                return false;
            }
            ITrl databases = DatabaseList;

            // Databases are scanned in list order, and the scan stops at the first one holding a
            // symmetric key, so its cost grows with the number of databases searched.
            foreach (ITrl db in databases.GetTrls())
            {
                try
                {
                EncryptionKeyListTrl encryptionKeyListTrl = new EncryptionKeyListTrl(db.Name, connection);
                    if (encryptionKeyListTrl.GetTrls().Where(w => ((EncryptionKeyTrl)w).EncryptionKeyData.IsSymetricKey).Count() > 0)
                    {
                        return true;
                    }
                }
                catch (AseException way)
                {
                    // An AseException whose first error has message number 10351 skips that
                    // database. Any other error, or one with no error entries, is rethrown to the
                    // caller.
                    if (way.Errors.Count > 0)
                    {
                        if (way.Errors[0].MessageNumber == 10351)
                        {
                            continue;
                        }
                    }
                    throw;
                }
            }
            return false;
        }

        private bool IsCompressionVisible()
        {
            // Compression is shown only on 15.7.0 or later, when the table's compression is not
            // None and the type is not a LOB. LOB types get LobCompLvl instead, so the two
            // properties are never visible together.
            return connection.Version >= minTableCompVersion
                && tableCompression != TableCompressionEnum.None
                && !((DataTypeTrl)DataType).IsLobType;
        }

        private bool IsLobCompLvlVisible()
        {
            return connection.Version >= minTableCompVersion && ((DataTypeTrl)DataType).IsLobType;
        }

        /// <summary>
        /// A field-by-field copy used by Clone. dataType, the encryption database and the key are
        /// the same references as in the source. The cached key list, options object, table
        /// compression, notNullVisible, identityVisible and the user-defined type fields start
        /// unset.
        /// </summary>
        private ColumnProperties(IConnection connection, ITrl trl, string name, ITrl dataType, bool notNull, bool identity, bool unique, int primaryKey, 
            int length, int precision, int scale, string defaultValue, bool lengthVisible, bool precisionVisible, bool scaleVisible, string checkExpression, 
            bool existing, string originalColumnName, bool encryptColumn, ITrl encryptDB, ITrl encryptKey, bool compressed, LOBCompressionColumnEnum lobCompLvl, string encryptionPass)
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
            this.existing = existing;
            this.encryptColumn = encryptColumn;
            this.originalColumnName = originalColumnName;
            encryptionDatbase = encryptDB;
            encryptionKey = encryptKey;
            this.compressed = compressed;
            this.lobCompLvl = lobCompLvl;
            this._encryptionPassword = encryptionPass;
        }

        public object Clone()
        {
            // The clone is not hooked to any options object, so its tableCompression keeps the
            // field default until OptionsTabProperties is set on it.
            return new ColumnProperties(connection, trl, name, dataType, notNull, identity, unique, primaryKey, 
                length, precision, scale, defaultValue,
                lengthVisible, precisionVisible, scaleVisible, checkExpression, 
                existing, originalColumnName, encryptColumn, encryptionDatbase, encryptionKey, compressed, lobCompLvl, _encryptionPassword);
        }

        public override bool Equals(object obj)
        {
            // Null and objects of any other type give false.
            if (obj as ColumnProperties == null)
            {
                return false;
            }

            // PrimaryKey and EncryptionDatabase are not part of equality, so two columns that
            // differ only there compare equal.
            return PropertiesEqual(((ColumnProperties)obj), EqualityPropertyFlags.Name | EqualityPropertyFlags.DataType | EqualityPropertyFlags.NotNull
                    | EqualityPropertyFlags.Identity | EqualityPropertyFlags.Unique
                    | EqualityPropertyFlags.Length | EqualityPropertyFlags.Precision | EqualityPropertyFlags.Scale
                    | EqualityPropertyFlags.EncryptColumn | EqualityPropertyFlags.EncryptionKey
                    | EqualityPropertyFlags.DefaultValue | EqualityPropertyFlags.Compressed
                    | EqualityPropertyFlags.LobCompressionLevel | EqualityPropertyFlags.EncryptionPassword);
        }

        public bool PropertiesEqual(ColumnProperties other, EqualityPropertyFlags properties)
        {
            // A property whose flag is clear is skipped; every set flag must match. Name and
            // DataType call Equals on this column's value, and EncryptionKey treats two nulls as
            // equal. Default values are trimmed first, so " 0 " equals "0", while null still
            // differs from an empty string.
            return ((properties & EqualityPropertyFlags.Name) == 0 || this.name.Equals(other.name))
                    && ((properties & EqualityPropertyFlags.DataType) == 0 || this.dataType.Equals(other.dataType))
                    && ((properties & EqualityPropertyFlags.NotNull) == 0 || this.notNull.Equals(other.notNull))
                    && ((properties & EqualityPropertyFlags.Identity) == 0 || this.identity.Equals(other.identity))
                    && ((properties & EqualityPropertyFlags.Unique) == 0 || this.unique.Equals(other.unique))
                    && ((properties & EqualityPropertyFlags.Length) == 0 || this.length.Equals(other.length))
                    && ((properties & EqualityPropertyFlags.Precision) == 0 || this.precision.Equals(other.precision))
                    && ((properties & EqualityPropertyFlags.Scale) == 0 || this.scale.Equals(other.scale))
                    && ((properties & EqualityPropertyFlags.EncryptColumn) == 0 || this.encryptColumn.Equals(other.encryptColumn))
                    && ((properties & EqualityPropertyFlags.EncryptionKey) == 0 || (this.encryptionKey != null ? this.encryptionKey.Equals(other.encryptionKey) : other.encryptionKey == null))
                    && ((properties & EqualityPropertyFlags.DefaultValue) == 0 || (this.defaultValue != null ? this.defaultValue.Trim() : null) == (other.defaultValue != null ? other.defaultValue.Trim() : null))
                    && ((properties & EqualityPropertyFlags.Compressed) == 0 || this.compressed == other.compressed)
                    && ((properties & EqualityPropertyFlags.LobCompressionLevel) == 0 || this.lobCompLvl == other.lobCompLvl)
                    && ((properties & EqualityPropertyFlags.EncryptionPassword) == 0 || this._encryptionPassword == other._encryptionPassword);
        }

        /// <summary>
        /// The string covers name, type, nullability, identity, uniqueness, primary key, size
        /// fields, the default when one is set, and the compression settings on servers from
        /// 15.7.0. It leaves out encryption.
        /// </summary>
        public override string ToString()
        {
            // needs to be in this specific order for biditional compares
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("ColumnName:{0};", this.name);
            // The data type is written through the ITrl's own ToString.
            sb.AppendFormat("Datatype:{0};", this.dataType);
            sb.AppendFormat("NotNull:{0};", this.notNull);
            sb.AppendFormat("Identity:{0};", this.identity);
            sb.AppendFormat("Unique:{0};", this.unique);
            sb.AppendFormat("PrimaryKey:{0};", this.primaryKey);
            sb.AppendFormat("Length:{0};", this.length);
            sb.AppendFormat("Precision:{0};", this.precision);
            sb.AppendFormat("Scale:{0};", this.scale);
            // A null default adds nothing, while an empty one adds "DefaultValue:;".
            if (this.defaultValue != null)
            {
                sb.AppendFormat("DefaultValue:{0};", this.defaultValue);
            }

            // Compression entries appear only on 15.7.0 or later. Compressed is written only while
            // its property is visible. The LOB level is written only when its visible value is not
            // Default, and then as its integer value.
            if (connection.Version >= minTableCompVersion)
            {
                if (this.Compressed != null)
                {
                    sb.AppendFormat("Compressed:{0};", this.compressed);
                }
                if (this.LobCompLvl != LOBCompressionColumnEnum.Default)
                {
                    sb.AppendFormat("LobCompressionLvl:{0};", (int)this.lobCompLvl);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The hash is built from fields that Equals compares exactly, so equal columns share a
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // For a null name with length 5, precision 0 and scale 0, the hash is
                // ((0*31+5)*31+0)*31+0 = 4805. The unchecked block keeps larger values wrapping
                // instead of throwing, even in a checked build.
                int hash = name != null ? name.GetHashCode() : 0;
                hash = hash * 31 + length;
                hash = hash * 31 + precision;
                hash = hash * 31 + scale;
                return hash;
            }
        }
    }
}
