/*
 * Describes a DB2 for z/OS tablespace as a property-grid object, holding fields for database,
 * buffer pool, encoding, sizing, locking and options. PropertyFilter hides or shows each property
 * from the tablespace-kind flags and the server's major version, and ForceReadOnly locks some
 * properties. The nested TablespaceZOSConverter turns values into display text such as "4 Pages",
 * "2G" or "Row", parses that text back, and supplies drop-down lists, some of them fetched through
 * the connection. The kind flags, OriginalEncodingScheme and EncodingScheme should be set before
 * the grid reads properties, because the filter, the CCSID getter and the lists all depend on
 * them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Compare;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.BufferPool;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

using Quest.Toad.Db;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Doe.TablespaceZOS {
    internal class TablespaceZOSProperties : BaseObjectProperties {
        #region constants

        /// <summary>
        /// Under ordinal comparison these names sort in their declared order, because a tab sorts
        /// below any letter and each earlier category carries one more tab after the shared leading
        /// space.
        /// </summary>
        private const string DBInfoCat = " \t\t\tDatabase Information";
        private const string SizeCat = " \t\tSize";
        private const string LockingCat = " \tLocking";
        private const string OptionsCat = " Options";

        #endregion constants

        #region fields

        //Working variables
        private readonly bool _isAuxTable;
        /// <summary>
        /// Set only in the constructor; used to make Database read-only, to show CCSID, and to drop
        /// DEFAULT from the lock-size list.
        /// </summary>
        private readonly bool _isAlter;
        /// <summary>
        /// Compared with EncodingScheme so that a changed encoding makes CCSID read as 0 and hides
        /// it from the grid.
        /// </summary>
        private DB2EncodingInd originalEncodingScheme;
        /// <summary>
        /// Backing value for CCSID; it is kept even while the getter reports 0, so it comes back if
        /// the encoding scheme is changed back.
        /// </summary>
        private int ccsid;
        private bool isLobTS;

        #endregion fields

        #region properties

        #region workingVariables

        [Browsable(false)]
        public bool IsImplicitForXmlTS { private get; set; }
        /// <summary>
        /// The getter is private but is still reachable from the nested converter, which reads it
        /// when building the lock-size list.
        /// </summary>
        [Browsable(false)]
        public bool IsLobTS {
            private get {
                return isLobTS;
            }
            set {
                isLobTS = value;
            }
        }
        [Browsable(false)]
        public bool IsUniversalTS { private get; set; }
        [Browsable(false)]
        public bool IsSegmentedTS { private get; set; }
        [Browsable(false)]
        public bool IsPartTS { private get; set; }
        [Browsable(false)]
        public bool IsSimpleTS { private get; set; }

        #endregion

        #region category:DBInfoCat

        [GlobalizedName("Database")]
        [GlobalizedCategory(DBInfoCat)]
        [PropertyOrder(10)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        public string Database { get; set; }

        [GlobalizedName("Bufferpool")]
        [GlobalizedCategory(DBInfoCat)]
        [PropertyOrder(20)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        public string Bufferpool { get; set; }

        [GlobalizedName("Encoding scheme")]
        [GlobalizedCategory(DBInfoCat)]
        [PropertyOrder(30)]
        [PropertyChange(true)]
        public DB2EncodingInd EncodingScheme { get; set; }

        [Browsable(false)]
        public DB2EncodingInd OriginalEncodingScheme { set { originalEncodingScheme = value; } }

        [GlobalizedName("CCSID")]
        [GlobalizedCategory(DBInfoCat)]
        [PropertyOrder(40)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        public int CCSID {
            // Reports 0 whenever the current encoding differs from the original one. For example,
            // an original CCSID of 37 under an unchanged scheme reads as 37, but it reads as 0
            // once EncodingScheme is switched to another value.
            get {
                if (originalEncodingScheme != EncodingScheme) {
                    return 0;
                }

                return ccsid;
            }

            set {
                ccsid = value;
            }
        }
        #endregion

        #region category:SizeCat

        [GlobalizedName("Universal table space type")]
        [GlobalizedCategory(SizeCat)]
        [PropertyOrder(5)]
        [PropertyChange(true)]
        public UniversalTSTypeEnum UniversalTSType { get; set; }

        [GlobalizedName("Segment size")]
        [GlobalizedCategory(SizeCat)]
        [PropertyOrder(10)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        public short SegmentSize { get; set; }

        [GlobalizedName("Dataset/partition size")]
        [GlobalizedCategory(SizeCat)]
        [PropertyOrder(20)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        public int DSSize { get; set; }

        [GlobalizedName("Maximum rows per page")]
        [GlobalizedCategory(SizeCat)]
        [PropertyOrder(30)]
        public short MaxRows { get; set; }

        [GlobalizedName("Maximum partitions")]
        [GlobalizedCategory(SizeCat)]
        [PropertyOrder(40)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        [PropertyChange(true)]
        public short MaxPartitions { get; set; }

        [GlobalizedName("Number of partitions")]
        [GlobalizedCategory(SizeCat)]
        [PropertyOrder(50)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        public short NumParts { get; set; }

        #endregion

        #region category:LockingCat

        [GlobalizedName("Lock size")]
        [GlobalizedCategory(LockingCat)]
        [PropertyOrder(10)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        public CNS2Tablespace_ZOS.LockSizeInd LockSize { get; set; }

        [GlobalizedName("Maximum locks")]
        [GlobalizedCategory(LockingCat)]
        [PropertyOrder(20)]
        [TypeConverter(typeof(TablespaceZOSConverter))]
        public string LockMax { get; set; }

        #endregion

        #region category:OptionsCat

        [GlobalizedName("Log changes")]
        [GlobalizedCategory(OptionsCat)]
        [PropertyOrder(10)]
        public bool Logged { get; set; }

        [GlobalizedName("Define datasets on create")]
        [GlobalizedCategory(OptionsCat)]
        [PropertyOrder(20)]
        public bool Defined { get; set; }

        [GlobalizedName("Ignore cluster on insert")]
        [GlobalizedCategory(OptionsCat)]
        [PropertyOrder(30)]
        public bool MemberCluster { get; set; }

        [GlobalizedName("Datasets eligible for close")]
        [GlobalizedCategory(OptionsCat)]
        [PropertyOrder(40)]
        public bool CloseRule { get; set; }

        [GlobalizedName("Page Numbering")]
        [GlobalizedCategory(OptionsCat)]
        [PropertyOrder(50)]
        public CNS2Tablespace_ZOS.PageNumInd PageNum { get; set; }

        [GlobalizedName("Insert Algorithm")]
        [GlobalizedCategory(OptionsCat)]
        [PropertyOrder(60)]
        public byte InsertAlgorithm { get; set; }

        #endregion

        #endregion properties

        /// <summary>
        /// The connection is stored on the base class and is later used for the version checks in
        /// PropertyFilter and for the database and buffer-pool lookups.
        /// </summary>
        public TablespaceZOSProperties(IConnection connection, bool isAuxTable, bool isAlter) {
            Connection = connection;
            _isAuxTable = isAuxTable;
            _isAlter = isAlter;
        }

        /// <summary>
        /// Returns true to make a property read-only in the grid; any property not named here stays
        /// editable.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp) {
            string sName = oProp.Name;
            switch (sName) {
                case "Database":
                    // Database is fixed for auxiliary tables and when altering an existing
                    // tablespace.
                    if(_isAuxTable || _isAlter) {
                        return true;
                    }
                    break;
                case "CCSID":
                    // CCSID can be edited only while its current value appears in the conversion
                    // map as either a key or a value. For example, 37 or 1140 can be edited, but a
                    // value missing from both sides of the map cannot.
                    if(suitableEncodingConverions.Keys.Contains(CCSID) || suitableEncodingConverions.Values.Contains(CCSID)) {
                        break;
                    }
                    return true;
            }
            return false;
        }

        #region overrideMethods

        /// <summary>
        /// Returning false hides the property. Most cases fall through to true, but UniversalTSType
        /// and NumParts return their result directly.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            string sName = oProp.Name;
            switch (sName) {
                case "EncodingScheme":
                    if (this.IsImplicitForXmlTS || this.IsLobTS) {
                        return false;
                    }
                    break;
                case "CCSID":
                    // CCSID is shown only when altering, only for a tablespace that is neither LOB
                    // nor implicit XML, and only while the encoding scheme is unchanged, which
                    // matches the getter returning 0 after a change.
                    if (this.IsImplicitForXmlTS || this.IsLobTS || !_isAlter || originalEncodingScheme != this.EncodingScheme) {
                        return false;
                    }
                    break;
                case "SegmentSize":
                    if (this.IsPartTS || this.IsSimpleTS || this.IsLobTS) {
                        return false;
                    }
                    break;
                case "MaxRows":
                    if (this.IsImplicitForXmlTS || this.IsLobTS) {
                        return false;
                    }
                    break;
                case "UniversalTSType":
                    // Shown only for universal tablespaces that are not implicitly created for
                    // XML.
                    if (this.IsUniversalTS && !this.IsImplicitForXmlTS) {
                        return true;
                    }
                    return false;
                case "DSSize":
                    // Hidden for server versions below 9 and for segmented tablespaces.
                    if ((Connection.Version.Major < 9) || this.IsSegmentedTS) {
                        return false;
                    }
                    break;
                case "MaxPartitions":
                    // Shown only on version 9 or later, and only for a universal tablespace that
                    // is not implicit XML and whose type is PartByGrowth.
                    if (Connection.Version.Major < 9 || this.IsImplicitForXmlTS || !this.IsUniversalTS || this.UniversalTSType != UniversalTSTypeEnum.PartByGrowth) {
                        return false;
                    }
                    break;
                case "NumParts":
                    // NumParts is the counterpart of MaxPartitions: it is hidden exactly when a
                    // universal tablespace is PartByGrowth, and shown in every other case.
                    if (this.IsUniversalTS && this.UniversalTSType == UniversalTSTypeEnum.PartByGrowth) {
                        return false;
                    }
                    return true;
                case "Logged":
                    if ((Connection.Version.Major < 9) || this.IsLobTS || this.IsImplicitForXmlTS) {
                        return false;
                    }
                    break;
                case "MemberCluster":
                    if (this.IsSegmentedTS || this.IsLobTS) {
                        return false;
                    }
                    break;
                case "PageNum":
                    // Requires version 12 or later and a universal tablespace whose type is
                    // Segmented.
                    if (Connection.Version.Major < 12 || !this.IsUniversalTS || this.UniversalTSType != UniversalTSTypeEnum.Segmented) {
                        return false;
                    }
                    break;
                case "InsertAlgorithm":
                    if (Connection.Version.Major < 12) {
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Pairs each key CCSID with a counterpart. ForceReadOnly treats either side of a pair as
        /// editable, the CCSID drop-down offers both sides of the pair, and values from the
        /// right-hand side are shown with a "(with €)" suffix.
        /// </summary>
        public static Dictionary<int, int> suitableEncodingConverions =
        new Dictionary<int, int> { { 37, 1140 }, { 273, 1141 }, { 277, 1142 }, { 278, 1143 }, { 280, 1144 }, { 284, 1145 }, { 285, 1146 }, { 297, 1147 }, { 500, 1148 }, { 871, 1149 }, { 850, 858 }, { 874, 4970 }, { 1250, 5346 }, { 1251, 5347 }, { 1252, 5348 }, { 1253, 5349 }, { 1254, 5350 }, { 1255, 5351 }, { 1256, 5352 }, { 1257, 5353 } };

        #region typeConverters

        private class TablespaceZOSConverter : TypeConverter {
            /// <summary>
            /// Returning false lets the user type values that are not in the list; LockMax,
            /// NumParts and MaxPartitions accept free input, while every other property using this
            /// converter is limited to its list.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                if(context.PropertyDescriptor.Name == "LockMax" || context.PropertyDescriptor.Name == "NumParts" || context.PropertyDescriptor.Name == "MaxPartitions") {
                    return false;
                }
                else {
                    return true;
                }
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                // NumParts and MaxPartitions get no drop-down at all, so they are edited as plain
                // text.
                if(context.PropertyDescriptor.Name == "NumParts" || context.PropertyDescriptor.Name == "MaxPartitions") {
                    return false;
                }
                else {
                    return true;
                }
            }

            #region ConvertTo

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                // Only string output with a context and a non-null value is formatted here;
                // anything else goes to the base converter.
                if(context != null && value != null && destinationType == typeof(string)) {
                    var val = value.ToString();
                    switch(context.PropertyDescriptor.Name) {
                        case "SegmentSize":
                            // 0 is shown as an empty cell, and ConvertFrom turns an empty cell
                            // back into 0. Otherwise the unit is appended, so 4 becomes "4 Pages".
                            if(val == "0") {
                                return "";
                            }

                            return val + " Pages";
                        case "DSSize":
                            if(val == "0") {
                                return "";
                            }

                            // 2 becomes "2G"; ConvertFrom removes that one trailing character
                            // again.
                            return val + "G";
                        case "LockSize":
                            if((CNS2Tablespace_ZOS.LockSizeInd)value == CNS2Tablespace_ZOS.LockSizeInd.DEFAULT) {
                                return "";
                            }

                            // Keeps the first letter of the enum name and lower-cases the rest, so
                            // ROW shows as "Row" and TABLESPACE as "Tablespace". DEFAULT shows as
                            // empty.
                            return val.Substring(0, 1) + val.Substring(1).ToLower();
                        case "MaxPartitions":
                        case "NumParts":
                            if(val == "0") {
                                return "";
                            }

                            return val;
                        case "CCSID":
                            if(suitableEncodingConverions.Values.Contains((int)value)) {
                                // 1140 becomes "1140 (with €)". The suffix is nine characters
                                // long, and ConvertFrom depends on that length.
                                return $"{val} (with €)";
                            }
                            return val;
                    }

                    return val;
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            #endregion ConvertTo

            #region ConvertFrom

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
                if(sourceType == typeof(string)) {
                    return true;
                }

                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Reverses ConvertTo for the same property names; Database, Bufferpool and LockMax are
            /// returned as the string itself.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
                if(value is string sValue) {
                    switch(context.PropertyDescriptor.Name) {
                        case "SegmentSize": {
                                if(sValue == "") {
                                    return (short)0;
                                }

                                // Removes the six-character " Pages" suffix, so "4 Pages" (seven
                                // characters) keeps its first character, "4", which is then parsed
                                // as a short.
                                return short.Parse(sValue.Substring(0, sValue.Length - 6));
                            }
                        case "DSSize":
                            if(sValue == "") {
                                return 0;
                            }
                            return int.Parse(sValue.Substring(0, sValue.Length - 1));
                        case "LockSize":
                            if(sValue == "") {
                                return CNS2Tablespace_ZOS.LockSizeInd.DEFAULT;
                            }

                            // Parsing ignores case, which is why the mixed-case display text from
                            // ConvertTo, such as "Row", maps back to ROW.
                            return Enum.Parse(typeof(CNS2Tablespace_ZOS.LockSizeInd), sValue, true);
                        case "MaxPartitions":
                        case "NumParts":
                            if(sValue == "0" || sValue == "") {
                                return (short)0;
                            }
                            return short.Parse(sValue);
                        case "CCSID":
                            // In "1140 (with €)" the euro sign is the second-to-last character.
                            // The 13-character string minus the 9-character suffix leaves "1140".
                            if(sValue[sValue.Length - 2] == '€') {
                                return int.Parse(sValue.Substring(0, sValue.Length - 9));
                            }
                            return int.Parse(sValue);
                    }

                    return sValue;
                }

                return base.ConvertFrom(context, culture, value);
            }

            #endregion ConvertFrom

            #region GetStandardValues

            /// <summary>
            /// Picks the list by property name and returns null for any name without a list. The
            /// cast assumes the grid is editing a TablespaceZOSProperties instance.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                var props = (TablespaceZOSProperties)context.Instance;
                switch(context.PropertyDescriptor.Name)
                {
                    case "Database":
                        return GetDBList(props);
                    case "Bufferpool":
                        return GetBufferpools(props);
                    case "SegmentSize":
                        return GetSegmentSizes(props);
                    case "DSSize":
                        return GetDSSizes(props);
                    case "LockSize":
                        return GetLockSizes(props);
                    case "LockMax":
                        return GetMaxLockSizes(props);
                    case "CCSID":
                        // Finds the single pair that contains the current CCSID on either side and
                        // offers both of its values, letting the user switch between a key and its
                        // counterpart. If no pair matches, the default pair gives two zeros.
                        var ccsidCollection = suitableEncodingConverions.SingleOrDefault(kvp => kvp.Key == props.CCSID || kvp.Value == props.CCSID);
                        return new StandardValuesCollection(new[] { ccsidCollection.Key, ccsidCollection.Value });
                }

                return null;
            }

            /// <summary>
            /// Appends a path to the connection's type location, lists the matching items and
            /// offers their names.
            /// </summary>
            private StandardValuesCollection GetDBList(TablespaceZOSProperties props)
            {
                var trl = props.Connection.TypeTrl;
                var val = trl.Location + "DATABASE/QUEST_SCHEMA_PLACE_HOLDER";
                var dbTrl = new DBListTrl(val, props.Connection);
                return new StandardValuesCollection(dbTrl.GetTrls().Select(item => item.Name).ToList());
            }

            /// <summary>
            /// Works the same way as GetDBList, but with a buffer-pool path and list type.
            /// </summary>
            private StandardValuesCollection GetBufferpools(TablespaceZOSProperties props)
            {
                var trl = props.Connection.TypeTrl;
                var val = trl.Location + "BUFFERPOOL";
                var poolTrl = new BufferPoolListTrl(val, props.Connection);
                return new StandardValuesCollection(poolTrl.GetTrls().Select(item => item.Name).ToList());
            }

            private StandardValuesCollection GetSegmentSizes(TablespaceZOSProperties props)
            {
                // 0 appears as an empty entry through ConvertTo; the other entries are multiples
                // of 4 up to 64.
                return new StandardValuesCollection(new short[] { 0, 4, 8, 12, 16, 20, 24, 28, 32, 36, 40, 44, 48, 52, 56, 60, 64 });
            }

            private StandardValuesCollection GetDSSizes(TablespaceZOSProperties props)
            {
                // Powers of two from 1 to 256, which are displayed with a "G" suffix. Servers
                // below version 10 lose 128 and 256.
                var l = new List<int>(new[] { 1, 2, 4, 8, 16, 32, 64, 128, 256 });
                if (props.Connection.Version.Major < 10)
                {
                    l.Remove(256);
                    l.Remove(128);
                }
                return new StandardValuesCollection(l);
            }

            private StandardValuesCollection GetLockSizes(TablespaceZOSProperties props)
            {
                // Starts from every candidate name and removes those that do not fit the current
                // state. The names must match the LockSizeInd enum names exactly, because the loop
                // below keeps only enum members whose name is still in the list.
                var lockList = new List<string>(new[] { "ANY", "TABLESPACE", "TABLE", "PAGE", "ROW", "LOB", "DEFAULT" });
                var lockSizeList = new List<CNS2Tablespace_ZOS.LockSizeInd>();
                // A LockMax other than "0" or empty rules out TABLESPACE and TABLE. A null LockMax
                // also passes this test.
                if (props.LockMax != "0" && props.LockMax != string.Empty)
                {
                    lockList.Remove("TABLESPACE");
                    lockList.Remove("TABLE");
                }
                if (props._isAlter)
                {
                    lockList.Remove("DEFAULT");
                }
                if (props.IsLobTS)
                {
                    lockList.Remove("ROW");
                    lockList.Remove("PAGE");
                }
                else
                {
                    lockList.Remove("LOB");
                }
                if (!props.IsSegmentedTS)
                {
                    // TABLE may already have been removed above; List.Remove just returns false
                    // when the item is absent.
                    lockList.Remove("TABLE");
                }

                // Walking the enum rather than the list means the result follows enum declaration
                // order. For example, a new, non-LOB, segmented tablespace with LockMax "SYSTEM"
                // ends up with ANY, PAGE, ROW and DEFAULT, listed in the order the enum declares
                // them.
                foreach (var enumValue in Enum.GetValues(typeof(CNS2Tablespace_ZOS.LockSizeInd)))
                {
                    if (lockList.Contains(Enum.GetName(typeof(CNS2Tablespace_ZOS.LockSizeInd), enumValue)))
                    {
                        lockSizeList.Add((CNS2Tablespace_ZOS.LockSizeInd)enumValue);
                    }
                }

                return new StandardValuesCollection(lockSizeList);
            }

            private StandardValuesCollection GetMaxLockSizes(TablespaceZOSProperties props)
            {
                // TABLESPACE and ANY lock sizes offer only "0", and any other lock size offers
                // "SYSTEM" or empty. Because LockMax is not exclusive, a typed number is still
                // accepted.
                if (props.LockSize == CNS2Tablespace_ZOS.LockSizeInd.TABLESPACE || props.LockSize == CNS2Tablespace_ZOS.LockSizeInd.ANY)
                {
                    return new StandardValuesCollection(new[] { "0" });
                }
                return new StandardValuesCollection(new[] { "SYSTEM", string.Empty });
            }
            #endregion GetStandardValues
        }

        #endregion typeConverters
        #endregion overrideMethods

    }
}
