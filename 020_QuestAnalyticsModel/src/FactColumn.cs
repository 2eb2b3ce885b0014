/*
 * Models one column of an analytics fact table: its several names, data type, aggregate, date view
 * option, domain column mapping, value or rule mapping, hierarchy links and display settings. Most
 * setters store the value, pass the change to the date component child columns through
 * UpdateDateComponents, and then raise a per-property changed event. The constructor wires most of
 * those events to FactColumnUpdateEventMethod, which turns them into a single Update event unless
 * SuppressEvents is set. GetXml writes the column as a "Column" element and Load reads that
 * element back. Clone makes a copy with its own event wiring. NewFactColumn chooses which
 * FactColumn type to create from a calculation type attribute.
 */
using Quest.Analytics.Model.Enums;
using System;
using System.Xml;
using Quest.Analytics.Utils;
using System.Text.RegularExpressions;

namespace Quest.Analytics.Model
{
    public partial class FactColumn : IComponentXML, ICloneable
    {
        /// <summary>
        /// Backing field for DataType. The constructors assign it directly so that the setter's
        /// aggregate reset, propagation and event do not run.
        /// </summary>
        private DataType _dataType;
        private string _name;
        private string _editablename; // This is to Edit name, It will not affect when we pass filters, Since here we are using internal names for the Filter column.We can change the Editablename property for display. CHG0038254
        private Guid _domainColumnGuid;
        public bool hasValidExpression;
        protected DomainColumnProperties _properties;
        private string _friendlyName;
        private string _internalName;
        private string _displayName;
        /// <summary>
        /// Read by IsCalcualtionUpdated only for a Calculated column whose CalcType is
        /// ViewCalculatedColumn. In every other case the getter ignores this flag.
        /// </summary>
        private bool _isCalculationUpdated;
        /// <summary>
        /// When set, DomainColumGUID and IMDBColumnName take their values from this domain column
        /// instead of the column's own fields.
        /// </summary>
        private DomainColumn _mappedDomainColumn;
        private ValueMappingLookUp _lookupTable;
        private ValueMappingRuleBase _ruleBase;
        private MappingType _mappingType;
        private ColumnType _columnType;
        /// <summary>
        /// Child columns for the parts of a date. The DateComponents getter fills the collection on
        /// first access while the view option is Date.
        /// </summary>
        private DateComponentCollection _dateComponents;
        /// <summary>
        /// Public field saved and loaded as an attribute. It does not go through
        /// UpdateDateComponents, so date components never receive it.
        /// </summary>
        public String NestedCalculationExpression;

        private bool _useDomainColumn, _isSharedDim;
        private string _range;
        private string _sampleData;
        private bool _isSingleCell;
        public bool dontapplyBusinessCol;
        private string _sheetName;
        private bool _isVisible;
        private bool _isCalculatedColumn;
        private FactColumn _hierarchyParent;
        private string _parentFactName;
        private string _expression;
        private CalculationTypes _calcType;

        /// <summary>
        /// Cached args that getFactColumnEventArgs reuses. Clone resets it so that a clone does not
        /// raise events carrying the original column.
        /// </summary>
        private FactColumnEventArgs _factColumnEventArgs;

        /// <summary>
        /// Single event that FactColumnUpdateEventMethod raises for every subscribed per-property
        /// change.
        /// </summary>
        public event EventHandler<FactColumnUpdateEventArgs> Update;


        public event EventHandler<FactColumnEventArgs> NameChanged;

        /// <summary>
        /// Sets defaults through the property setters. DataType is still Unknown at this point, so
        /// UpdateDateComponents does nothing here.
        /// </summary>
        public FactColumn()
        {
            IsVisible = true;
            // Assigned through the field, so no aggregate reset or DataTypeChanged event takes
            // place.
            _dataType = DataType.Unknown;

            _displayName = string.Empty;

            _dateComponents = new DateComponentCollection();
            hasValidExpression = true;
            _isCalculationUpdated = true;
            dontapplyBusinessCol = false;
            SortOrder = SortOrder.None;
            IsValid = true;
            IsExpanded = false;
            Aggregate = AggregateType.None;
            CalcType = CalculationTypes.FactConfiguredColumn;
            Properties = new DomainColumnProperties();
            _properties = new DomainColumnProperties();
            GUID = Guid.NewGuid();
            DateViewOption = DateOptionView.None;
            VisibleWidth = 100;
            UseExpression = false;
            Expression = "";
            HierarchyParentName = "";
            NextHierarchyColumnName = "";
            UseForDeltaRefreshCompare = true;
            DisplayProperties = new FactColumnDisplayProperties();

            Granularity = DateOptionView.None;
            NoOfPeriods = 0;
            IsSelected = true;
            // Called last, so the assignments above raise per-property events with no Update
            // handler attached yet.
            SubcribeAllEvents();
        }

        public Guid GUID { get; set; }

        /// <summary>
        /// Each set also renames the date components to FriendlyName plus the lower-case view
        /// option, then raises NameChanged, which in turn raises Update.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                UpdateDateComponents(FactColumnProperties.Name);
                NameChanged?.Invoke(this, new FactColumnEventArgs {Column = this});
            }
        }

        public bool IsPCTofTotal { get; set; }

        /// <summary>
        /// This is to Edit name, It will not affect when we pass filters, Since here we are using internal names for the Filter column
        /// </summary>
        public string EditableName
        {
            get { return _editablename; }
            set
            {
                _editablename = value;
                UpdateDateComponents(FactColumnProperties.EditableName);
            }
        }

        /// <summary>
        /// True only when the internal name is exactly "count_of_rows" and the parent fact name is
        /// exactly "Shared"; both comparisons are case-sensitive.
        /// </summary>
        public bool IsSharedCountOfRows
        {
            get
            {
                if (InternalName != null && (InternalName.Equals("count_of_rows") &&
                                             ParentFactName.Equals("Shared")))
                    return true;

                return false;

            }
        }

        /// <summary>
        /// While a domain column is mapped, the getter returns that column's GUID. The value stored
        /// by the setter is used only when MappedDomainColumn is null.
        /// </summary>
        public Guid DomainColumGUID
        {
            get
            {
                return MappedDomainColumn != null ? MappedDomainColumn.GUID : _domainColumnGuid;
            }

            set
            {
                _domainColumnGuid = value;
            }
        }


        public event EventHandler<FactColumnEventArgs> FriendlyNameChanged;

        public string FriendlyName
        {
            get { return _friendlyName; }
            set
            {
                _friendlyName = value;
                UpdateDateComponents(FactColumnProperties.FriendlyName);
                FriendlyNameChanged?.Invoke(this, new FactColumnEventArgs {Column = this});
            }
        }


        public event EventHandler<FactColumnEventArgs> InternalNameChanged;

        public string InternalName
        {
            get { return _internalName; }
            set
            {
                _internalName = value;
                UpdateDateComponents(FactColumnProperties.InternalName);
                InternalNameChanged?.Invoke(this, new FactColumnEventArgs {Column = this});
            }
        }

        public string DisplayName
        {

            get
            {
                // An explicit display name wins. Otherwise the friendly name is used, with
                // ".Aggregate" appended when an aggregate is set. For example, "Sales" with Sum
                // gives "Sales.Sum". "Count of rows" gets no suffix for its own Count aggregate.
                if (string.IsNullOrEmpty(_displayName))
                {
                    if (_friendlyName == "Count of rows" && Aggregate == AggregateType.Count)
                        return _friendlyName;
                    return Aggregate ==AggregateType.None? _friendlyName : _friendlyName + "." + Aggregate.ToString();
                }
                return _displayName;
            }
            // Setting null or an empty string brings back the name derived from FriendlyName and
            // Aggregate.
            set { _displayName = value; }
        }
        /// <summary>
        /// Puts the aggregate in front. For example, Count with FriendlyName "Orders" gives "Count
        /// of Orders", and no aggregate gives "None of Orders".
        /// </summary>
        public string DisplayNameForSort
        {
            get
            {
                return Aggregate + " of " + FriendlyName;
            }
        }
        /// <summary>
        /// Without a mapped domain column this returns InternalName. Otherwise it asks the domain
        /// column's IMDDB catalog for a valid name built from that column's ColumnName.
        /// </summary>
        public string IMDBColumnName
        {
            get
            {
                return MappedDomainColumn == null
                    ? InternalName
                    : MappedDomainColumn.IMDDB.CatalogGetValidName(MappedDomainColumn.Properties.ColumnName);
            }
        }

        /// <summary>
        /// Load fills this from its own attribute and falls back to Name when the attribute is
        /// absent.
        /// </summary>
        public string SourceColumnName { get; set; }

        public event EventHandler<FactColumnEventArgs> MappedDomainColumnChanged;

        /// <summary>
        /// Keeps the fallback GUID in step with the mapping: setting null resets it to Guid.Empty,
        /// so DomainColumGUID then returns an empty GUID.
        /// </summary>
        public DomainColumn MappedDomainColumn
        {
            get { return _mappedDomainColumn; }
            set
            {
                _mappedDomainColumn = value;
                _domainColumnGuid = value?.GUID ?? default(Guid);
                MappedDomainColumnChanged?.Invoke(this, new FactColumnEventArgs {Column = this});
            }
        }


        public event EventHandler<FactColumnEventArgs> DataTypeChanged;

        /// <summary>
        /// Memo, Date, Time, Unknown and String columns cannot carry an aggregate, so the setter
        /// resets Aggregate to None before propagating the change. For example, a column with a
        /// Count aggregate that becomes Date loses the Count.
        /// </summary>
        public DataType DataType
        {
            get { return _dataType; }
            set
            {
                _dataType = value;
                if (_dataType == DataType.Memo || _dataType == DataType.Date || _dataType == DataType.Time ||
                    _dataType == DataType.Unknown || _dataType == DataType.String)
                {
                    Aggregate = AggregateType.None;
                }
                UpdateDateComponents(FactColumnProperties.DataType);
                DataTypeChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }

        /// <summary>
        /// Creates one args object on first use and reuses it. Events raised through this helper
        /// therefore share one instance, while the other setters allocate new args on each change.
        /// </summary>
        FactColumnEventArgs getFactColumnEventArgs()
        {
            return _factColumnEventArgs ?? (_factColumnEventArgs = new FactColumnEventArgs {Column = this});
        }

        /// <summary>
        /// Maps the column to the type used for filtering. Error becomes String. A Date column
        /// stays Date under the None or Date view, becomes String under Quarter, and becomes
        /// Numeric under any other view. A Time column stays Time under None or Time and becomes
        /// Numeric otherwise. Every remaining type becomes String.
        /// </summary>
        public DataType FilterDataType
        {
            get
            {
                if (_dataType == DataType.Error)
                    return DataType.String;
                if (_dataType == DataType.Numeric)
                    return DataType.Numeric;
                if (_dataType == DataType.Date)
                {
                    if (DateViewOption == DateOptionView.Date || DateViewOption == DateOptionView.None)
                        return DataType.Date;
                    if (DateViewOption == DateOptionView.Quarter)
                        return DataType.String;
                    return DataType.Numeric;
                }
                if (_dataType == DataType.Time)
                {
                    if (DateViewOption == DateOptionView.Time || DateViewOption == DateOptionView.None)
                        return DataType.Time;
                    return DataType.Numeric;
                }
                return DataType.String;
            }
        }
        /// <summary>
        /// Saved and loaded on its own attribute. The copy constructor sets it from the source's
        /// DateViewOption, not from the source's Granularity.
        /// </summary>
        public DateOptionView Granularity { get; set; }

        public int NoOfPeriods { get; set; }

        /// <summary>
        /// Initializes the collection with this column as owner only when the view option is Date
        /// and the collection is empty. In every other case it returns the collection unchanged,
        /// even if that collection is empty.
        /// </summary>
        public DateComponentCollection DateComponents
        {
            get
            {
                if (DateViewOption == DateOptionView.Date && _dateComponents.Count == 0)
                {
                    _dateComponents.Initialize(this);
                }
                return _dateComponents;
            }
            set { _dateComponents = value; }
        }
        /// <summary>
        /// Sets the aggregate for one date part in the collection, then relinks the components,
        /// because the collection's links must be rebuilt after each change.
        /// </summary>
        public void SetAggregate(DateOptionView dateOption, AggregateType aggregate)
        {
            _dateComponents.SetAggregate(dateOption, aggregate);
            _dateComponents.LinkToEachOther();

        }

        public event EventHandler<FactColumnEventArgs> PropertiesChanged;

        /// <summary>
        /// Joins the internal name, aggregate and view option with underscores. For example,
        /// "sales" with Count and None gives "sales_Count_None".
        /// </summary>
        public string DbAlias
        {
            get { return _internalName + "_" + Aggregate + "_" + DateViewOption; }
        }

        /// <summary>
        /// Same pattern as DbAlias, but the aggregate is always None. For example, "order_date"
        /// under Quarter gives "order_date_None_Quarter".
        /// </summary>
        public string DateInternalName
        {
            get
            {
                return _internalName + "_" + AggregateType.None + "_" + DateViewOption.ToString();
            }
        }

        /// <summary>
        /// The setter propagates the same properties instance to each date component, so the
        /// components share that object rather than holding copies.
        /// </summary>
        public DomainColumnProperties Properties
        {
            get { return _properties; }
            set
            {
                _properties = value;
                UpdateDateComponents(FactColumnProperties.Properties);
                PropertiesChanged?.Invoke(this, new FactColumnEventArgs {Column = this});
            }
        }



        /// <summary>
        /// Returns true unless the column is Calculated and its CalcType is ViewCalculatedColumn;
        /// only then does the stored flag decide. GetXml saves this computed value, so other
        /// columns are written as True.
        /// </summary>
        public bool IsCalcualtionUpdated
        {
            get
            {
                return ColumnType != ColumnType.Calculated || CalcType != CalculationTypes.ViewCalculatedColumn ||
                       _isCalculationUpdated;
            }
            set { _isCalculationUpdated = value; }
        }

        /// <summary>
        /// Removes spaces from Expression and then searches for "JOIN(" in any letter case. For
        /// example, "Join (a, b)" becomes "Join(a,b)" and matches.
        /// </summary>
        public  bool IsJoinCalcualtedColumn
        {
            get
            {
                string pattern = @".*?" + Regex.Escape("JOIN") + Regex.Escape("(")+".*?";
                return Regex.IsMatch(Expression.Replace(" ", ""), pattern, RegexOptions.IgnoreCase);
            }
        }
        public bool IsPartialHierarchyColumn { get; set; }

        public bool IsTreatAsDim { get; set; }


        public event EventHandler<FactColumnEventArgs> LookupTableChanged;

        /// <summary>
        /// GetXml writes this table inside the properties element only when MappingType is
        /// ValueMapped.
        /// </summary>
        public ValueMappingLookUp LookupTable
        {
            get { return _lookupTable; }
            set
            {
                _lookupTable = value;
                LookupTableChanged?.Invoke(this, new FactColumnEventArgs {Column = this});
            }
        }


        public event EventHandler<FactColumnEventArgs> RuleBaseChanged;

        /// <summary>
        /// GetXml writes this rule base inside the properties element only when MappingType is
        /// RuleMapped.
        /// </summary>
        public ValueMappingRuleBase RuleBase
        {
            get { return _ruleBase; }
            set
            {
                _ruleBase = value;
                RuleBaseChanged?.Invoke(this, new FactColumnEventArgs {Column = this});
            }
        }


        public event EventHandler<FactColumnEventArgs> MappingTypeChanged;

        /// <summary>
        /// Chooses which of LookupTable or RuleBase GetXml saves. The matching one must be non-null
        /// when it is saved.
        /// </summary>
        public MappingType MappingType
        {
            get { return _mappingType; }
            set
            {
                _mappingType = value;
                MappingTypeChanged?.Invoke(this, new FactColumnEventArgs {Column = this});
            }
        }


        public event EventHandler<FactColumnEventArgs> ColumnTypeChanged;
        /// <summary>
        /// The setter propagates the column type to the date components and raises
        /// ColumnTypeChanged using the cached args.
        /// </summary>
        public ColumnType ColumnType
        {
            get { return _columnType; }
            set
            {
                _columnType = value;
                UpdateDateComponents(FactColumnProperties.ColumnType);
                ColumnTypeChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }


        public DateFormat DateFormat { get; set; }

        public event EventHandler<FactColumnEventArgs> UseDomainColumnChanged;

        public bool UseDomainColumn
        {
            get { return _useDomainColumn; }
            set
            {
                _useDomainColumn = value;
                UseDomainColumnChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }


        public event EventHandler<FactColumnEventArgs> RangeChanged;

        /// <summary>
        /// RangeChanged is not wired by SubcribeAllEvents, so changing the range does not raise
        /// Update.
        /// </summary>
        public string Range
        {
            get { return _range; }
            set
            {
                _range = value;
                RangeChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }



        public int ColumnIndex { get; set; }



        public event EventHandler<FactColumnEventArgs> IsSharedDimChanged;

        public bool IsSharedDim
        {
            get { return _isSharedDim; }
            set
            {
                _isSharedDim = value;
                IsSharedDimChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }


        public event EventHandler<FactColumnEventArgs> SampleDataChanged;

        /// <summary>
        /// SampleDataChanged is not wired by SubcribeAllEvents either. GetXml also writes through
        /// this setter when the value is null.
        /// </summary>
        public string SampleData
        {
            get { return _sampleData; }
            set
            {
                _sampleData = value;
                SampleDataChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }




        public event EventHandler<FactColumnEventArgs> IsSingleCellChanged;

        public bool IsSingleCell
        {
            get { return _isSingleCell; }
            set
            {
                _isSingleCell = value;
                IsSingleCellChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }


        public event EventHandler<FactColumnEventArgs> SheetNameChanged;
        public string SheetName
        {
            get { return _sheetName; }
            set
            {
                _sheetName = value;
                SheetNameChanged?.Invoke(this, getFactColumnEventArgs());
            }
        }



        public event EventHandler<FactColumnEventArgs> IsVisibleChanged;

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                IsVisibleChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }


        public event EventHandler<FactColumnEventArgs> IsCalculatedColumnChanged;

        public bool IsCalculatedColumn
        {
            get { return _isCalculatedColumn; }
            set
            {
                _isCalculatedColumn = value;
                UpdateDateComponents(FactColumnProperties.IsCalculatedColumn);
                IsCalculatedColumnChanged?.Invoke(this, getFactColumnEventArgs());
            }
        }


        public event EventHandler<FactColumnEventArgs> HierarchyParentChanged;

        /// <summary>
        /// Saved only by its Name under the HierarchyParentName attribute. Load restores just that
        /// name into HierarchyParentName and not the object reference.
        /// </summary>
        public FactColumn HierarchyParent
        {
            get { return _hierarchyParent; }
            set
            {
                _hierarchyParent = value;
                HierarchyParentChanged?.Invoke(this,getFactColumnEventArgs());
            }
        }

        public bool HasHierarchyChieldren { get; set; }

        public bool UseForDeltaRefreshCompare { get; set; }

        public bool IsGroupMember { get; set; }

        public bool IsExpanded { get; set; }

        public bool IsValid { get; set; }

        public bool IsSelected { get; set; }


        /// <summary>
        /// Saved only by name as NextHierarchyColumnName. Load sets only the string, not this
        /// reference.
        /// </summary>
        public FactColumn NextHierarchyColumn { get; set; }

        public string NextHierarchyColumnName { get; set; }


        /// <summary>
        /// The setter propagates the value to each date component. IsSharedCountOfRows compares it
        /// with "Shared".
        /// </summary>
        public string ParentFactName
        {
            get { return _parentFactName; }
            set
            {
                _parentFactName = value;
                UpdateDateComponents(FactColumnProperties.ParentFactName);
            }
        }

        /// <summary>
        /// Required for calculated columns to get the Expression
        /// </summary>
        public string Expression
        {
            get { return _expression; }
            // Propagated to the date components. IsJoinCalcualtedColumn reads this value, and the
            // constructor starts it as an empty string rather than null.
            set
            {
                _expression = value;
                UpdateDateComponents(FactColumnProperties.Expression);
            }
        }

        public bool UseExpression { get; set; }


        /// <summary>
        /// Aggregation of factcolumn, This is used in ValueGroupFactColumns to use aggregate on ChildFactColumns
        /// </summary>
        public AggregateType Aggregate { get; set; }


        /// <summary>
        /// Required to pervform lookup on FactTables
        /// </summary>
        public string HierarchyParentName { get; set; }

        /// <summary>
        /// Defines what type of column is it to know that how the column is created
        ///          
        ///                1)Calculated
        ///                2)Configured
        ///                3)ValueGroup
        ///                4)Hierarchy
        ///                
        /// </summary>
        public CalculationTypes CalcType
        {
            get { return _calcType; }
            set
            {
                // Stores the calculation type and passes it on to the date components, like the
                // other propagating setters.
                _calcType = value;
                UpdateDateComponents(FactColumnProperties.CalcType);
            }
        }


        public short VisibleIndex { get; set; }

        public int VisibleWidth { get; set; }

        public Guid GroupRootGuid { get; set; }


        public FactColumnDisplayProperties DisplayProperties { get; set; }

        public SortOrder SortOrder { get; set; }

        /// <summary>
        /// Picks the key column name. Numeric gives "key". Date under None or Date gives "key",
        /// Date under Day gives "date", and Date under any other view gives the view option's name,
        /// such as "Quarter". Every other type, including Time, gives "value".
        /// </summary>
        public string KeyColumnName
        {
            get
            {
                string kcolname = "value";

                if (DataType == DataType.Numeric) kcolname = "key";
                else if (DataType == DataType.Date)
                {
                    if (DateViewOption == DateOptionView.None)
                        kcolname = "key";
                    else if (DateViewOption == DateOptionView.Date)
                        kcolname = "key";
                    else if (DateViewOption == DateOptionView.Day)
                        kcolname = "date";
                    else
                        kcolname = DateViewOption.ToString();
                }

                return kcolname;
            }
        }

        /// <summary>
        /// Formats a filter value. A Date or Time column viewed by a part other than None, Date or
        /// Time is quoted, with single quotes doubled. Under the Date or Time view, spaces, colons
        /// and hyphens are removed instead, so "12:30:00" becomes "123000". A String column is
        /// quoted, so it's becomes 'it''s'. Other values are returned unchanged.
        /// </summary>
        public string PrepareFilterValue(string value)
        {
            string val = value;
            // The && operators bind tighter than ||, so each line is one complete data type and
            // view test.
            if (DataType == Enums.DataType.Date && DateViewOption != DateOptionView.None && DateViewOption != DateOptionView.Date ||
                DataType == Enums.DataType.Time && DateViewOption != DateOptionView.None && DateViewOption != DateOptionView.Time)
            {
                val = $"'{value?.Replace("'", "''")}'";
            }
            // Runs after the quoting block and replaces its result whenever the view option is
            // Date or Time.
            if (DateViewOption == DateOptionView.Date || DateViewOption == DateOptionView.Time)
            {
                val = $"{value.Replace(" ", "").Replace(":", "").Replace("-", "")}";
            }
            else if (DataType == DataType.String)
            {
                val = $"'{value?.Replace("'", "''")}'";
            }

            return val;
        }

  

        /// <summary>
        /// Routes the per-property events to FactColumnUpdateEventMethod. RangeChanged and
        /// SampleDataChanged are not wired. Calling this again without ClearAllEvents adds the
        /// handler a second time, so Update would fire twice for each change.
        /// </summary>
        public void SubcribeAllEvents()
        {
            ColumnTypeChanged += FactColumnUpdateEventMethod;
            DataTypeChanged += FactColumnUpdateEventMethod;
            FriendlyNameChanged += FactColumnUpdateEventMethod;
            HierarchyParentChanged += FactColumnUpdateEventMethod;
            InternalNameChanged += FactColumnUpdateEventMethod;
            IsCalculatedColumnChanged += FactColumnUpdateEventMethod;
            IsSharedDimChanged += FactColumnUpdateEventMethod;
            IsSingleCellChanged += FactColumnUpdateEventMethod;
            IsVisibleChanged += FactColumnUpdateEventMethod;
            LookupTableChanged += FactColumnUpdateEventMethod;
            MappedDomainColumnChanged += FactColumnUpdateEventMethod;
            MappingTypeChanged += FactColumnUpdateEventMethod;
            NameChanged += FactColumnUpdateEventMethod;
            PropertiesChanged += FactColumnUpdateEventMethod;
            RuleBaseChanged += FactColumnUpdateEventMethod;
            SheetNameChanged += FactColumnUpdateEventMethod;
            UseDomainColumnChanged += FactColumnUpdateEventMethod;

        }
        /// <summary>
        /// Drops every subscriber to these events, including outside ones, not just the internal
        /// handler. Update, RangeChanged and SampleDataChanged keep their subscribers.
        /// </summary>
        public void ClearAllEvents()
        {
            ColumnTypeChanged = null;
            DataTypeChanged = null;
            FriendlyNameChanged = null;
            HierarchyParentChanged = null;
            InternalNameChanged = null;
            IsCalculatedColumnChanged = null;
            IsSharedDimChanged = null;
            IsSingleCellChanged = null;
            IsVisibleChanged = null;
            LookupTableChanged = null;
            MappedDomainColumnChanged = null;
            MappingTypeChanged = null;
            NameChanged = null;
            PropertiesChanged = null;
            RuleBaseChanged = null;
            SheetNameChanged = null;
            UseDomainColumnChanged = null;
        }
        /// <summary>
        /// SuppressEvents blocks only this forwarding to Update. The per-property events still
        /// reach their other subscribers.
        /// </summary>
        void FactColumnUpdateEventMethod(object sender, FactColumnEventArgs e)
        {

            if (SuppressEvents)
                return;
            Update?.Invoke(this, new FactColumnUpdateEventArgs {Column = this});
        }

        /// <summary>
        /// Works only for a Date column under the Date view. It copies the changed property named
        /// by setProperty to each date component, then relinks the collection. FriendlyName and
        /// Name get a suffix on each component: "Order" under Quarter gives "Order quarter".
        /// Reading DateComponents here may initialize the collection first.
        /// </summary>
        public void UpdateDateComponents(FactColumnProperties setProperty)
        {
            if ((DataType == DataType.Date && DateViewOption == DateOptionView.Date)
                || (DataType == DataType.Date && DateViewOption == DateOptionView.Date))
            {
                switch (setProperty)
                {
                    case FactColumnProperties.CalcType:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.CalcType = CalcType;
                        break;

                    case FactColumnProperties.ColumnType:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.ColumnType = ColumnType;
                        break;

                    case FactColumnProperties.DataType:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.DataType = DataType;
                        break;
                    case FactColumnProperties.FriendlyName:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.FriendlyName = FriendlyName + " " + dtFactCol.DateViewOption.ToString().ToLower();
                        break;
                    case FactColumnProperties.InternalName:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.InternalName = InternalName;
                        break;
                    case FactColumnProperties.EditableName:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.EditableName = EditableName;
                        break;
                    case FactColumnProperties.IsCalculatedColumn:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.IsCalculatedColumn = IsCalculatedColumn;
                        break;
                    case FactColumnProperties.MappedDomainColumn:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.MappedDomainColumn = MappedDomainColumn;
                        break;
                    case FactColumnProperties.Expression:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.Expression = Expression;
                        break;
                    case FactColumnProperties.Name:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.Name = FriendlyName + " " + dtFactCol.DateViewOption.ToString().ToLower();
                        break;
                    case FactColumnProperties.ParentFactName:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.ParentFactName = ParentFactName;
                        break;
                    case FactColumnProperties.Properties:
                        foreach (FactColumn dtFactCol in DateComponents)
                            dtFactCol.Properties = Properties;
                        break;
                }
                DateComponents.LinkToEachOther();
            }
        }

        /// <summary>
        /// This constructor is for shallow copy of factcolumn
        /// </summary>
        /// <param name="factCol"></param>
        public FactColumn(FactColumn factCol)
        {
            IsVisible = factCol.IsVisible;
            _dataType = DataType.Unknown;

            _displayName = string.Empty;

            _dateComponents = new DateComponentCollection();
            hasValidExpression = true;
            _isCalculationUpdated = true;
            dontapplyBusinessCol = false;
            SortOrder = SortOrder.None;
            IsValid = factCol.IsValid;
            IsSelected = factCol.IsSelected;
            IsExpanded = false;
            Aggregate = factCol.Aggregate;
            CalcType = factCol.CalcType;
            Properties = new DomainColumnProperties();
            _properties = new DomainColumnProperties();
            DisplayProperties = (FactColumnDisplayProperties)factCol.DisplayProperties.Clone();
            GUID = Guid.NewGuid();
            
            DateViewOption = factCol.DateViewOption;
            // Set from the source's DateViewOption, not from its Granularity.
            Granularity = factCol.DateViewOption;
            ParentFactName = factCol.ParentFactName;
            UseExpression = factCol.UseExpression;
        }

        /// <summary>
        /// Writes the column as a "Column" element. Load reads back the same attribute names,
        /// including "FiendlyName" for FriendlyName, so any rename must change both methods. Child
        /// elements are appended in this order: sheet name, display properties, date components
        /// when the view is Date, then the properties element.
        /// </summary>
        public virtual XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEle = xDoc.CreateElement("Column");

            xEle.SetAttribute("Name", Name);
            xEle.SetAttribute("FiendlyName", FriendlyName);
            xEle.SetAttribute("EditableName", EditableName);
            xEle.SetAttribute("InternalName", InternalName);
            xEle.SetAttribute("SourceColumnName", SourceColumnName);
            xEle.SetAttribute("ParentFactName", ParentFactName);
            xEle.SetAttribute("Type", ColumnType.ToString());
            xEle.SetAttribute("CalcType", CalcType.ToString());
            xEle.SetAttribute("Expression", Expression);
            xEle.SetAttribute("NestedCalculationExpression", NestedCalculationExpression);
            xEle.SetAttribute("IsValid", IsValid.ToString());
            xEle.SetAttribute("DataType", DataType.ToString());
            xEle.SetAttribute("DateViewOption", DateViewOption.ToString());
            xEle.SetAttribute("IsCalculationUpdated", IsCalcualtionUpdated.ToString());
            xEle.SetAttribute("IsCalculatedColumn", IsCalculatedColumn.ToString());
            xEle.SetAttribute("IsPCToftotal", IsPCTofTotal.ToString());
            xEle.SetAttribute("IsPartialHierarchyColumn", IsPartialHierarchyColumn.ToString());
            xEle.SetAttribute("IsTreatAsDim", IsTreatAsDim.ToString());
            xEle.SetAttribute("UseForDeltaRefreshCompare", UseForDeltaRefreshCompare.ToString());
            xEle.SetAttribute("VisibleIndex", VisibleIndex.ToString());
            xEle.SetAttribute("VisibleWidth", VisibleWidth.ToString());
            xEle.SetAttribute("IsSelected", IsSelected.ToString());

            // Writes an empty string back into the column when the value is null, which raises
            // SampleDataChanged.
            if (SampleData == null) SampleData = "";
            xEle.SetAttribute("SampleData", SampleData);
            xEle.SetAttribute("IsSingleCell", IsSingleCell.ToString());
            xEle.SetAttribute("DomainColumGUID", DomainColumGUID.ToString());
            xEle.SetAttribute("GUID", GUID.ToString());
            xEle.SetAttribute("HierarchyParentName", HierarchyParent == null ? string.Empty : HierarchyParent.Name);
            xEle.SetAttribute("HasHierarchyChieldren", HasHierarchyChieldren.ToString());
            xEle.SetAttribute("IsGroupMember", IsGroupMember.ToString());
            xEle.SetAttribute("IsExpanded", IsExpanded.ToString());
            xEle.SetAttribute("GroupRootGuid", GroupRootGuid.ToString());
            xEle.SetAttribute("Aggregate", Aggregate.ToString());
            xEle.SetAttribute("Granularity", Granularity.ToString());
            xEle.SetAttribute("NoOfPeriods", NoOfPeriods.ToString());

            xEle.SetAttribute("NextHierarchyColumnName", NextHierarchyColumn == null ? string.Empty : NextHierarchyColumn.Name);

            // The sheet name goes into a CDATA child element rather than an attribute. Load
            // accepts either form.
            if (!string.IsNullOrEmpty(SheetName))
            {
                XmlElement occuranceColChildNode = xDoc.CreateElement("SheetName");
                XmlCDataSection cSect = xDoc.CreateCDataSection(SheetName);
                occuranceColChildNode.AppendChild(cSect);
                xEle.AppendChild(occuranceColChildNode);
            }

            if (!string.IsNullOrEmpty(Range))
                xEle.SetAttribute("Range", Range);

            xEle.SetAttribute("IsVisible", IsVisible.ToString());

            xEle.SetAttribute("MappingType", MappingType.ToString());

            XmlElement disPropEle = DisplayProperties.GetXml(xDoc);
            xEle.AppendChild(disPropEle);
            XmlElement propEle = Properties.GetXml(xDoc);
            // The lookup table or rule base is nested inside the properties element. Load looks
            // for them under ColumnProperties.
            if (MappingType == MappingType.ValueMapped)
            {
                propEle.AppendChild(LookupTable.GetXml(xDoc));
            }
            if (MappingType == MappingType.RuleMapped)
            {
                propEle.AppendChild(RuleBase.GetXml(xDoc));
            }
            if (DateViewOption == DateOptionView.Date)
            {
                xEle.AppendChild(DateComponents.GetXml(xDoc));
            }
            xEle.AppendChild(propEle);

            return xEle;
        }



        /// <summary>
        /// Name and InternalName are required attributes and are read first. Every other field is
        /// read only when a GUID attribute is present. Setters run during loading and raise their
        /// events, so set SuppressEvents to keep Update quiet.
        /// </summary>
        public virtual void Load(XmlElement objXmlEleComponent)
        {
            Name = objXmlEleComponent.Attributes["Name"].Value.Trim();
            InternalName = objXmlEleComponent.Attributes["InternalName"].Value.Trim();
            if (objXmlEleComponent.Attributes["EditableName"] != null) EditableName = objXmlEleComponent.Attributes["EditableName"].Value.Trim();

            if (objXmlEleComponent.Attributes["GUID"] != null)
            {
                Name = objXmlEleComponent.Attributes["Name"].Value.Trim();
                InternalName = objXmlEleComponent.Attributes["InternalName"].Value.Trim();
                if (objXmlEleComponent.Attributes["GUID"] != null) GUID = new Guid(objXmlEleComponent.Attributes["GUID"].Value);
                if (objXmlEleComponent.Attributes["IsVisible"] != null) IsVisible = bool.Parse(objXmlEleComponent.Attributes["IsVisible"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsPCToftotal"] != null) IsPCTofTotal = bool.Parse(objXmlEleComponent.Attributes["IsPCToftotal"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsPartialHierarchyColumn"] != null) IsPartialHierarchyColumn = bool.Parse(objXmlEleComponent.Attributes["IsPartialHierarchyColumn"].Value.Trim());
                if (objXmlEleComponent.HasAttribute("UseForDeltaRefreshCompare")) UseForDeltaRefreshCompare = bool.Parse(objXmlEleComponent.Attributes["UseForDeltaRefreshCompare"].Value.Trim());
                if (objXmlEleComponent.HasAttribute("VisibleIndex")) VisibleIndex = short.Parse(objXmlEleComponent.Attributes["VisibleIndex"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsTreatAsDim"] != null) IsTreatAsDim = bool.Parse(objXmlEleComponent.Attributes["IsTreatAsDim"].Value.Trim());
                if (objXmlEleComponent.HasAttribute("VisibleIndex")) VisibleIndex = short.Parse(objXmlEleComponent.Attributes["VisibleIndex"].Value.Trim());
                if (objXmlEleComponent.HasAttribute("VisibleWidth")) VisibleWidth = int.Parse(objXmlEleComponent.Attributes["VisibleWidth"].Value.Trim());

                if (objXmlEleComponent.Attributes["DataType"] != null)
                    DataType = (DataType)Enum.Parse(typeof(DataType), objXmlEleComponent.Attributes["DataType"].Value.Trim());
                if (objXmlEleComponent.Attributes["DateViewOption"] != null)
                {
                    DateViewOption = (DateOptionView)Enum.Parse(typeof(DateOptionView), objXmlEleComponent.Attributes["DateViewOption"].Value.Trim());
                    // A saved None view is normalized to Date for Date columns and to Time for
                    // Time columns. Because this happens before names, expression and properties
                    // are read, those setters already propagate to the date components.
                    if (DateViewOption == DateOptionView.None && DataType == DataType.Date)
                        DateViewOption = DateOptionView.Date;
                    if (DateViewOption == DateOptionView.None && DataType == DataType.Time)
                        DateViewOption = DateOptionView.Time;
                }
                #region "All Cols Mapping Loading"
                if (objXmlEleComponent.Attributes["IsSingleCell"] != null)
                    IsSingleCell = bool.Parse(objXmlEleComponent.Attributes["IsSingleCell"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsValid"] != null)
                    IsValid = bool.Parse(objXmlEleComponent.Attributes["IsValid"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsSelected"] != null)
                    IsSelected= bool.Parse(objXmlEleComponent.Attributes["IsSelected"].Value.Trim());
                // The attribute form is checked first. Otherwise the CDATA child element written
                // by GetXml is read, and a missing CDATA node gives null.
                if (objXmlEleComponent.Attributes["SheetName"] != null)
                    SheetName = objXmlEleComponent.Attributes["SheetName"].Value.Trim();
                else if (objXmlEleComponent["SheetName"] != null)
                {
                    XmlCDataSection xmlCdata = objXmlEleComponent["SheetName"].ChildNodes[0] as XmlCDataSection;
                    SheetName = xmlCdata?.InnerText;

                }
                if (objXmlEleComponent.Attributes["Range"] != null)
                    Range = objXmlEleComponent.Attributes["Range"].Value.Trim();
                if (objXmlEleComponent.Attributes["ParentFactName"] != null)
                    ParentFactName = objXmlEleComponent.Attributes["ParentFactName"].Value.Trim();
                if (objXmlEleComponent.Attributes["SampleData"] != null)
                    SampleData = objXmlEleComponent.Attributes["SampleData"].Value.Trim();
                if (objXmlEleComponent.Attributes["DomainColumGUID"] != null)
                    DomainColumGUID = new Guid(objXmlEleComponent.Attributes["DomainColumGUID"].Value.Trim());

                if (objXmlEleComponent.Attributes["IsCalculationUpdated"] != null)
                    IsCalcualtionUpdated = bool.Parse(objXmlEleComponent.Attributes["IsCalculationUpdated"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsCalculatedColumn"] != null)
                    IsCalculatedColumn = bool.Parse(objXmlEleComponent.Attributes["IsCalculatedColumn"].Value.Trim());
                if (objXmlEleComponent.Attributes["FiendlyName"] != null)
                    FriendlyName = objXmlEleComponent.Attributes["FiendlyName"].Value.Trim();

                // Defaults to Name when the attribute is absent.
                SourceColumnName = objXmlEleComponent.HasAttribute("SourceColumnName") ? objXmlEleComponent.Attributes["SourceColumnName"].Value.Trim() : Name;

                if (objXmlEleComponent.Attributes["Type"] != null)
                    ColumnType =
                        (ColumnType)Enum.Parse(typeof(ColumnType), objXmlEleComponent.Attributes["Type"].Value.Trim());
                if (objXmlEleComponent.Attributes["CalcType"] != null)
                    CalcType = objXmlEleComponent.Attributes["CalcType"].Value.Trim().GetCalciType();

                if (objXmlEleComponent.Attributes["Expression"] != null)
                    Expression = objXmlEleComponent.Attributes["Expression"].Value.Trim();


                if (objXmlEleComponent.Attributes["NestedCalculationExpression"] != null)
                    NestedCalculationExpression = objXmlEleComponent.Attributes["NestedCalculationExpression"].Value.Trim();


                // These flags use TryParse, so bad text gives false. The flags above use
                // bool.Parse, which throws a FormatException on bad text.
                bool b;

                if (objXmlEleComponent.Attributes["HasHierarchyChieldren"] != null)
                {
                    bool.TryParse(objXmlEleComponent.Attributes["HasHierarchyChieldren"].Value.Trim(), out b);
                    HasHierarchyChieldren = b;
                }
                if (objXmlEleComponent.HasAttribute("IsGroupMember"))
                {
                    bool.TryParse(objXmlEleComponent.Attributes["IsGroupMember"].Value.Trim(), out b);
                    IsGroupMember = b;
                }
                if (objXmlEleComponent.HasAttribute("IsExpanded"))
                {
                    bool.TryParse(objXmlEleComponent.Attributes["IsExpanded"].Value.Trim(), out b);
                    IsExpanded = b;
                }
                if (objXmlEleComponent.Attributes["GroupRootGuid"] != null)
                {
                    // Not trimmed, and new Guid throws on text that is not a valid GUID.
                    GroupRootGuid = new Guid(objXmlEleComponent.Attributes["GroupRootGuid"].Value);
                }

                if (objXmlEleComponent.Attributes["Aggregate"] != null) Aggregate = (AggregateType)Enum.Parse(typeof(AggregateType), objXmlEleComponent.Attributes["Aggregate"].Value.Trim());
                if (objXmlEleComponent.Attributes["Granularity"] != null) Granularity = (DateOptionView)Enum.Parse(typeof(DateOptionView), objXmlEleComponent.Attributes["Granularity"].Value);
                if (objXmlEleComponent.Attributes["NoOfPeriods"] != null) NoOfPeriods = int.Parse(objXmlEleComponent.Attributes["NoOfPeriods"].Value);
                if (objXmlEleComponent.Attributes["HierarchyParentName"] != null)
                    HierarchyParentName = objXmlEleComponent.Attributes["HierarchyParentName"].Value.Trim();

                if (objXmlEleComponent.Attributes["NextHierarchyColumnName"] != null)
                    NextHierarchyColumnName = objXmlEleComponent.Attributes["NextHierarchyColumnName"].Value.Trim();
                if (objXmlEleComponent.Attributes["MappingType"] != null)
                    MappingType = (MappingType)Enum.Parse(typeof(MappingType), objXmlEleComponent.Attributes["MappingType"].Value.Trim());

                // Display properties and column properties are replaced only when their child
                // elements exist; otherwise the current objects are kept.
                XmlNode displayPropertyNode = objXmlEleComponent.SelectSingleNode(@"./DisplayProperties");
                if (displayPropertyNode != null)
                {
                    FactColumnDisplayProperties displayProperty = new FactColumnDisplayProperties();
                    displayProperty.Load((XmlElement)displayPropertyNode);
                    DisplayProperties = displayProperty;
                }
                XmlNode propertiesNode = objXmlEleComponent.SelectSingleNode(@"./ColumnProperties");
                if (propertiesNode != null)
                {
                    DomainColumnProperties properties = new DomainColumnProperties();
                    properties.Load((XmlElement)propertiesNode);
                    Properties = properties;
                }

                // Mapping objects are loaded whenever their nodes exist, whatever the MappingType
                // value.
                XmlNode lookupTableNode = objXmlEleComponent.SelectSingleNode(@"./ColumnProperties/ValueMappingLookUp");
                if (lookupTableNode != null)
                {
                    ValueMappingLookUp lookUpTable = new ValueMappingLookUp();
                    lookUpTable.Load((XmlElement)lookupTableNode);
                    LookupTable = lookUpTable;
                }

                XmlNode ruleBaseNode = objXmlEleComponent.SelectSingleNode(@"./ColumnProperties/ValueMappingRuleBase");
                if (ruleBaseNode != null)
                {
                    ValueMappingRuleBase ruleBase = new ValueMappingRuleBase();
                    ruleBase.Load((XmlElement)ruleBaseNode);
                    RuleBase = ruleBase;
                }
                // The date components are read from the same "Column" element in which GetXml
                // nested them.
                if (DateViewOption == DateOptionView.Date)
                {
                    DateComponents.Load(objXmlEleComponent);

                }
                #endregion
            }
        }


        public virtual object Clone()
        {
            // MemberwiseClone copies every field, including the event delegates. The clone's
            // change events and cached event args are then reset, and its Update wiring from
            // SubcribeAllEvents is attached to the clone itself.
            FactColumn clone = (FactColumn)MemberwiseClone();
            clone._factColumnEventArgs = null;
            clone.ClearAllEvents();
            clone.SubcribeAllEvents();
            // Reference fields such as MappedDomainColumn, LookupTable, RuleBase and
            // HierarchyParent stay shared with the original after MemberwiseClone. Only the
            // properties, display properties and date components are cloned.
            clone._properties = (DomainColumnProperties)_properties.Clone();
            clone.IsTreatAsDim = IsTreatAsDim;
            clone.DisplayProperties = (FactColumnDisplayProperties)DisplayProperties.Clone();
            // Passes the clone as the new owner of the cloned components.
            clone.DateComponents = (DateComponentCollection)clone.DateComponents.Clone(clone);

            return clone;
        }



        /// <summary>
        /// Plain property with no propagation or event. Changing it does not rebuild components
        /// that already exist.
        /// </summary>
        public DateOptionView DateViewOption { get; set; }

        public override string ToString()
        {
            return FriendlyName;
        }

        /// <summary>
        /// Blocks only Update. The per-property events still fire.
        /// </summary>
        public bool SuppressEvents { get; set; }


        /// <summary>
        /// Creates an empty column of the right type; reading the XML is left to Load. A missing
        /// attribute gives None and a plain FactColumn. ValueGroupColumn, TransposeColumn and
        /// CustomHiearachyColumn get their own types, and any other calc type falls back to
        /// FactColumn.
        /// </summary>
        public static FactColumn NewFactColumn(XmlAttribute calculationTypeAttrib)
        {
            FactColumn factCol;
            CalculationTypes calciType = CalculationTypes.None;
            if (calculationTypeAttrib != null)
            {
                string calciTypeStr = calculationTypeAttrib.Value.Trim();
                calciType = calciTypeStr.GetCalciType();
            }

            switch (calciType)
            {
                case CalculationTypes.None:
                    factCol = new FactColumn();

                    break;
                case CalculationTypes.ValueGroupColumn:
                    factCol = new ValueGroupFactColumn();

                    break;
                case CalculationTypes.TransposeColumn:
                    factCol = new TransposeFactColumn();

                    break;
                case CalculationTypes.CustomHiearachyColumn:
                    factCol = new HierarchyFactColumn();

                    break;
                default:
                    factCol = new FactColumn();
                    break;


            }

            return factCol;
        }
    }
}
