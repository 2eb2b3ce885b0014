/*
 * Models one dataset on a data sheet: its data source, an ordered chain of processing steps, and
 * the lists of output columns that the steps and views configure, together with their statuses,
 * change events and XML form. Columns live in two owned lists, FactColumnsConfigured and
 * FactColumnsViewConfigured; FactColumns caches their concatenation, and handlers on both lists
 * empty that cache and mark the dataset modified so the next read rebuilds it. Steps sit in
 * StepList, whose add and remove handlers link or unlink each step, renumber the rest and update
 * RefreshStatus and ConfiguredStatus. Many property setters announce changes through
 * InvokeDataSetFactEvent, which stays silent while IgnoreEvents is true, and set IsModified, which
 * itself raises Update. GetXml and Load save and restore the whole state, and Load writes several
 * fields directly so that loading does not trigger renames or status events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Talsaro.Logger;
using Quest.Analytics.Model.Enums;
using System.Text.RegularExpressions;
using System.IO;
using System.Globalization;

namespace Quest.Analytics.Model
{
    public partial class DataSetFact : IComponentXML, IDisposable, ICloneable
    {
        public partial class CountOfRowsSetValue : IComponentXML
        {
            /// <summary>
            /// Copied into the IsTreatAsDim flag of each column built by DataSetFact.CountOfRows.
            /// It is false unless Load reads another value.
            /// </summary>
            public bool TreatAsDim { get; set; }
            public CountOfRowsSetValue()
            {
                TreatAsDim = false;
            }
            /// <summary>
            /// Writes the flag as a CountOfRowsProperties element. bool.ToString gives True or
            /// False, which bool.Parse in Load accepts, so the value round-trips.
            /// </summary>
            public XmlElement GetXml(XmlDocument xDoc)
            {
                XmlElement xeCountOfRowsProperties = xDoc.CreateElement("CountOfRowsProperties");
                xeCountOfRowsProperties.SetAttribute("TreatAsDim", TreatAsDim.ToString());
                return xeCountOfRowsProperties;
            }

            /// <summary>
            /// The TreatAsDim attribute must be present. A missing attribute makes the indexer
            /// return null, so reading Value throws, and text other than true or false in any case
            /// makes bool.Parse throw a FormatException.
            /// </summary>
            public void Load(XmlElement objXmlEleComponent)
            {
                TreatAsDim = bool.Parse(objXmlEleComponent.Attributes["TreatAsDim"].Value);
            }
        }

        /// <summary>
        /// Options for the synthetic count-of-rows column. CountOfRows reads it on every call, so
        /// it must not be null, and Dispose sets it to null.
        /// </summary>
        public CountOfRowsSetValue CountOfRowsProperties { get; set; }

        private string m_objectName;
        private string m_objectOwnerName;

        /// <summary>
        /// Identity of this dataset. GetXml saves it, and Load restores it when the GUID attribute
        /// exists. Clone copies it through MemberwiseClone, so a clone keeps the same GUID.
        /// </summary>
        private Guid m_guid;
        /// <summary>
        /// Aggregate per date component, keyed by internal name. GetXml writes it only when it has
        /// entries. Load adds entries with Dictionary.Add, so a repeated InternalName in the XML
        /// throws. Copy and Clone leave the copy pointing at this same dictionary instance.
        /// </summary>
        public Dictionary<string, AggregateType> DateComponentsAggregateDict = new Dictionary<string, AggregateType>();

        /// <summary>
        /// Delegate attached to the ItemAdded, ItemRemoved and ItemUpdate events of
        /// FactColumnsConfigured. It has to exist before that property is assigned, because the
        /// setter subscribes whatever this field holds at that moment.
        /// </summary>
        private MirandaListEvents OnFCListChangedHandler;

        /// <summary>
        /// Asks the in-memory database for the registered fact of this dataset; the flag selects
        /// the version with columns (true) or without (false). It gives null when the workbook has
        /// no IMDDB, but ParentDataSheet and its workbook must be set or the access throws.
        /// </summary>
        public IMDBFact DBFactWithColumns
        {
            get { return ParentDataSheet.ParentWorkBook.IMDDB?.GetRegisteredDBFact(this, true); }
        }

        public IMDBFact DBFactWithoutColumns
        {
            get { return ParentDataSheet.ParentWorkBook.IMDDB?.GetRegisteredDBFact(this, false); }
        }

        public Guid GUID
        {
            get { return m_guid; }
            set { m_guid = value; }
        }

        private string m_friendly_name;

        /// <summary>
        /// Renaming does more than store the value. When a NameChanged handler is attached, events
        /// are not ignored and the text really changes, listeners hear the old name first. Then
        /// merge steps of every dataset on the sheet and the current refresh log are rewritten to
        /// the new name. With no NameChanged handler the rename is stored without any of that.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                return m_friendly_name;
            }
            set
            {
                string oldName = m_friendly_name;
                m_friendly_name = value;
                if (NameChanged != null && !IgnoreEvents && oldName != value)
                {
                    DataSetFactEventArgs args = new DataSetFactEventArgs();
                    args.DataSet = this;
                    args.OldDataSetName = oldName;
                    NameChanged(this, args);

                    // Runs after the field is assigned because the update copies
                    // this.FriendlyName, which must already hold the new name. It walks
                    // ParentDataSheet, so the sheet must be set.
                    UpdateDatsetNameUsedInSteps(oldName);
                    UpdateRefreshLog(oldName);
                }
            }
        }

        private string m_name;

        public string Name
        {
            get { return m_name; }
            // Setting Name raises no event. It also names the data source when that source has no
            // name yet; a source that already has a name keeps it.
            set
            {
                m_name = value;

                if (m_dataSource != null)
                {
                    if (string.IsNullOrEmpty(m_dataSource.Name))
                        m_dataSource.Name = value;
                }
            }
        }

        /// <summary>
        /// Builds a new list on each read by sorting StepList on its stored position, so the first
        /// entry is the one SourceStep returns, and changes to the returned list do not affect
        /// StepList. Every read sorts again, so code that reads Steps inside a loop pays for the
        /// sort each time.
        /// </summary>
        public List<DataStep> Steps
        {
            get
            {
                return (from s in this.StepList
                        orderby s.Value.position ascending
                        select s.Key).ToList<DataStep>();
            }
        }

        public bool ShowAdvanceSetting { get; set; }
        public bool EnableCaseSensitivity { get; set; }
        /// <summary>
        /// Steps as keys, with per-step properties (position and selected flag) as values. The
        /// constructor turns on PositionAutoIncrement and subscribes to its add, remove and
        /// selection events, which keep each step wired to this dataset.
        /// </summary>
        public MirandaCollection<DataStep, MirandaItemProperties> StepList { get; set; }
        public string DatasetFactDescription { get; set; }
        /// <summary>
        /// DateTime.MinValue until something sets it. GetXml stores it as dd/MM/yyyy HH:mm:ss with
        /// the invariant culture so Load can parse it back exactly.
        /// </summary>
        public DateTime LastRefreshTime { get; set; }

        public ViewJoinCollection ViewJoinSettingForSnapshot { get; set; }

        /// <summary>
        /// This is the actual list of output columns, as already configured
        /// </summary>
        public MirandaList<FactColumn> LastRefreshedFactColumns { get; set; }

        /// <summary>
        /// List of columns that are added to last refresh
        /// </summary>
        public MirandaList<FactColumn> LastRefreshAddedFactColumns { get; set; }

        /// <summary>
        /// List of columns that are deleted from last refresh
        /// </summary>
        public MirandaList<FactColumn> LastRefreshDeletedFactColumns { get; set; }

        /// <summary>
        /// List of columns that are modified from last refresh
        /// </summary>
        public MirandaList<FactColumn> LastRefreshModifiedFactColumns { get; set; }

        /// <summary>
        /// When dataset preview load, this represent the current status of dataset which would show in dataset view.
        /// </summary>
        public MirandaList<FactColumn> FactColumnsConfiguredTheRealOne
        {
            // After a successful refresh this returns the live FactColumnsConfigured list, so
            // edits to the result change the dataset. In every other status it returns the cloned
            // output of the final step from GetLastStepOutput, and edits to that result are not
            // kept.
            get
            {
                if (RefreshStatus == RefreshStatus.RefreshedSuccessfully)
                    return FactColumnsConfigured;

                return GetLastStepOutput();
            }
        }

        /// <summary>
        /// This method List of Original Fact Columns before refresh or last refresh output columns
        /// </summary>
        /// <returns></returns>
        public MirandaList<FactColumn> GetConfiguredFactColumnsPriorRefresh()
        {
            // Unlike FactColumnsConfiguredTheRealOne, the refreshed case returns FactColumns,
            // which also holds the view-configured columns. The other case is the same cloned
            // last-step output.
            if (RefreshStatus == RefreshStatus.RefreshedSuccessfully)
                return FactColumns;

            return GetLastStepOutput();
        }

        public MirandaList<FactColumn> FactColumnsConfigured
        {
            get
            {
                return m_FactColumnsConfigured;
            }
            set
            {
                // The old list is unsubscribed before the swap so it can no longer mark this
                // dataset modified. The cache is dropped so the next FactColumns read includes the
                // new list. A null value is accepted because both helpers check for null.
                ClearSourceConfiguredFactColumnsEvents();
                m_FactColumnsConfigured = value;
                SubscribeSourceConfiguredFactColumnsEvents();
                m_factColumns = null;
            }
        }

        public MirandaList<FactColumn> FactColumnsViewConfigured
        {
            get { return m_FactColumnsViewConfigured; }
            set
            {
                // Same swap pattern as FactColumnsConfigured, but this list is wired to OnFCAdded,
                // OnFCRemoved and OnFCModified. Those forward changes as column events instead of
                // using the blanket ColumnListChangeHandler.
                ClearViewConfiguredFactColumnsEvents();
                m_FactColumnsViewConfigured = value;
                SubscribeViewConfiguredFactColumnsEvents();
                m_factColumns = null;
            }
        }

        private MirandaList<FactColumn> m_FactColumnsConfigured;
        private MirandaList<FactColumn> m_FactColumnsViewConfigured;

        /// <summary>
        /// Cached concatenation of FactColumnsConfigured followed by FactColumnsViewConfigured.
        /// List-change handlers empty it rather than null it, which is why the getter rebuilds when
        /// it is null or has no items. For example, configured [A, B] and view [C] give [A, B, C].
        /// With both lists empty it is rebuilt on every read.
        /// </summary>
        private MirandaList<FactColumn> m_factColumns;
        public MirandaList<FactColumn> FactColumns
        {
            get
            {
                if (m_factColumns == null || m_factColumns.Count == 0)
                {
                    m_factColumns = new MirandaList<FactColumn>();

                    if (FactColumnsConfigured != null)
                        m_factColumns.AddRange(FactColumnsConfigured);

                    if (FactColumnsViewConfigured != null)
                        m_factColumns.AddRange(FactColumnsViewConfigured);
                }

                return m_factColumns;
            }
        }


        /// <summary>
        /// Original list of columns from data source or merge.  This is to allow re-setting of a datset and returning to
        /// its original list of columns, before any steps took place.
        /// </summary>
        public MirandaList<FactColumn> OriginalFactColumns { get; set; }

        /// <summary>
        /// Collects the original source columns that the source step's configured columns rely on,
        /// keeping the first column seen for each Name. For example, if X refers to A and B and Y
        /// refers to B and C, the result is [A, B, C]. With no steps, Steps[0] throws; if the first
        /// step is not a DataSourceStep, the cast gives null and the loop throws.
        /// </summary>
        public MirandaList<FactColumn> FactColumnsForRefresh
        {
            get
            {
                MirandaList<FactColumn> fcListForRefresh = new MirandaList<FactColumn>();

                foreach (FactColumn fc in ((DataSourceStep)SourceStep).FactColumnsSourceConfigured)
                {
                    List<FactColumn> lstReferencedFc = this.GetReferencedOriginalSourceFactColumns(fc);

                    foreach (FactColumn referencedFC in lstReferencedFc)
                        if (fcListForRefresh.Find(f => f.Name == referencedFC.Name) == null)
                            fcListForRefresh.Add(referencedFC);
                }

                return fcListForRefresh;
            }
        }

        /// <summary>
        /// Value group columns are resolved through their SourceColumnGuid to the column they
        /// group; every other column is resolved through its own GUID. The result is null when
        /// FactColumns has no column with that GUID.
        /// </summary>
        public FactColumn getRootFactColumn(FactColumn fc)
        {
            FactColumn rootfc = null;


            if (fc.CalcType == CalculationTypes.ValueGroupColumn)
            {
                rootfc = FactColumns.FindByGUID(((ValueGroupFactColumn)fc).SourceColumnGuid);
            }
            else
            {
                rootfc = FactColumns.FindByGUID(fc.GUID);
            }

            return rootfc;
        }
        /// <summary>
        /// Looks the column up by name or internal name in the combined list but removes it only
        /// from FactColumnsViewConfigured, whose ItemRemoved event then reaches OnFCRemoved.
        /// Nothing happens when no column matches.
        /// </summary>
        public void RemoveCustomHierarchy(FactColumn HierarchyFactColumn)
        {
            FactColumn fc = FactColumns.FindByNameORInternalName(HierarchyFactColumn.Name, HierarchyFactColumn.InternalName);
            if (fc != null)
            {
                FactColumnsViewConfigured.Remove(fc);
            }
        }

        public MirandaList<FactColumn> FactColumnsIncludingDateComponents
        {
            get
            {
                // A new list is built on every call and handed to the caller.
                MirandaList<FactColumn> allFactColumns = new MirandaList<FactColumn>();
                {
                    // Configured columns come first, then view columns, each followed by its date
                    // component columns. Both lists must be non-null, which holds from
                    // construction until Dispose.
                    allFactColumns.AddRange(FactColumnsConfigured.GetFactColumnsIncludingDateComponents());
                    allFactColumns.AddRange(FactColumnsViewConfigured.GetFactColumnsIncludingDateComponents());
                    return allFactColumns;
                }
            }
        }

        private DataSource m_dataSource;
        public DataSource DataSource
        {
            get { return m_dataSource; }
            set
            {
                // The reference check means that reassigning the same object does nothing; for
                // changes made inside the current DataSource object, callers use
                // InvokeDataSourceChanged instead. An unnamed new source takes the dataset's Name,
                // and the change raises DataSourceChanged and marks the dataset modified.
                if (!ReferenceEquals(m_dataSource, value))
                {
                    m_dataSource = value;

                    if (m_dataSource != null)
                    {
                        if (string.IsNullOrEmpty(m_dataSource.Name))
                            m_dataSource.Name = this.Name;
                    }

                    this.InvokeDataSetFactEvent(this.DataSourceChanged);

                    this.IsModified = true;
                }
            }
        }

        /// <summary>
        /// Raises DataSourceChanged without assigning a new object. It is still subject to
        /// IgnoreEvents.
        /// </summary>
        public void InvokeDataSourceChanged()
        {
            this.InvokeDataSetFactEvent(this.DataSourceChanged);
        }

        /// <summary>
        /// Sets and gets the object name used by this dataset. ie. The stored procedure name
        /// </summary>
        public string ObjectName
        {
            get
            {
                return m_objectName;
            }
            set
            {
                // Only a real change does anything. ObjectNameChanged is raised directly rather
                // than through InvokeDataSetFactEvent, so it fires even while IgnoreEvents is
                // true. IsModified is set afterwards.
                if (m_objectName != value)
                {
                    m_objectName = value;
                    if (ObjectNameChanged != null)
                    {
                        DataSetFactEventArgs args = new DataSetFactEventArgs();
                        args.DataSet = this;
                        ObjectNameChanged(this, args);
                    }

                    this.IsModified = true;
                }
            }
        }

        /// <summary>
        /// Sets and gets object owner name
        /// </summary>
        public string objectOwnerName
        {
            get
            {
                return m_objectOwnerName;
            }
            set
            {
                // Plain storage. It raises no event, does not set IsModified, and GetXml does not
                // write this value.
                m_objectOwnerName = value;
            }
        }

        private RefreshStatus m_refreshStatus;
        public RefreshStatus RefreshStatus
        {
            get { return m_refreshStatus; }
            set
            {
                // Every assignment, even of the current value, raises RefreshStatusChanged unless
                // events are ignored. It also sets IsModified, which in turn raises Update.
                m_refreshStatus = value;
                this.InvokeDataSetFactEvent(this.RefreshStatusChanged);

                this.IsModified = true;
            }
        }

        //Both RefreshStatus and ConfigureStatus has been introduced to make the colors of ribbon of dataset more prominent.
        private ConfiguredStatus m_configuredStatus;
        public ConfiguredStatus ConfiguredStatus
        {
            get
            {
                return m_configuredStatus;
            }
            set
            {
                // Unlike RefreshStatus, assigning the same value raises nothing and leaves
                // IsModified untouched.
                if (m_configuredStatus != value)
                {
                    m_configuredStatus = value;
                    this.InvokeDataSetFactEvent(this.ConfiguredStatusChanged);
                    this.IsModified = true;
                }
            }
        }

        private AutoRefreshToggle m_autoRefreshToggle;
        public AutoRefreshToggle AutoRefreshToggle
        {
            get { return m_autoRefreshToggle; }
            set
            {
                // As with RefreshStatus, every assignment raises AutoRefreshToggleChanged and
                // marks the dataset modified, whether or not the value changed.
                m_autoRefreshToggle = value;
                this.InvokeDataSetFactEvent(this.AutoRefreshToggleChanged);

                this.IsModified = true;
            }
        }

        bool mIsCollapsed = false;
        public bool IsCollapsed
        {
            get
            {
                return mIsCollapsed;
            }
            set
            {
                // Only a change raises OnCollapsedChanged and marks the dataset modified. GetXml
                // writes IsCollapsed only when it is true, and Load parses it when present.
                if (mIsCollapsed != value)
                {
                    mIsCollapsed = value;
                    InvokeDataSetFactEvent(OnCollapsedChanged);
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Public backing field of Top. Writing it directly skips the IsModified update that the
        /// property makes on a change. The same holds for mLeft below.
        /// </summary>
        public int mTop = 0;
        public int Top
        {
            get
            {
                return mTop;
            }
            set
            {
                if (mTop != value)
                {
                    mTop = value;
                    IsModified = true;
                }
            }
        }

        public int mLeft = 0;
        public int Left
        {
            get
            {
                return mLeft;
            }
            set
            {
                if (mLeft != value)
                {
                    mLeft = value;
                    IsModified = true;
                }
            }
        }

        public bool mIsSelected = false;
        /// <summary>
        /// When the flag changes, it is stored, the sheet's DataSets collection is updated if there
        /// is a sheet, OnSelectedChanged is raised and the dataset is marked modified. When the
        /// flag is already set and an exclusive selection is asked for, the sheet is updated again
        /// only if more than one dataset is selected. For example, with this one and another
        /// selected, the other loses its selection; with only this one selected, nothing happens.
        /// </summary>
        public void Selected(bool selected, bool exclusive)
        {
            if (mIsSelected != selected)
            {
                mIsSelected = selected;

                if (ParentDataSheet != null)
                    ParentDataSheet.DataSets.SetSelected(this, selected, exclusive);

                InvokeDataSetFactEvent(OnSelectedChanged);
                IsModified = true;
            }
            else
            {
                if (selected && exclusive)
                {
                    if (ParentDataSheet != null)
                    {
                        if (ParentDataSheet.DataSets.GetSelected().Count() > 1)
                            ParentDataSheet.DataSets.SetSelected(this, selected, exclusive);
                    }
                }
            }
        }

        public bool IsSelected
        {
            get { return mIsSelected; }
        }

        /// <summary>
        /// Names (Name, not FriendlyName) of datasets this one depends on. AddToDependentDataSets
        /// keeps the list free of duplicates, and DependsOnDataSets hands out a read-only wrapper
        /// over this same list.
        /// </summary>
        private List<string> m_dependsOnDataSets;

        /// <summary>
        /// Text of the last refresh failure. SetRefreshStatusFromSteps treats any value other than
        /// an empty string as FailedToRefresh, so the status stays failed until this is set back to
        /// an empty string.
        /// </summary>
        public string RefreshError { get; set; }

        public IList<string> DependsOnDataSets
        {
            get { return m_dependsOnDataSets.AsReadOnly(); }
        }

        public List<DataSetFact> ReqDataSetFacts { get; set; }

        public SampleStep SamplingTask { get; set; }
        public FactColumn CountOfRows
        {
            get
            {
                // Builds a fresh synthetic column on every read, so two reads differ in GUID. It
                // starts from a clone of the first column, or a blank column when there are none,
                // and overwrites identity, hierarchy and calculation settings. The Count aggregate
                // over the constant expression 1 yields the number of rows. Events are suppressed
                // while the properties are rewritten, and IsTreatAsDim comes from
                // CountOfRowsProperties.
                FactColumn fc = new FactColumn();
                if (FactColumns.Count > 0)
                    fc = (FactColumn)FactColumns[0].Clone();
                
                fc.SuppressEvents = true;
                fc.ClearAllEvents();
                fc.GUID = Guid.NewGuid();
                fc.IsGroupMember = false;
                fc.NextHierarchyColumn = null;
                fc.HierarchyParent = null;
                fc.FriendlyName = "Count of rows";
                fc.InternalName = "count_of_rows";
                fc.Name = fc.FriendlyName;
                fc.DataType = DataType.Numeric;
                fc.Aggregate = AggregateType.Count;
                fc.Expression = "1";
                fc.CalcType = CalculationTypes.ViewCalculatedColumn;
                fc.ColumnType = ColumnType.Calculated;
                fc.MappedDomainColumn = null;
                fc.SubcribeAllEvents();
                fc.SuppressEvents = false;
                fc.IsCalcualtionUpdated = true;
                fc.IsTreatAsDim = CountOfRowsProperties.TreatAsDim;
                fc.SuppressEvents = false;
                fc.EditableName = string.Empty;
                return fc;
            }
        }

        bool mIgnoreEvents { get; set; }

        public bool IgnoreEvents
        {
            get
            {
                return mIgnoreEvents;
            }
            set
            {
                // Pushes the value into every step currently in StepList; steps added later get
                // the dataset's value in StepList_ItemAdded. Events raised directly, such as
                // ObjectNameChanged, ColumnNameChanged, FactColumnListChanged, the forwarded
                // column events and the Invoke methods for edited and updated columns, do not
                // consult this flag.
                mIgnoreEvents = value;
                foreach (DataStep step in StepList.Keys)
                    step.IgnoreEvents = value;
            }
        }

        bool mIsModified { get; set; }
        public bool IsModified
        {
            get
            {
                return mIsModified;
            }
            set
            {
                // Every assignment, including false, raises Update through InvokeDataSetFactEvent,
                // so setting it is also how a change is announced.
                mIsModified = value;
                InvokeDataSetFactEvent(Update);
            }
        }

        /// <summary>
        /// Owning sheet. Many members dereference it without a null check and need it set, among
        /// them the DBFact properties, rename propagation, OnPostRefresh, the ReferencedBy methods,
        /// snapshots and merge renaming. Selected and SetRefreshStatusFromSteps do check for null.
        /// </summary>
        public DataSheet ParentDataSheet
        {
            get;
            set;
        }

        /// <summary>
        /// Global objects for class Filter, which will use this object as the container for UI generation
        /// </summary>
        public Filter objFilterStepClass = new Filter();
        /// <summary>
        /// Saved under the DataSourceFilter element by GetXml, read back by Load and checked by
        /// Compare. Copy makes this dataset share the source's instance.
        /// </summary>
        public Filter objDataSourceFilter = new Filter();

        /// <summary>
        /// The order of the steps below matters. StepList must exist before IgnoreEvents is set,
        /// because that setter walks it. The list handler must exist before the column lists are
        /// assigned. IgnoreEvents is turned on before Name and FriendlyName, so no rename
        /// propagation runs while there is no parent sheet. Construction ends with IgnoreEvents
        /// still true and IsModified true.
        /// </summary>
        public DataSetFact()
        {
            MirandaLogger.LogDebug("DataSetFact.DataSetFact() [start]");
            this.ParentDataSheet = null;
            this.GUID = Guid.NewGuid();
            this.StepList = new MirandaCollection<DataStep, MirandaItemProperties>();
            this.StepList.PositionAutoIncrement = true;

            this.OriginalFactColumns = new MirandaList<FactColumn>();
            // The handler is created before FactColumnsConfigured is assigned, so the setter
            // subscribes a real delegate.
            OnFCListChangedHandler = new MirandaListEvents(ColumnListChangeHandler);
            this.FactColumnsConfigured = new MirandaList<FactColumn>();
            this.FactColumnsViewConfigured = new MirandaList<FactColumn>();
            this.LastRefreshedFactColumns = new MirandaList<FactColumn>();
            this.LastRefreshAddedFactColumns = new MirandaList<FactColumn>();
            this.LastRefreshDeletedFactColumns = new MirandaList<FactColumn>();
            this.LastRefreshModifiedFactColumns = new MirandaList<FactColumn>();
            this.m_dependsOnDataSets = new List<string>();
            this.ReqDataSetFacts = new List<DataSetFact>();
            // The dataset has no name yet, so the data source is named from the null Name here. It
            // picks up the empty name when Name is assigned below, because the Name setter fills
            // an empty source name.
            this.DataSource = new DataSource();
            SamplingTask = new SampleStep();

            this.IgnoreEvents = true;
            this.Name = "";
            this.FriendlyName = "";
            RefreshError = "";
            this.LastRefreshTime = DateTime.MinValue;
            ViewJoinSettingForSnapshot = null;
            CountOfRowsProperties = new CountOfRowsSetValue();
            // These are written to the fields directly so that no event is raised. RefreshStatus
            // is then set through its property further down, which, with events ignored, only
            // marks the dataset modified.
            this.m_refreshStatus = RefreshStatus.NotRefreshed;
            this.m_configuredStatus = ConfiguredStatus.NotAllValid;
            ShowAdvanceSetting = false;

            // Shared handler for FactColumnAdded, FactColumnRemoved and FactColumnUpdate. Any
            // column change marks the dataset modified and empties the FactColumns cache so that
            // it is rebuilt.
            DataSetFactColumnEvent evDataSetFactColumnEvents = delegate (object sender, DataSetFactColumnEventArgs args)
            {
                IsModified = true;
                if (m_factColumns != null)
                    m_factColumns.Clear();
            };

            this.RefreshStatus = RefreshStatus.NotRefreshed;

            this.FactColumnAdded += evDataSetFactColumnEvents;
            this.FactColumnRemoved += evDataSetFactColumnEvents;
            this.FactColumnUpdate += evDataSetFactColumnEvents;

            // These handlers keep each step's parent link, event wiring and numbering, and the
            // dataset's statuses, in line with StepList.
            StepList.ItemAdded += StepList_ItemAdded;
            StepList.ItemRemoved += StepList_ItemRemoved;
            StepList.ItemSelectedChanged += StepList_ItemSelectedChanged;

            MirandaLogger.LogDebug("DataSetFact.DataSetFact() [end]");
        }

        /// <summary>
        /// Empties both owned lists and the cache; the next FactColumns read rebuilds an empty
        /// list.
        /// </summary>
        public void ClearAllColumns()
        {
            FactColumnsConfigured.Clear();
            FactColumnsViewConfigured.Clear();
            if (m_factColumns != null)
                m_factColumns.Clear();
        }

        /// <summary>
        /// Raises ColumnNameChanged for the given column directly, without checking IgnoreEvents.
        /// </summary>
        public void DSFcAliasApplied(FactColumn fc)
        {
            if (ColumnNameChanged != null)
            {
                DataSetFactColumnEventArgs args = new DataSetFactColumnEventArgs(fc);
                ColumnNameChanged(this, args);
            }
        }


        /// <summary>
        /// Bypass all modification events to simplify existing workbook views.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColumnListChangeHandler(object sender, MirandaListEventsArgs e)
        {
            this.IsModified = true;
            // The cache is emptied rather than nulled; FactColumns treats an empty cache as stale
            // and rebuilds it.
            if (m_factColumns != null)
                m_factColumns.Clear();
        }

        /// <summary>
        /// Tears the dataset down in order. Step events are unsubscribed before StepList is
        /// disposed. The column lists are disposed and then nulled, and setting the two owned lists
        /// to null also unsubscribes their handlers. The event fields are cleared before DataSource
        /// is set to null, so that setter notifies nobody. After this, StepList and the column
        /// lists are null and the object cannot be used.
        /// </summary>
        public virtual void Dispose()
        {
            objFilterStepClass = null;
            objDataSourceFilter = null;

            ParentDataSheet = null;

            StepList.ItemAdded -= StepList_ItemAdded;

            StepList.ItemRemoved -= StepList_ItemRemoved;
            StepList.ItemSelectedChanged -= StepList_ItemSelectedChanged;

            StepList.Dispose();
            StepList = null;


            OriginalFactColumns.Dispose();

            FactColumnsConfigured.Dispose();
            FactColumnsViewConfigured.Dispose();

            LastRefreshedFactColumns.Dispose();
            LastRefreshAddedFactColumns.Dispose();
            LastRefreshDeletedFactColumns.Dispose();
            LastRefreshModifiedFactColumns.Dispose();

            OriginalFactColumns = null;

            FactColumnsConfigured = null;
            FactColumnsViewConfigured = null;

            LastRefreshedFactColumns = null;
            LastRefreshAddedFactColumns = null;
            LastRefreshDeletedFactColumns = null;
            LastRefreshModifiedFactColumns = null;

            FactColumnAdded = null;
            FactColumnRemoved = null;
            FactColumnUpdate = null;
            DataSourceChanged = null;

            NameChanged = null;
            OnCollapsedChanged = null;
            RefreshStatusChanged = null;
            ConfiguredStatusChanged = null;
            AutoRefreshToggleChanged = null;

            Update = null;

            ReqDataSetFacts = null;
            DataSource = null;
            SamplingTask = null;
            ViewJoinSettingForSnapshot = null;
            CountOfRowsProperties = null;
            OnFCListChangedHandler = null;
        }

        public DataSourceStep SourceStep
        {
            // Returns the first step in position order cast to DataSourceStep. The result is null
            // when that step is of another type, and Steps[0] throws ArgumentOutOfRangeException
            // when there are no steps.
            get { return Steps[0] as DataSourceStep; }
        }

        /// <summary>
        /// Post-refresh bookkeeping runs in order. Every current column is evicted from the IMDB
        /// column cache. Configured columns take display settings, and usually the aggregate, from
        /// the last-refreshed column with the same GUID and data type. The added, deleted and
        /// modified lists are recomputed against that baseline. RefreshColumnList then, only after
        /// a successful refresh, raises FactColumnListChanged and resets the baseline, so its
        /// handlers see the new difference lists before they are cleared.
        /// </summary>
        public void OnPostRefresh()
        {
            foreach (FactColumn fc in FactColumns)
            {
                ParentDataSheet.ParentWorkBook.IMDDB.ColumnCacheRemoveColumn(fc, true);
            }
            foreach (FactColumn cfc in this.FactColumnsConfigured)
            {
                // SingleOrDefault throws if LastRefreshedFactColumns holds two columns with the
                // same GUID and data type. A changed data type means no match, so such a column
                // keeps its current settings.
                FactColumn matchingRefreshFc = LastRefreshedFactColumns.SingleOrDefault(
                    v => v.GUID == cfc.GUID && v.DataType == cfc.DataType);
                if (matchingRefreshFc != null)
                {
                    cfc.DisplayProperties = (FactColumnDisplayProperties)matchingRefreshFc.DisplayProperties.Clone();

                    // When the last transform step is of AlterAndAggregate type, the configured
                    // aggregate is kept. Otherwise, including when there is no transform step, the
                    // previous aggregate is restored. Steps is re-sorted on each loop pass.
                    DataStep lastStep = Steps.LastOrDefault(s => s.Type == DataSetFactStepType.Transform);
                    if (lastStep == null || ((TransformStep)lastStep).TransFormType != TransformType.AlterAndAggregate)
                    {
                        cfc.Aggregate = matchingRefreshFc.Aggregate;
                    }
                }
            }

            LastRefreshAddedFactColumns = LastRefreshedFactColumns.CompareGetAddedForViewUpdate(FactColumnsConfigured);
            LastRefreshDeletedFactColumns = LastRefreshedFactColumns.CompareGetDeletedForViewUpdate(FactColumnsConfigured);
            LastRefreshModifiedFactColumns = LastRefreshedFactColumns.CompareGetModifiedForViewUpdate(FactColumnsConfigured);

            this.RefreshColumnList();
        }

        /// <summary>
        /// Copies another dataset's settings into this one through the property setters, so name
        /// and status events can fire. The data source and column lists are copied only when
        /// Compare reports a difference. The dependency list, both filters, sampling step, snapshot
        /// join settings and date component dictionary are shared with sourceDS rather than
        /// duplicated, so later changes to them affect both datasets.
        /// </summary>
        public void Copy(DataSetFact sourceDS)
        {
            this.FriendlyName = sourceDS.FriendlyName;
            this.Name = sourceDS.Name;
            this.ObjectName = sourceDS.ObjectName;
            this.DatasetFactDescription = sourceDS.DatasetFactDescription;

            if (!this.DataSource.Compare(sourceDS.DataSource))
                this.DataSource.Copy(sourceDS.DataSource);

            if (!this.FactColumns.Compare(sourceDS.FactColumns))
                this.FactColumns.Copy(sourceDS.FactColumns);

            if (!this.OriginalFactColumns.Compare(sourceDS.OriginalFactColumns))
                this.OriginalFactColumns.Copy(sourceDS.OriginalFactColumns);

            this.StepList.Copy(sourceDS.StepList);

            this.m_dependsOnDataSets = sourceDS.m_dependsOnDataSets;
            this.ReqDataSetFacts = sourceDS.ReqDataSetFacts;
            this.objDataSourceFilter = sourceDS.objDataSourceFilter;
            this.objFilterStepClass = sourceDS.objFilterStepClass;
            this.SamplingTask = sourceDS.SamplingTask;
            this.ViewJoinSettingForSnapshot = sourceDS.ViewJoinSettingForSnapshot;
            this.DateComponentsAggregateDict = sourceDS.DateComponentsAggregateDict;
            this.LastRefreshTime = sourceDS.LastRefreshTime;
            this.AutoRefreshToggle = sourceDS.AutoRefreshToggle;
        }

        /// <summary>
        /// Reports whether two datasets match on auto refresh setting, data source, steps, column
        /// lists, object name, dependencies, data source filter and sampling step. Name,
        /// FriendlyName, layout and statuses are not compared. The else-if chain stops at the first
        /// difference. A mismatch in AutoRefreshToggle alone still gives false, because isEqual is
        /// already cleared.
        /// </summary>
        public bool Compare(DataSetFact dsf2)
        {
            bool isEqual = true;

            if (this.AutoRefreshToggle != dsf2.AutoRefreshToggle)
                isEqual = false;

            if (!this.DataSource.Compare(dsf2.DataSource))
                isEqual = false;
            else if (!this.StepList.Compare(dsf2.StepList))
                isEqual = false;
            else if (!this.FactColumns.Compare(dsf2.FactColumns))
                isEqual = false;
            else if (!this.OriginalFactColumns.Compare(dsf2.OriginalFactColumns))
                isEqual = false;
            else if (this.ObjectName != dsf2.ObjectName)
                isEqual = false;
            else
            {
                if (!this.DependsOnDataSets.Compare(dsf2.DependsOnDataSets))
                    return false;

                if (!this.objDataSourceFilter.Compare(dsf2.objDataSourceFilter))
                    return false;

                // Two missing sampling steps count as equal. When only this one is missing, the
                // result is false.
                if (this.SamplingTask == null)
                {
                    if (dsf2.SamplingTask != null)
                        return false;
                }
                else if (!this.SamplingTask.Compare(dsf2.SamplingTask, true))
                    return false;
            }

            return isEqual;
        }

        public object Clone()
        {
            // MemberwiseClone first copies every field, including event delegates, the list
            // handler delegate and references to lists shared with the original; the rest of the
            // method replaces those that must not be shared. Events are ignored while the copy is
            // built. The finally block leaves the clone with IgnoreEvents false whatever the
            // original had, even when an exception escapes.
            DataSetFact newDSF = (DataSetFact)this.MemberwiseClone();

            try
            {
                // A fresh collection is filled with clones of the steps in position order, each
                // keeping its selected flag.
                newDSF.StepList = new MirandaCollection<DataStep, MirandaItemProperties>();

                newDSF.IgnoreEvents = true;

                foreach (DataStep s in this.Steps)
                {
                    DataStep ns = (DataStep)((ICloneable)s).Clone();
                    newDSF.StepList.Add(ns, new MirandaItemProperties { selected = ns.IsSelected });
                }

                newDSF.objFilterStepClass = (Filter)this.objFilterStepClass.Clone();

                newDSF.m_dependsOnDataSets = new List<string>();
                newDSF.m_dependsOnDataSets.AddRange(this.m_dependsOnDataSets.ToArray());
                newDSF.DataSource = (DataSource)this.DataSource.Clone();
                ICloneable objClone = (ICloneable)SamplingTask;
                newDSF.SamplingTask = (SamplingTask == null) ? null : (SampleStep)objClone.Clone();

                // The copied list reference is nulled so the setter does not unsubscribe from the
                // original's list. The copied handler delegate still targets the original, and
                // removing it would detach the original's own subscription. A handler bound to the
                // clone is created next, before the setter subscribes it. Assigning through the
                // setters also drops the copied m_factColumns reference, so the clone builds its
                // own cache.
                newDSF.m_FactColumnsConfigured = null;
                newDSF.OnFCListChangedHandler = new MirandaListEvents(newDSF.ColumnListChangeHandler);
                newDSF.FactColumnsConfigured = new MirandaList<FactColumn>();
                foreach (FactColumn fc in this.FactColumnsConfigured)
                {
                    //NOTE: while cloning listing items should' be sychronized into the MirandaCollection
                    newDSF.FactColumnsConfigured.Add((FactColumn)fc.Clone(), false);
                }

                newDSF.FactColumnsViewConfigured = new MirandaList<FactColumn>();
                if (this.FactColumnsViewConfigured != null)
                {
                    foreach (FactColumn fc in this.FactColumnsViewConfigured)
                    {
                        //NOTE: while cloning listing items should' be sychronized into the MirandaCollection
                        newDSF.FactColumnsViewConfigured.Add((FactColumn)fc.Clone(), false);
                    }
                }

                newDSF.OriginalFactColumns = new MirandaList<FactColumn>();
                foreach (FactColumn fc in this.OriginalFactColumns)
                {
                    //NOTE: while cloning listing items should' be sychronized into the MirandaCollection
                    newDSF.OriginalFactColumns.Add((FactColumn)fc.Clone());
                }

                // Replacing the delegate does not lose the subscription. Delegates compare equal
                // by target and method, so a later unsubscribe with this new instance still
                // removes the one attached above.
                newDSF.OnFCListChangedHandler = null;
                newDSF.OnFCListChangedHandler = new MirandaListEvents(newDSF.ColumnListChangeHandler);

                // The event fields copied by MemberwiseClone would call the original's handlers.
                // They are reset and rewired to a handler that updates the clone, and Update is
                // cleared so the clone does not notify the original's listeners.
                DataSetFactColumnEvent evDataSetFactColumnEvents = delegate (object sender, DataSetFactColumnEventArgs args)
                {
                    newDSF.IsModified = true;
                    if (newDSF.m_factColumns != null)
                        newDSF.m_factColumns.Clear();
                };

                newDSF.FactColumnAdded = null;
                newDSF.FactColumnRemoved = null;
                newDSF.FactColumnUpdate = null;

                newDSF.FactColumnAdded += evDataSetFactColumnEvents;
                newDSF.FactColumnRemoved += evDataSetFactColumnEvents;
                newDSF.FactColumnUpdate += evDataSetFactColumnEvents;

                newDSF.Update = null;
            }
            finally
            {
                newDSF.IgnoreEvents = false;
            }
            return newDSF;
        }

        /// <summary>
        /// Lazily yields each dataset on the sheet whose dependency list contains this dataset's
        /// Name. The break stops scanning a dataset once it has matched. The sheet is read only
        /// when the result is enumerated, so ParentDataSheet must be set by then.
        /// </summary>
        public IEnumerable<DataSetFact> ReferencedByDataSets()
        {
            foreach (DataSetFact dsf in ParentDataSheet.DataSets.Keys)
                foreach (string rdsfName in dsf.DependsOnDataSets)
                    if (rdsfName == this.Name)
                    {
                        yield return dsf;
                        break;
                    }
        }

        /// <summary>
        /// Points the data source at the dataset named dataSetFactName: its friendly name goes into
        /// ObjectSchemaName and its Name into ObjectName. The data source is then named
        /// TempDataset_For_ plus this Name, overwriting the earlier Snapshot- name, and the IMDB
        /// builds a temporary dataset from the table. The table passed in is disposed afterwards
        /// and must not be used again. An object of any other type creates nothing but still
        /// updates LastSnapshotTime with local time.
        /// </summary>
        public void CreateSnapShotReadOnlySource(string dataSetFactName, object sourceDT)
        {
            this.DataSource.Name = "Snapshot-" + this.Name;
            this.DataSource.ObjectSchemaName = ParentDataSheet.getDatasetFriendlyNameByName(dataSetFactName);
            this.DataSource.ObjectName = dataSetFactName;

            this.ViewJoinSettingForSnapshot = null;

            // IMDB creates the snapshot source with keeping schema name to avoid query issue
            this.DataSource.Name = string.Format("TempDataset_For_{0}", Name);
            if (sourceDT is FastTable)
            {
                FastTable ft = sourceDT as FastTable;
                ParentDataSheet.ParentWorkBook.IMDDB.CreateTempDataSet(this, ft);
                ft.Dispose();
            }
            else if (sourceDT is DataTable)
            {
                DataTable dt = sourceDT as DataTable;
                ParentDataSheet.ParentWorkBook.IMDDB.CreateTempDataSet(this, dt);
                dt.Dispose();
            }

            this.DataSource.LastSnapshotTime = DateTime.Now;
        }

        public bool IsReferencedByDataSets()
        {
            return ReferencedByDataSets().Any();
        }

        /// <summary>
        /// Yields the column name of each domain column on the sheet whose lookup table maps to
        /// this dataset. The match is on FriendlyName, whereas ReferencedByDataSets matches on
        /// Name.
        /// </summary>
        public IEnumerable<string> ReferencedByDomainColumns()
        {
            foreach (DomainColumn dc in ParentDataSheet.DomainColumns)
                if (dc.LoopupTable.MappingDataSet == this.FriendlyName)
                    yield return dc.Properties.ColumnName;
        }

        public bool IsReferencedByDomainColumns()
        {
            return ReferencedByDomainColumns().Any();
        }

        /// <summary>
        /// Builds a one-line filter summary. Each filtered column found in FactColumns, or failing
        /// that among the filter's own columns, adds its title (the domain column name when
        /// mapped), e.g. [Region] AND[Year] AND. The trailing AND is cut, giving Filtered by
        /// [Region] AND[Year], and the text is truncated to maxsize characters plus an ellipsis.
        /// With no filters the placeholder is returned; when none of the filtered columns are found
        /// the result is empty.
        /// </summary>
        public string FilterSummaryDesc(int maxsize)
        {
            string strFilterText = "[No filter conditions..]";
            if (objFilterStepClass.FilterValue.Count > 0)
            {
                strFilterText = "";
                foreach (var pair in objFilterStepClass.FilterValue)
                {
                    FactColumn objfc = this.FactColumns.findColumnByName(pair.Key) ??
                                       this.objFilterStepClass.FilteringFactColumns.findColumnByName(pair.Key);
                    if (objfc != null)
                    {
                        string columnTitle = objfc.MappedDomainColumn != null
                            ? objfc.MappedDomainColumn.Properties.ColumnName
                            : objfc.FriendlyName;
                        strFilterText += "[" + columnTitle + "] AND";
                    }
                }
                if (strFilterText != "")
                {
                    int postion = strFilterText.LastIndexOf("AND");
                    strFilterText = "Filtered by " + strFilterText.Substring(0, postion);
                }

                strFilterText = strFilterText.Length > maxsize ? strFilterText.Substring(0, maxsize) + "..." : strFilterText;
            }
            return strFilterText;
        }


        /// <summary>
        /// Creates a new step, based on the given type, not yet added to the DataSetFact
        /// so the calling function must call AddDataSetStep with either the step in NextStepSuggestion or this new step.
        /// This simply allows the initialisation to put configuration background and initial configuration state without being added to DataSetFact
        /// </summary>
        /// <param name = "type"></param>
        /// <returns></returns>
        public DataStep NewDataSetStep(DataSetFactStepType type)
        {
            // Creates and prepares a step that is not yet in StepList. Any type without its own
            // case, DataSource included, gets a DataSourceStep, though Type still records the
            // requested value. nStep assumes the step will be appended, e.g. with three steps it
            // is 4, and the parent link is set before the step is added.
            DataStep objNewDataSetStep;

            switch (type)
            {
                case DataSetFactStepType.MergeUnion:
                    objNewDataSetStep = new MergeUnionStep();
                    break;
                case DataSetFactStepType.MergeJoin:
                    objNewDataSetStep = new MergeJoinStep();
                    break;
                case DataSetFactStepType.Validate:
                    objNewDataSetStep = new ValidateStep();
                    break;
                case DataSetFactStepType.Transform:
                    objNewDataSetStep = new TransformStep();
                    break;
                case DataSetFactStepType.Filter:
                    objNewDataSetStep = new FilterStep();
                    break;
                default:
                    objNewDataSetStep = new DataSourceStep();
                    break;
            }

            objNewDataSetStep.Type = type;
            objNewDataSetStep.Name = "NEW";
            objNewDataSetStep.ParentDataSet = this;
            objNewDataSetStep.nStep = this.StepList.Count + 1;

            return objNewDataSetStep;
        }

        public DataStep AddNewDataSetStep(DataSetFactStepType type)
        {
            // Creates a step and appends it to StepList, whose ItemAdded handler then wires the
            // step's events and recomputes both statuses. NewDataSetStep does not return null, so
            // the step is always added.
            DataStep objNewDataSetStep = NewDataSetStep(type);
            if (objNewDataSetStep != null)
                this.StepList.Add(objNewDataSetStep, new MirandaItemProperties());
            return objNewDataSetStep;
        }

        /// <summary>
        /// If every step is configured, enabled and valid, the status becomes AllStepsValid, except
        /// that a current ConnectionInvalid status is kept. Any failing step, or no steps at all,
        /// gives NotAllValid, which also replaces ConnectionInvalid. For example, three steps with
        /// one disabled give NotAllValid.
        /// </summary>
        public void SetConfiguredStatusFromSteps()
        {
            if (Steps.Count > 0)
            {
                Boolean tmpflag = !(from x in Steps where (x.IsConfigured == false || x.IsEnabled == false || x.IsValid == false) select x).Any();
                if (tmpflag)
                {
                    if (ConfiguredStatus != ConfiguredStatus.ConnectionInvalid)
                        ConfiguredStatus = ConfiguredStatus.AllStepsValid;
                }
                else
                {
                    ConfiguredStatus = ConfiguredStatus.NotAllValid;
                }
            }
            else
                ConfiguredStatus = ConfiguredStatus.NotAllValid;
        }

        /// <summary>
        /// Checks run in priority order. A non-empty RefreshError gives FailedToRefresh. Otherwise,
        /// if the IMDB holds a dataset with this Name, any step not yet refreshed gives
        /// StaleDataInIMDB and none gives RefreshedSuccessfully. In all other cases, or with no
        /// steps, the result is NotRefreshed. Each call assigns the property and so raises
        /// RefreshStatusChanged even when the status is unchanged.
        /// </summary>
        public void SetRefreshStatusFromSteps()
        {
            if (Steps.Count > 0)
            {
                if (RefreshError != "")
                    RefreshStatus = Enums.RefreshStatus.FailedToRefresh;
                else if (ParentDataSheet != null && ParentDataSheet.ParentWorkBook.IMDDB != null && ParentDataSheet.ParentWorkBook.IMDDB.IsDatasetPresent(Name))
                {
                    int nToRefresh = (from x in Steps where (x.IsRefreshed == false) select x).Count();
                    RefreshStatus = nToRefresh > 0 ? RefreshStatus.StaleDataInIMDB : RefreshStatus.RefreshedSuccessfully;
                }
                else
                    RefreshStatus = Enums.RefreshStatus.NotRefreshed;
            }
            else
                RefreshStatus = Enums.RefreshStatus.NotRefreshed;
        }


        /// <summary>
        /// Acts only after a successful refresh. FactColumnListChanged is raised first, while the
        /// difference lists still hold the last comparison. Then the current configured columns
        /// become the new baseline (the same objects, not copies) and the difference lists are
        /// emptied.
        /// </summary>
        public void RefreshColumnList()
        {
            if (RefreshStatus != Enums.RefreshStatus.RefreshedSuccessfully)
                return;

            if (FactColumnListChanged != null)
            {
                DataSetFactEventArgs args = new DataSetFactEventArgs { DataSet = this };
                FactColumnListChanged(this, args);
            }

            LastRefreshedFactColumns.Clear();
            LastRefreshedFactColumns.AddRange(FactColumnsConfigured);

            LastRefreshModifiedFactColumns.Clear();
            LastRefreshDeletedFactColumns.Clear();
            LastRefreshAddedFactColumns.Clear();
        }

        private void InitialiseTransposeFactColumn(MirandaList<TransposeColumn> oldTransposeColumns)
        {
        }

        /// <summary>
        /// Adds each group to the group list of its value group column; groups whose column is
        /// missing or is not a ValueGroupFactColumn are dropped. Load calls it after the columns
        /// exist.
        /// </summary>
        private void InitialiseValueGroupFactColumn(List<NumericDateGroup> oldNumericDateGroups)
        {
            foreach (NumericDateGroup group in oldNumericDateGroups)
            {
                if ((group.GroupFactColumn as ValueGroupFactColumn) != null)
                    ((ValueGroupFactColumn)group.GroupFactColumn).ColumnNumericDateGroupsList.Add(group);
            }
        }

        /// <summary>
        /// String-group counterpart of the method above; it fills ColumnStringGroupsList instead.
        /// </summary>
        private void InitialiseValueGroupFactColumn(List<StringGroup> oldStringGroups)
        {
            foreach (StringGroup group in oldStringGroups)
            {
                if ((group.GroupFactColumn as ValueGroupFactColumn) != null)
                    ((ValueGroupFactColumn)group.GroupFactColumn).ColumnStringGroupsList.Add(group);
            }
        }

        /// <summary>
        /// Steps export its OutputColumnsNeedExport if it isIsConfiguredAndValidAndSuccessfulRefresh. This way we can get configured columns from DataSource and
        /// intermediate output columns and last step output columns only. No deleted or modified columns will be there.
        /// In some cases we do NOT need last step's output columns
        /// e.g in this case use intermidate steps and last transform step.
        ///    sourceOne->mergeUinon->remove some columns->sourcetwo->sourceone.sourcetwo->transform
        /// In this case remove columns not required in output.
        /// </summary>
        /// <returns></returns>
        public MirandaList<FactColumn> GetLastStepOutput()
        {
            // The column set comes from the final step only and is cloned, so callers can change
            // it freely. An unconfigured final step gives an empty list, and any exception,
            // including one from an empty step list, falls back to a clone of the FactColumns
            // list.
            try
            {
                MirandaList<FactColumn> lstFCsConfComplete = new MirandaList<FactColumn>();
                // The final step is the last entry of StepList as it enumerates, which is not
                // re-sorted by position the way Steps is. An empty StepList makes Last throw,
                // which the catch below turns into the fallback.
                DataStep steFinal = StepList.Last().Key;

                if (steFinal.IsConfigured)
                {
                    switch (steFinal.Type)
                    {
                        case DataSetFactStepType.DataSource:
                            {
                                DataSourceStep dataSourceStep = (DataSourceStep)steFinal;
                                // A source step contributes clones of its configured source
                                // columns.
                                foreach (var fc in dataSourceStep.FactColumnsSourceConfigured)
                                    lstFCsConfComplete.Add((FactColumn)fc.Clone());
                            }
                            break;
                        case DataSetFactStepType.MergeUnion:
                            {
                                // A union step keeps only the primary side, the keys of
                                // MergeColumnList, and tags each clone with the primary dataset
                                // name.
                                MergeStep mergeUnionStep = (MergeStep)steFinal;
                                foreach (var fc in mergeUnionStep.MergeColumnList)
                                {
                                    FactColumn clonedFc = (FactColumn)fc.Key.Clone();
                                    clonedFc.ParentFactName = mergeUnionStep.PrimaryDatasetFact;
                                    lstFCsConfComplete.Add(clonedFc);
                                }
                            }
                            break;
                            
                        case DataSetFactStepType.MergeJoin:
                            {
                                // A join step adds the primary columns first, then the secondary
                                // ones. On either side, entries whose InternalName is
                                // UnselectedMergeColumn are skipped.
                                MergeStep mergeJoinStep = (MergeStep)steFinal;
                                foreach (var fc in mergeJoinStep.MergeColumnList)
                                {
                                    if (fc.Key.InternalName != "UnselectedMergeColumn")
                                    {
                                        FactColumn clonedFc = (FactColumn)fc.Key.Clone();
                                        clonedFc.ParentFactName = mergeJoinStep.PrimaryDatasetFact;
                                        lstFCsConfComplete.Add(clonedFc);
                                    }
                                }
                                foreach (var fc in mergeJoinStep.MergeColumnList)
                                {
                                    if (fc.Value.InternalName != "UnselectedMergeColumn")
                                    {
                                        FactColumn clonedFc = (FactColumn)fc.Value.Clone();
                                        // Secondary columns are also tagged with the primary
                                        // dataset name.
                                        clonedFc.ParentFactName = mergeJoinStep.PrimaryDatasetFact;

                                        try
                                        {
                                            // Single succeeds only when exactly one already-added
                                            // column clashes, by internal name or by friendly name
                                            // ignoring case. In that case the secondary column is
                                            // renamed with its dataset prefix, e.g. Sales and
                                            // Region give Sales:Region, and is left out if that
                                            // prefixed name is already taken. With no clash or
                                            // several clashes, Single throws and the catch adds
                                            // the column under its own name.
                                            var column = lstFCsConfComplete.Single(v =>
                                                v.InternalName == fc.Value.InternalName || v.FriendlyName.ToUpper() == fc.Value.FriendlyName.ToUpper());

                                            var listOfAddedFcName = lstFCsConfComplete.Select(fcol => fcol.FriendlyName).ToList();
                                            clonedFc.FriendlyName = mergeJoinStep.SecondaryDatasetName + ":" + clonedFc.FriendlyName;
                                            if (!listOfAddedFcName.Contains(clonedFc.FriendlyName))
                                            {
                                                clonedFc.Name = clonedFc.FriendlyName;
                                                clonedFc.Properties.ColumnName = clonedFc.FriendlyName;
                                                // The internal name is made valid through the IMDB
                                                // catalog from the new friendly name, and any domain
                                                // column mapping of the secondary column is dropped.
                                                clonedFc.InternalName = ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(clonedFc.FriendlyName);

                                                //If we get domain column in 2nd dataset then set it as nul otherwise it will create problem while creating in IMDB.
                                                if (clonedFc.MappedDomainColumn != null)
                                                    clonedFc.MappedDomainColumn = null;


                                                lstFCsConfComplete.Add(clonedFc);
                                            }
                                        }
                                        catch
                                        {
                                            lstFCsConfComplete.Add(clonedFc);
                                        }
                                    }
                                }
                            }
                            break;
                        case DataSetFactStepType.Transform:
                            {
                                TransformStep transformStep = (TransformStep)steFinal;
                                // A transform step contributes a cloned copy of its output
                                // columns.
                                lstFCsConfComplete.AddRange(transformStep.OutputCols.CloneCopy());
                            }
                            break;
                        case DataSetFactStepType.Validate:
                            {
                                ValidateStep validateStep = (ValidateStep)steFinal;
                                foreach (var fc in validateStep.ValidateStepFactColumns)
                                    lstFCsConfComplete.Add((FactColumn)fc.Clone());
                            }
                            break;
                        case DataSetFactStepType.Filter:
                            {
                                FilterStep filterStep = (FilterStep)steFinal;
                                foreach (var fc in filterStep.StepFactColumnList)
                                    lstFCsConfComplete.Add((FactColumn)fc.Clone());
                            }
                            break;
                        // Other step types yield an empty list even when configured.
                        default:
                            {
                                break;
                            }
                    }

                    return lstFCsConfComplete;
                }
                else return (new MirandaList<FactColumn>());
            }
            catch
            {
                return FactColumns.CloneCopy();
            }
        }

        /// <summary>
        /// Turns the last step's output into plain source columns for a new dataset named
        /// newDSName. Each column gets a new GUID, no date components, and an expression that reads
        /// it by friendly name, e.g. Net Sales becomes [Net Sales]. Numeric columns become Input
        /// and others Calculated, and the calculated and single-cell flags are cleared.
        /// Domain-mapped columns read Properties.ColumnName instead and take an IMDB-valid internal
        /// name from the domain column.
        /// </summary>
        public MirandaList<FactColumn> GetFCListForExistingDS(string newDSName)
        {
            // GetLastStepOutput normally returns clones, so the changes below do not touch this
            // dataset's own columns.
            MirandaList<FactColumn> lstFC = GetLastStepOutput();

            foreach (var fc in lstFC)
            {
                fc.GUID = Guid.NewGuid();
                fc.DateComponents = new DateComponentCollection();
                fc.Name = fc.FriendlyName;
                fc.Expression = "[" + fc.FriendlyName + "]";
                fc.Properties.SourceExpression = "[" + fc.FriendlyName + "]";
                fc.CalcType = Enums.CalculationTypes.FactConfiguredColumn;
                fc.ColumnType = (fc.DataType == Enums.DataType.Numeric) ? ColumnType.Input : ColumnType.Calculated;
                if (fc.IsCalculatedColumn || fc.IsSingleCell)
                {
                    fc.IsCalculatedColumn = false;
                    fc.IsSingleCell = false;
                }
                if (fc.MappedDomainColumn != null)
                {
                    fc.Expression = "[" + fc.Properties.ColumnName + "]";
                    fc.InternalName = ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(fc.MappedDomainColumn.Properties.ColumnName);
                    fc.MappedDomainColumn = null;
                }

                fc.IsCalcualtionUpdated = false;
                fc.ParentFactName = newDSName;
            }

            MirandaList<FactColumn> lstFCList = new MirandaList<FactColumn>();

            foreach (FactColumn fc in lstFC)
            {
                // Transpose columns are replaced by a plain FactColumn copied from them, so the
                // returned list holds no TransposeFactColumn.
                if (fc is TransposeFactColumn)
                {
                    FactColumn tfc = new FactColumn();
                    tfc.Copy(fc);
                    lstFCList.Add(tfc);
                }
                else
                {
                    lstFCList.Add(fc);
                }
            }

            return lstFCList;
        }

        public bool IsColumnPresent(string strColumnInternalName)
        {
            MirandaLogger.LogDebug("DataSetFact.IsColumnPresent() [start]");
            // The match on InternalName ignores case. The argument is trimmed but stored names are
            // not, e.g. ' sales ' matches SALES but not ' SALES'. A null argument throws.
            var cheStrippedColName = strColumnInternalName.ToUpper().Trim();
            foreach (var fc in FactColumns)
            {
                if (fc.InternalName.ToUpper() == cheStrippedColName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the proposed friendly name clashes and false when it is free. A clash
        /// is a reserved keyword, compared ignoring case; an existing date or time column's name
        /// plus a space and a date component; G- plus an existing column's name, e.g. G-Region when
        /// Region exists; or, for a new date or time column, the proposed name plus a component
        /// equal to an existing column. Apart from the keyword check, both sides are trimmed and
        /// compared ignoring case.
        /// </summary>
        public bool IsColumnNameValid(string strColumnFriendlyName, Enums.DataType dt)
        {
            List<string> LstInvalidKeyWords = Constants.KeyWords;

            foreach (string keyword in LstInvalidKeyWords)
            {
                if (strColumnFriendlyName.ToUpper() == keyword.ToUpper())
                    return true;
            }

            // GetConfiguredFactColumnsPriorRefresh is called once for each loop, and each call may
            // build a new cloned list.
            foreach (FactColumn fcTemp in GetConfiguredFactColumnsPriorRefresh())
            {
                if (fcTemp.DataType == Enums.DataType.Date || fcTemp.DataType == Enums.DataType.Time)
                {
                    foreach (string str in Constants.DateComponents)
                    {
                        if ((fcTemp.FriendlyName + " " + str).Trim().ToUpper() == strColumnFriendlyName.Trim().ToUpper())
                            return true;
                    }
                }
            }

            foreach (FactColumn fcTemp in GetConfiguredFactColumnsPriorRefresh())
            {
                if (("G-" + fcTemp.FriendlyName).Trim().ToUpper() == strColumnFriendlyName.Trim().ToUpper())
                    return true;
            }

            if (dt == Enums.DataType.Date || dt == Enums.DataType.Time)
            {
                foreach (FactColumn fcTemp in GetConfiguredFactColumnsPriorRefresh())
                {
                    foreach (string str in Constants.DateComponents)
                    {
                        if (((strColumnFriendlyName + " " + str).Trim().ToUpper() == fcTemp.FriendlyName.Trim().ToUpper()))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Marks invalid every still-valid source column whose expression mentions
        /// [invalidFC.Name], then repeats for each of them, so if B uses A and C uses B,
        /// invalidating A also invalidates B and C. Only still-valid columns are visited, which
        /// ends the recursion even when columns refer to each other. Steps[0] must be a
        /// DataSourceStep.
        /// </summary>
        private void MarkInvalidCalculatedColumns(FactColumn invalidFC)
        {
            List<FactColumn> lstColumnsMarkedInvalid =
               ((DataSourceStep)Steps[0]).FactColumnsSourceConfigured.Where(
                   fc => fc.Expression.Contains("[" + invalidFC.Name + "]") && fc.IsValid).ToList();
            foreach (FactColumn fc in lstColumnsMarkedInvalid)
            {
                fc.IsValid = false;
                MarkInvalidCalculatedColumns(fc);
            }
        }

        /// <summary>
        /// Raises CalculatedColumnEdited with the caller's arguments. Unlike the property events,
        /// it does not check IgnoreEvents; FactColumnEdited below works the same way.
        /// </summary>
        public void InvokeCalculatedColumnEdited(CalculatedColumnsEventArgs objCalculatedColumnsEventArgs)
        {
            if (CalculatedColumnEdited != null)
                this.CalculatedColumnEdited(this, objCalculatedColumnsEventArgs);
        }

        public void InvokeFactColumnEdited(CalculatedColumnsEventArgs objCalculatedColumnsEventArgs)
        {
            if (FactColumnEdited != null)
                this.FactColumnEdited(this, objCalculatedColumnsEventArgs);
        }

        /// <summary>
        /// Packs the hierarchy change into HierarchyColumnsEventArgs and raises
        /// HierarchyColumnUpdated if anyone listens.
        /// </summary>
        public void InvokeHierarchyColumnUpdated(HierarchyFactColumn hierachyGroupColumn, FactColumn removedChildColumn,
            bool isHierarchyNameUpdated, string hierarchyNewName)
        {
            if (HierarchyColumnUpdated != null)
            {
                HierarchyColumnUpdated(this,
                    new HierarchyColumnsEventArgs
                    {
                        HierarchyGroupColumn = hierachyGroupColumn,
                        RemovedChildColumn = removedChildColumn,
                        IsHierarchyNameUpdated = isHierarchyNameUpdated,
                        HierarchyNewName = hierarchyNewName
                    });
            }
        }

        public void InvokeDateComponentAggregateUpdated(FactColumn fcDateComponent)
        {
            if (DateComponentAggregateUpdated != null)
            {
                DateComponentAggregateUpdated(this,
                    new DateComponentEventArgs { DateComponentColumn = fcDateComponent });
            }
        }

        /// <summary>
        /// Raised through IsModified on every assignment of that property.
        /// </summary>
        public event DataSetFactEvent Update;

        public event DataSetFactEvent OnSelectedChanged;
        public event DataSetFactEvent DataSourceChanged;
        public event DataSetFactEvent RefreshStatusChanged;
        public event DataSetFactEvent ConfiguredStatusChanged;
        public event DataSetFactEvent AutoRefreshToggleChanged;

        public event DataSetFactEvent NameChanged;
        public event DataSetFactEvent ObjectNameChanged;
        public event DataSetFactEvent OnCollapsedChanged;

        /// <summary>
        /// The three column events are raised from the view-configured list through OnFCAdded,
        /// OnFCModified and OnFCRemoved. Inside this class they are handled by the handler that
        /// marks the dataset modified and empties the cache.
        /// </summary>
        public event DataSetFactColumnEvent FactColumnAdded;
        public event DataSetFactColumnEvent FactColumnUpdate;
        public event DataSetFactColumnEvent FactColumnRemoved;
        public event DataSetFactEvent FactColumnListChanged;

        public event CalulatedColumnEditedDelegate CalculatedColumnEdited;
        public event FactColumnEditedDelegate FactColumnEdited;
        public event HierarchyColumnUpdatedDelegate HierarchyColumnUpdated;

        public event DateComponentAggregateUpdatedDelegate DateComponentAggregateUpdated;

        public event DataSetFactColumnEvent ColumnNameChanged;

        /// <summary>
        /// Raised only by ToggleViewsOnDatasetEdit.
        /// </summary>
        public event ToggleViewState EVToggleViewState;

        /// <summary>
        /// Serialises the dataset as one DataSetFact element. It writes identity, layout and status
        /// attributes, dependency entries, the data source, the object name, the combined column
        /// list, the last-refreshed baseline and the reset columns. It also writes date component
        /// aggregates, the sampling step, the steps in position order, the data source filter and
        /// the count-of-rows options. Errors are logged and rethrown.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            try
            {
                MirandaLogger.LogDebug("DataSetFact.GetXml() [start]");

                DataSetFactEventArgs dsfArgs = new DataSetFactEventArgs();
                dsfArgs.DataSet = this;


                XmlElement xeDataSetFact = xDoc.CreateElement("DataSetFact");
                xeDataSetFact.SetAttribute("Name", this.Name);
                xeDataSetFact.SetAttribute("GUID", this.GUID.ToString());
                xeDataSetFact.SetAttribute("FriendlyName", this.FriendlyName);

                // IsCollapsed and IsActive are written only when true; for a missing attribute
                // Load keeps the default of false.
                if (this.IsCollapsed != false)
                    xeDataSetFact.SetAttribute("IsCollapsed", this.IsCollapsed.ToString());

                if (this.IsSelected != false)
                    xeDataSetFact.SetAttribute("IsActive", this.IsSelected.ToString());

                xeDataSetFact.SetAttribute("Top", this.Top.ToString());
                xeDataSetFact.SetAttribute("Left", this.Left.ToString());
                xeDataSetFact.SetAttribute("DatasetFactDescription", this.DatasetFactDescription);
                // Uses a fixed format and the invariant culture, so the value reads back with the
                // TryParseExact call in Load regardless of the machine's culture.
                xeDataSetFact.SetAttribute("LastRefreshTime", this.LastRefreshTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                xeDataSetFact.SetAttribute("RefreshError", this.RefreshError);
                xeDataSetFact.SetAttribute("Configstatus", this.ConfiguredStatus.ToString());
                if (DataSource != null)
                    xeDataSetFact.SetAttribute("SourceName", this.DataSource.Name);
                else
                    xeDataSetFact.SetAttribute("SourceName", "");

                xeDataSetFact.SetAttribute("RefreshStatus", this.RefreshStatus.ToString());

                xeDataSetFact.SetAttribute("AutoRefreshToggle", this.AutoRefreshToggle.ToString());

                xeDataSetFact.SetAttribute("ShowAdvanceSetting", this.ShowAdvanceSetting.ToString());
                
                foreach (string strDependsOnDataSets in this.DependsOnDataSets)
                {
                    XmlElement xeDependsFactName = xDoc.CreateElement("DependsOnDataSets");
                    xeDependsFactName.SetAttribute("Value", strDependsOnDataSets);
                    xeDataSetFact.AppendChild(xeDependsFactName);
                }

                DataSource objDS = this.DataSource;
                XmlElement xeDataSource = objDS.GetXml(xDoc);
                xeDataSetFact.AppendChild(xeDataSource);

                XmlElement xeObjectName = xDoc.CreateElement("Object");
                // A CDATA section keeps the object name's characters as they are. Load reads it
                // back from the first child of the Object element.
                XmlCDataSection xsObjectName = xDoc.CreateCDataSection(this.ObjectName);
                xeObjectName.AppendChild(xsObjectName);
                xeDataSetFact.AppendChild(xeObjectName);

                XmlElement xeColumns = xDoc.CreateElement("Columns");
                // The two owned lists are saved together, and Load splits them again by CalcType.
                foreach (FactColumn objFactColumn in this.FactColumns)
                {
                    XmlElement xeColumn = objFactColumn.GetXml(xDoc);
                    xeColumns.AppendChild(xeColumn);
                }
                xeDataSetFact.AppendChild(xeColumns);

                XmlElement xeLastRefreshedFactColumns = xDoc.CreateElement("LastRefreshedFactColumns");
                foreach (FactColumn objFactColumn in LastRefreshedFactColumns)
                {
                    XmlElement xeColumn = objFactColumn.GetXml(xDoc);
                    xeLastRefreshedFactColumns.AppendChild(xeColumn);
                }
                xeDataSetFact.AppendChild(xeLastRefreshedFactColumns);

                // This is a reference comparison, so ResetColumns is written whenever the two
                // properties hold different list objects, not only when their contents differ.
                if (this.FactColumns != this.OriginalFactColumns)
                {
                    XmlElement xeResetColumns = xDoc.CreateElement("ResetColumns");
                    foreach (FactColumn objResetFactColumn in this.OriginalFactColumns)
                    {
                        XmlElement xeResetColumn = objResetFactColumn.GetXml(xDoc);
                        xeResetColumns.AppendChild(xeResetColumn);
                    }
                    xeDataSetFact.AppendChild(xeResetColumns);
                }

                if (DateComponentsAggregateDict.Count > 0)
                {
                    XmlElement xeDateComponents = xDoc.CreateElement("DateComponents");
                    foreach (var kvp in DateComponentsAggregateDict)
                    {
                        XmlElement xeDateComponent = xDoc.CreateElement("DateComponent");
                        xeDateComponent.SetAttribute("InternalName", kvp.Key);
                        xeDateComponent.SetAttribute("AggregateType", kvp.Value.ToString());

                        xeDateComponents.AppendChild(xeDateComponent);
                    }

                    xeDataSetFact.AppendChild(xeDateComponents);
                }

                //Saving Sampling Step
                if (SamplingTask != null)
                {
                    XmlElement xeSamplestep = SamplingTask.GetXml(xDoc);
                    xeDataSetFact.AppendChild(xeSamplestep);
                }

                XmlElement xeSteps = xDoc.CreateElement("Steps");
                // Steps are saved in position order, and Load numbers them from 1 in that order.
                foreach (DataStep objStep in this.Steps)
                {
                    // This will create the proper component of the steplist subtype of DataStep
                    xeSteps.AppendChild(objStep.GetXml(xDoc));
                }
                xeDataSetFact.AppendChild(xeSteps);

                XmlElement xeDataSourceFilter = xDoc.CreateElement("DataSourceFilter");

                if (objDataSourceFilter != null)
                    xeDataSourceFilter.AppendChild(this.objDataSourceFilter.GetXMLOnElement(xDoc));
                xeDataSetFact.AppendChild(xeDataSourceFilter);

                xeDataSetFact.AppendChild(this.CountOfRowsProperties.GetXml(xDoc));

                MirandaLogger.LogDebug("DataSetFact.GetXml() [end]");
                return xeDataSetFact;
            }
            catch (Exception exce)
            {
                MirandaLogger.LogError("DataSetFact.GetXml() [error]", exce);
                throw;
            }
        }

        /// <summary>
        /// Restores a dataset from GetXml output. When savedDataSources is given, the data source
        /// is the shared instance stored under the SourceName attribute, or a new empty one when
        /// the key is unknown; otherwise it is loaded from the nested DataSource element. Several
        /// fields are written directly instead of through their properties, so loading does not
        /// rename the data source, propagate a rename or raise status events. Errors are logged and
        /// rethrown.
        /// </summary>
        public void Load(XmlElement objXmlEleDataSet, MirandaDictionary<string, DataSource> savedDataSources)
        {
            try
            {
                MirandaLogger.LogDebug("DataSetFact.Load() [start]");
                DataSetFactEventArgs objDataSetFactEventArgs = new DataSetFactEventArgs(this);
                if (objXmlEleDataSet != null)
                {
                    // The Name attribute is required; if it is missing, reading Value throws.
                    m_name = objXmlEleDataSet.Attributes["Name"].Value;
                    if (objXmlEleDataSet.Attributes["GUID"] != null)
                        GUID = new Guid(objXmlEleDataSet.Attributes["GUID"].Value);

                    if (objXmlEleDataSet.Attributes["FriendlyName"] != null)
                        m_friendly_name = objXmlEleDataSet.Attributes["FriendlyName"].Value;

                    if (objXmlEleDataSet.Attributes["IsCollapsed"] != null)
                        this.IsCollapsed = bool.Parse(objXmlEleDataSet.Attributes["IsCollapsed"].Value.Trim());

                    // Of the saved configuration statuses, only ConnectionInvalid is restored. The
                    // others come from SetConfiguredStatusFromSteps when the steps are added
                    // below.
                    if (objXmlEleDataSet.Attributes["Configstatus"] != null)
                    {
                        ConfiguredStatus tmpConfiguredStatus = (ConfiguredStatus)Enum.Parse(typeof(ConfiguredStatus), objXmlEleDataSet.Attributes["Configstatus"].Value);
                        if (tmpConfiguredStatus == ConfiguredStatus.ConnectionInvalid)
                            ConfiguredStatus = ConfiguredStatus.ConnectionInvalid;
                    }

                    if (objXmlEleDataSet.Attributes["AutoRefreshToggle"] != null)
                        this.AutoRefreshToggle = (AutoRefreshToggle)Enum.Parse(typeof(AutoRefreshToggle), objXmlEleDataSet.Attributes["AutoRefreshToggle"].Value);

                    // Restores selection without making it exclusive. If ParentDataSheet is not
                    // set yet, only the flag and the event change.
                    bool isActive = objXmlEleDataSet.getBoolAttributeValue("IsActive", false);
                    Selected(isActive, false);

                    if (objXmlEleDataSet.Attributes["Top"] != null)
                        this.Top = int.Parse(objXmlEleDataSet.Attributes["Top"].Value.Trim());
                    if (objXmlEleDataSet.Attributes["Left"] != null)
                        this.Left = int.Parse(objXmlEleDataSet.Attributes["Left"].Value.Trim());

                    // Written to the field so that loading raises no RefreshStatusChanged. Adding
                    // the steps below calls SetRefreshStatusFromSteps, which can replace this
                    // value.
                    if (objXmlEleDataSet.Attributes["RefreshStatus"] != null)
                        m_refreshStatus = (RefreshStatus)Enum.Parse(typeof(RefreshStatus), objXmlEleDataSet.Attributes["RefreshStatus"].Value);

                    // An absent attribute means true here, whereas a new dataset starts with
                    // false.
                    if (objXmlEleDataSet.Attributes["ShowAdvanceSetting"] != null)
                        this.ShowAdvanceSetting = bool.Parse(objXmlEleDataSet.Attributes["ShowAdvanceSetting"].Value.Trim());
                    else
                        this.ShowAdvanceSetting = true;
                    
                    if (objXmlEleDataSet.Attributes["DatasetFactDescription"] != null)
                        this.DatasetFactDescription = objXmlEleDataSet.Attributes["DatasetFactDescription"].Value.Trim();

                    // The exact saved format is tried first, then ValueType.ConvertToDateFormat on
                    // the same text. If both fail, the current value is kept.
                    if (objXmlEleDataSet.Attributes["LastRefreshTime"] != null)
                    {
                        DateTime time = DateTime.MinValue;
                        if (DateTime.TryParseExact(objXmlEleDataSet.Attributes["LastRefreshTime"].Value.Trim(), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                                                   DateTimeStyles.None, out time))
                        {
                            this.LastRefreshTime = time;
                        }
                        else if (ValueType.ConvertToDateFormat(objXmlEleDataSet.Attributes["LastRefreshTime"].Value.Trim(), out time) == true)
                        {
                            this.LastRefreshTime = time;
                        }
                    }

                    if (objXmlEleDataSet.Attributes["RefreshError"] != null)
                        this.RefreshError = objXmlEleDataSet.Attributes["RefreshError"].Value.Trim();
                    if(savedDataSources != null)
                    {
                        // With savedDataSources, the SourceName attribute must be present, and an
                        // unknown name gives a fresh empty DataSource.
                        string sourceid = objXmlEleDataSet.Attributes["SourceName"].Value;
                        if (savedDataSources.ContainsKey(sourceid))
                            m_dataSource = savedDataSources[sourceid];
                        else
                            m_dataSource = new DataSource();
                    }
                    else
                    {
                        XmlNode dataSourceNode = objXmlEleDataSet.SelectSingleNode("./DataSource");
                        m_dataSource = new DataSource();
                        m_dataSource.Load((XmlElement)dataSourceNode);
                    }

                    // ObjectName becomes null when the Object element is missing or its first
                    // child is not a CDATA section.
                    this.m_objectName = objXmlEleDataSet["Object"]?.ChildNodes[0] as XmlCDataSection != null ? (objXmlEleDataSet["Object"].ChildNodes[0] as XmlCDataSection).InnerText : null;

                    XmlNodeList xlDependDatasets = objXmlEleDataSet.SelectNodes("./DependsOnDataSets");
                    foreach (XmlNode xeDependDataset in xlDependDatasets)
                    {
                        AddToDependentDataSets(xeDependDataset.Attributes["Value"].Value.Trim());
                    }
                    if (objXmlEleDataSet["CountOfRowsProperties"] != null)
                        this.CountOfRowsProperties.Load(objXmlEleDataSet["CountOfRowsProperties"]);
                    // Columns are sorted into the owned lists by CalcType. None, zero and
                    // TransposeColumn go to the configured list; custom hierarchy columns are held
                    // back and appended to the view list after all others; the rest go to the view
                    // list. Held-back columns do not get ParentFactName set here.
                    List<FactColumn> lstTranspose = new List<FactColumn>();
                    XmlNodeList FCList = objXmlEleDataSet.SelectNodes("./Columns/Column");
                    if (FCList != null)
                    {
                        foreach (XmlNode node in FCList)
                        {
                            FactColumn objFC = FactColumn.NewFactColumn(((XmlElement)node).Attributes["CalcType"]);
                            objFC.Load((XmlElement)node);
                            if (objFC.CalcType == CalculationTypes.CustomHiearachyColumn)
                            {
                                lstTranspose.Add(objFC);
                            }
                            else
                            {
                                objFC.ParentFactName = this.Name;
                                if (objFC.CalcType == CalculationTypes.None || (int)objFC.CalcType == 0 || objFC.CalcType == CalculationTypes.TransposeColumn)
                                {
                                    this.m_FactColumnsConfigured.Add(objFC);
                                }
                                else
                                {
                                    this.m_FactColumnsViewConfigured.Add(objFC);
                                }
                            }
                        }
                        foreach (FactColumn fc in lstTranspose)
                        {
                            m_FactColumnsViewConfigured.Add(fc);
                        }
                    }

                    // Legacy OldColumns, when present, later replace the configured source columns
                    // of every DataSourceStep loaded below, and all of those steps share this one
                    // list.
                    MirandaList<FactColumn> oldFactColumns = null;
                    XmlNodeList xll = objXmlEleDataSet.SelectNodes("./OldColumns/Column");
                    if (xll != null && xll.Count > 0)
                    {
                        oldFactColumns = new MirandaList<FactColumn>();
                        foreach (XmlNode xel in xll)
                        {
                            FactColumn objFC = FactColumn.NewFactColumn(((XmlElement)xel).Attributes["CalcType"]);
                            objFC.ParentFactName = this.Name;
                            objFC.Load((XmlElement)xel);
                            oldFactColumns.Add(objFC);
                        }
                    }

                    if (objXmlEleDataSet.SelectNodes("./LastRefreshedFactColumns/Column") != null)
                    {
                        XmlNodeList nl = objXmlEleDataSet.SelectNodes("./LastRefreshedFactColumns/Column");
                        foreach (XmlNode node in nl)
                        {
                            FactColumn fc = FactColumn.NewFactColumn(((XmlElement)node).Attributes["CalcType"]);
                            fc.ParentFactName = Name;
                            fc.Load((XmlElement)node);
                            LastRefreshedFactColumns.Add(fc);
                        }
                    }

                    // Without a saved baseline, a copy of the current columns becomes the
                    // last-refreshed baseline.
                    if (LastRefreshedFactColumns.Count == 0)
                        LastRefreshedFactColumns = FactColumns.CloneCopy();

                    if (objXmlEleDataSet.SelectNodes("./ResetColumns/Column") != null)
                    {
                        XmlNodeList nl = objXmlEleDataSet.SelectNodes("./ResetColumns/Column");
                        foreach (XmlNode node in nl)
                        {
                            FactColumn objFC = FactColumn.NewFactColumn(((XmlElement)node).Attributes["CalcType"]);
                            objFC.ParentFactName = this.Name;
                            objFC.Load((XmlElement)node);
                            this.OriginalFactColumns.Add(objFC);
                        }
                    }

                    // In this case OriginalFactColumns holds the same column objects as
                    // FactColumns, not clones.
                    if (this.OriginalFactColumns.Count == 0)
                    {
                        //then use final columns and assume no changes have taken place
                        foreach (var fc in this.FactColumns)
                        {
                            this.OriginalFactColumns.Add(fc);
                        }
                    }

                    // Transpose groups get their dataset set before loading and are then handed to
                    // InitialiseTransposeFactColumn.
                    MirandaList<TransposeColumn> objtransposeGroups = new MirandaList<TransposeColumn>();
                    {
                        XmlNodeList transposeGroups = objXmlEleDataSet.SelectNodes("./TransposeColumn");

                        foreach (XmlNode transposeGroup in transposeGroups)
                        {
                            TransposeColumn objtransposeGroup = new TransposeColumn();
                            objtransposeGroup.DataSet = this;
                            objtransposeGroup.Load((XmlElement)transposeGroup);
                            objtransposeGroups.Add(objtransposeGroup);
                        }

                        this.InitialiseTransposeFactColumn(objtransposeGroups);

                        // Entries without InternalName are skipped. Dictionary.Add throws on a
                        // repeated name, and AggregateType must parse as a member of the enum.
                        XmlNodeList dateComponentGroups = objXmlEleDataSet.SelectNodes("./DateComponents/DateComponent");

                        foreach (XmlNode dateComponentGroup in dateComponentGroups)
                        {
                            if (dateComponentGroup.Attributes["InternalName"] != null)
                            {
                                this.DateComponentsAggregateDict.Add(
                                    dateComponentGroup.Attributes["InternalName"].Value.Trim(),
                                    (AggregateType)Enum.Parse(typeof(AggregateType), dateComponentGroup.Attributes["AggregateType"].Value.Trim()));
                            }
                        }

                        //Update Groups - we have a list of groups populated with Ec's and this dataset's factcolumns have been loaded.
                        //We need to go through the list of groups and find this dataset's FactColumns that match the ec references
                        List<StringGroup> stringGroups = new List<StringGroup>();

                        XmlNodeList groups = objXmlEleDataSet.SelectNodes("./Groups/Group");

                        foreach (XmlNode xnGroup in groups)
                        {
                            StringGroup group = new StringGroup();

                            if (xnGroup.Attributes["GroupName"] != null)
                                group.GroupName = xnGroup.Attributes["GroupName"].Value.Trim();
                            else
                                group.GroupName = ((xnGroup["GroupText"].ChildNodes[0] as
                                     XmlCDataSection).Value);

                            // The group's column is found in two hops: first the column whose GUID
                            // equals GroupFactColumnGuid, then the value group column named G-
                            // plus its friendly name, e.g. Region leads to G-Region. If the first
                            // hop fails, nothing is assigned. A group left without a
                            // ValueGroupFactColumn is dropped by InitialiseValueGroupFactColumn.
                            var fc = FactColumns.FirstOrDefault(f => f.GUID.ToString().Equals(xnGroup.Attributes?["GroupFactColumnGuid"].Value.Trim()));
                            if (fc != null)
                            {
                                string grpFcFriendlyName = "G-" + fc.FriendlyName;
                                var grpFactcolumn = FactColumns.FirstOrDefault(f => f.CalcType == CalculationTypes.ValueGroupColumn
                                    && f.FriendlyName == grpFcFriendlyName);
                                group.GroupFactColumn = grpFactcolumn;
                            }

                            // Values are gathered from every Groups/Group/ColumnValues element
                            // whose GroupName attribute equals this group's name, not just from
                            // the children of xnGroup.
                            XmlNodeList valueNodes = objXmlEleDataSet.SelectNodes("./Groups/Group/ColumnValues");

                            foreach (XmlNode valueNode in valueNodes)
                            {
                                if (group.GroupName.Equals(valueNode.Attributes["GroupName"].Value.Trim()))
                                {
                                    group.ColumnValues.Add(valueNode.Attributes["Value"].Value.Trim());
                                }
                            }

                            stringGroups.Add(group);
                        }

                        this.InitialiseValueGroupFactColumn(stringGroups);


                        //numeric date grooups
                        List<NumericDateGroup> numericDateGroups = new List<NumericDateGroup>();

                        XmlNodeList numericDateGroupNodes = objXmlEleDataSet.SelectNodes("./NumericDateGroups/Group ");

                        foreach (XmlNode xnGroup in numericDateGroupNodes)
                        {
                            NumericDateGroup group = new NumericDateGroup();

                            if (xnGroup.Attributes["GroupName"] != null)
                                group.GroupName = xnGroup.Attributes["GroupName"].Value.Trim();
                            else
                                group.GroupName = ((xnGroup["GroupText"].ChildNodes[0] as
                                     XmlCDataSection).Value);

                            if (xnGroup.Attributes["GroupGuid"] != null)
                                group.GroupGuid = new Guid(xnGroup.Attributes["GroupGuid"].Value);

                            if (xnGroup.Attributes["MinDisplayValue"] != null)
                                group.MinDisplayValue = xnGroup.Attributes["MinDisplayValue"].Value;

                            if (xnGroup.Attributes["RuleType"] != null)
                                group.RuleType = (NumericDateGroup.RuleTypes)Enum.Parse(typeof(NumericDateGroup.RuleTypes), xnGroup.Attributes["RuleType"].Value);

                            // MinValue and MaxValue are required attributes; calling Trim on a
                            // missing one throws.
                            group.MinValue = xnGroup.Attributes["MinValue"].Value.Trim();

                            group.MaxValue = xnGroup.Attributes["MaxValue"].Value.Trim();

                            group.InValuesList = new List<string>();

                            // In and not-in values are selected by GroupGuid, so this group's
                            // lists come from every Group element carrying the same GUID.
                            XmlNodeList inValueNodes = objXmlEleDataSet.SelectNodes
                                    ("./NumericDateGroups/Group[@GroupGuid='" + group.GroupGuid.ToString() + "']/InValuesList");

                            foreach (XmlNode addNode in inValueNodes)
                            {
                                group.InValuesList.Add(addNode.Attributes["Value"].Value.Trim());
                            }

                            group.NotInValuesList = new List<string>();

                            XmlNodeList notInValueNodes = objXmlEleDataSet.SelectNodes
                                    ("./NumericDateGroups/Group[@GroupGuid='" + group.GroupGuid.ToString() + "']/NotInValuesList");

                            foreach (XmlNode notInValueNode in notInValueNodes)
                            {
                                group.NotInValuesList.Add(notInValueNode.Attributes["Value"].Value.Trim());
                            }

                            // Numeric groups link directly to the value group column whose
                            // SourceColumnGuid equals GroupFactColumnGuid. The && ensures that the
                            // cast runs only on value group columns.
                            var fc = FactColumns.FirstOrDefault(f => f.CalcType == CalculationTypes.ValueGroupColumn &&
                                ((ValueGroupFactColumn)f).SourceColumnGuid.ToString().Equals(xnGroup.Attributes["GroupFactColumnGuid"].Value.Trim()));
                            if (fc != null)
                            {
                                group.GroupFactColumn = fc;
                            }

                            numericDateGroups.Add(group);
                        }

                        this.InitialiseValueGroupFactColumn(numericDateGroups);

                        // Each custom hierarchy column collects its children by GUID from
                        // FactColumns and then points NextHierarchyColumn at its first child.
                        var HierarchyColumns = lstTranspose.OfType<HierarchyFactColumn>().ToList();
                        foreach (var ffc in HierarchyColumns)
                        {
                            foreach (var guid in ffc.getHierarchyColumnsGuid())
                            {
                                var fc = FactColumns.findColumnByGuid(guid);
                                ffc.AddChildHierarchyColumn(fc);
                            }
                            ffc.NextHierarchyColumn = ffc.GroupedColumnList[0];
                            ffc.NextHierarchyColumnName = ffc.NextHierarchyColumn.Name;
                        }

                        // A saved SampleStep replaces the one made by the constructor; otherwise
                        // that default stays.
                        XmlElement xeSample = (XmlElement)objXmlEleDataSet.SelectSingleNode("./SampleStep");
                        if (xeSample != null)
                        {
                            SamplingTask = new SampleStep();
                            SamplingTask.Load(xeSample);
                        }

                        // Steps are created from element names, and MergeJoin and MergeJoinStep
                        // both give a MergeJoinStep. Unknown names are skipped without using up a
                        // number, so nStep runs 1, 2, 3 over the recognised steps in document
                        // order. ParentDataSet is set before the step's own Load, and adding the
                        // step to StepList triggers StepList_ItemAdded.
                        int nStep = 1;
                        foreach (XmlNode xnlStepsGroup in objXmlEleDataSet.SelectNodes("./Steps"))
                        {
                            foreach (XmlNode xeDataSetStep in xnlStepsGroup.ChildNodes)
                            {
                                DataStep newstp = null;

                                switch (xeDataSetStep.Name)
                                {
                                    case "DataSourceStep":
                                        newstp = new DataSourceStep();
                                        break;
                                    case "MergeUnionStep":
                                        newstp = new MergeUnionStep();
                                        break;
                                    case "MergeJoinStep":
                                        newstp = new MergeJoinStep();
                                        break;
                                    case "MergeJoin":
                                        newstp = new MergeJoinStep();
                                        break;
                                    case "ValidateStep":
                                        newstp = new ValidateStep();
                                        break;
                                    case "TransformStep":
                                        newstp = new TransformStep();
                                        break;
                                    case "FilterStep":
                                        newstp = new FilterStep();
                                        break;
                                }

                                if (newstp != null)
                                {
                                    newstp.nStep = nStep++;
                                    newstp.ParentDataSet = this;
                                    newstp.Load((XmlElement)xeDataSetStep);
                                    this.StepList.Add(newstp, new MirandaItemProperties { selected = newstp.IsSelected });

                                    if ((newstp as DataSourceStep) != null && oldFactColumns != null)
                                    {
                                        ((DataSourceStep)newstp).FactColumnsSourceConfigured = oldFactColumns;
                                    }
                                }
                            }
                        }

                        XmlElement xeDataSourceFilter;
                        //This attribute introduced to keep backward compability. Previously Filter node under the DataSourceFilter node didn't have the FilterStep node. Later while integration with calculation editor production team integrated calculation editor for the filter node and filter node was updated.
                        //So backward computability came into consideration.
                        if (objXmlEleDataSet.SelectSingleNode("./DataSourceFilter/FilterStep") != null)
                            xeDataSourceFilter = (XmlElement)objXmlEleDataSet.SelectSingleNode("./DataSourceFilter/FilterStep");
                        else
                            xeDataSourceFilter = (XmlElement)objXmlEleDataSet.SelectSingleNode("./DataSourceFilter");
                        // Whichever element was found, the newer FilterStep child or the
                        // DataSourceFilter element itself, is passed to the filter loader.
                        if (xeDataSourceFilter != null)
                        {
                            objDataSourceFilter.LoadFilterInfoFromXML(xeDataSourceFilter);
                        }
                    }
                }

                MirandaLogger.LogDebug("DataSetFact.Load() [end]");
            }
            catch (Exception exce)
            {
                MirandaLogger.LogError("DataSetFact.Load() [error]", exce);
                throw;
            }
        }

        public void ClearDependentDataSets()
        {
            this.m_dependsOnDataSets.Clear();
        }

        public void AddToDependentDataSets(string dataSetName)
        {
            // The duplicate check is case-sensitive, so Sales and sales would both be kept.
            if (!this.m_dependsOnDataSets.Contains(dataSetName))
                this.m_dependsOnDataSets.Add(dataSetName);
        }

        /// <summary>
        /// Drops the dependency on dataSetName only when nothing still uses it. It is kept when any
        /// merge step names that dataset as its secondary. It is also kept when a value-mapped
        /// column looks values up in it, through its domain column's lookup table or its own,
        /// compared by that dataset's friendly name. useLastStepColumns picks whether the columns
        /// come from GetLastStepOutput or FactColumnsConfigured. The isDependent flag stays true
        /// only while no use has been found.
        /// </summary>
        public void RemoveDependencyOfDataSet(string dataSetName, bool useLastStepColumns)
        {
            // Check that an earlier step for a merge, doesnt contain hte dataset, if it isnt
            // and the last step doesnt contain the dataset then remove the dependency
            bool isDependent = true;
            List<MergeStep> mergeSteps = (from step in StepList.Keys.Cast<DataStep>()
                                          where step.Type == DataSetFactStepType.MergeUnion ||
                                          step.Type == DataSetFactStepType.MergeJoin
                                          select step as MergeStep).ToList<MergeStep>();


            foreach (MergeStep mergeStep in mergeSteps)
            {
                if (mergeStep.SecondaryDatasetFact == dataSetName)
                {
                    isDependent = false;
                    break;
                }
            }

            MirandaList<FactColumn> fcList = useLastStepColumns ?
                                                    GetLastStepOutput() :
                                                    FactColumnsConfigured;

            foreach (FactColumn fc in fcList)
            {
                if (fc.MappedDomainColumn != null &&
                    fc.MappedDomainColumn.ValueMappingType == Enums.MappingType.ValueMapped &&
                    fc.MappedDomainColumn.LoopupTable != null &&
                    fc.MappedDomainColumn.LoopupTable.MappingDataSet ==
                        ParentDataSheet.getDatasetFriendlyNameByName(dataSetName))
                {
                    isDependent = false;
                    break;
                }
                else if (fc.MappingType == Enums.MappingType.ValueMapped &&
                    fc.LookupTable != null && fc.LookupTable.MappingDataSet == ParentDataSheet.getDatasetFriendlyNameByName(dataSetName))
                {
                    isDependent = false;
                    break;
                }
            }
            if (isDependent)
                this.m_dependsOnDataSets.Remove(dataSetName);
        }

        /// <summary>
        /// Update steps if modified dataset is used in any other dataset.
        /// </summary>
        /// <param name="oldDSName">Old Dataset Name(before updation while editing)</param>
        private void UpdateDatsetNameUsedInSteps(string oldDSName)
        {
            foreach (DataSetFact dsFact in ParentDataSheet.DataSets.Keys)
            {
                foreach (DataStep tsStep in dsFact.Steps)
                {
                    switch (tsStep.Type)
                    {
                        case DataSetFactStepType.MergeUnion:
                        case DataSetFactStepType.MergeJoin:
                            {
                                if (tsStep.SecondaryDatasetName == oldDSName)
                                    tsStep.SecondaryDatasetName = this.FriendlyName;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each {old name} token with {new name} in the workbook's current refresh log
        /// file. Any exception, such as a missing file, is swallowed, and an empty file is left
        /// untouched.
        /// </summary>
        private void UpdateRefreshLog(string oldDSName)
        {
            try
            {
                string currentRefreshStr = File.ReadAllText(ParentDataSheet.ParentWorkBook.RefreshLog.CurrentRefreshFilePath);
                if (!string.IsNullOrEmpty(currentRefreshStr))
                {
                    currentRefreshStr = currentRefreshStr.Replace("{" + oldDSName + "}", "{" + this.FriendlyName + "}");
                    File.WriteAllText(ParentDataSheet.ParentWorkBook.RefreshLog.CurrentRefreshFilePath, currentRefreshStr);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gate for most dataset events: nothing is raised while IgnoreEvents is true or no handler
        /// is attached.
        /// </summary>
        private void InvokeDataSetFactEvent(DataSetFactEvent dsfe)
        {
            if (dsfe != null && !IgnoreEvents)
            {
                DataSetFactEventArgs args = new DataSetFactEventArgs(this);
                dsfe(this, args);
            }
        }

        /// <summary>
        /// Forwards an item update on the view-configured list as FactColumnUpdate. Column is
        /// filled only when the event object is a FactColumn. OnFCRemoved below does the same for
        /// removals.
        /// </summary>
        public void OnFCModified(object sender, MirandaListEventsArgs e)
        {
            if (this.FactColumnUpdate != null)
            {
                DataSetFactColumnEventArgs args = new DataSetFactColumnEventArgs();
                args.DataSet = this;

                if (e.EventObject is FactColumn)
                    args.Column = (FactColumn)e.EventObject;

                this.FactColumnUpdate(this, args);
            }
        }

        public void OnFCRemoved(object sender, MirandaListEventsArgs e)
        {
            if (this.FactColumnRemoved != null)
            {
                DataSetFactColumnEventArgs args = new DataSetFactColumnEventArgs();
                args.DataSet = this;

                if (e.EventObject is FactColumn)
                    args.Column = (FactColumn)e.EventObject;

                this.FactColumnRemoved(this, args);
            }
        }

        /// <summary>
        /// Besides forwarding the addition as FactColumnAdded, it subscribes to the added column's
        /// own Update event so that later edits of that column are reported as FactColumnUpdate.
        /// When no FactColumnAdded handler is attached, nothing happens, and the column
        /// subscription is skipped as well.
        /// </summary>
        public void OnFCAdded(object sender, MirandaListEventsArgs e)
        {
            if (this.FactColumnAdded != null)
            {
                DataSetFactColumnEventArgs args = new DataSetFactColumnEventArgs();
                args.DataSet = this;

                if (e.EventObject is FactColumn)
                {
                    args.Column = (FactColumn)e.EventObject;
                    args.Column.Update += delegate (object a, FactColumnUpdateEventArgs b)
                    {
                        if (this.FactColumnUpdate != null)
                        {
                            DataSetFactColumnEventArgs args2 = new DataSetFactColumnEventArgs();
                            args2.DataSet = this;

                            if (e.EventObject is FactColumn)
                                args2.Column = (FactColumn)e.EventObject;

                            this.FactColumnUpdate(this, args);
                        }
                    };
                }

                this.FactColumnAdded(this, args);
            }
        }

        /// <summary>
        /// Removes OnFCListChangedHandler from the configured list. This detaches the earlier
        /// subscription only while that field still refers to the same target and method.
        /// </summary>
        public void ClearSourceConfiguredFactColumnsEvents()
        {
            if (m_FactColumnsConfigured != null)
            {
                m_FactColumnsConfigured.ItemAdded -= OnFCListChangedHandler;
                m_FactColumnsConfigured.ItemRemoved -= OnFCListChangedHandler;
                m_FactColumnsConfigured.ItemUpdate -= OnFCListChangedHandler;
            }
        }

        /// <summary>
        /// Subscribing while OnFCListChangedHandler is null attaches nothing, which is why the
        /// constructor and Clone create the handler first.
        /// </summary>
        public void SubscribeSourceConfiguredFactColumnsEvents()
        {
            if (m_FactColumnsConfigured != null)
            {
                m_FactColumnsConfigured.ItemAdded += OnFCListChangedHandler;
                m_FactColumnsConfigured.ItemRemoved += OnFCListChangedHandler;
                m_FactColumnsConfigured.ItemUpdate += OnFCListChangedHandler;
            }
        }

        /// <summary>
        /// Pairs with SubscribeViewConfiguredFactColumnsEvents; the FactColumnsViewConfigured
        /// setter calls both around the swap.
        /// </summary>
        public void ClearViewConfiguredFactColumnsEvents()
        {
            if (m_FactColumnsViewConfigured != null)
            {
                m_FactColumnsViewConfigured.ItemAdded -= OnFCAdded;
                m_FactColumnsViewConfigured.ItemRemoved -= OnFCRemoved;
                m_FactColumnsViewConfigured.ItemUpdate -= OnFCModified;
            }
        }

        public void SubscribeViewConfiguredFactColumnsEvents()
        {
            if (m_FactColumnsViewConfigured != null)
            {
                m_FactColumnsViewConfigured.ItemAdded += OnFCAdded;
                m_FactColumnsViewConfigured.ItemRemoved += OnFCRemoved;
                m_FactColumnsViewConfigured.ItemUpdate += OnFCModified;
            }
        }

        private void StepList_ItemSelectedChanged(object sender, MirandaListEventsArgs e)
        {
            // Copies the selected flag held by StepList into the step object.
            DataStep objDataStep = GetDataStepFromEventObject(e.EventObject);
            if (objDataStep != null)
                objDataStep.IsSelected = this.StepList[objDataStep].selected;
        }

        /// <summary>
        /// On removal, the step loses its parent link and handlers, and the dataset is marked stale
        /// in the IMDB. The remaining steps are renumbered from 1 in collection order, and each is
        /// enabled only when its configuration is still valid. Finally every remaining step is told
        /// which step was deleted. For example, removing the second of four steps renumbers the
        /// rest 1, 2, 3.
        /// </summary>
        private void StepList_ItemRemoved(object sender, MirandaListEventsArgs e)
        {
            DataStep objDataStep = GetDataStepFromEventObject(e.EventObject);

            if (objDataStep != null)
            {
                objDataStep.ParentDataSet = null;
                objDataStep.OnUpdate -= step_OnUpdate;
                objDataStep.OnConfiguredChanged -= step_OnConfiguredChanged;
                objDataStep.OnRefreshChanged -= step_OnRefreshChanged;

                RefreshStatus = Enums.RefreshStatus.StaleDataInIMDB;

                // If steps after this changes validity, then update
                for (int stepCount = 0; stepCount < StepList.Count; stepCount++)
                {
                    StepList.ElementAt(stepCount).Key.nStep = stepCount + 1;
                    DataStep tmp = StepList.ElementAt(stepCount).Key;
                    tmp.IsEnabled = StepList.ElementAt(stepCount).Key.IsConfigurationValid;
                }

                foreach (var st in StepList)
                    st.Key.OnDataStepDeleted(objDataStep);
            }
        }

        /// <summary>
        /// Broadcasts a modification to every step, including the modified one.
        /// </summary>
        public void OnDataStepModified(DataStep step)
        {
            foreach (var st in StepList)
                st.Key.OnDataStepModified(step);
        }

        /// <summary>
        /// Raises EVToggleViewState with a third argument of false, if anyone listens.
        /// </summary>
        public void ToggleViewsOnDatasetEdit(bool state, bool updatedata)
        {
            EVToggleViewState?.Invoke(state, updatedata, false);
        }

        /// <summary>
        /// Wires a newly added step to this dataset: it sets the parent link, copies the current
        /// IgnoreEvents value and attaches handlers for update, configuration, refresh and enabled
        /// changes. Then both statuses are recomputed from all steps.
        /// </summary>
        private void StepList_ItemAdded(object sender, MirandaListEventsArgs e)
        {
            DataStep objDataStep = GetDataStepFromEventObject(e.EventObject);

            if (objDataStep != null)
            {
                objDataStep.ParentDataSet = this;
                objDataStep.IgnoreEvents = IgnoreEvents;
                objDataStep.OnUpdate += step_OnUpdate;
                objDataStep.OnConfiguredChanged += step_OnConfiguredChanged;
                objDataStep.OnRefreshChanged += step_OnRefreshChanged;
                objDataStep.OnEnabledChanged += step_OnEnabledChanged;

                SetRefreshStatusFromSteps();
                SetConfiguredStatusFromSteps();
            }
        }

        /// <summary>
        /// Enabled, configured and refresh changes in a step recompute the matching dataset status,
        /// while a general step update only marks the dataset modified.
        /// </summary>
        private void step_OnEnabledChanged(object sender, DataStepEventArgs e)
        {
            SetConfiguredStatusFromSteps();
        }

        private void step_OnRefreshChanged(object sender, DataStepEventArgs e)
        {
            SetRefreshStatusFromSteps();
        }

        private void step_OnConfiguredChanged(object sender, DataStepEventArgs e)
        {
            SetConfiguredStatusFromSteps();
        }

        private void step_OnUpdate(object sender, DataStepEventArgs e)
        {
            IsModified = true;
        }

        /// <summary>
        /// Event objects are either the step itself or a key/value pair read by reflection. In a
        /// pair the step is taken from Key, and a Key that is not a step gives null.
        /// </summary>
        private DataStep GetDataStepFromEventObject(object e)
        {
            if (e is DataStep)
                return e as DataStep;

            // An object that is neither a step nor has a public Key property makes GetProperty
            // return null, and the call then throws.
            Type t = e.GetType();
            object key = t.GetProperty("Key").GetValue(e, null);
            return key as DataStep;
        }
    }
}
