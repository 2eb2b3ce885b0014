/*
 * Holds the model state of one analytics view: the datasets it draws on, a Filter per dataset, the
 * joins between datasets, a per-view column cache mirrored into the workbook's IMDDB, and an
 * undo/redo history of XML snapshots capped at five entries. Chart views (ChartViewBase) route
 * datasets, joins and filters through a DBSession, while other views keep them in DataSets,
 * _viewJoinColl and objFilterClass keyed by dataset name. A filter added or removed on one dataset
 * is copied to datasets sharing that column and pushed as shared filter facts to joined datasets.
 * Each filter is handed to IMDDB through SetObjClassFilter and SetFilterRemoveState before
 * GetActiveFilterFact. UI reactions such as quick-filter refresh, rollups and view toggling are
 * only requested through events, and subclasses supply XML serialization and column selection
 * through the abstract members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CDT = System.Collections.Specialized;
using System.ComponentModel;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.DataSession;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Base for every view model; deriving from MarshalByRefObject lets instances be used by
    /// reference across application domains, and Dispose releases the view's IMDDB column cache
    /// entries and its mapped URL.
    /// </summary>
    public abstract class ViewDataBase : MarshalByRefObject, IDisposable
    {
        #region Events
        /// <summary>
        /// Raised by RefreshQF after a filter is added, removed, reset or undone, carrying the
        /// column, the session and whether the filter was removed.
        /// </summary>
        public event RefreshQFPane EVRefreshQFPane;
        public event AddRollup EVCreateRollup;
        public event InvokeRollup EVInvokeRollup;
        public event SetChartHandler SetAggOptionForChartCol;
        /// <summary>
        /// Raised by BindDatasetsToView with a WebUIArgs that wraps the datasets to show.
        /// </summary>
        public event ViewDataBase.RequestUIUpdateDelegate AddDatasetsToView;
        public event InvokeFilterDialog EVInvokeFilter;
        public event ToggleViewState EVToggleViewState;
        /// <summary>
        /// A public delegate field rather than an event, so outside code may assign or invoke it
        /// directly; the Name setter raises it with the name as it was before the change.
        /// </summary>
        public ViewDataBase.ViewDataBaseEvent NameChanged;
        #endregion Events

        #region Delegates
        public delegate void ViewDataBaseEvent(object sender, ViewDataBaseEventArgs args);
        public delegate void AddRollup(FactColumn sourceFc, List<string> columnValues, string dropColumnGuid);
        public delegate void InvokeFilterDialog(FactColumn fc, string str);
        public delegate bool InvokeRollup(FactColumn fc);
        public delegate void RefreshQFPane(FactColumn fc, DBSession dbsession, bool remove, bool updateDBList);
        public delegate void RequestUIUpdateDelegate(object sender, WebUIArgs e);
        public delegate void SetChartHandler(object sender, AggOptionArgs e);

        #endregion



        #region Declaration
        /// <summary>
        /// Columns not bound to any dataset; HasUnboundColumns only checks whether this list has
        /// any entries.
        /// </summary>
        private MirandaList<FactColumn> _unboundColumns = new MirandaList<FactColumn>();
        /// <summary>
        /// Columns this view has registered with IMDDB, keyed by
        /// FactColumnExtensions.ColumnCacheKey and holding clones; UpdateColumnCache keeps it in
        /// step with the selection and the dispose path empties it.
        /// </summary>
        private readonly MirandaDictionary<string, FactColumn> m_viewColumnCached = new MirandaDictionary<string, FactColumn>();
        public MirandaCollection<FactColumn, MirandaItemProperties> UndoFilterList = new MirandaCollection<FactColumn, MirandaItemProperties>();
        /// <summary>
        /// Filters of non-chart views, one per dataset name; CreateFilterInstance adds or replaces
        /// an entry and UpdateFiltersOnDatasetRemove drops it.
        /// </summary>
        public Dictionary<string, Filter> objFilterClass = new Dictionary<string, Filter>();
        public ViewJoinSetting JoinSettings = new ViewJoinSetting();
        /// <summary>
        /// Joins used by non-chart views; for chart views ViewJoinSettingColl returns the session's
        /// JoinSettings instead of this field.
        /// </summary>
        private ViewJoinCollection _viewJoinColl = new ViewJoinCollection();
        public PrintSettings PrintOptions = new PrintSettings();

        private string m_dataSetFactName;
        private string m_SelectedQF;
        /// <summary>
        /// New for every instance and passed to SetViewFilterFact whenever CreateFilterInstance
        /// builds a Filter, so filters made before ViewGuid is reassigned received the earlier
        /// value.
        /// </summary>
        private Guid m_Guid = Guid.NewGuid();
        private string m_Name;
        private string _displayName;
        private Workbook m_CurrentWorkbook;
        private bool _isTabNameChanged;
        /// <summary>
        /// Datasets added on top of the primary DataSetFact; an empty list makes ViewType
        /// SingleDataset and makes UpdateFiltersOnFilterAdd and UpdateFiltersOnFilterRemove return
        /// at once.
        /// </summary>
        private List<DataSetFact> m_datasets = new List<DataSetFact>();
        public DataSetFact m_DataSetFact;
        private MirandaList<FactColumn> _SelectedColumns;
        private Enums.DataSheetType _viewDataSheetType;
        private string _thumbnailName;
        private string _mappedUrl = string.Empty;
        public bool IsFullExpand = false;
        private bool m_IsModified;
        private bool m_isViewDataChanged;
        private Boolean _allowEntryToStack = true;
        private List<DBSession> _DBSessions = new List<DBSession>();
        private DBSession _activeDBSession;
        /// <summary>
        /// Saved alongside each undo or redo snapshot and restored with it; starts as "-1".
        /// </summary>
        private string _schemaState = "-1";
        /// <summary>
        /// Undo and redo stacks of ViewHistory entries, each kept at no more than five by
        /// AddToUndoLog and AddToRedoLog.
        /// </summary>
        private MirandaList<ViewHistory> _viewUndoLogs = new MirandaList<ViewHistory>();
        private MirandaList<ViewHistory> _viewRedoLogs = new MirandaList<ViewHistory>();
        private bool _isHidden;
        private string _stylesfilepath;
        public Dictionary<string, Filter> UndoOrRedoReferenceActionFilter = new Dictionary<string, Filter>();
        #endregion


        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check, until
        /// UnSubscribeUIEvents sets it to null.
        /// </summary>
        public virtual event RequestUIUpdateDelegate RequestUIUpdate = delegate { };


        #region Properties
        public MirandaList<FactColumn> UnboundColumns
        {
            get { return _unboundColumns; }
            set { _unboundColumns = value; }
        }

        /// <summary>
        /// fact name on which filter is to be applied so as to
        /// get all the rows based off filter for the given fact.
        /// </summary>
        public string DataSetFactName
        {
            get { return m_dataSetFactName; }
            protected set { m_dataSetFactName = value; }
        }
        public string SelectedQF
        {
            get { return m_SelectedQF; }
            set { m_SelectedQF = value; }
        }
        /// To support evaluation mode.What is view in analytics is 
        /// equivalent to report in evaluation mode.
        /// Example of Name : XYZ Report1,ABC Report2.
        public string Name
        {
            get { return m_Name; }
            set
            {
                // An unchanged value returns here without touching DisplayName or raising
                // NameChanged.
                if (m_Name != value)
                {
                    string prevName = m_Name;
                    m_Name = value;
                    // Any new Name also overwrites DisplayName, so a custom display name has to be
                    // set after Name.
                    this._displayName = m_Name;
                    if (NameChanged != null)
                        NameChanged(this, new ViewDataBaseEventArgs(this, prevName));
                }
            }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public Workbook CurrentWorkbook
        {
            get { return m_CurrentWorkbook; }
            set { m_CurrentWorkbook = value; }

        }
        public IIMDBInterface IMDDB
        {
            // Read through CurrentWorkbook on every access, so it throws while no workbook is
            // assigned; AddDefaultDBSession and every IMDDB call in this class rely on it.
            get { return CurrentWorkbook.IMDDB; }
        }
        public DataSheet ProjectDataSheet
        {
            get { return CurrentWorkbook.DataSheet; }
        }



        public bool isTabNameChanged
        {
            get { return _isTabNameChanged; }
            set { _isTabNameChanged = value; }
        }
        public DataSetFact DataSetFact
        {
            get { return m_DataSetFact; }
            set
            {
                // A non-null dataset becomes the primary one: its name is recorded and, when a
                // session exists, the first session's datasets are cleared and replaced by it.
                if (value != null)
                {
                    DataSetFactName = value.Name;

                    // Only DBSessions[0] is kept in step here, whatever ActiveDBSession points to.
                    if (DBSessions.Count > 0)
                    {
                        
                            DBSessions[0].RemoveAllDataSets();
                        
                        DBSessions[0].AddDataset(value);
                    }
                }
                else
                {
                    DataSetFactName = string.Empty;
                    // m_DataSetFact still holds the outgoing dataset at this point because the
                    // field is assigned only at the end, which lets the first session drop it.
                    if (DBSessions.Count > 0 && this.m_DataSetFact != null)
                    {
                        DBSessions[0].RemoveDataset(this.m_DataSetFact);
                    }
                }
                m_DataSetFact = value;



            }

        }
        public List<DataSetFact> DataSets
        {
            get { return m_datasets; }
            set { m_datasets = value; }
        }

        public List<string> AddedDataSets
        {
            // Lists the primary dataset's name first, then the names of DataSets in insertion
            // order; DataSetFact has to be set before this is read.
            get
            {
                List<string> strTable = new List<string>();
                strTable.Add(this.DataSetFact.Name);
                foreach (DataSetFact ds in DataSets)
                {
                    strTable.Add(ds.Name);
                }
                return strTable;
            }
        }

        public List<DataSetFact> AllDatasets
        {
            get
            {
                // Chart views take their datasets from the default session; other views return the
                // primary dataset (when set) followed by DataSets, giving a fresh list each call.
                if (this is ChartViewBase)
                    return DefaultDBSession.Datasets;
                else
                {
                    var allDs = new List<DataSetFact>();
                    if (DataSetFact != null)
                        allDs.Add(DataSetFact);
                    allDs.AddRange(DataSets);
                    return allDs;
                }
            }
        }

        /// <summary>
        /// This method gets the shared column used to add filter in a dataset.
        /// This is required in case we add filter on a shared column in a dataset
        /// and then try to add filter on a table to which is joined to source table.
        /// In this case the current join with table will expect the renamed column to be used
        /// in the target dataset, which will fail if the filter on the shared column is added in a dataset.
        /// </summary>
        /// <param name="fc"></param>
        /// <returns></returns>
        public FactColumn GetSharedColumn(FactColumn fc)
        {
            // Scans AllDatasets in order and returns the first column whose InternalName matches,
            // or null when none does; when several datasets share the internal name the earliest
            // one in that order wins.
            FactColumn sharedFc = null;
            foreach (var ds in AllDatasets)
            {
                sharedFc = ds.FactColumns.FirstOrDefault(f => f.InternalName == fc.InternalName);
                if (sharedFc != null)
                    break;
            }
            return sharedFc;
        }
        public Guid ViewGuid
        {
            get { return m_Guid; }
            set
            {
                m_Guid = value;
            }
        }

        public MirandaList<FactColumn> SelectedColumns
        {
            get { return _SelectedColumns; }
            set { _SelectedColumns = value; }
        }

        /// <summary>
        /// flag indicating whether the view has to be re-rendered 
        /// considering any calculation changes.
        /// </summary>
        public bool UpdateData { get; set; }

        /// <summary>
        /// indicates the type of View,i.e, whether the view is a report based on individual table
        /// or based on multiple related tables in Evaluation mode.
        /// </summary>
        public Enums.ViewType ViewType
        {
            get
            {
                // DataSets holds only the extra datasets, so one extra already yields
                // MultipleDataset, while the primary alone yields SingleDataset.
                if (DataSets.Count == 0)
                    return Enums.ViewType.SingleDataset;
                return Enums.ViewType.MultipleDataset;
            }
        }

        public Enums.DataSheetType ViewDataSheetType
        {
            get { return _viewDataSheetType; }
            set { _viewDataSheetType = value; }
        }

        public string ThumbnailName
        {
            get { return _thumbnailName; }
            set { _thumbnailName = value; }
        }

        public Dictionary<FactColumn, FilterParameters> FilterValues { get; set; }

        public ViewJoinCollection ViewJoinSettingColl
        {
            get
            {
                // Chart views keep joins in the default session, so writes through the setter only
                // affect non-chart views.
                if (this is ChartViewBase)
                    return DefaultDBSession.JoinSettings;
                return _viewJoinColl;
            }
            set
            {
                _viewJoinColl = value;
            }
        }

        public bool IsModified
        {
            get { return m_IsModified; }
            set
            {
                // Setting true marks the workbook modified as well; setting false clears only this
                // view's flag and leaves the workbook flag as it was.
                m_IsModified = value;
                if (value && CurrentWorkbook != null)
                    CurrentWorkbook.IsModified = true;
            }
        }

        public bool IsViewDataChanged
        {
            get { return m_isViewDataChanged; }
            set { m_isViewDataChanged = value; }
        }
        public bool HasUnboundColumns
        {
            get
            {
                return UnboundColumns.Count > 0;
            }
        }

        public string MappedUrl
        {
            get { return _mappedUrl; }
            set
            {
                _mappedUrl = value;
            }
        }

        public List<DBSession> DBSessions
        {
            get { return _DBSessions; }
            set { _DBSessions = value; }
        }

        public DBSession DefaultDBSession
        {
            // Creates the first session on demand (which needs CurrentWorkbook for IMDDB), then
            // prefers ActiveDBSession and falls back to the first session.
            get { if (_DBSessions.Count == 0) AddDefaultDBSession(); if (ActiveDBSession != null) return ActiveDBSession; else return _DBSessions[0]; }
        }

        public DBSession ActiveDBSession
        {
            get { return _activeDBSession; }
            set { _activeDBSession = value; }
        }

        public bool IsHidden
        {
            get { return _isHidden; }
            set { _isHidden = value; }
        }

        public string StylesFilePath
        {
            get { return _stylesfilepath; }
            // Every assignment reloads chart styles through ChartStyles.GetChartStyles with the
            // new path, even when the path is unchanged.
            set { _stylesfilepath = value; ChartStyles.GetChartStyles(_stylesfilepath); }
        }

        public Boolean AllowEntryToStack
        {
            // AddToUndoLog holds this false for the duration of its GetXml call and then restores
            // it when it had been true.
            get { return _allowEntryToStack; }
            set { _allowEntryToStack = value; }
        }

        #endregion


        public ViewDataBase()
        {
            // Leaves CurrentWorkbook null and creates no session; DefaultDBSession will add one on
            // first access, so a workbook must be assigned before that.
            IsActionUndoable = false;
            IsHidden = false;
        }

        public ViewDataBase(Workbook ProjectWorkbook)
        {
            IsActionUndoable = false;
            // The workbook is assigned before AddDefaultDBSession because the new DBSession is
            // built from IMDDB, which reads CurrentWorkbook.
            CurrentWorkbook = ProjectWorkbook;
            AddDefaultDBSession();
        }

        #region Sessions

        private void AddDefaultDBSession()
        {
            // Builds the session over the workbook's IMDDB and appends it, so it becomes
            // DBSessions[0] when the list was empty.
            var dbSessionFiltersOnFact = new DBSession(this.IMDDB);
            DBSessions.Add(dbSessionFiltersOnFact);
        }

        #endregion
        #region Methods


        public MirandaList<FactColumn> GetFactColumnsbyDatasetName(string dataSetName)
        {
            MirandaList<FactColumn> columns = new MirandaList<FactColumn>();
            // The dataset is resolved in the workbook's DataSheet rather than in this view, and
            // the result includes date component columns.
            DataSetFact ds = CurrentWorkbook.DataSheet.GetDataSetFactByName(dataSetName);
            var factcol = ds.FactColumnsIncludingDateComponents;
            return factcol;

        }

        public FactColumn GetFactColumnByNameForDataset(string dataSetName, string fcName)
        {
            FactColumn factCol = null;
            // Resolves the name against the workbook-level column list of the named dataset, date
            // components included, through findColumnByName.
            factCol = GetFactColumnsbyDatasetName(dataSetName).findColumnByName(fcName);
            return factCol;

        }

        public FactColumn GetFactColumnByGuidForDataset(string dataSetName, Guid fcGuid)
        {
            FactColumn factCol = null;
            factCol = GetFactColumnsbyDatasetName(dataSetName).findColumnByGuid(fcGuid);
            return factCol;
        }

        public FactColumn GetFactColumnByGuidForDataset(string dataSetName, FactColumn factColumn)
        {
            FactColumn factCol = null;
            factCol = GetFactColumnsbyDatasetName(dataSetName).FindByGUIDANDDateViewOption(factColumn);
            return factCol;
        }
        /// <summary>
        /// Searches the given dataset's own columns first and only then the workbook's copy of that
        /// dataset by name, which also covers its date component columns.
        /// </summary>
        public virtual FactColumn GetFactColumnByDataset(DataSetFact ds, string fcName)
        {
            var fact = ds.FactColumns.findColumnByName(fcName);
            if (fact == null)
            {
                fact = GetFactColumnByNameForDataset(ds.Name, fcName);
            }

            return fact;
        }

        public virtual void AddMappedURL()
        {
        }

        public MirandaList<FactColumn> AllFactColumns()
        {
            var fcColl = new MirandaList<FactColumn>();
            // Chart views read the session's datasets; the local variable keeps one choice for the
            // whole loop.
            List<DataSetFact> datasets = this is ChartViewBase ? DefaultDBSession.Datasets : AllDatasets;

            foreach (var ds in datasets)
            {
                // Loop is introduced so that calc columns defined at project level gets added later 
                // Is needed in the case of conversion of grid to charts
                // Earlier, calc columns defined at project level were showing up in the get column code Template strings which
                // didnt have a reference corresponding column in the these views (this happend in the converted chart views).
                fcColl.AddRange(GetFactColumnsbyDatasetName(ds.Name));
            }
            // Shared join columns, with their date components, are appended after all dataset
            // columns.
            fcColl.AddRange(ViewJoinSettingColl.GetAllSharedColumnsIncludingDateComponents());
            return fcColl;

        }

        /// <summary>
        /// Returns a fresh list each call, so adding to or removing from it does not change the
        /// join settings.
        /// </summary>
        public MirandaList<FactColumn> SharedFactColumns()
        {
            var fcColl = new MirandaList<FactColumn>();
            fcColl.AddRange(ViewJoinSettingColl.GetAllSharedColumnsIncludingDateComponents());
            return fcColl;
        }

        public FactColumn GetRootDateUsingDateComponent(FactColumn fcDateComponent)
        {
            FactColumn fc = null;
            // Components whose ParentFactName is "Shared" belong to join-shared columns, so their
            // root date is searched among SharedFactColumns instead of a dataset.
            if (fcDateComponent.ParentFactName == "Shared")
            {
                fc = SharedFactColumns().FindByGUID(fcDateComponent.GroupRootGuid);
            }
            else
            {
                fc = GetFactColumnsbyDatasetName(fcDateComponent.ParentFactName).FindByGUID(fcDateComponent.GroupRootGuid);
            }
            // A non-empty EditableName on the component is written onto the root column object
            // itself, so the change persists on that column beyond this call.
            if (!string.IsNullOrEmpty(fcDateComponent.EditableName))
            {
                fc.EditableName = fcDateComponent.EditableName;
            }
            return fc;
        }

        /// <summary>
        /// Get the Date Component of the root date of the given column for the required Date Option View. Required when the View is Converted to AnotherView (eg: Grid to Chart.
        /// </summary>
        /// <param name="factcolumn">Date column or one of its date components</param>
        /// <param name="dateOptionView">Required Date Option View</param>
        /// <returns></returns>
        public FactColumn GetDateComponentFromDate(FactColumn factcolumn, DateOptionView dateOptionView)
        {
            // Returns null only when factcolumn is null; otherwise the root is found first and the
            // requested component is taken from its DateComponents.
            FactColumn datecomponent = null;
            FactColumn rootdatecolumn = null;
            if (factcolumn != null)
            {
                if (factcolumn.ParentFactName == "Shared")
                {
                    // A column with DateViewOption None is itself the root date and is found by
                    // its own GUID; a component is resolved through GroupRootGuid.
                    if (factcolumn.DateViewOption == DateOptionView.None)
                        rootdatecolumn = SharedFactColumns().FindByGUID(factcolumn.GUID);
                    else
                        rootdatecolumn = SharedFactColumns().FindByGUID(factcolumn.GroupRootGuid);
                }
                else
                {
                    if (factcolumn.DateViewOption == DateOptionView.None)
                        rootdatecolumn = GetFactColumnsbyDatasetName(factcolumn.ParentFactName).FindByGUID(factcolumn.GUID);
                    else
                        rootdatecolumn = GetFactColumnsbyDatasetName(factcolumn.ParentFactName).FindByGUID(factcolumn.GroupRootGuid);
                }
                // None asks for the root itself; any other option indexes the root's
                // DateComponents, so a root without that component makes the indexer fail.
                if (dateOptionView == DateOptionView.None)
                    datecomponent = rootdatecolumn;
                else
                    datecomponent = rootdatecolumn.DateComponents[dateOptionView];
            }
            return datecomponent;
        }

        public void ChangeCalcualtedColumnReferences(string prevName, string changedName)
        {
            // For every dataset of the view, finds calculated columns whose expressions reference
            // prevName in that dataset and rewrites those references to changedName in the same
            // dataset; AllFactColumns is rebuilt for each dataset.
            foreach (var ds in AllDatasets)
            {
                var expressionColumns = AllFactColumns().GetFactColumnsWithExpressionsThatReferenceThisColumn(prevName, ds.Name);
                foreach (var col in expressionColumns)
                {
                    
                    // Events are detached while the expression is rewritten and
                    // IsCalcualtionUpdated is reset to false; the finally block reattaches them
                    // even if the rewrite throws.
                    try
                    {
                        col.ClearAllEvents();
                        col.ReplaceExpressionReferences(prevName, ds.Name, changedName, ds.Name);
                        col.IsCalcualtionUpdated = false;
                    }
                    finally
                    {
                        col.SubcribeAllEvents();
                    }
                }
            }
        }

        // Identify the right filter
        public virtual Filter GetFilterInstance(FactColumn fc, bool AddNew)
        {
            // Chart views always use the default session's filters; other views key their filters
            // by the column's ParentFactName.
            if (this is ChartViewBase)
            {
                return GetFilterInstance(fc, AddNew, DefaultDBSession);
            }

            string keyDatasetName = fc.ParentFactName;
            return GetFilterInstance(keyDatasetName, AddNew);
        }

        //Overloaded function new code to do include query for filters from different dataset chart filters
        public virtual Filter GetFilterInstance(FactColumn fc, bool AddNew, DBSession dbSession)
        {
            // A null session sends the call back to the two-argument overload, which for chart
            // views retries with DefaultDBSession; that property never returns null, so the calls
            // cannot cycle.
            if (dbSession != null)
            {
                return dbSession.GetFilterInstance(fc, AddNew);
            }
            return GetFilterInstance(fc, AddNew);

        }

        public virtual Filter GetFilterInstance(string keyDatasetName, bool AddNew)
        {
            // Returns the stored filter for the dataset name, creates one only when AddNew is
            // true, and otherwise returns null.
            Filter objFilter = null;
            if (objFilterClass.ContainsKey(keyDatasetName))
            {
                objFilter = objFilterClass[keyDatasetName];
            }
            else if (AddNew)
            {
                objFilter = CreateFilterInstance(keyDatasetName);
            }
            return objFilter;
        }

        public virtual void InitializeFilters()
        {
            // Creates the primary dataset's filter only when no filter exists yet, so calling it
            // again is harmless.
            if (objFilterClass.Count == 0 && DataSetFact != null)
                CreateFilterInstance(DataSetFact.Name);
        }

        public virtual void AddToUndoFilterlist(FactColumn FilterFactCol)
        {
            // Removing first and adding again replaces any earlier entry for the column with fresh
            // MirandaItemProperties.
            if (UndoFilterList.ContainsKey(FilterFactCol))
            {
                UndoFilterList.Remove(FilterFactCol);
            }
            UndoFilterList.Add(FilterFactCol, new MirandaItemProperties());
        }


        public virtual Filter CreateFilterInstance(string KeyDatasetName)
        {
            // The indexer assignment replaces an existing filter for the same dataset name,
            // dropping its conditions; AddDataset calls this for every dataset it adds.
            Filter objFilter = new Filter();
            objFilter.SetViewFilterFact(ViewGuid, KeyDatasetName);
            objFilterClass[KeyDatasetName] = objFilter;
            return objFilter;
        }

        public virtual void OnApplyFilter(string FilterExpression, string stroperator)
        {

        }
        #endregion

        #region Check View Consistency

        /// <summary>
        /// Checks whether Add/Remove column can be performed without invalidating view.
        /// </summary>

        public bool CheckViewConsistency(MirandaList<FactColumn> viewFactColumns, CheckAction action)
        {
            // With one dataset, or with at most one column, no cross-dataset pair exists and the
            // view is consistent.
            if (AllDatasets.Count == 1)
            {
                // No need to check for conistency for a view based on a single dataset
                return true;
            }
            if (viewFactColumns.Count <= 1)
            {
                return true;
            }
            bool result = true;


            // Every ordered pair of non-shared columns is checked, so each pair is visited twice
            // and each column is also paired with itself.
            foreach (FactColumn firstCol in viewFactColumns)
            {
                // Shared Dimensions are internal columns which are not bound to any dataset. So for two fact columns in the same dataset SharedDimesnions are contextually not visible to user, so remove from checking for consistency.
                if (firstCol.ParentFactName != "Shared")
                {
                    foreach (FactColumn secondCol in viewFactColumns)
                    {
                        if (secondCol.ParentFactName != "Shared")
                        {
                            // A column paired with itself (same friendly name and dataset) needs
                            // no join check.
                            if (firstCol.FriendlyName == secondCol.FriendlyName && firstCol.ParentFactName == secondCol.ParentFactName)
                                continue;
                            // Columns of the same dataset never need a join; only pairs from
                            // different datasets are tested.
                            if (firstCol.ParentFactName != secondCol.ParentFactName)
                            {
                                var joinPair = ViewJoinSettingColl.GetJoinPairByDatasets(firstCol.ParentFactName, secondCol.ParentFactName);
                                bool requiredColumnExists = false;
                                if (joinPair != null)
                                {
                                    // A direct join on one column, or a Fixed join, passes without
                                    // further checks; a join on several columns passes when at
                                    // least one of its join columns is in the view.
                                    if (joinPair.JoinColumns.Count != 1 && joinPair.JoinType != ViewDatasetJoinType.Fixed)
                                    {
                                        // Single Join
                                        // Two tables are joined using multiple columns. So if the columns used for join of tables is not present in the view then the view is inconsistent.
                                        foreach (var joincol in joinPair.JoinColumns)
                                        {
                                            // Join columns match by InternalName and must be
                                            // unaggregated, except in ScatterPlot views where
                                            // aggregated columns also count.
                                            if (viewFactColumns.Find(c => c.InternalName == joincol.InternalName && (this is ScatterPlot || c.Aggregate == AggregateType.None)) != null)
                                                requiredColumnExists = true;

                                        }
                                        if (!requiredColumnExists)
                                        {
                                            return false;
                                        }
                                        result = true;
                                    }
                                }
                                else
                                {
                                    // Multilevel Join
                                    List<string> path = _viewJoinColl.GetRelationPath(firstCol.ParentFactName, secondCol.ParentFactName);
                                    // No relation path between the two datasets means they cannot
                                    // be joined, so the view is inconsistent.
                                    if (path.Count == 0)
                                        return false;

                                    // Every hop along the path, including the final one, is
                                    // checked, and each hop must pass on its own. A path of
                                    // length 1 checks no hop, and the flag stays false.
                                    for (int i = 1; i < path.Count; i++)
                                    {
                                        requiredColumnExists = false;
                                        DatasetJoinPair multiLevelJoinpair = _viewJoinColl.GetJoinPairByDatasets(path[i - 1], path[i]);
                                        // A hop over a Fixed join or a single join column passes
                                        // by itself; other hops need an unaggregated join column
                                        // present in the view.
                                        if (multiLevelJoinpair.JoinType == ViewDatasetJoinType.Fixed || multiLevelJoinpair.JoinColumns.Count == 1)
                                        {
                                            requiredColumnExists = true;
                                        }

                                        foreach (var fcj in multiLevelJoinpair.JoinColumns)
                                        {
                                            if (viewFactColumns.Find(c => c.InternalName == fcj.InternalName && c.Aggregate == AggregateType.None) != null) // Comparison of Only internal name so that joincolumn on tables with restated names ie (name_1, name_2) etc are detected 
                                                requiredColumnExists = true;
                                        }
                                        if (!requiredColumnExists)
                                        {
                                            return false;
                                        }
                                    }
                                    if (!requiredColumnExists)
                                    {
                                        return false;
                                    }
                                }

                            }

                        }
                    }
                }
            }
            // For Remove the caller places the column to be removed last in viewFactColumns; it is
            // taken off the caller's list here, so the list is changed by this call.
            if (action == CheckAction.Remove)
            {
                //shared dimensions are internal columns, which is not bound to any columns and not visible to user, so checks for consistency are not required for shared dimensions
                FactColumn fc = viewFactColumns.Last();
                viewFactColumns.Remove(fc);
                // Example: the list ends with a "Shared" column whose InternalName is Region and
                // still holds a dataset column named Region; after removing the shared one the
                // dataset column remains, so the method returns false, and the mirror case applies
                // the other way round.
                if (fc.ParentFactName == "Shared")
                {
                    if (viewFactColumns.FirstOrDefault(f => f.InternalName == fc.InternalName && f.ParentFactName != "Shared") != null)
                    {
                        return false;
                    }
                }
                else
                {
                    if (viewFactColumns.FirstOrDefault(f => f.InternalName == fc.InternalName && f.ParentFactName == "Shared") != null)
                    {
                        return false;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// check if all the join columns specified are available in view.
        /// </summary>
        /// <param name="exp">expression</param>
        /// <param name="viewColumns">view columns</param>
        /// <returns>returns true/false</returns>
        public bool AllJoinColsPresent(string exp, List<FactColumn> viewColumns)
        {
            try
            {
                List<string> colNameList = new List<string>();
                // Rewrites the word Join followed by "(" in any letter case into exactly "Join(",
                // so the IndexOf search below finds it however the user typed it.
                exp = Regex.Replace(exp, "Join" + Regex.Escape("("), "Join(", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
                int joinIndex = exp.IndexOf("Join(");
                // An expression without Join( has no join columns to check and returns true.
                if (joinIndex != -1)
                {
                    // Skipping four characters leaves the text from the opening parenthesis on,
                    // which CustomTrimBothEnds then processes with '(' and ')'.
                    string sub = exp.Substring(joinIndex + 4).Trim();
                    string col = sub.CustomTrimBothEnds('(', ')');
                    string[] spaceSep = col.Split(Convert.ToChar(","));
                    string[] tokens = null;
                    // With two comma-separated parts the column list is the second; with one it is
                    // the whole text; with three or more no list is chosen, the loop throws, and
                    // the catch yields false.
                    if (spaceSep.Length == 2)
                        tokens = spaceSep[1].Split(Convert.ToChar(";"));
                    else if (spaceSep.Length == 1)
                        tokens = spaceSep[0].Split(Convert.ToChar(";"));
                    foreach (string cn in tokens)
                    {
                        // Tokens are compared as they stand with FriendlyName, in an exact,
                        // case-sensitive match.
                        if (viewColumns.Find(f => f.FriendlyName == cn) == null)
                        {
                            return false;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if all formula fields required in the expressions are added in the view
        /// </summary>
        /// <param name="exp">The expression string.</param>
        /// <param name="viewColumns">The view columns.</param>
        /// <returns></returns>
        public bool AllRequiredColumnsPresent(string exp, List<FactColumn> viewColumns)
        {
            // Matches bracketed pairs of the form [dataset].[column], where the first bracket may
            // not contain "(", so an expression holding [A].[B] and [C].[D] yields both pairs.
            string pattern = @"(\[[^\(]*?\]\.\[.*?\])";
            MatchCollection matchedText = Regex.Matches(exp, pattern);
            List<string> columns = new List<string>();

            foreach (Match match in matchedText)
            {
                if (match.Success)
                    columns.Add(match.Groups[0].Value);
            }

            // Only tokens beginning with "[" are taken on.
            var colNameTokens = columns.Where(s => s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase) || s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase)).ToArray();


            List<string> considerdColumns = new List<string>();
            foreach (string col in colNameTokens)
            {
                // Each distinct pair is checked once even if the expression repeats it.
                if (!considerdColumns.Contains(col))
                {
                    considerdColumns.Add(col);
                    // The token is split on "." into a dataset part and a column part, each passed
                    // through CustomTrimBothEnds with the bracket characters.
                    string[] dotSep = col.Split(Convert.ToChar("."));

                    string dsName = dotSep[0].CustomTrimBothEnds('[', ']');
                    string colName = dotSep[1].CustomTrimBothEnds('[', ']');

                    // The dataset part is a friendly name, mapped to the internal dataset name
                    // through the workbook before it is compared with ParentFactName.
                    if (viewColumns.Find(f => f.FriendlyName == colName && f.ParentFactName == CurrentWorkbook.GetDatasetNameByFriendlyName(dsName)) == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region DataSetMgmt

        public virtual void AddDataset(DataSetFact ds)
        {
            // Adds to DataSets and gives the dataset a fresh filter, replacing any filter already
            // stored under its name.
            DataSets.Add(ds);
            CreateFilterInstance(ds.Name);
        }

        public virtual void AddDataset(DataSetFact ds, DatasetJoinPair dsjoinpair)
        {
            // Same as the single-argument overload; the join pair argument is not used by this
            // base version.
            DataSets.Add(ds);
            CreateFilterInstance(ds.Name);
        }

        public Queue<DataSetFact> GetRemovedDatasetsQueue(ViewDataBase viewData, DataSetFact dsRemoved, Queue<DataSetFact> removeQueue)
        {
            // A view with one dataset, or removal of the primary dataset, queues just that
            // dataset; otherwise the passed queue is replaced by the one the join settings build,
            // so its earlier content is not returned.
            if (viewData.AllDatasets.Count == 1)
                removeQueue.Enqueue(dsRemoved);
            else if (viewData.DataSetFact.Name.Equals(dsRemoved.Name))
                removeQueue.Enqueue(dsRemoved);
            else
                removeQueue = viewData.ViewJoinSettingColl.GetRelatedDatasetsToDelete(dsRemoved);
            return removeQueue;
        }


        public virtual void RemoveDataset(DataSetFact dsRemoved)
        {
            //Join Table Chart Issue This for loop is put here to remove all the datasets which have all shared columns with atleast one other dataset and to retain key columns used in joins.
            //If the removed dataset has all its shared columns auto created with one other only dataset then that dataset is to be remove from the viewjoinsetting collection
            List<DataSetFact> relatedDatasets = ViewJoinSettingColl.GetAllRelatedDatasetsByDataset(dsRemoved);
            foreach (DataSetFact ds in relatedDatasets)
            {
                List<DataSetFact> selfdatasets = ViewJoinSettingColl.GetAllRelatedDatasetsByDataset(ds);
                // A related dataset that is linked to nothing else, and is not the primary
                // dataset, is removed first through this same method, which in turn cleans up its
                // own dependants.
                if (selfdatasets.Count == 1 && ds.Name != DataSetFact.Name)
                {
                   RemoveDataset(ds);
                }
            }
            // Join settings are updated before the dataset leaves DataSets.
            ViewJoinSettingColl.UpdateOnDatasetRemoved(dsRemoved);
            DataSets.Remove(dsRemoved);
        }

        public virtual void UpdateViewMetaDataOnDatasetRemove(DataSetFact dsRemoved)
        {
        }

        public virtual int UpdateColumnCache()
        {
            // Takes the subclass's current column selection as the set the cache should hold.
            var newSelctedCols = GetSelectedFactColumns();
            return UpdateColumnCache(newSelctedCols);
        }

        /// <summary>
        /// Update column cache (View Column cache for current view, IMDB Cache is cleared from individual Fact Column Linked to a fact Table
        /// Now IMDB Cache if wiped out completely when there is structure changed in a view
        /// </summary>
        /// <param name="lstFactColumn">Columns that should be in the cache; others are removed from IMDB and from the Cache</param>
        public virtual int UpdateColumnCache(MirandaList<FactColumn> lstFactColumn)
        {
            
            // Return codes: 0 no change, -1 only removals, 1 additions without removals, -2
            // removals followed by exactly one addition; a further addition turns -2 into 1.
            var retVal = 0;
            List<FactColumn> addedColumns = new List<FactColumn>();
            // Columns whose cache key is not yet present are collected before anything changes, so
            // the comparison sees the cache as it was.
            foreach(var col in lstFactColumn)
            {
                var key = FactColumnExtensions.ColumnCacheKey(col);
                if (!m_viewColumnCached.Keys.Contains(key))
                {
                    addedColumns.Add(col);
                }
            }
            //Capture removed columnkeys by comparing the existing selected column key
            //To next sequence to be selected column keys
            var removedCachedKeys = new List<FactColumn>();
            
                // Stale entries are only collected during this scan and removed in the next loop,
                // because changing a dictionary while enumerating it throws.
                foreach (var item in m_viewColumnCached)
                {
                    var found = lstFactColumn.Where(v => FactColumnExtensions.ColumnCacheKey(v) == item.Key);
                    if (found.Count() == 0)
                        removedCachedKeys.Add(item.Value);
                }
            //call the column cache manager to update the IMDB Cache the IMDBPlugin cache will be cleared on complete view Refresh.
            foreach (var fcolremoved in removedCachedKeys)
            {
                // The IMDDB cache entry is dropped before the local entry so the stored clone can
                // still be handed over.
                ColumnCacheRemoveColumn(fcolremoved);
                m_viewColumnCached.Remove(FactColumnExtensions.ColumnCacheKey(fcolremoved));
               
                retVal = -1;
            }
            foreach (var fcoladded in addedColumns)
            {
                // Without an IMDDB only the local entry is recorded.
                if (IMDDB != null)
                {
                    ColumnCacheAddColumn(fcoladded);
                }
                // Clone to make a copy of the fact column so that any change does not directly affect the cached item.
                m_viewColumnCached[FactColumnExtensions.ColumnCacheKey(fcoladded)] = (FactColumn)fcoladded.Clone();

                if (retVal == -1)
                    retVal = -2;
                else
                    retVal = 1;
            }

            return retVal;
        }


        public virtual void ClearAllColumnCache()
        {
            // Goes through the normal, non-forced removal path for every cached column.
            this.ClearAllColumnCache(false);
        }

        public virtual void ClearAllColumnCache(bool forceCachecClear)
        {
            // Releases every cached column from IMDDB, passing the force flag through, but keeps
            // the local entries in place.
            foreach (var col in m_viewColumnCached)
            {
                ColumnCacheRemoveColumn(col.Value, forceCachecClear);
            }
        }

        public virtual void ClearColumnCacheOnDispose()
        {
            // Releases all IMDDB entries and empties the local cache; any exception is swallowed
            // so disposal always completes.
            try
            {
                //Cache is cleared when a view is disposed and it is distinct cache for each view created.
                foreach (var col in m_viewColumnCached)
                {
                    if (IMDDB != null)
                    {
                        ColumnCacheRemoveColumn(col.Value);
                    }
                }
                m_viewColumnCached.Clear();
            }
            catch { }
        }

        public bool ContainsGVRefrences(GlobalVariable gv)
        {
            // Stops at the first dataset whose filter references the variable name; chart views
            // look in the default session's filters, others in objFilterClass, and both index by
            // dataset name.
            bool isRefered = false;
            foreach (var ds in AllDatasets)
            {
                Filter objFilter = null;
                if (this is ChartViewBase)
                {
                    objFilter = ((ChartViewBase)this).DefaultDBSession.SessionFilters[ds.Name];
                }
                else
                {
                    objFilter = objFilterClass[ds.Name];
                }
                if (objFilter.ContainsGlobalVariableRefrence(gv.m_varName))
                {
                    isRefered = true;
                    break;
                }
            }
            return isRefered;
        }

        public virtual void ColumnCacheAddColumn(FactColumn fc)
        {
            // Unbound grid columns and the "Count of rows" column are not backed by IMDDB data, so
            // they are never added to or removed from its cache.
            if (fc != null && fc.CalcType != CalculationTypes.UnboundGridColumn && fc.FriendlyName != "Count of rows")
                IMDDB.ColumnCacheAddColumn(fc);
        }

        public virtual void ColumnCacheRemoveColumn(FactColumn fc)
        {
            ColumnCacheRemoveColumn(fc, false);
        }

        public virtual void ColumnCacheRemoveColumn(FactColumn fc, bool forceCachecClear)
        {
            // The same exclusions as ColumnCacheAddColumn apply, so the two calls stay paired for
            // every column.
            if (fc != null && fc.CalcType != CalculationTypes.UnboundGridColumn && fc.FriendlyName != "Count of rows")
                IMDDB.ColumnCacheRemoveColumn(fc, forceCachecClear);

        }


        #region Implement IDisposable

        private bool disposed = false;
        /// <summary>
        /// Standard dispose pattern: managed clean-up runs only for explicit Dispose calls, and the
        /// disposed flag makes further calls no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {

                    ClearColumnCacheOnDispose();
                    // Releases the URL mapping registered for this view.
                    UrlMapping.RemoveMappedUrl(MappedUrl);
                }

                disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because Dispose(true) has already done the clean-up.
            GC.SuppressFinalize(this);
        }

        ~ViewDataBase()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
        #endregion

        #region DSFilterMgmt

        public virtual void UpdateFiltersOnDatasetAdd(DataSetFact dsNew)
        {
            String datasetNew = dsNew.Name;
            // The new dataset's filter is fetched or created before any condition is copied into
            // it.
            Filter filterNew = this.GetFilterInstance(datasetNew, true);
            List<DataSetFact> alldatasets = this.ViewJoinSettingColl.GetAllRelatedDatasetsByDataset(dsNew);
            foreach (DataSetFact ds in alldatasets)
            {
                // The new dataset itself is skipped; each other related dataset passes its
                // existing filter conditions on to the new one.
                if (ds.Name != datasetNew)
                {
                    Filter filterOld = this.GetFilterInstance(ds.Name, false);
                    // Keys of FilterValue are column filter keys, resolved back to columns of the
                    // old dataset, which may be workbook columns including date components.
                    foreach (var filInfo in filterOld.FilterValue)
                    {
                        FactColumn fcFil = GetFactColumnByDataset(ds, filInfo.Key);
                        if (fcFil != null)
                        {
                            string filFCKey = fcFil.FilterKeyName();
                            // A column shared by both datasets has its whole condition copied
                            // under the same key; a non-shared one is carried over as shared
                            // filter facts computed through the join columns.
                            if (this.ViewJoinSettingColl.IsFactColumnShared(fcFil, ds, dsNew))
                            {
                                // A condition already present on the new dataset is kept and not
                                // overwritten.
                                if (!filterNew.FilterValue.ContainsKey(filFCKey))
                                {
                                    string filFCKeyNew = fcFil.FilterKeyName();

                                    FactColumn fcFiltNew = GetFactColumnByDataset(dsNew, filFCKeyNew);

                                    // Each target entry is removed before Add so the Add cannot
                                    // collide with a key already present.
                                    if (filterNew.FilterValue.ContainsKey(filFCKeyNew))
                                        filterNew.FilterValue.Remove(filFCKeyNew);
                                    filterNew.FilterValue.Add(filFCKeyNew, filterOld.FilterValue[filFCKey]);

                                    if (filterNew.ExpressionValue.ContainsKey(filFCKeyNew))
                                        filterNew.ExpressionValue.Remove(filFCKeyNew);
                                    filterNew.ExpressionValue.Add(filFCKeyNew, filterOld.ExpressionValue[filFCKey]);
                                    if (filterNew.AggregationValue.ContainsKey(filFCKeyNew))
                                        filterNew.AggregationValue.Remove(filFCKeyNew);
                                    filterNew.AggregationValue.Add(filFCKeyNew, filterOld.AggregationValue[filFCKey]);
                                    if (filterNew.IncludeExclude.ContainsKey(filFCKeyNew))
                                        filterNew.IncludeExclude.Remove(filFCKeyNew);
                                    filterNew.IncludeExclude.Add(filFCKeyNew, filterOld.IncludeExclude[filFCKey]);
                                    // The first IncludeExclude entry holds "True" for an
                                    // exclusion, which becomes NOT IN; anything else becomes IN.
                                    string sOp = "IN";
                                    if (filterNew.IncludeExclude[filFCKeyNew][0].ToUpper() == "TRUE")
                                        sOp = "NOT IN";
                                    if (filterNew.FilterValueSelectionType.ContainsKey(filFCKeyNew))
                                        filterNew.FilterValueSelectionType.Remove(filFCKeyNew);
                                    // Older filters may lack a selection type for the key;
                                    // valueList is assumed then.
                                    ValueSelectionType valueSelectionType = (filterOld.FilterValueSelectionType.ContainsKey(filFCKey)) ? filterOld.FilterValueSelectionType[filFCKey] : ValueSelectionType.valueList;
                                    filterNew.FilterValueSelectionType.Add(filFCKeyNew, valueSelectionType);
                                    if (filterNew.FilteringFactColumns.FindByFriendlyName(fcFiltNew) == null)
                                        filterNew.FilteringFactColumns.Add(fcFiltNew);
                                    // The target filter and a non-removing state are set on IMDDB
                                    // before GetActiveFilterFact evaluates the copied condition.
                                    IMDDB.SetObjClassFilter(filterNew);
                                    IMDDB.SetFilterRemoveState(false);
                                    IMDDB.GetActiveFilterFact(fcFiltNew, sOp, filterNew.FilterValue[filFCKeyNew].ToList(), filterNew.ExpressionValue[filFCKeyNew].GetExpressionList(), filterNew.AggregationValue[filFCKeyNew], valueSelectionType);

                                }

                            }
                            else
                            {
                                // Shared filter facts are named parent dataset, internal column
                                // name and date view option joined by underscores; a column Region
                                // of dataset Orders with no date option gives
                                // "Orders_Region_None".
                                string FltTableName = fcFil.ParentFactName + "_" + fcFil.InternalName + "_" + fcFil.DateViewOption.ToString();
                                DatasetJoinPair joinPair = ViewJoinSettingColl.GetJoinPairByDatasets(ds, dsNew);
                                foreach (FactColumn jCol in joinPair.JoinColumns)
                                {
                                    // For every join column, the values the filter leaves in the
                                    // old dataset are read and recorded as a filter on the
                                    // matching column of the new dataset; date and time join
                                    // columns are looked up by DateInternalName.
                                    List<string> sharedDimValues = IMDDB.GetSharedDimValuesByFilter(fcFil, GetFactColumnByDataset(ds, jCol.FilterKeyName()), GetFactColumnByDataset(dsNew, jCol.FilterKeyName()), filterOld.ViewFilterFact);
                                    var joinedfactCol = GetFactColumnByDataset(dsNew, (jCol.DataType == DataType.Date || jCol.DataType == DataType.Time) ? jCol.DateInternalName : jCol.InternalName);
                                    IMDDB.UpdateSharedFilterFacts(filterNew, joinedfactCol, sharedDimValues, FltTableName, false);
                                }

                            }
                        }
                    }
                }
            }
        }

        public virtual List<FactColumn> UpdateFiltersOnDatasetRemove(DataSetFact dsRemoved)
        {
            List<FactColumn> FilterRemovedCol = new List<FactColumn>();
            string datasetRemoved = dsRemoved.Name;
            Filter filterRemoved = this.GetFilterInstance(datasetRemoved, false);
            // A dataset without a filter needs no clean-up and yields an empty list.
            if (filterRemoved == null)
                return FilterRemovedCol;
            // Starts from the removed filter's own column filter fact names; shared fact names
            // taken from other datasets are appended below.
            List<string> sharedFilterFactList = new List<string>(filterRemoved.ColumnFilterFacts.Values);
            foreach (var filInfo in filterRemoved.FilterValue)
            {
                FactColumn fcFil = GetFactColumnByDataset(dsRemoved, filInfo.Key);
                // Only filtered columns that are not shared on the view spread shared filter facts
                // to other datasets, so only those need tracking down.
                if (fcFil != null && !fcFil.isSharedOnView(this.SharedFactColumns()))
                {
                    string FltTableName = fcFil.ParentFactName + "_" + fcFil.InternalName + "_" + fcFil.DateViewOption.ToString();
                    List<DataSetFact> alldatasets = this.AllDatasets;
                    foreach (DataSetFact ds in alldatasets)
                    {
                        if (ds.Name != datasetRemoved)
                        {
                            Filter filter = this.GetFilterInstance(ds.Name, false);
                            // Each other dataset drops its reference to the shared fact built from
                            // this column, and the fact name is kept for IMDDB to delete.
                            if (filter.SharedFilterFacts.ContainsKey(FltTableName))
                            {
                                sharedFilterFactList.Add(filter.SharedFilterFacts[FltTableName]);
                                filter.SharedFilterFacts.Remove(FltTableName);
                            }
                        }
                    }
                    FilterRemovedCol.Add(fcFil);
                }

            }
            // IMDDB clears the collected facts while objFilterClass still holds the removed
            // dataset's filter; the entry is dropped only afterwards.
            IMDDB.RemoveSharedFilter(filterRemoved, objFilterClass, sharedFilterFactList);
            objFilterClass.Remove(dsRemoved.Name);
            return FilterRemovedCol;
        }

        public virtual void UpdateFiltersOnFilterRemove(FactColumn filterColumn)
        {
           // Task #96889-PRD_UGC-87968-BreadCrumbsDuplicateTableColumnNameNotDisplayed
            if (DataSets.Count == 0)
            {
                return;
            }
            Filter filterSrc = GetFilterInstance(filterColumn, false);
            // Datasets sharing the filtered column each get their copied condition erased; the
            // source dataset is recorded first so it is never reset here.
            var alldatasets = this.ViewJoinSettingColl.GetDatasetsWithSharedColumn(filterColumn);
            List<string> ds_ColFilterFactUpated = new List<string>();
            ds_ColFilterFactUpated.Add(filterColumn.ParentFactName);
            // These defaults re-evaluate the column with "All" values and no aggregation, with
            // remove state set, which lifts the condition in IMDDB.
            List<string> selectedValues = new List<string>() { "All" };
            List<string> valueExpression = new List<string>() { "All" };
            List<string> valueAggregation = new List<string>() { "None" };
            foreach (DataSetFact ds in alldatasets)
            {
                if (ds.Name != filterColumn.ParentFactName)
                {
                    string filterfcKey = filterColumn.FilterKeyName();
                    FactColumn fc = GetFactColumnByDataset(ds, filterfcKey);
                    Filter filter = GetFilterInstance(fc, false);
                    // Every per-key entry copied by UpdateFiltersOnFilterAdd is removed, plus the
                    // matching filtering column, referenced aggregation column and open quick
                    // filter state.
                    filter.FilterValue.Remove(filterfcKey);
                    filter.ExpressionValue.Remove(filterfcKey);
                    filter.AggregationValue.Remove(filterfcKey);
                    filter.IncludeExclude.Remove(filterfcKey);
                    filter.FilterValueSelectionType.Remove(filterfcKey);
                    if (filter.FilteringFactColumns.Find(f => f.FriendlyName == fc.FriendlyName) != null)
                        filter.FilteringFactColumns.Remove(filter.FilteringFactColumns.Find(f => f.FriendlyName == fc.FriendlyName));
                    if (filter.ReferrencedAggregationFactColumns.ContainsKey(filterfcKey))
                    {
                        filter.ReferrencedAggregationFactColumns.Remove(filterfcKey);
                    }

                    // The quick filter state is matched by trimmed name against the trimmed filter
                    // key.
                    QuickFilterState qfsFound = filter.OpenQuickFilters.FirstOrDefault(f => f.QFName.Trim() == filterfcKey.Trim());
                    if (filter.OpenQuickFilters.Contains(qfsFound))
                    {
                        filter.OpenQuickFilters.Remove(qfsFound);
                    }
                    string Op = "IN";
                    IMDDB.SetObjClassFilter(filter);
                    IMDDB.SetFilterRemoveState(true);
                    IMDDB.GetActiveFilterFact(fc, Op, selectedValues, valueExpression, valueAggregation, ValueSelectionType.valueList);
                    ds_ColFilterFactUpated.Add(ds.Name);

                }
            }
            // When no other dataset shares the column, the column's own dataset is used so its
            // joined datasets are still cleaned below.
            if (alldatasets.Count == 0)
                alldatasets.Add(this.AllDatasets.FindByName(filterColumn.ParentFactName));
            // Same underscore-joined fact name as built when the condition was spread, so the
            // right shared facts are found.
            string sharedValue = filterColumn.ParentFactName + "_" + filterColumn.InternalName + "_" + filterColumn.DateViewOption.ToString();
            foreach (DataSetFact datasetCurrent in alldatasets)
            {
                var allCFFdatasets = this.ViewJoinSettingColl.GetAllRelatedDatasetsByDataset(datasetCurrent);
                foreach (DataSetFact dsFilterUpdate in allCFFdatasets)
                {
                    // Each joined dataset is handled once, and datasets already reset above are
                    // skipped.
                    if (!ds_ColFilterFactUpated.Contains(dsFilterUpdate.Name))
                    {
                        DatasetJoinPair joinPair = ViewJoinSettingColl.GetJoinPairByDatasets(datasetCurrent, dsFilterUpdate);
                        Filter filter = GetFilterInstance(dsFilterUpdate.Name, false);
                        // Null column and values with the last argument true ask IMDDB to remove
                        // the shared filter fact of that name from the dataset's filter.
                        IMDDB.UpdateSharedFilterFacts(filter, null, null, sharedValue, true);
                        ds_ColFilterFactUpated.Add(dsFilterUpdate.Name);
                    }
                }
            }
        }

        public virtual void UpdateFiltersOnFilterAdd(ValueSelectionType selectionType, FactColumn filterColumn)
        {
            // Task #96889-PRD_UGC-87968 -BreadCrumbsDuplicateTableColumnNameNotDisplayed
            if (DataSets.Count == 0)
            {
                return;
            }
            Filter filterSrc = GetFilterInstance(filterColumn, false);
            // Datasets sharing the column receive a full copy of the source condition under the
            // same key; ds_ColFilterFactUpated records which datasets are done so the join phase
            // below skips them.
            var alldatasets = ViewJoinSettingColl.GetDatasetsWithSharedColumn(filterColumn);
            List<string> ds_ColFilterFactUpated = new List<string>();
            ds_ColFilterFactUpated.Add(filterColumn.ParentFactName);
            string filterfcKey = filterColumn.FilterKeyName();

            foreach (DataSetFact ds in alldatasets)
            {
                if (ds.Name != filterColumn.ParentFactName)
                {
                    FactColumn fc = GetFactColumnByDataset(ds, filterfcKey);
                    // The target filter is created when missing, since a dataset may not have one
                    // yet.
                    Filter filter = GetFilterInstance(fc, true);
                    filter.FilterValue.Remove(filterfcKey);
                    filter.FilterValue.Add(filterfcKey, filterSrc.FilterValue[filterfcKey]);
                    filter.ExpressionValue.Remove(filterfcKey);
                    filter.ExpressionValue.Add(filterfcKey, filterSrc.ExpressionValue[filterfcKey]);
                    // Optional entries are removed unconditionally and re-added only when the
                    // source filter has them, so stale values from an earlier copy do not remain.
                    filter.MissingValuesforSharedFC.Remove(filterfcKey);
                    if (filterSrc.MissingValuesforSharedFC.ContainsKey(filterfcKey))
                        filter.MissingValuesforSharedFC.Add(filterfcKey, filterSrc.MissingValuesforSharedFC[filterfcKey]);
                    filter.AggregationValue.Remove(filterfcKey);
                    filter.AggregationValue.Add(filterfcKey, filterSrc.AggregationValue[filterfcKey]);
                    filter.IncludeExclude.Remove(filterfcKey);
                    filter.IncludeExclude.Add(filterfcKey, filterSrc.IncludeExclude[filterfcKey]);
                    filter.FilterValueSelectionType.Remove(filterfcKey);
                    filter.FilterValueSelectionType.Add(filterfcKey, selectionType);
                    filter.BizFilter.Remove(filterfcKey);
                    if (filterSrc.BizFilter.ContainsKey(filterfcKey))
                        filter.BizFilter.Add(filterfcKey, filterSrc.BizFilter[filterfcKey]);
                    filter.CaseSensitive = filterSrc.CaseSensitive;
                    string sOp = "IN";
                    // The copied IncludeExclude list decides the operator: "True" first means NOT
                    // IN, anything else IN.
                    if (filter.IncludeExclude[filterfcKey][0].ToUpper() == "TRUE")
                        sOp = "NOT IN";
                    if (filter.FilteringFactColumns.FindByFriendlyName(fc) == null)
                        filter.FilteringFactColumns.Add(fc);

                    // A referenced aggregation column is mapped into the target dataset by
                    // friendly name; if the dataset lacks it the first shared column is used, and
                    // with no shared columns null is stored.
                    if (!filter.ReferrencedAggregationFactColumns.ContainsKey(filterfcKey) && filterSrc.ReferrencedAggregationFactColumns.ContainsKey(filterfcKey))
                    {
                        FactColumn fcRef = GetFactColumnByDataset(ds, filterSrc.ReferrencedAggregationFactColumns[filterfcKey].FriendlyName);
                        if (fcRef == null && SharedFactColumns().Count > 0)
                            fcRef = GetFactColumnByDataset(ds, SharedFactColumns()[0].FriendlyName);
                        filter.ReferrencedAggregationFactColumns.Add(filterfcKey, fcRef);
                    }

                    if (filter.SharedFCJoiningDS.FindByFriendlyName(fc) == null && fc != null)
                        filter.SharedFCJoiningDS.Add(fc);

                    IMDDB.SetObjClassFilter(filter);
                    IMDDB.SetFilterRemoveState(false);
                    IMDDB.GetActiveFilterFact(fc, sOp, filter.FilterValue[filterfcKey].ToList(), IMDDB.GetEvaluatedExp(filter, fc), filter.AggregationValue[filterfcKey], selectionType);
                    ds_ColFilterFactUpated.Add(ds.Name);
                }

            }
            // When no other dataset shares the column, its own dataset seeds the join phase.
            if (alldatasets.Count == 0)
            {
                DataSetFact ds = AllDatasets.FindByName(filterColumn.ParentFactName);
                alldatasets.Add(ds);

            }

            // All joined datasets of each seed dataset get a shared filter fact keyed by this
            // name, rebuilt from scratch each time.
            string sharedValue = filterColumn.ParentFactName + "_" + filterColumn.InternalName + "_" + filterColumn.DateViewOption.ToString();
            List<DataSetFact> listdatasetJoined = new List<DataSetFact>();
            string filterFactKey = filterColumn.FilterKeyName();
            foreach (DataSetFact datasetCurrent in alldatasets)
            {
                var allCFFdatasets = this.ViewJoinSettingColl.GetAllRelatedDatasetsByDataset(datasetCurrent);
                Filter filterOld = this.GetFilterInstance(datasetCurrent.Name, false);
                foreach (DataSetFact dsFilterUpdate in allCFFdatasets)
                {
                    if (!ds_ColFilterFactUpated.Contains(dsFilterUpdate.Name))
                    {

                        DatasetJoinPair joinPair = ViewJoinSettingColl.GetJoinPairByDatasets(datasetCurrent, dsFilterUpdate);
                        Filter filter = GetFilterInstance(dsFilterUpdate.Name, true);
                        string FltTableName = filter.GetSharedCFFTableName(sharedValue);
                        // The old filter fact table for this shared value is dropped before the
                        // new facts are written.
                        IMDDB.DropFilterFactTable(FltTableName);
                        foreach (FactColumn fc in joinPair.JoinColumns)
                        {
                            FactColumn jFC = null;
                            // Join columns belong to either side; those of the other dataset are
                            // mapped to the same filter key in the dataset being updated.
                            if (fc.ParentFactName != dsFilterUpdate.Name)
                                jFC = GetFactColumnByDataset(dsFilterUpdate, fc.FilterKeyName());
                            else jFC = fc;
                            List<string> sharedDimValues = null;
                            // Only value-list selections are turned into concrete shared dimension
                            // values; other selection types write an empty value list.
                            if (filterOld.FilterValueSelectionType[filterFactKey] == ValueSelectionType.valueList)
                                sharedDimValues = IMDDB.GetSharedDimValuesByFilter(filterColumn, GetFactColumnByDataset(datasetCurrent, fc.FilterKeyName()), jFC, filterOld.ViewFilterFact);
                            else
                                sharedDimValues = new List<string>();
                            IMDDB.UpdateSharedFilterFacts(filter, jFC, sharedDimValues, sharedValue, false);

                        }
                        ds_ColFilterFactUpated.Add(dsFilterUpdate.Name);
                    }

                }
            }
        }
        #endregion

        public void AddFilter(FactColumn fc, DBSession session, FilterParameters filterparams, bool isRemove, bool refreshQF)
        {
            // Chart views store the condition through the session, carrying the column's BizFilter
            // when one exists and the session filter's case sensitivity; other views go through
            // AddORUpdateFilter.
            if (this is ChartViewBase)
            {
                if (session.SessionFilters[fc.ParentFactName].BizFilter.Count > 0 && session.SessionFilters[fc.ParentFactName].BizFilter.ContainsKey(fc.FilterKeyName()))
                    session.AddFilter(fc, filterparams.StrOperator, filterparams.SelectedValues, filterparams.ExpressionValues, filterparams.AggregationValues, filterparams.SelectionType, session.SessionFilters[fc.ParentFactName].BizFilter[fc.FilterKeyName()], session.SessionFilters[fc.ParentFactName].CaseSensitive);
                else
                    session.AddFilter(fc, filterparams.StrOperator, filterparams.SelectedValues, filterparams.ExpressionValues, filterparams.AggregationValues, filterparams.SelectionType, null, session.SessionFilters[fc.ParentFactName].CaseSensitive);
            }
            else
            {
                AddORUpdateFilter(fc, filterparams.StrOperator, filterparams.SelectedValues, filterparams.ExpressionValues, filterparams.AggregationValues, filterparams.SelectionType);
            }
            // The quick-filter pane is refreshed only when asked, with no database list update.
            if (refreshQF)
                RefreshQF(fc, session, isRemove, false);
        }

        public void AddORUpdateFilter(FactColumn fc, string strOperator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            // The filter is created on demand, so the first condition on a dataset works without
            // InitializeFilters.
            Filter filter = GetFilterInstance(fc, true);
            Dictionary<string, ExpressionType> expValues = new Dictionary<string, ExpressionType>();
            string columnFilterKey = fc.FilterKeyName();
            List<string> IncludeExcludeEnabled = new List<string>();
                       
            // IncludeExclude always holds two entries: the first is "True" only for the "!="
            // operator, the second is always "False".
            if (strOperator == "!=")
                IncludeExcludeEnabled.Add("True");
            else
                IncludeExcludeEnabled.Add("False");

            IncludeExcludeEnabled.Add("False");
            if (filter.IncludeExclude.ContainsKey(columnFilterKey))
                filter.IncludeExclude.Remove(columnFilterKey);
            filter.IncludeExclude.Add(columnFilterKey, IncludeExcludeEnabled);

            if (filter.FilterValue.ContainsKey(columnFilterKey))
                filter.FilterValue.Remove(columnFilterKey);

            //START JIRA-UGC-1124: For date chart when values like Q1-2011 it does not work as it works for COUNT(*); A quick fix is added

            //Added below check for data type numeric and date (Changes for Task Id-17324)
            if (fc.FilterDataType == DataType.Numeric || fc.FilterDataType == DataType.Date || fc.FilterDataType == DataType.Time)
            {
                // Numeric, date and time filters are turned into an expression unless the
                // selection is exactly the single value "All", which is stored as a plain value.
                if (!(selectedValues.Count == 1 && selectedValues[0] == "All"))
                {
                    List<string> values = new List<string>();
                    foreach (string qfSeletedItem in selectedValues)
                    {
                        //Added check for data type numeric and date (Changes for Task Id-17324)
                        if (fc.FilterDataType == DataType.Numeric)
                        {
                            // Task_82520 - Quick filters are not rendered correctly in a view - parial code for task item#82976 - Forecasting dialog does not work for a date created using other dates & calculations
                            if (fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.Month)
                            {
                                //Fix for 35653. The path that is intended to be hit on Fix for 28527 was not getting hit
                                int i;
                                int.TryParse(qfSeletedItem, out i);
                                // Month components accept month names: a value that does not parse
                                // as an integer, or parses to 0, is converted by GetMonthIndex
                                // using the workbook's start of year.
                                if (i == 0)
                                    values.Add(HeplerStaticMethods.GetMonthIndex(qfSeletedItem, (int)CurrentWorkbook.StartOfYear));
                                else
                                    values.Add(Convert.ToInt32(i).ToString());
                            }
                            else
                            {
                                // Other numeric values are parsed as double, with an unparsable
                                // value becoming 0, and written back with the current culture's
                                // formatting.
                                double val = 0;
                                double.TryParse(qfSeletedItem, out val);
                                values.Add(val.ToString());
                            }
                        }
                        else
                        {
                            values.Add(qfSeletedItem);
                        }
                    }
                    //END JIRA-UGC-1124: For date chart when values like Q1 -2011 it does not work as it works for COUNT(*); A quick fix is added
                    //Check for == to IN and != to NOT IN in qf Section
                    string strOpr = strOperator;
                    // The operator is rewritten for a list: with key K, operator "=" and values
                    // "10" and "2.5", the expression becomes "[K] IN (10,2.5)"; it replaces the
                    // first expression value, and the selected values are then emptied so only the
                    // expression filters.
                    if (strOperator == "=")
                    {
                        strOpr = "IN";
                    }
                    else if (strOperator == "!=")
                    {
                        strOpr = "NOT IN";
                    }
                    //START JIRA-UGC-1124: For date chart when values like Q1-2011 it does not work as it works for COUNT(*); A quick fix is added
                    string strExpr = string.Format("[{0}] {1} ({2})", columnFilterKey, strOpr, String.Join(",", values.ToArray()));
                    //END JIRA-UGC-1124: For date chart when values like Q1 -2011 it does not work as it works for COUNT(*); A quick fix is added
                    //Added below check for data type numeric and date (Changes for Task Id-17324)
                    if (expressionValues.Count != 0)
                        expressionValues[0] = strExpr;

                    //START JIRA-UGC-1124: For date chart when values like Q1-2011 it does not work as it works for COUNT(*); A quick fix is added
                    selectedValues = new List<string>();
                }
            }
            //END JIRA-UGC-1124: For date chart when values like Q1-2011 it does not work as it works for COUNT(*); A quick fix is added
            filter.FilterValue.Add(columnFilterKey, selectedValues.ToArray());

            if (filter.ExpressionValue.ContainsKey(columnFilterKey))
                filter.ExpressionValue.Remove(columnFilterKey);
            foreach (string exp in expressionValues)
            {
                // Expression strings become dictionary keys, so two identical expressions in the
                // list make Add throw.
                expValues.Add(exp, ExpressionType.Value);
            }
            ExpressionValue expValue = new ExpressionValue(expValues);
            filter.ExpressionValue.Add(columnFilterKey, expValue);

            if (filter.AggregationValue.ContainsKey(columnFilterKey))
                filter.AggregationValue.Remove(columnFilterKey);
            filter.AggregationValue.Add(columnFilterKey, aggregationValues);

            if (filter.FilterValueSelectionType.ContainsKey(columnFilterKey))
                filter.FilterValueSelectionType.Remove(columnFilterKey);
            filter.FilterValueSelectionType.Add(columnFilterKey, selectionType);

            if (filter.FilteringFactColumns.FindByFriendlyName(fc) == null)
                filter.FilteringFactColumns.Add(fc);

            // update session immeadiately as this has been changed in addfiltercondition also
            if (fc.ParentFactName != "Shared")
                IMDDB.SelectedColumns(this.AllDatasets.FindByName(fc.ParentFactName).FactColumns);
            else IMDDB.SelectedColumns(this.SharedFactColumns());

            // Any open quick filter state for this key is discarded because the condition has
            // changed.
            QuickFilterState qfsFound = filter.OpenQuickFilters.FirstOrDefault(f => f.QFName == columnFilterKey);
            if (filter.OpenQuickFilters.Contains(qfsFound))
            {
                filter.OpenQuickFilters.Remove(qfsFound);
            }


            IMDDB.SetObjClassFilter(filter);
            IMDDB.SetFilterRemoveState(false);
            // IMDDB receives the original operator and the possibly emptied value list, with the
            // expressions and aggregation taken from the stored filter.
            IMDDB.GetActiveFilterFact(fc, strOperator, selectedValues, filter.ExpressionValue[columnFilterKey].GetExpressionList(), filter.AggregationValue[columnFilterKey], selectionType);

            // The condition is then copied to datasets sharing the column and spread to joined
            // datasets.
            UpdateFiltersOnFilterAdd(selectionType, fc);
        }

        public void RemoveFilter(FactColumn fc, DBSession session)
        {
            // The session removes the condition, then the quick-filter pane is told the filter was
            // removed.
            session.RemoveFilter(fc);
            RefreshQF(fc, session, true, false);
        }

        public void RemoveAllFilters(DBSession session)
        {
            // Every filter the session removed gets its own quick-filter refresh flagged as a
            // removal.
            List<FactColumn> removedFilters = session.RemoveAllFilters();
            foreach (FactColumn f in removedFilters)
            {
                RefreshQF(f, session, true, false);
            }
        }

        public void UndoFilter(DBSession session, FactColumn fc)
        {
            // The session restores the column's default filter, and the pane is refreshed without
            // the removal flag.
            session.SetToDefaultFilters(fc);
            RefreshQF(fc, session, false, false);
        }

        public void UpdateFiltersOnFilterAdd(ValueSelectionType selectionType, FactColumn filterOnFc, DBSession session)
        {
            //in PC5 new generic structure,instead of different classes for different view types is now handled by individual session.
            //Hence calling the update filters on the individual session 

            if (session != null)
                session.UpdateFiltersOnFilterAdd(selectionType, filterOnFc);
        }
        public void UpdateFiltersOnFilterRemove(FactColumn filterByFc, DBSession session)
        {
            //in PC5 new generic structure of charts,instead of different classes for different view types is now handled by 
            //individual session.
            //Hence calling the update filters on the individual session 
            if (session != null)
                session.UpdateFiltersOnFilterRemove(filterByFc);
        }
        public void RefreshQF(FactColumn fc, DBSession session, bool isremove, bool updateDBList)
        {
            // Each of these raisers does nothing when no handler is attached.
            if (EVRefreshQFPane != null)
                EVRefreshQFPane(fc, session, isremove, updateDBList);
        }
        public void InvokeFilter(FactColumn fc, string str)
        {
            if (EVInvokeFilter != null)
                EVInvokeFilter(fc, str);
        }
        public void SetAggTypeForFC(object sender, AggOptionArgs e)
        {
            if (SetAggOptionForChartCol != null)
            {
                SetAggOptionForChartCol(sender, e);

            }
        }

        /// <summary>
        /// With no handler attached the rollup is treated as allowed and true is returned.
        /// </summary>
        public bool InvpkeRollup(FactColumn fc)
        {
            if (EVInvokeRollup != null)
                return EVInvokeRollup(fc);
            return true;
        }

        public void CreateRollupInView(FactColumn sourceFc, List<string> columnValues, string dropColumnGuid)
        {
            if (EVCreateRollup != null)
                EVCreateRollup(sourceFc, columnValues, dropColumnGuid);
        }

        public FactColumn CreateRollup(FactColumn sourceFc, List<string> columnValues, string groupName,
             StringGroup selectedStringGroup, NumericDateGroup selectedNumericDateGroup)
        {
            FactColumn groupColumn = new FactColumn();
            // Date, time and numeric columns get a numeric/date group and string columns a string
            // group; any other data type returns an empty new FactColumn.
            switch (sourceFc.DataType)
            {

                case DataType.Date:
                case DataType.Time:
                case DataType.Numeric:
                    NumericDateGroup newGrp = new NumericDateGroup();
                    newGrp.GroupName = groupName;
                    newGrp.RuleType = NumericDateGroup.RuleTypes.In;
                    newGrp.InValuesList = columnValues;
                    newGrp.GroupFactColumn = sourceFc;
                    //START JIRA-UGC-1124: For date chart when values like Q1-2011 it does not work as it works for COUNT(*); A quick fix is added
                    //Type - Metadata Storage 
                    if (sourceFc.DataType == DataType.Date)
                    {
                        // Date values are parsed with the current culture, then the invariant
                        // culture, then IMDBDateToDateTime, and written back into the caller's
                        // list in a fixed "yyyy-MM-dd HH:mm:ss" form.
                        for (int i = 0; i < columnValues.Count; i++)
                        {
                            var val = DateTime.MinValue;
                            if (!DateTime.TryParse(columnValues[i], out val))
                                if (!DateTime.TryParse(columnValues[i], CultureInfo.InvariantCulture, DateTimeStyles.None, out val))
                                    val = columnValues[i].IMDBDateToDateTime();
                            columnValues[i] = val.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                    }
                    if (sourceFc.DataType == DataType.Time)
                    {
                        // Time values follow the same fallback chain with IMDBTimeToDateTime and
                        // are written back as "HH:mm:ss".
                        for (int i = 0; i < columnValues.Count; i++)
                        {
                            var val = DateTime.MinValue;
                            if (!DateTime.TryParse(columnValues[i], out val))
                                if (!DateTime.TryParse(columnValues[i], CultureInfo.InvariantCulture, DateTimeStyles.None, out val))
                                    val = columnValues[i].IMDBTimeToDateTime();
                            columnValues[i] = val.ToString("HH:mm:ss");
                        }
                    }
                    //END JIRA-UGC-1124: For date chart when values like Q1-2011 it does not work as it works for COUNT(*); A quick fix is added

                    groupColumn = CreateNumericGroup(sourceFc, groupName, columnValues, selectedNumericDateGroup);
                    break;
                case DataType.String:
                    groupColumn = CreateStringGroup(sourceFc, groupName, columnValues, selectedStringGroup);
                    break;
            }


            return groupColumn;
        }

        public FactColumn CreateStringGroup(FactColumn sourceFc, string groupName, List<string> ColumnValues, StringGroup selectedGroup)
        {
            StringGroup groupToProcess = null;

            // An existing group gets the values appended; otherwise a new group with the given
            // name starts from them.
            if (selectedGroup != null)
            {
                groupToProcess = selectedGroup;
                groupToProcess.ColumnValues.AddRange(ColumnValues);
            }
            else
            {
                groupToProcess = new StringGroup();
                groupToProcess.GroupName = groupName;
                groupToProcess.ColumnValues.AddRange(ColumnValues);//JIRA-UGC-1124: For date chart when values like Q1 -2011 it does not work as it works for COUNT(*); A quick fix is added
            }

            DataSetFact ds = CurrentWorkbook.DataSheet.GetDataSetFactByName(sourceFc.ParentFactName);
            ValueGroupFactColumn groupFc = ds.FactColumns.FindGroupValueColumn(sourceFc.GUID);
            bool newGroupColumn = false;
            // A source column without a group column gets a new one that carries only this group.
            if (groupFc == null)
            {
                newGroupColumn = true;
                groupFc = CreateNewGroupedColumn(sourceFc);
                groupFc.ColumnStringGroupsList.Add(groupToProcess);
            }
            else
            {
                // A group with the same name, compared case-insensitively, is replaced, so names
                // stay unique within the column.
                groupFc.ColumnStringGroupsList.RemoveAll(g => g.GroupName.ToUpper() == groupToProcess.GroupName.ToUpper());
                groupFc.ColumnStringGroupsList.Add(groupToProcess);
            }

            // IMDDB is updated before a new group column is added to the view-configured columns.
            UpdateStringGroupColumnInDB(sourceFc, groupFc);

            if (newGroupColumn)
                ds.FactColumnsViewConfigured.Add(groupFc);

            return groupFc;
        }

        public void UpdateStringGroupColumnInDB(FactColumn sourceFc, ValueGroupFactColumn groupFc)
        {
            IIMDBInterface IMDDB = CurrentWorkbook.IMDDB;
            IMDDB.CreateGroupFactColumn(groupFc, sourceFc);
        }

        public static ValueGroupFactColumn CreateNewGroupedColumn(FactColumn sourceFactColumn)
        {
            // Only wraps the source column; the caller still has to add groups and register the
            // column with IMDDB.
            return new ValueGroupFactColumn(sourceFactColumn);
        }

        public FactColumn CreateNumericGroup(FactColumn sourceFc, string groupName, List<string> columnValues, NumericDateGroup selectedGroup)
        {
            NumericDateGroup groupToPRocess;

            DataSetFact ds = CurrentWorkbook.DataSheet.GetDataSetFactByName(sourceFc.ParentFactName);
            ValueGroupFactColumn groupFc = ds.FactColumns.FindGroupValueColumn(sourceFc.GUID);

            if (selectedGroup != null)
            {
                groupToPRocess = selectedGroup;
                groupToPRocess.InValuesList.AddRange(columnValues);//JIRA-UGC-1124: For date chart when values like Q1-2011 it does not work as it works for COUNT(*); A quick fix is added
            }
            else
            {
                // A new group takes the caller's list itself, not a copy, so later changes to that
                // list reach the group.
                groupToPRocess = new NumericDateGroup() { GroupName = groupName, RuleType = NumericDateGroup.RuleTypes.In, InValuesList = columnValues, GroupFactColumn = sourceFc };
                //JIRA-UGC-1124: For date chart when values like Q1-2011 it does not work as it works for COUNT(*); A quick fix is added
            }

            // A new group column is created in IMDDB and added to the dataset's view-configured
            // columns.
            if (groupFc == null)
            {
                groupFc = CreateNewGroupedColumn(sourceFc);
                groupFc.ColumnNumericDateGroupsList.Add(groupToPRocess);
                IMDDB.CreateGroupFactColumn(groupFc, sourceFc);

                CurrentWorkbook.DataSheet.GetDataSetFactByName(sourceFc.ParentFactName).FactColumnsViewConfigured.Add(groupFc);
            }
            else
            {
                // Groups lacking a source column reference are given the current source column
                // before IMDDB rebuilds the group column.
                foreach (NumericDateGroup group in groupFc.ColumnNumericDateGroupsList)
                {
                    if (group.GroupFactColumn == null)
                    {
                        group.GroupFactColumn = sourceFc;
                    }
                }
                // Same-named groups are replaced, with names compared case-sensitively here,
                // unlike string groups.
                groupFc.ColumnNumericDateGroupsList.RemoveAll(g => g.GroupName == groupToPRocess.GroupName);
                groupFc.ColumnNumericDateGroupsList.Add(groupToPRocess);

                IMDDB.CreateGroupFactColumn(groupFc, sourceFc);
            }

            return groupFc;
        }

        /// <summary>
        /// Un the group.
        /// </summary>
        /// <param name="groupFactColumn">The group fact column.</param>
        /// <param name="columnValues">The column values.</param>
        /// <returns></returns>
        public bool UnGroup(ValueGroupFactColumn groupFactColumn, List<string> columnValues)
        {
            // Returns true when the group column is left with no groups and should be dropped from
            // the view; a null column returns false.
            bool isDropColumnRequired = false;
            bool otherGroupFound = false;
            if (groupFactColumn != null)
            {
                DataSetFact ds = CurrentWorkbook.DataSheet.GetDataSetFactByName(groupFactColumn.ParentFactName);
                FactColumn fcVTS = ds.getRootFactColumn(groupFactColumn);
                var iCount = 0;
                switch (fcVTS.DataType)
                {
                    case DataType.String:
                        if (groupFactColumn.ColumnStringGroupsList.Count > 0)
                        {
                            // When only one string group remains and calculated columns reference
                            // the group column, nothing is removed so those references stay valid.
                            bool UngroupRequest = groupFactColumn.ColumnStringGroupsList.Count != 1 || !this.HasReferences(groupFactColumn);
                            if (UngroupRequest)
                            {
                                foreach (String val in columnValues)
                                {
                                    groupFactColumn.ColumnStringGroupsList.RemoveAll(g => g.GroupName == val);
                                    // Removing the "Other" group clears IsPlacedOtherGroup once
                                    // other groups remain.
                                    if (val == "Other")
                                    {
                                        otherGroupFound = true;
                                    }
                                }
                                // With no groups left the column is unregistered from IMDDB and
                                // removed from the view-configured columns.
                                if (groupFactColumn.ColumnStringGroupsList.Count == 0)
                                {
                                    FactColumn fcToremove = ds.FactColumns.FindByGUID(groupFactColumn.GUID); //PRD_UGC-6291  search and remove in FactColumns instead of FactColumnsViewConfigured as the migrated loaded column is not part of FactColumnsViewConfigured
                                    CurrentWorkbook.IMDDB.UnregisterFactColumn(fcToremove);
                                    ds.FactColumnsViewConfigured.Remove(fcToremove);
                                    isDropColumnRequired = true;
                                   
                                }
                                else
                                {
                                    if (otherGroupFound)
                                        groupFactColumn.IsPlacedOtherGroup = false;
                                    // Remaining groups are rebuilt in IMDDB from the root column.
                                    UpdateStringGroupColumnInDB(fcVTS, groupFactColumn);
                                    isDropColumnRequired = false;
                                }
                            }
                        }
                        iCount = groupFactColumn.ColumnStringGroupsList.Count;
                        break;
                    case DataType.Numeric:
                    case DataType.Date:
                    case DataType.Time:
                        // Removal is refused only when the number of names to remove equals the
                        // number of groups and the column is referenced; for example three groups,
                        // three names and a reference keeps everything.
                        bool UngroupRequestNum = groupFactColumn.ColumnNumericDateGroupsList.Count - columnValues.Count != 0 || (!this.HasReferences(groupFactColumn));
                        if (UngroupRequestNum)
                        {
                            foreach (String val in columnValues)
                            {
                                groupFactColumn.ColumnNumericDateGroupsList.RemoveAll(g => g.GroupName == val);
                                if (val == "Other")
                                {
                                    otherGroupFound = true;
                                    groupFactColumn.IsPlacedOtherGroup = false;
                                }
                            }
                            if (groupFactColumn.ColumnNumericDateGroupsList.Count == 0)
                            {
                                FactColumn fcToremove = ds.FactColumns.FindByGUID(groupFactColumn.GUID);//PRD_UGC-6291  search and remove in FactColumns instead of FactColumnsViewConfigured as the migrated loaded column is not part of FactColumnsViewConfigured
                                CurrentWorkbook.IMDDB.UnregisterFactColumn(fcToremove);
                                ds.FactColumnsViewConfigured.Remove(fcToremove);
                                isDropColumnRequired = true;
                             
                            }
                            else
                            {

                                // UpdateStringGroupColumnInDB only calls CreateGroupFactColumn, so
                                // it rebuilds numeric and date groups as well.
                                UpdateStringGroupColumnInDB(fcVTS, groupFactColumn);
                            }
                        }
                        iCount = groupFactColumn.ColumnNumericDateGroupsList.Count;
                        break;
                }
                // A column with no groups left, including one that had none to begin with, is
                // always reported for dropping.
                if (iCount == 0)
                {
                    //JIRA PRD_UGC-28162 Added fix to remove grp filter when grp column is deleted
                    string filterfcKey = groupFactColumn.FilterKeyName();
                    
                    isDropColumnRequired = true;
                }
            }
            return isDropColumnRequired;
        }

        public bool HasReferences(FactColumn fcToCheck)
        {

            // A null column has no references; otherwise any calculated column whose expression
            // references it counts.
            if (fcToCheck == null) return false;
            List<FactColumn> factcolumns = this.AllFactColumns().GetFactColumnsWithExpressionsThatReferenceThisColumn(fcToCheck);

            return factcolumns.Count > 0;

        }

        #region UIEvents
        public void UnSubscribeUIEvents()
        {
            // Inside the declaring class events can be assigned directly; AddDatasetsToView,
            // EVToggleViewState, NameChanged and the undo events keep their handlers.
            SetAggOptionForChartCol = null;
            EVCreateRollup = null;
            EVInvokeRollup = null;
            EVRefreshQFPane = null;
            EVInvokeFilter = null;
            RequestUIUpdate = null;
        }

        #endregion
        public void BindDatasetsToView(List<DataSetFact> datasets)
        {
            // The datasets are copied into an array inside WebUIArgs with
            // ActionType.AddDatasetsToView.
            if (AddDatasetsToView != null)
            {
                WebUIArgs webUIArgs = new WebUIArgs(ActionType.AddDatasetsToView, datasets.ToArray());
                AddDatasetsToView(this, webUIArgs);
            }
        }


        /// <summary>
        /// Toggles the views state.
        /// </summary>
        /// <param name="state">if set to <c>true</c> [state].</param>
        /// <param name="updatedata">if set to <c>true</c> [updatedata].</param>
        /// <param name="forcecurrentview">if set to <c>true</c> [forcecurrentview].</param>
        public void ToggleViewsState(bool state, bool updatedata, bool forcecurrentview)
        {
            // Passes the three flags to the handler unchanged; nothing happens without a handler.
            if (EVToggleViewState != null)
            {
                EVToggleViewState(state, updatedata, forcecurrentview);
            }
        }
        #region UndoLog

        public virtual event UndoActionEventHandler EV_UndoRedo;
        public virtual event UndoActionEventHandler EV_UndoRedoException;

        public string SchemaState
        {
            // Captured into every history entry and written back by Undo and Redo before Load
            // runs.
            get { return _schemaState; }
            set { _schemaState = value; }
        }

        /// <summary>
        /// Gets or sets the view undo logs.
        /// </summary>
        /// <value>The _view undo logs.</value>
        public MirandaList<ViewHistory> ViewUndoLogs
        {
            get { return _viewUndoLogs; }
            set { _viewUndoLogs = value; }
        }


        /// <summary>
        /// Gets or sets the view redo logs.
        /// </summary>
        /// <value>The _view redo logs.</value>
        public MirandaList<ViewHistory> ViewRedoLogs
        {
            get { return _viewRedoLogs; }
            set { _viewRedoLogs = value; }
        }

        private bool m_IsActionUndoable;
        public bool IsActionUndoable
        {
            get { return m_IsActionUndoable; }
            set { m_IsActionUndoable = value; }
        }


        /// <summary>
        /// Adds to undo log.
        /// </summary>
        /// <param name="IsFromRedo">if set to <c>true</c> [is from redo].</param>
        public virtual void AddToUndoLog(bool IsFromRedo = false)
        {
            // Marks that at least one undoable action exists; a failed undo or redo resets it to
            // false.
            IsActionUndoable = true;
            // The snapshot is taken with AllowEntryToStack false, and the flag is restored only if
            // it had been true.
            bool stackEntryFlag = AllowEntryToStack;
            if (AllowEntryToStack)
                AllowEntryToStack = false;
            XmlElement xmlEleView = GetXml(this.CurrentWorkbook.XmlWorkbookDoc);
            if (stackEntryFlag)
                AllowEntryToStack = true;



            ViewUndoLogs.Add(new ViewHistory(SchemaState, xmlEleView));

            // After adding, the oldest entry is dropped once there are more than five, so at most
            // five undo steps remain.
            if (5 < ViewUndoLogs.Count)
            {
                ViewUndoLogs.Remove(ViewUndoLogs.FirstOrDefault());

            }

            // A new user action clears the redo stack; Redo passes true so its own snapshot keeps
            // the remaining redo entries.
            if (!IsFromRedo)
                ViewRedoLogs.Clear();
        }
        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public virtual void Undo()
        {
            // The current state is captured first so it can be reloaded if the undo fails.
            XmlElement xmlEleView = GetXml(this.CurrentWorkbook.XmlWorkbookDoc);
            try
            {
                // An empty undo log leaves session null, so reading its SchemaState throws and the
                // catch path restores the captured state.
                ViewHistory session = ViewUndoLogs.LastOrDefault();
                // The current state goes onto the redo stack before anything is cleared or loaded.
                AddToRedoLog();
                // Subclass clean-up runs before Load so the restored XML starts from empty
                // objects.
                ObjectCleanup();
                this.SchemaState = session.SchemaState;
                Load((XmlElement)session.ViewObject);
                ViewUndoLogs.Remove(session);


                if (EV_UndoRedo != null)
                {
                    EV_UndoRedo(this, new EventArgs());
                }
            }
            catch
            {
                // On any failure the captured state is reloaded, both stacks are cleared,
                // listeners get the normal undo event and then the exception event with
                // "UndoAction" as sender.
                IsActionUndoable = false;
                ObjectCleanup();
                Load(xmlEleView);
                ViewUndoLogs.Clear();
                ViewRedoLogs.Clear();
                if (EV_UndoRedo != null)
                {
                    EV_UndoRedo(this, new EventArgs());
                }
                if (EV_UndoRedoException != null)
                {
                    EV_UndoRedoException("UndoAction", new EventArgs());
                }
            }
        }
        /// <summary>
        /// Adds to redo log.
        /// </summary>
        public virtual void AddToRedoLog()
        {
            // The oldest redo entry is dropped before adding, so the stack never exceeds five.
            if (ViewRedoLogs.Count >= 5)
            {
                ViewRedoLogs.Remove(ViewRedoLogs.FirstOrDefault());
            }
            XmlElement xmlEleView = GetXml(this.CurrentWorkbook.XmlWorkbookDoc);
            ViewRedoLogs.Add(new ViewHistory(SchemaState, xmlEleView));
        }

        /// <summary>
        /// Redoes this instance.
        /// </summary>
        public virtual void Redo()
        {
            XmlElement xmlEleView = GetXml(this.CurrentWorkbook.XmlWorkbookDoc);
            try
            {
                // An empty redo stack does nothing and raises no event.
                if (ViewRedoLogs.Count != 0)
                {
                    ViewHistory session = ViewRedoLogs.LastOrDefault();
                    // The current state is pushed to the undo stack without clearing the redo
                    // stack.
                    AddToUndoLog(true);
                    ObjectCleanup();
                    this.SchemaState = session.SchemaState;
                    Load((XmlElement)session.ViewObject);
                    ViewRedoLogs.Remove(session);
                    if (EV_UndoRedo != null)
                    {
                        EV_UndoRedo(this, new EventArgs());
                    }
                }
            }
            catch
            {
                // Failure handling matches Undo, with "RedoAction" as the exception event sender.
                IsActionUndoable = false;
                ObjectCleanup();
                Load(xmlEleView);
                ViewUndoLogs.Clear();
                ViewRedoLogs.Clear();
                if (EV_UndoRedo != null)
                {
                    EV_UndoRedo(this, new EventArgs());
                }
                if (EV_UndoRedoException != null)
                {
                    EV_UndoRedoException("RedoAction", new EventArgs());
                }
            }
        }

        /// <summary>
        /// Cleans all the object on undo redo
        /// </summary>
        public virtual void ObjectCleanup()
        {

        }
        #endregion


        #region XML Serializer

        /// <summary>
        /// Gets the xml.
        /// </summary>
        /// <returns></returns>
        public abstract XmlElement GetXml(XmlDocument xDoc);



        /// <summary>
        /// Loads the specified XML ele component.
        /// </summary>
        /// <param name="objXmlEleComponent">The XML ele component.</param>
        public abstract void Load(XmlElement objXmlEleComponent);

        /// <summary>
        /// Implemented by each view type to move its column references from one dataset to another
        /// through the given join pair.
        /// </summary>
        public abstract void ReplaceDsUpdateColumnReferences(DataSetFact OldDs, DataSetFact newDs, DatasetJoinPair joinPair);
        #endregion

        /// <summary>
        /// Supplies the columns UpdateColumnCache treats as the view's wanted cache contents.
        /// </summary>
        public abstract MirandaList<FactColumn> GetSelectedFactColumns();

        public abstract MirandaList<FactColumn> GetSelectedFactColumns(Guid tableGuid);

        public abstract MirandaList<FactColumn> GetUnBoundSelectedFactColumns();

        public abstract MirandaList<FactColumn> GetUnBoundSelectedFactColumns(Guid tableGuid);


        /// <summary>
        /// Creates a copy of the view under the given GUID; each subclass defines what is copied.
        /// </summary>
        public abstract ViewDataBase CopyClone(Guid newGuid);

        /// <summary>
        /// Builds a view of the requested kind from this one, as each subclass defines.
        /// </summary>
        public abstract ViewDataBase ConvertToView(SendToOption viewType);

        #endregion DataSetMgmt
    }
}
