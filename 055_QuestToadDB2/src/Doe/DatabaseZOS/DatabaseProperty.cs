/*
 * Backs a property grid for creating or altering a DB2 for z/OS database. Each editable setting is
 * a property whose attributes set its grid category, order and editor, and two nested converters
 * supply drop-down choices for the database type and the CCSID. Each lookup-backed setting keeps
 * an ITrl object together with a plain name string: the ITrl setters keep the name in step, the
 * name strings are what XML serialization keeps, and the Set...Trl methods rebuild an ITrl from a
 * name through the connection. The constructor that takes a connection queries the catalog to
 * learn whether data sharing is in use. ForceReadOnly and PropertyFilter then lock, clear or hide
 * settings depending on alter mode, database type, data sharing and server support.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.BufferPool;
using Quest.Toad.DB2.Trl.StorageGroup;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Doe.TablespaceZOS;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe.DatabaseZOS
{
    /// <summary>
    /// Serialized under the element name Database. The ITrl properties are marked XmlIgnore, so
    /// only their name strings and the plain settings are written.
    /// </summary>
    [XmlRoot("Database")]
    public sealed class DatabaseProperty : BaseObjectProperties, ICloneable
    {
        /// <summary>
        /// These three strings are the choices StringListConverter shows and also the values that
        /// ForceReadOnly and PropertyFilter compare databaseUseType against.
        /// TablespaceBufferpoolList compares with the literal "Work File", so that literal has to
        /// match DatabaseUseTypeWork.
        /// </summary>
        public static string DatabaseUseTypeStandard = "Standard";
        public static string DatabaseUseTypeWork = "Work File";
        public static string DatabaseUseTypeTemp = "Temporary";
        /// <summary>
        /// Same text as the trailing segment of the lookup location strings built below.
        /// </summary>
        public const string NoneSchema = "/QUEST_SCHEMA_PLACE_HOLDER";
        /// <summary>
        /// One statement shared by all instances. It is built by the first CheckDataShare call that
        /// finds it null and is then attached to each instance's own DataShareTrl.
        /// </summary>
        private static Db.Sql DataShareSql;
        /// <summary>
        /// Makes the Type property a closed drop-down: standard values are supported and exclusive,
        /// so only the listed entries can be chosen.
        /// </summary>
        public class StringListConverter : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                DatabaseProperty props = context.Instance as DatabaseProperty;
                DB2ToadConnection conn = props.Connection as DB2ToadConnection;

                // Servers with major version 9 or above offer only Standard and Work File, while
                // earlier versions also offer Temporary. The grid instance has to be a
                // DatabaseProperty whose Connection is a DB2ToadConnection.
                if (conn.Version.Major >= 9)
                {
                    return new StandardValuesCollection(new string[] { DatabaseProperty.DatabaseUseTypeStandard, DatabaseProperty.DatabaseUseTypeWork });
                }
                else
                {
                    return new StandardValuesCollection(new string[] { DatabaseProperty.DatabaseUseTypeStandard, DatabaseProperty.DatabaseUseTypeWork, DatabaseProperty.DatabaseUseTypeTemp });
                }
            }
        }

        /// <summary>
        /// Used for CCSID. It shows the number with a euro suffix when it is a value of the shared
        /// conversion map, parses that text back, and offers the two CCSIDs of the matching pair as
        /// the drop-down choices.
        /// </summary>
        private class DatabaseZOSConverter : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (context != null && value != null)
                {
                    if (destinationType == typeof(string))
                    {
                        var result = value.ToString();
                        if (context.PropertyDescriptor != null)
                        {
                            switch (context.PropertyDescriptor.Name)
                            {
                                case "CCSID":
                                    // Only the map's values get the suffix. For example, if 1234
                                    // is a value the grid shows "1234 (with €)", while a key is
                                    // shown as plain digits. The cast requires the value to be a
                                    // boxed int.
                                    if (TablespaceZOSProperties.suitableEncodingConverions.Values.Contains((int)value))
                                    {
                                        return string.Format("{0} (with €)", result);
                                    }
                                    else
                                    {
                                        return result;
                                    }
                            }
                            // Any other property using this converter shows plain ToString text.
                            return result;
                        }
                    }
                }
                // A null context, a null value or a non-string target falls back to the base
                // conversion.
                return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string && context.PropertyDescriptor != null)
                {
                    string displayText = value as string;
                    switch (context.PropertyDescriptor.Name)
                    {
                        case "CCSID":
                            // The suffix " (with €)" is nine characters long and ends in "€)", so
                            // a '€' in the second-to-last position marks it. For example, "1234
                            // (with €)" has length 13, Substring(0, 4) gives "1234", and int.Parse
                            // returns 1234. Text without the suffix is parsed whole, and
                            // non-numeric text makes int.Parse throw.
                            return int.Parse(displayText[displayText.Length - 2] == '€' ? displayText.Substring(0, displayText.Length - 9) : displayText);

                        default:
                            // Properties other than CCSID get their text back unchanged.
                            return value;
                    }
                }

                return base.ConvertFrom(context, culture, value);
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The wait cursor is set here and is not restored in this method.
                Cursor.Current = Cursors.WaitCursor;
                DatabaseProperty props = (DatabaseProperty)context.Instance;
                if (context.PropertyDescriptor != null)
                {
                    switch (context.PropertyDescriptor.Name)
                    {
                        case "CCSID":
                            // Finds the pair that has the current CCSID on either side.
                            // SingleOrDefault throws if more than one pair matches and yields a
                            // pair of zeros if none does, which would give the choices 0 and 0.
                            var zosCCSIDConsidRelationship = TablespaceZOSProperties.suitableEncodingConverions.SingleOrDefault(kvp => kvp.Key == props.CCSID || kvp.Value == props.CCSID);
                            return new TypeConverter.StandardValuesCollection(new int[] { zosCCSIDConsidRelationship.Key, zosCCSIDConsidRelationship.Value });
                        default:
                            break;
                    }
                }
                // Properties other than CCSID get no standard values.
                return null;
            }

        }

        /// <summary>
        /// Choices for the tablespace encoding scheme setting; GlobalizedName gives each member its
        /// grid label.
        /// </summary>
        public enum TablespaceEncodingEnum
        {
            [GlobalizedName("Default")]
            DEFAULT,
            [GlobalizedName("ASCII")]
            ASCII,
            [GlobalizedName("EBCDIC")]
            EBCDIC,
            [GlobalizedName("Unicode")]
            UNICODE
        }

        private TablespaceEncodingEnum tablespaceEncoding;
        /// <summary>
        /// Each lookup is held twice: as an ITrl for the grid editor and as its Name for
        /// serialization. The ITrl setters keep each pair in step, while the plain string setters
        /// change only the string.
        /// </summary>
        private ITrl trlDataShareMember;
        private string strDataShareMember;
        private ITrl trlTablespaceBufferpool;
        private string strTablespaceBufferpool;
        private ITrl trlIndexBufferpool;
        private string strIndexBufferpool;
        private ITrl trlStorageGroup;
        private string strStorageGroup;
        /// <summary>
        /// A per-instance catalog query, reused by later CheckDataShare calls.
        /// </summary>
        private SqlTrl DataShareTrl;

        /// <summary>
        /// Connection must be assigned before CheckDataShare runs, because that method returns
        /// false without one. IsAlter and the readonly _isAlter get the same value here; the other
        /// constructors leave _isAlter false, which makes PropertyFilter hide CCSID.
        /// </summary>
        public DatabaseProperty(Db.IConnection connection, bool isAlter)
        {
            this.Connection = connection;
            IsAlter = isAlter;
            IsDataShare = CheckDataShare();
            // New objects start as Standard, a type for which ForceReadOnly always clears and
            // locks the data sharing member.
            this.DatabaseUseType = DatabaseUseTypeStandard;
            _isAlter = isAlter;
        }

        /// <summary>
        /// Used only by Clone. Connection is not set here, so IsDataShare and the database type are
        /// taken from the arguments.
        /// </summary>
        private DatabaseProperty(string databaseUseType, ITrl trlDataShareMember, TablespaceEncodingEnum tablespaceEncoding,
            ITrl trlTablespaceBufferpool, ITrl trlIndexBufferpool, ITrl trlStorageGroup, bool isDataShare)
        {
            this.databaseUseType = databaseUseType;
            this.trlDataShareMember = trlDataShareMember;
            this.tablespaceEncoding = tablespaceEncoding;
            this.trlTablespaceBufferpool = trlTablespaceBufferpool;
            this.trlIndexBufferpool = trlIndexBufferpool;
            this.trlStorageGroup = trlStorageGroup;
            // IsDataShare comes from the source object rather than from a catalog query, since no
            // connection is present.
            this.IsDataShare = isDataShare;
            this.DatabaseUseType = databaseUseType;
        }

        /// <summary>
        /// Parameterless constructor, as XmlSerializer requires. Connection, the type and
        /// IsDataShare stay unset, so the list properties and Set...Trl methods need a Connection
        /// before they are used.
        /// </summary>
        public DatabaseProperty()
        {
        }

        /// <summary>
        /// Returns true when SYSIBM.SYSPLAN holds at least one row whose GROUP_MEMBER is not a
        /// single blank. The result is what feeds IsDataShare.
        /// </summary>
        public bool CheckDataShare()
        {
            if (Connection == null)
            {
                return false;
            }
            ITrl nameTypeTrl = Connection.TypeTrl;
            string trlString = nameTypeTrl.Location + "DATABASE/DATASHARE";
            // The first call builds the query and binds the blank parameter. Later calls reset the
            // parameter and invalidate the cache so that FastTable runs the query again instead of
            // returning earlier rows.
            if (DataShareTrl == null)
            {
                DataShareTrl = new SqlTrl(trlString, Connection);
                DataShareTrl.Parameters = new object[] { " " };
                if (DataShareSql == null)
                {
                    DataShareSql = new Db.Sql(typeof(SqlTrl), "DataShareExist", "DataShareExist", "SELECT 1 FROM SYSIBM.SYSPLAN WHERE GROUP_MEMBER <> ? FOR FETCH ONLY OPTIMIZE FOR 1 ROW ", "DB2ZOS", "8.1");
                }
                DataShareTrl.Sql = DataShareSql;
            }
            else
            {
                ((Object[])DataShareTrl.Parameters)[0] = " ";
                DataShareTrl.InvalidateCache();
            }
            // Any returned row means true; zero rows means false.
            if (DataShareTrl.FastTable.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        [Browsable(false)]
        public string DatabaseName
        {
            get; set;
        }

        /// <summary>
        /// Can be changed after construction, unlike _isAlter. ForceReadOnly and BufferpoolStopList
        /// read this property.
        /// </summary>
        [Browsable(false)]
        public bool IsAlter
        {
            get; set;
        }

        [Browsable(false)]
        public bool IsDataShare
        {
            get
            {
                return isDataShare;
            }
            set
            {
                isDataShare = value;
            }
        }

        private bool isDataShare;

        /// <summary>
        /// The choices are limited by StringListConverter. Changing the type changes what
        /// ForceReadOnly locks and clears on its next call, and which buffer pool list
        /// TablespaceBufferpoolList returns.
        /// </summary>
        [TypeConverter(typeof(StringListConverter))]
        [GlobalizedCategory(" Database")]
        [GlobalizedName("Type")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public string DatabaseUseType
        {
            get
            {
                return this.databaseUseType;
            }
            set
            {
                this.databaseUseType = value;
            }
        }

        private string databaseUseType;

        /// <summary>
        /// Hidden name string that is saved in XML; setting it does not change TrlDataShareMember.
        /// </summary>
        [Browsable(false)]
        public string DataShareMember
        {
            get
            {
                return this.strDataShareMember;
            }
            set
            {
                strDataShareMember = value;
            }
        }

        /// <summary>
        /// Rebuilds the lookup from a saved name. The parser reads the DATASHAREMEMBER location on
        /// this connection, DatabaseObject sets the name, and the result is assigned through
        /// TrlDataShareMember so that DataShareMember becomes the lookup's Name. A null or empty
        /// name leaves both untouched. Needs a non-null Connection.
        /// </summary>
        public void SetDataShareMemberTrl(string dsName)
        {
            if (!string.IsNullOrEmpty(dsName))
            {
                ITrl nameTypeTrl = Connection.TypeTrl;
                string trlString = nameTypeTrl.Location + "DATASHAREMEMBER/QUEST_SCHEMA_PLACE_HOLDER";
                TrlParser parser = new TrlParser(trlString);
                parser.DatabaseObject = dsName;
                DataShareMemberTrl tsTrl = new DataShareMemberTrl(parser.Trl, Connection);
                this.TrlDataShareMember = tsTrl;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl DataSharingList
        {
            get
            {
                // A new list lookup is built on every read; the TrlDataShareMember editor finds it
                // by the name "DataSharingList".
                return new Quest.Toad.DB2.Trl.BufferPool.DataShareMemberListTrl(Connection.TypeTrl.Location + "DATASHAREMEMBERS/QUEST_SCHEMA_PLACE_HOLDER", Connection);
            }
        }

        [TrlEditor("DataSharingList", TrlDisplayType.DisplayKeyColumnOnly, true, true)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Database")]
        [GlobalizedName("Data sharing member")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [XmlIgnore]
        public ITrl TrlDataShareMember
        {
            get
            {
                return this.trlDataShareMember;
            }
            set
            {
                // Null sets the name to empty rather than null, so after this setter runs
                // DataShareMember never holds null.
                if (value == null)
                {
                    this.strDataShareMember = string.Empty;
                }
                else
                {
                    this.strDataShareMember = value.Name;
                }
                this.trlDataShareMember = value;
            }
        }

        [GlobalizedCategory(" Dependent Objects")]
        [GlobalizedName("Tablespace encoding scheme")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public TablespaceEncodingEnum TablespaceEncoding
        {
            get
            {
                return this.tablespaceEncoding;
            }
            set
            {
                this.tablespaceEncoding = value;
            }
        }

        [Browsable(false)]
        public string TablespaceBufferpool
        {
            get
            {
                return this.strTablespaceBufferpool;
            }
            set
            {
                strTablespaceBufferpool = value;
            }
        }

        /// <summary>
        /// Same steps as SetDataShareMemberTrl, but with a BUFFERPOOL location and a BufferPoolTrl,
        /// assigned to TrlTablespaceBufferpool.
        /// </summary>
        public void SetTablespaceBufferpoolTrl(string bpName)
        {
            if (!string.IsNullOrEmpty(bpName))
            {
                ITrl nameTypeTrl = Connection.TypeTrl;
                string trlString = nameTypeTrl.Location + "BUFFERPOOL/QUEST_SCHEMA_PLACE_HOLDER";
                TrlParser parser = new TrlParser(trlString);
                parser.DatabaseObject = bpName;
                BufferPoolTrl tsTrl = new BufferPoolTrl(parser.Trl, Connection);
                this.TrlTablespaceBufferpool = tsTrl;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl TablespaceBufferpoolList
        {
            get
            {
                // Work File databases list buffer pools from WFBUFFERPOOLS; every other type,
                // including a null type, uses TSBUFFERPOOLS.
                if (databaseUseType == "Work File")
                {
                    return new BufferPoolSpecificListTrl(Connection.TypeTrl.Location + "WFBUFFERPOOLS/QUEST_SCHEMA_PLACE_HOLDER", Connection);
                }
                else
                {
                    return new BufferPoolSpecificListTrl(Connection.TypeTrl.Location + "TSBUFFERPOOLS/QUEST_SCHEMA_PLACE_HOLDER", Connection);
                }
            }
        }

        /// <summary>
        /// Both bufferpool editors name BufferpoolStopList as an extra argument, which is read from
        /// this object by name.
        /// </summary>
        [TrlEditor("TablespaceBufferpoolList", TrlDisplayType.DisplayKeyColumnOnly, true, true, "BufferpoolStopList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Dependent Objects")]
        [GlobalizedName("Tablespace Bufferpool")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [XmlIgnore]
        public ITrl TrlTablespaceBufferpool
        {
            get
            {
                return this.trlTablespaceBufferpool;
            }
            set
            {
                // Null sets the name to empty, keeping TablespaceBufferpool in step with the
                // lookup.
                if (value == null)
                {
                    this.strTablespaceBufferpool = string.Empty;
                }
                else
                {
                    this.strTablespaceBufferpool = value.Name;
                }
                this.trlTablespaceBufferpool = value;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public List<string> BufferpoolStopList
        {
            get
            {
                // Alter mode gets a single "Default" entry; create mode gets null.
                if (this.IsAlter)
                {
                    return new List<string>(new string[] { "Default" });
                }
                return null;
            }
        }

        [Browsable(false)]
        public string IndexBufferpool
        {
            get
            {
                return this.strIndexBufferpool;
            }
            set
            {
                strIndexBufferpool = value;
            }
        }

        /// <summary>
        /// Builds the same kind of BUFFERPOOL lookup as SetTablespaceBufferpoolTrl but assigns it
        /// to TrlIndexBufferpool.
        /// </summary>
        public void SetIndexBufferpoolTrl(string bpName)
        {
            if (!string.IsNullOrEmpty(bpName))
            {
                ITrl nameTypeTrl = Connection.TypeTrl;
                string trlString = nameTypeTrl.Location + "BUFFERPOOL/QUEST_SCHEMA_PLACE_HOLDER";
                TrlParser parser = new TrlParser(trlString);
                parser.DatabaseObject = bpName;
                BufferPoolTrl tsTrl = new BufferPoolTrl(parser.Trl, Connection);
                this.TrlIndexBufferpool = tsTrl;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl IndexBufferpoolList
        {
            get
            {
                // Index buffer pools come from IXBUFFERPOOLS whatever the database type.
                return new BufferPoolSpecificListTrl(Connection.TypeTrl.Location + "IXBUFFERPOOLS/QUEST_SCHEMA_PLACE_HOLDER", Connection);
            }
        }

        [TrlEditor("IndexBufferpoolList", TrlDisplayType.DisplayKeyColumnOnly, true, true, "BufferpoolStopList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Dependent Objects")]
        [GlobalizedName("Index Bufferpool")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [XmlIgnore]
        public ITrl TrlIndexBufferpool
        {
            get
            {
                return this.trlIndexBufferpool;
            }
            set
            {
                if (value == null)
                {
                    this.strIndexBufferpool = string.Empty;
                }
                else
                {
                    this.strIndexBufferpool = value.Name;
                }
                this.trlIndexBufferpool = value;
            }
        }

        [Browsable(false)]
        public string StorageGroup
        {
            get
            {
                return this.strStorageGroup;
            }
            set
            {
                strStorageGroup = value;
            }
        }

        /// <summary>
        /// Same steps as the other Set...Trl methods, using a STOGROUP location and a
        /// StorageGroupTrl.
        /// </summary>
        public void SetStorageGroupTrl(string grpName)
        {
            if (!string.IsNullOrEmpty(grpName))
            {
                ITrl nameTypeTrl = Connection.TypeTrl;
                string trlString = nameTypeTrl.Location + "STOGROUP//QUEST_SCHEMA_PLACE_HOLDER";
                TrlParser parser = new TrlParser(trlString);
                parser.DatabaseObject = grpName;
                Quest.Toad.DB2.Trl.StorageGroup.StorageGroupTrl tsTrl = new Quest.Toad.DB2.Trl.StorageGroup.StorageGroupTrl(parser.Trl, Connection);
                this.TrlStorageGroup = tsTrl;
            }
        }

        [Browsable(false)]
        public ITrl StorageGroupList
        {
            get
            {
                // A new storage group list is built on every read; the editor finds it by the name
                // "StorageGroupList".
                return new StorageGroupListTrl(Connection.TypeTrl.Location + "STOGROUP/QUEST_SCHEMA_PLACE_HOLDER", Connection);
            }
        }

        [TrlEditor("StorageGroupList", TrlDisplayType.DisplayKeyColumnOnly, true, true)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Dependent Objects")]
        [GlobalizedName("Tablespace/Index Storage Group")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [XmlIgnore]
        public ITrl TrlStorageGroup
        {
            get
            {
                return this.trlStorageGroup;
            }
            set
            {
                if (value == null)
                {
                    this.strStorageGroup = string.Empty;
                }
                else
                {
                    this.strStorageGroup = value.Name;
                }
                this.trlStorageGroup = value;
            }
        }

        /// <summary>
        /// Not saved to XML. PropertyFilter shows it only in alter mode, and ForceReadOnly lets it
        /// be edited only when it belongs to the conversion map.
        /// </summary>
        [GlobalizedName("CCSID")]
        [GlobalizedCategory(" Database")]
        [PropertyOrder(40)]
        [TypeConverter(typeof(DatabaseZOSConverter))]
        [XmlIgnore]
        public int CCSID { get; set; }

        /// <summary>
        /// Copies references to the lookups, not the lookups themselves. DatabaseName, IsAlter,
        /// CCSID, Connection and the name strings are not copied.
        /// </summary>
        public object Clone()
        {
            // The copy's _isAlter is false, so PropertyFilter hides CCSID on it.
            return new DatabaseProperty(this.databaseUseType, this.trlDataShareMember, this.tablespaceEncoding,
                this.trlTablespaceBufferpool, this.trlIndexBufferpool, this.trlStorageGroup, this.isDataShare);
        }

        /// <summary>
        /// Called for each property to decide whether the grid locks it. Some branches also reset
        /// the value they lock, so showing the grid can change the object. Any case that breaks out
        /// of the switch defers to the base class.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "DatabaseUseType":
                    {
                        // The type cannot change once the database exists.
                        if (IsAlter)
                        {
                            return true;
                        }
                        break;
                    }
                case "TrlDataShareMember":
                    {
                        if (IsAlter)
                        {
                            return true;
                        }
                        // Temporary and Work File databases may pick a member only when data
                        // sharing was detected; otherwise the member is cleared and locked. For
                        // example, a Work File database where CheckDataShare found no rows ends up
                        // with TrlDataShareMember null and DataShareMember empty.
                        if (databaseUseType == DatabaseProperty.DatabaseUseTypeTemp || databaseUseType == DatabaseProperty.DatabaseUseTypeWork)
                        {
                            if (IsDataShare)
                            {
                                break;
                            }
                            this.TrlDataShareMember = null;
                            return true;
                        }
                        else if (databaseUseType == DatabaseProperty.DatabaseUseTypeStandard)
                        {
                            this.TrlDataShareMember = null;
                            return true;
                        }
                        break;
                    }
                case "TablespaceEncoding":
                    {
                        // Temporary and Work File force the encoding back to DEFAULT before
                        // locking it.
                        if (databaseUseType == DatabaseProperty.DatabaseUseTypeTemp || databaseUseType == DatabaseProperty.DatabaseUseTypeWork)
                        {
                            this.TablespaceEncoding = TablespaceEncodingEnum.DEFAULT;
                            return true;
                        }
                        break;
                    }
                case "TrlIndexBufferpool":
                    {
                        // Work File locks the index pool but keeps its value. For other types the
                        // pool is also locked, again unchanged, when the connection reports
                        // IsDB2CmdSupported false. Connection must be a DB2ToadConnection here.
                        if (databaseUseType == DatabaseProperty.DatabaseUseTypeWork)
                        {
                            return true;
                        }
                        var db2Conn = Connection as DB2ToadConnection;
                        if (!db2Conn.IsDB2CmdSupported())
                        {
                            return true;
                        }
                        break;
                    }
                case "TrlTablespaceBufferpool":
                    {
                        var db2Conn = Connection as DB2ToadConnection;
                        // Unlike the index pool, the tablespace pool is cleared as well as locked
                        // when IsDB2CmdSupported is false.
                        if (db2Conn.IsDB2CmdSupported() == false)
                        {
                            TrlTablespaceBufferpool = null;
                            return true;
                        }
                        break;
                    }
                case "CCSID":
                    {
                        // A CCSID found in neither the keys nor the values has no pair for the
                        // converter to offer, so it is locked.
                        if (!TablespaceZOSProperties.suitableEncodingConverions.Keys.Contains(this.CCSID) &&
                            !TablespaceZOSProperties.suitableEncodingConverions.Values.Contains(this.CCSID))
                        {
                            return true;
                        }
                        break;
                    }
                default:
                    break;
            }
            return base.ForceReadOnly(oProp);
        }

        /// <summary>
        /// Returns false to hide a property. CCSID is shown only when this object was built for
        /// alter by the connection constructor, the encoding is not UNICODE and the type is not
        /// Work File. Every other property is kept.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "CCSID":
                    if (!_isAlter || this.TablespaceEncoding == DatabaseProperty.TablespaceEncodingEnum.UNICODE || this.DatabaseUseType == DatabaseProperty.DatabaseUseTypeWork)
                    {
                        return false;
                    }
                    break;
                default:
                    return true;
            }
            return true;
        }

        /// <summary>
        /// Fixed at construction, and only the connection constructor sets it. PropertyFilter reads
        /// this field rather than IsAlter.
        /// </summary>
        readonly bool _isAlter;

    }
}
