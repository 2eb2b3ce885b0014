/*
 * Describes one table column for a property grid: its default and generated-value settings,
 * identity parameters, field procedure, LOB size and use in partitioning. Partition state is read
 * live from the owning TablePropertiesZOS, so UseInParts and the partitioning properties follow
 * the table's current settings. PropertyFilter decides which properties appear, based on the
 * default kind, the generated type, the data type and the connection version. The two nested
 * converters supply the drop-down lists for the generated type and the generated expression.
 * Several setters raise CommonUpdated so listeners can refresh. Equals and GetHashCode compare
 * columns by name, displayed data type and normalised value list from Options.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Properties;
using Quest.Toad.Util;
using M = DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.Doe.TableZOS
{
    #region ColumnProperties class

    public sealed class ZosTableColumnProperties : BaseColumnProperties_ZOS
    {
        /// <summary>
        /// Stores the owning table properties for the partition getters, records whether the column
        /// is being altered, and marks the column as existing unless bNew is true.
        /// </summary>
        public ZosTableColumnProperties(string schema, bool isAlter, bool bNew, TablePropertiesZOS tableProperties)
            : base(tableProperties.Connection, schema)
        {
            if (tableProperties == null)
                throw new ArgumentNullException("tableProperties");
            _tableProperties = tableProperties;
            IsAlter = isAlter;
            IsExisting = !bNew;
        }

        #region private fields

        /// <summary>
        /// A new column starts with the Default kind, so the grid first offers EnumDfltVal rather
        /// than the generated-value properties.
        /// </summary>
        private TabColDfltEnum _enumDflt = TabColDfltEnum.Default;

        private string _dataType;

        private string _values;

        private string _defaultValue = null;

        TabColDfltValEnum _enumDfltVal = TabColDfltValEnum.NONE;

        private object _tag = null;

        private bool _useInParts = false;

        private bool _idGendflt = false;

        private bool _bInitializing = true;

        /// <summary>
        /// Both no-limit flags start true, so MinVal and MaxVal stay hidden until the user clears
        /// the matching flag.
        /// </summary>
        private bool _idnominval = true;
        private bool _idnomaxval = true;

        /// <summary>
        /// Identity defaults: start 1, increment 1, cache 20, which is above the minimum of 2
        /// enforced by CacheValue.
        /// </summary>
        private int? _idStart = 1;
        private int _idIncrement = 1;

        private int _idCacheValue = 20;

        private readonly TablePropertiesZOS _tableProperties;

        #endregion

        #region xml-serializable properties

        [Browsable(false)]
        [XmlIgnore]
        public bool Initializing
        {
            set { _bInitializing = value; }
            get { return _bInitializing; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public object Tag
        {
            set { _tag = value; }
            get { return _tag; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public string Values
        {
            set { _values = value; }
            get { return _values; }
        }

        #endregion

        #region events

        /// <summary>
        /// Handlers are kept in the inherited Events list under commonUpdatedEvent; OnCommonUpdated
        /// raises them from the setters of UseInParts, EnumDflt, DefaultValue and DefaultAlways.
        /// </summary>
        [Browsable(false)]
        public event EventHandler CommonUpdated
        {
            add { base.Events.AddHandler(commonUpdatedEvent, value); }
            remove { base.Events.RemoveHandler(commonUpdatedEvent, value); }
        }

        #endregion

        #region additional properties

        /// <summary>
        /// Read through to the table properties on each call, so these three flags change as soon
        /// as the table's partitioning changes.
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        [XmlIgnore]
        public bool IndexPartitioned
        {
            get { return _tableProperties.IsIxControlledPartition; }
        }

        [Browsable(false)]
        [PropertyChange(true)]
        [XmlIgnore]
        public bool TablePartitioned
        {
            get { return _tableProperties.IsPartitioned; }
        }

        [Browsable(false)]
        [PropertyChange(true)]
        [XmlIgnore]
        public bool TablePartitionedBySize
        {
            get { return _tableProperties.IsPartitionedBySize; }
        }

        #endregion

        #region methods

        [Browsable(false)]
        public string GetDatatypeName()
        {
            if (_datatypeTrl == null)
                return String.Empty;

            _dataType = DatatypeTrl.Name;

            return _dataType;
        }

        /// <summary>
        /// Returns the name cached by the last GetDatatypeName call, or null if that call has not
        /// yet found a data type.
        /// </summary>
        public string GetDataType()
        {
            return _dataType;
        }

        #endregion

        #region additional display properties

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Hidden")]
        [PropertyOrder(60)]
        public bool Hidden { get; set; }

        [GlobalizedCategory(" Partitioning")]
        [GlobalizedName("Use in partition")]
        [PropertyOrder(1)]
        [DefaultValue(false)]
        [PropertyChange(true)]
        public bool UseInParts
        {
            set
            {
                // The stored flag is kept even when the table is not range-partitioned. The getter
                // combines it with the table state, so a true value reads back as false while the
                // table is unpartitioned or partitioned by size.
                _useInParts = value;
                OnCommonUpdated(this, null);
            }
            get { return _useInParts && TablePartitioned && !TablePartitionedBySize; }
        }

        [GlobalizedCategory(" Partitioning")]
        [GlobalizedName("Order")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public PartColumnOrderEnum PartColOrder { set; get; }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Data")]
        [PropertyChange(true)]
        [PropertyOrder(10)]
        public TabColDfltEnum EnumDflt
        {
            set
            {
                // Any choice other than Gerenated resets GeneratedType to "None", so a stale
                // generated type does not keep identity or expression properties visible in
                // PropertyFilter.
                _enumDflt = value;

                if (_enumDflt != TabColDfltEnum.Gerenated)
                {
                    GeneratedType = "None";
                }

                OnCommonUpdated(this, null);
            }
            get { return _enumDflt; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Generated")]
        [PropertyChange(true)]
        [PropertyOrder(15)]
        [TypeConverter(typeof(GenerateTypeStringListConverter))]
        public string GeneratedType { set; get; }

        /// <summary>
        /// Supplies the generated-type drop-down; the constants are both the shown strings and the
        /// values stored in GeneratedType.
        /// </summary>
        public class GenerateTypeStringListConverter : StringConverter
        {
            public const string TypeNone = "None";
            public const string TypeIdentity = "AS IDENTITY";
            public const string TypeChange = "AS ROW CHANGE";
            public const string TypeBegin = "AS ROW BEGIN";
            public const string TypeEnd = "AS ROW END";
            public const string TypeTransaction = "AS TRANSACTION START ID";
            public const string TypeNonDetExpression = "AS expression";
            
            /// <summary>
            /// Maps a stored string to the model's generate type. TypeIdentity has no case here, so
            /// it, TypeNone and any unknown string all give None.
            /// </summary>
            public static M.CNS2Column.GenerateTypeInd GetModelValue(string value)
            {
                switch (value)
                {
                    case TypeChange:
                        return M.CNS2Column.GenerateTypeInd.RowChangeTimestamp;
                    case TypeBegin:
                        return M.CNS2Column.GenerateTypeInd.RowBegin;
                    case TypeEnd:
                        return M.CNS2Column.GenerateTypeInd.RowEnd;
                    case TypeTransaction:
                        return M.CNS2Column.GenerateTypeInd.TransactionStartId;
                    case TypeNonDetExpression:
                        return M.CNS2Column.GenerateTypeInd.NonDeterministicExpression;
                    default:
                        return M.CNS2Column.GenerateTypeInd.None;
                }
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Offers choices by major version: below 10 only None, Identity and Row Change;
            /// exactly 10 adds Row Begin, Row End and Transaction Start ID; 11 and later also adds
            /// the expression type. Because GetStandardValuesExclusive is true, the grid accepts
            /// only these entries.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                var colProps = context.Instance as ZosTableColumnProperties;
                if (colProps != null)
                {
                    var connection = colProps.Connection;

                    if (connection.Version.Major < 10)
                        return new StandardValuesCollection(new[] { TypeNone, TypeIdentity, TypeChange });

                    if (connection.Version.Major >= 11)
                        return new StandardValuesCollection(new[] { TypeNone, TypeIdentity, TypeChange, TypeBegin, TypeEnd, TypeTransaction, TypeNonDetExpression });

                    return new StandardValuesCollection(new[] { TypeNone, TypeIdentity, TypeChange, TypeBegin, TypeEnd, TypeTransaction });
                }

                return new StandardValuesCollection(null);
            }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Non deterministic expression")]
        [PropertyChange(true)]
        [PropertyOrder(16)]
        [TypeConverter(typeof(GenerateExpressionStringConverter))]
        public string GeneratedExpression { set; get; }

        public class GenerateExpressionStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Lists every GenerateExpressionInd value in enum order, each turned into its display
            /// text by GeneratedExprToString, so the list follows the enum without a fixed table
            /// here.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                Array values = Enum.GetValues(typeof(M.CNS2Column_ZOS.GenerateExpressionInd));

                if (values != null)
                {
                    string[] genderValues = new string[values.Length];

                    for (int i = 0; i < values.Length; ++i)
                        genderValues[i] = M.CNS2Column_ZOS.GeneratedExprToString((M.CNS2Column_ZOS.GenerateExpressionInd)values.GetValue(i));

                    StandardValuesCollection collection = new StandardValuesCollection(genderValues);
                    return collection;
                }

                return new StandardValuesCollection(values);
            }

            /// <summary>
            /// Converts the shown text back through the model's parser, the inverse of the display
            /// conversion used for the list.
            /// </summary>
            internal static M.CNS2Column_ZOS.GenerateExpressionInd GetModelValue(string generatedExpression)
            {
                return M.CNS2Column_ZOS.ParseGeneratedExpr(generatedExpression);
            }
        }


        [GlobalizedCategory(" Values")]
        [GlobalizedName("Constant Value")]
        [PropertyOrder(30)]
        public string DefaultValue
        {
            set { _defaultValue = value; OnCommonUpdated(this, null); }
            get { return _defaultValue; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Default Value")]
        [PropertyChange(true)]
        [PropertyOrder(20)]
        public TabColDfltValEnum EnumDfltVal
        {
            set
            {
                _enumDfltVal = value;
            }
            get { return _enumDfltVal; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Generate by default")]
        [PropertyOrder(40)]
        public bool DefaultAlways
        {
            set { _idGendflt = value; OnCommonUpdated(this, null); }
            get { return _idGendflt; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("No mininum value")]
        [PropertyOrder(50)]
        [PropertyChange(true)]
        public bool NoMinimumValue
        {
            set { _idnominval = value; }
            get { return _idnominval; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Minimum value")]
        [PropertyOrder(60)]
        public long MinVal
        {
            set; get;
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("No maximum value")]
        [PropertyOrder(70)]
        [PropertyChange(true)]
        public bool NoMaximumValue
        {
            set { _idnomaxval = value; }
            get { return _idnomaxval; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Maximum value")]
        [PropertyOrder(80)]
        public long MaxVal
        {
            set; get;
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Start with")]
        [PropertyOrder(90)]
        public int? StartWith
        {
            set { _idStart = value; }
            // A null start value reads back as 0, so the grid never shows an empty value.
            get { return _idStart ?? 0; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Increment by")]
        [PropertyOrder(100)]
        public int IncrementBy
        {
            set { _idIncrement = value; }
            get { return _idIncrement; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Cache")] //depends on GenerateType
        [PropertyChange(true)]
        [PropertyOrder(110)]
        public bool Cache 
        { 
            set; get;
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Cache value")]
        [PropertyOrder(120)]
        public int CacheValue
        {
            set
            {
                // Values below 2 throw an InformationException with a localised message and leave
                // the previous value in place, so 1 is rejected and 2 is accepted.
                if (value < 2)
                {
                    throw new InformationException(Global.GetString("Minimum Cache value is 2."));
                }
                _idCacheValue = value;
            }
            get { return _idCacheValue; }
        }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Order")] //depends on GenerateType
        [PropertyOrder(130)]
        public bool Order { set; get; }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Restart")] //depends on GenerateType
        [PropertyOrder(140)]
        [PropertyChange(true)]
        public bool Restart { set; get; }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Restart value")] //depends on GenerateType
        [PropertyOrder(150)]
        public int RestartValue { set; get; }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Cycle")] //depends on GenerateType
        [PropertyOrder(160)]
        public bool Cycle { set; get; }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Field procedure")]
        [PropertyOrder(170)]
        public string ProcName { set; get; }

        [GlobalizedCategory(" Values")]
        [GlobalizedName("Parameters")]
        [PropertyOrder(180)]
        public string ProcParms { set; get; }

        [GlobalizedCategory(" Size")]
        [GlobalizedName("Unit")]
        [PropertyOrder(3)]
        public LOBSizeTypeEnum LOBUnitEnum { set; get; }

        [GlobalizedCategory(" Size")]
        [GlobalizedName("Inline length")] //filter depending on _typeAttrs
        [PropertyOrder(4)]
        public int InlineLength { set; get; }

        #endregion

        /// <summary>
        /// Returns whether the grid shows a property. Cases that return a value decide on their
        /// own; cases that break, and any name without a case, fall through to the base filter.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            string propName = oProp.Name;

            switch (propName)
            {
                case "LOBUnitEnum":
                    {
                        // Only the three LOB type descriptions show a size unit; every other type
                        // hides it.
                        string dataTypeDesc = this.DatatypeTrl.Description;
                        switch (dataTypeDesc)
                        {
                            case "BLOB":
                            case "CLOB":
                            case "DBCLOB":
                                return true;
                        }
                        return false;
                    }
                case "InlineLength":
                    return _typeAttrs.Contains("INLINELENGTH");

                // -- old props for values --
                case "EnumDfltVal":
                    // The default-value kind appears for the Default and FieldProc choices, and
                    // the constant text appears only when that kind is Const under Default.
                    return EnumDflt == TabColDfltEnum.Default || EnumDflt == TabColDfltEnum.FieldProc;

                case "DefaultValue":
                    return EnumDflt == TabColDfltEnum.Default && EnumDfltVal == TabColDfltValEnum.Const;

                // -- new generate props --
                case "NoMinimumValue":
                case "NoMaximumValue":
                case "StartWith":
                case "IncrementBy":
                case "Cache":
                case "Cycle":
                case "Order":
                    // All identity parameters depend only on GeneratedType being "AS IDENTITY";
                    // choosing any other type through EnumDflt hides them together.
                    return GeneratedType == GenerateTypeStringListConverter.TypeIdentity;
                case "DefaultAlways":
                    // ROWID columns show generate-by-default even when no identity type is chosen.
                    return GeneratedType == GenerateTypeStringListConverter.TypeIdentity || DatatypeTrl.Name == "ROWID";
                case "Restart":
                    // Restart is offered only when altering an identity column on version 8 or
                    // later, and RestartValue also needs Restart to be checked.
                    return IsAlter && 
                        Connection.Version >= Constants.Versions.V8 &&
                        GeneratedType == GenerateTypeStringListConverter.TypeIdentity;
                case "RestartValue":
                    return IsAlter && 
                        Connection.Version >= Constants.Versions.V8 &&
                        GeneratedType == GenerateTypeStringListConverter.TypeIdentity &&
                        Restart;

                case "MinVal":
                    // The limit values appear only for identity columns whose no-limit flag is
                    // cleared, matching the true defaults that hide them.
                    return GeneratedType == GenerateTypeStringListConverter.TypeIdentity && !NoMinimumValue;
                case "MaxVal":
                    return GeneratedType == GenerateTypeStringListConverter.TypeIdentity && !NoMaximumValue;
                case "CacheValue":
                    // Shown whenever Cache is true, without a separate check of the generated
                    // type.
                    return Cache;

                case "ProcName":
                case "ProcParms":
                    return EnumDflt == TabColDfltEnum.FieldProc;

                case "PartColOrder":
                    // Partition order and use are hidden for index-controlled partitioning,
                    // unpartitioned tables and partition-by-size tables; otherwise the base filter
                    // decides.
                    if (IndexPartitioned || !TablePartitioned || TablePartitionedBySize)
                        return false;
                    break;

                case "UseInParts":
                    if (IndexPartitioned || !TablePartitioned || TablePartitionedBySize)
                        return false;
                    break;
                case "EnumDflt":
                    // XML columns hide the default choice, so none of the default-dependent
                    // properties can be reached through it.
                    if (DatatypeTrl.Description == "XML") //XML cannot have default value.
                        return false;
                    break;
                case "Hidden":
                    return Connection.Version >= Constants.Versions.V9;
                case "GeneratedType":
                    return EnumDflt == TabColDfltEnum.Gerenated;
                case "GeneratedExpression":
                    // The expression field needs version 11 or later, the Gerenated kind, and the
                    // expression generated type all at once.
                    return Connection.Version >= Constants.Versions.V11 && EnumDflt == TabColDfltEnum.Gerenated &&
                        GeneratedType == GenerateTypeStringListConverter.TypeNonDetExpression;
            }
            return base.PropertyFilter(oProp);
        }

        [Browsable(false)]
        [XmlIgnore]
        public bool IsAlter { get; set; }

        [Browsable(false)]
        [XmlIgnore]
        public string LastDatatype { get; set; }

        [Browsable(false)]
        public string Options
        {
            // Normalises Values into a quoted, parenthesised list and returns an empty string when
            // Values is null or empty.
            get
            {
                StringBuilder sb = new StringBuilder();
                if (!String.IsNullOrEmpty(Values))
                {
                    sb.Append("(");
                    string values = _values.Trim();
                    // One pair of enclosing parentheses is removed so they are not doubled when
                    // the result is wrapped again.
                    if (values.StartsWith("(") && values.EndsWith(")"))
                        values = values.Substring(1, values.Length - 2);
                    values = values.Trim();
                    // Text that already starts with a quote is taken as a prepared list and copied
                    // as it is, for example "'x','y'" becomes "('x','y')".
                    if (values.StartsWith("'"))
                    {
                        sb.Append(values);
                    }
                    else
                    {
                        // Each match captures one item without its trailing spaces and uses up the
                        // comma and the spaces after it.
                        Regex parser = new Regex(@"([^,]*[^,\s])(?:(?:\s*,\s*)|$)");
                        for (Match match = parser.Match(values); match.Success; match = match.NextMatch())
                        {
                            // The length check skips the comma before the first item, because only
                            // "(" is in the builder then. Backslashes are doubled and single
                            // quotes escaped, so "a, it's ,c" becomes "('a','it\'s','c')".
                            sb.Append((sb.Length > 1 ? "," : "") + "'" + match.Groups[1].Value.Replace("\\", "\\\\").Replace("'", "\\'") + "'");
                        }
                    }
                    sb.Append(")");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Two columns are equal when name, displayed data type and normalised Options all match.
        /// Other settings are ignored, and any object that is not this class is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var lpProperty = obj as ZosTableColumnProperties;
            if (lpProperty != null)
            {
                if (lpProperty.Name != Name)
                    return false;
                if (lpProperty.DataTypeDisplay != DataTypeDisplay)
                    return false;
                if (lpProperty.Options != Options)
                    return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Combines the same three values that Equals compares, with 397 as the multiplier and 0
        /// for nulls, so equal columns give equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = (Name != null ? Name.GetHashCode() : 0);
            hash = (hash * 397) ^ (DataTypeDisplay != null ? DataTypeDisplay.GetHashCode() : 0);
            hash = (hash * 397) ^ (Options != null ? Options.GetHashCode() : 0);
            return hash;
        }

        /// <summary>
        /// This class never forces a property to read-only.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            return false;
        }
    }

    #endregion
}
