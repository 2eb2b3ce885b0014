/*
 * Loads, holds and saves one analysis workbook, which on disk is a zip archive unpacked into a
 * per-workbook temporary folder holding workbook.xml, in-memory database files, refresh logs,
 * chart HTML/JS files and media thumbnails. Loading unzips the archive unless a temp folder
 * already exists, checks the stored Version, may raise conversion events, then rebuilds global
 * variables, the database catalog, the datasheet and the views in that order. Saving reverses
 * this: GetWorkbookXml serializes state, the database writes its files into the temp folder, and
 * ZipAndSaveWorkbook packs them back into FilePath. Between saves the workbook file and the temp
 * workbook.xml are held open and are released around each write. A background thread autosaves on
 * a timer, and datasheet changes flow into IsModified and the Update event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;
using Quest.Toad.Util;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Owns the temp folder, both lock streams, the views, images and global variables, and the
    /// autosave thread; Dispose tears all of them down and deletes the temp folder.
    /// </summary>
    public class Workbook : IDisposable
    {
        /// <summary>
        /// Read handle held on the saved workbook file between saves. Its share mode lets other
        /// processes read and write the file, but without FileShare.Delete they cannot delete or
        /// rename it while this handle is open.
        /// </summary>
        FileStream fs_QBISWorkbookLock = null;

        /// <summary>
        /// Handle on the unpacked workbook.xml, opened with the default FileStream access and share
        /// mode, so other processes can only read it. Save and autosave close it before rewriting
        /// the file.
        /// </summary>
        FileStream fs_TempWBXmlLock = null;
        // Begin events    
        public event WorkbookEvent Update;

        public event WorkbookSaveLoadEvent OnLoadProgress;
        public event WorkbookSaveLoadEvent OnSaveProgress;
        public event WorkbookNotCompatible OnWorkbookNotCompatibleError;
        public event WorkbookEvent OnSQLGlobalVariableFound;
        public event WorkbookNotCompatible OnConvertWorkbookXML;
        public event WorkbookNotCompatible OnConvertWorkbookDB;
        public event WorkbookActionEvent SnapshotDatasetOfSelectedView;
        public event WorkbookActionEvent SendTo;
        public event WorkbookDimViewEvent EVGetDimViewOption;
        public event EV_CreateDashboardWizard OnCreateDashboardWizard;
        public event WorkbookBooleanEvent EVValidateViewDataBeforeSendTo;

        /// <summary>
        /// Deferred events, run in FIFO order by ExecuteQueuedEvents; Dispose sets it to null, so
        /// queueing after Dispose throws.
        /// </summary>
        public Queue<IMirandaEvent> MLEventQ;

        // -------------------
        // Begin Declarations
        // -------------------

        private string mFilePath;

        public AnalyticApplication AnalyticApp { get; set; }

        /// <summary>
        /// Exposed through XmlWorkbookDoc. Save, WriteAutoRecoveryInfo and SaveCopyForPublish each
        /// declare a local XmlDocument with the same name, so they neither read nor change this
        /// field.
        /// </summary>
        private XmlDocument m_xDocWorkbook = new XmlDocument();

        /// <summary>
        /// Starts as a fresh GUID; Load replaces it with the stored Id attribute, and
        /// GetWorkbookXml writes it back as Id.
        /// </summary>
        public Guid WbGuid { get; private set; }
        public string WBSessionId { get; set; }

        /// <summary>
        /// VersionCheck sets this to "openfromoldversion" whenever the stored version differs from
        /// Version without being newer, whether or not the handler cancelled.
        /// </summary>
        public object Tag { get; set; }

        public bool ChartDisplayPaneLines { get; set; }
        public RefreshLogger RefreshLog { get; set; }

        /// <summary>
        /// January by default; the StartOfYear setter also pushes each new value into IMDDB.
        /// </summary>
        private StartOfYear _startofyear = StartOfYear.Jan;
        /// <summary>
        /// Mirrors the flag onto the datasheet when one exists. RaiseUpdateEvent and the Save
        /// progress events are suppressed while it is true. The constructor sets it to true, so
        /// Update stays silent until a caller clears it.
        /// </summary>
        public bool IgnoreEvent
        {
            get { return mIgnoreEvent; }
            set
            {
                mIgnoreEvent = value;
                if (mDataSheet != null)
                    mDataSheet.IgnoreEvents = value;
            }
        }
        /// <summary>
        /// When true, Save leaves out the catalog XML, the database save, the database files in the
        /// zip, the IsModified reset and the relock. Load reads it from the stored attribute and
        /// resets it to false after a successful load.
        /// </summary>
        public bool SaveWithoutData;
        /// <summary>
        /// Setting a non-blank path also renames the workbook to the file name with its extension,
        /// so a path ending in \Reports\Sales.abc gives Name "Sales.abc". Null, empty or whitespace
        /// values leave Name unchanged.
        /// </summary>
        public string FilePath { get { return mFilePath; } set { mFilePath = value; if (mFilePath!=null &&!(String.IsNullOrWhiteSpace(mFilePath))) { FileInfo fi = new FileInfo(mFilePath); Name = fi.Name; } } }


        /// <summary>
        /// Location of the unpacked workbook.xml. While TempFolder is still empty this resolves to
        /// "\workbook.xml".
        /// </summary>
        public string WorkbookTempFile
        {
            get
            {
                return TempFolder + "\\workbook.xml";
            }
        }

        /// <summary>
        /// Refresh logs live inside the temp folder; ZipAndSaveWorkbook adds them to the archive
        /// only when they exist.
        /// </summary>
        public string RefreshLogFilePath
        {
            get
            {
                return TempFolder + "\\CurrentRefresh.log";
            }
        }

        public string SuccessLogFilePath
        {
            get
            {
                return TempFolder + "\\SuccessLog.log";
            }
        }

        /// <summary>
        /// Root under which ConfigureTempFolder creates one folder per opened workbook.
        /// </summary>
        public string TempDirectoryRoot
        {
            get
            {
                return WindowsUserDataEnvironment.GetUserDataPath();
            }
        }

        /// <summary>
        /// The database opens and saves its files in this folder, which is the workbook's temp
        /// folder, so they are packed alongside workbook.xml.
        /// </summary>
        public string IMcDBFilesFolder
        {
            get
            {
                return TempFolder;
            }
        }

        public XmlDocument XmlWorkbookDoc { get { return this.m_xDocWorkbook; } set { this.m_xDocWorkbook = value; } }

        public string TempFolder
        {
            get;
            set;
        }

        public string Name { get; set; }

        /// <summary>
        /// Current format version written to every saved file. Load compares it as a string, so any
        /// textual difference in the stored attribute triggers conversion; VersionCheck also parses
        /// both sides as floats to detect newer files.
        /// </summary>
        public string Version
        {
            get
            {
                return 3.1f.ToString();
            }
        }

        private bool mIsModified { get; set; }
        /// <summary>
        /// Update fires only when the value actually changes, and only while IgnoreEvent is false.
        /// </summary>
        public bool IsModified
        {
            get { return mIsModified; }
            set
            {
                if (this.mIsModified != value)
                {
                    this.mIsModified = value;
                    RaiseUpdateEvent();
                }
            }
        }

        public List<DataSetFact> dataSetToRefresh = new List<DataSetFact>();

        /// <summary>
        /// True when at least one dataset has auto-refresh switched on; this reads DataSheet, so it
        /// needs a live datasheet.
        /// </summary>
        public bool NeedsAutorefresh
        {

            get
            {
                return this.DataSheet.DataSets.Any(d => d.Key.AutoRefreshToggle == AutoRefreshToggle.ON);
            }
        }

        public IIMDBInterface IMDDB
        {
            get;
            set;
        }

        /// <summary>
        /// The setter writes through to IMDDB, so it must not be used while IMDDB is null, for
        /// example after Dispose.
        /// </summary>
        public StartOfYear StartOfYear
        {
            get { return _startofyear; }
            set
            {
                _startofyear = value;
                this.IMDDB.StartOfYear = value;
            }
        }

        /// <summary>
        /// Autosave period in minutes. The field default does not start a thread; only the setter
        /// does.
        /// </summary>
        private int _autoSaveInterval = 5;
        /// <summary>
        /// Every assignment restarts the autosave thread, even when the value is unchanged.
        /// Assigning 0 aborts the running thread and starts one whose loop exits at once, so
        /// autosave stops.
        /// </summary>
        public int AutoSaveInterval
        {
            get { return _autoSaveInterval; }
            set
            {
                _autoSaveInterval = value;
                StartAutoSave(_autoSaveInterval);
            }
        }


        private List<string> mSavedExpressions = new List<string>();
        private bool mIgnoreEvent { get; set; }

        /// <summary>
        /// Links the database back to this workbook, creates empty collections and subscribes to
        /// dataset and global-variable removals so views and datasets stay consistent. No temp
        /// folder exists until InitAsEmptyWorkbook, Load or VersionCheck calls ConfigureTempFolder.
        /// </summary>
        public Workbook(IIMDBInterface db)
        {
            WbGuid = Guid.NewGuid();
            this.IMDDB = db;
            db.CurentWorkbook = this;
            fs_QBISWorkbookLock = null;
            // ConfigureTempFolder builds a new workbook's temp folder name from this Name.
            this.Name = "_Workbook1";
            TempFolder = "";
            // Set before IsModified so the initial false assignment raises no Update event.
            IgnoreEvent = true;
            IsModified = false;
            this.ActiveDisplayViewGuidOnSave = Guid.Empty;
            this.mActiveDisplayView = null;
            this.mActiveWorkbookObject = null;
            MLEventQ = new Queue<IMirandaEvent>();
            this.mGlobalVariables = new MirandaList<GlobalVariable>();
            this.RefreshLog = new RefreshLogger();
            this.DataSheet = new DataSheet(this);
            // Removing a dataset then removes every view bound to it, through
            // DataSets_ItemRemoved.
            this.DataSheet.DataSets.ItemRemoved += new MirandaListEvents(DataSets_ItemRemoved);

            Views = new MirandaCollection<ViewDataBase, MirandaItemProperties>();
            Views.PositionAutoIncrement = true;
            Images = new MirandaCollection<ViewThumbnail, MirandaItemProperties>();
            Images.PositionAutoIncrement = true;

            this.OnLoadProgress = null;
            this.OnSaveProgress = null;

            this.GlobalVariables.ItemRemoved += new MirandaListEvents(GlobalVariables_ItemRemoved);

            // These empty handlers keep both events non-null, so CreateSnapshotDataset and
            // InvokeSendTOEvent always invoke them, even when the host has not subscribed.
            SnapshotDatasetOfSelectedView += new WorkbookActionEvent(Workbook_SnapshotDatasetOfSelectedView);
            SendTo += new WorkbookActionEvent(Workbook_SendTo);

            //WSS-25273: Gernerating WBSessionId to make newly created workbook's DB seperate
            WBSessionId = Randomizer.GetRandomString(6);
        }
        // -------------------
        // End Declarations
        // -------------------

        #region Proeprties

        public DataSheet DataSheet
        {
            get
            {
                return this.mDataSheet;
            }
            set
            {
                // Moves the Update subscription from the old sheet to the new one. Assigning null
                // only detaches the handler; mDataSheet keeps referring to the previous sheet.
                if (value != this.mDataSheet)
                {
                    if (this.mDataSheet != null)
                    {
                        this.DataSheet.Update -= new DataSheetEvent(this.OnDataSheetUpdate);
                    }
                    if (value != null)
                    {
                        this.mDataSheet = value;
                        this.DataSheet.Update += new DataSheetEvent(this.OnDataSheetUpdate);
                    }
                }
            }
        }
        private DataSheet mDataSheet = null;

        /// <summary>
        /// Keeps ActiveDisplayViewGuidOnSave in step with the view. That GUID is what
        /// GetWorkbookXml stores and what Load uses to preselect a view, and a null view stores
        /// Guid.Empty.
        /// </summary>
        public ViewDataBase ActiveDisplayView
        {
            get { return mActiveDisplayView; }
            set
            {
                this.mActiveDisplayView = value;
                if (this.ActiveDisplayView != null)
                {
                    this.ActiveDisplayViewGuidOnSave = this.ActiveDisplayView.ViewGuid;
                }
                else
                {
                    this.ActiveDisplayViewGuidOnSave = Guid.Empty;
                }
            }
        }
        private ViewDataBase mActiveDisplayView = null;

        public Guid ActiveDisplayViewGuidOnSave { get; private set; }

        public DataSetFact ActiveDataSetFact
        {
            get
            {
                // The first selected dataset, or null when none is selected.
                return this.DataSheet.DataSets.GetSelected().FirstOrDefault();
            }
        }

        public MirandaCollection<ViewDataBase, MirandaItemProperties> Views { get; set; }

        public MirandaCollection<ViewThumbnail, MirandaItemProperties> Images { get; set; }

        /// <summary>
        /// Builds a new list on every call, so adding to or removing from the result does not
        /// change Views. DimensionalViews and Charts work the same way.
        /// </summary>
        public MirandaList<TabularViewData> TabularViews
        {
            get
            {
                MirandaList<TabularViewData> tabularViews = new MirandaList<TabularViewData>();
                foreach (var itemProperty in
                                                Views.Where(x => x.Key is TabularViewData))
                {
                    tabularViews.Add(itemProperty.Key as TabularViewData);
                }
                return tabularViews;
            }
        }

        public MirandaList<DimensionalViewData> DimensionalViews
        {
            get
            {
                MirandaList<DimensionalViewData> resultSet = new MirandaList<DimensionalViewData>();
                foreach (var viewPair in Views.Where(x => x.Key is DimensionalViewData))
                {
                    resultSet.Add(viewPair.Key as DimensionalViewData);
                }
                return resultSet;
            }
        }

        /// <summary>
        /// Includes every view whose type derives from ChartViewBase.
        /// </summary>
        public MirandaList<ChartViewBase> Charts
        {
            get
            {
                MirandaList<ChartViewBase> resultSet = new MirandaList<ChartViewBase>();
                foreach (var viewPair in Views.Where(x => x.Key is ChartViewBase))
                {
                    resultSet.Add(viewPair.Key as ChartViewBase);
                }
                return resultSet;
            }
        }

        public object ActiveWorkbookObject { get { return mActiveWorkbookObject; } set { mActiveWorkbookObject = value; } }
        private object mActiveWorkbookObject = null;

        public MirandaList<GlobalVariable> GlobalVariables { get { return mGlobalVariables; } set { mGlobalVariables = value; } }
        private MirandaList<GlobalVariable> mGlobalVariables = null;

        public List<string> SavedExpressions { get { return mSavedExpressions; } set { mSavedExpressions = value; } }

        /// <summary>
        /// A null or empty FilePath counts as new; a whitespace-only path does not.
        /// </summary>
        public bool IsNewWorkBook
        {
            get { return String.IsNullOrEmpty(FilePath); }
        }
        private bool m_isOpenFromRecovery = false;
        public bool IsOpenFromRecovery
        {
            get
            {
                return m_isOpenFromRecovery;
            }
            set
            {
                m_isOpenFromRecovery = value;
            }
        }

        /// <summary>
        /// Chart HTML/JS file names, relative to the temp folder, that are added to the zip.
        /// GetWorkbookXml resets it to an empty list, and ZipAndSaveWorkbook iterates it, so the
        /// XML must be built before zipping, as Save and autosave do.
        /// </summary>
        List<string> ChartHTMLJsFiles
        {
            get;
            set;
        }

        #endregion
        //need to release not to lock wb files after libreoffice generaterepor
        public void LockWorkBookFile()
        {
            // The temp workbook.xml is locked even when the workbook file itself does not exist
            // yet; only an empty FilePath skips both locks.
            if (FilePath != "")
            {
                FileInfo wbFI = new FileInfo(FilePath);
                if (wbFI.Exists)
                {
                    fs_QBISWorkbookLock = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                LockTempWorkBoookXML();
            }
        }
        /// <summary>
        /// Closes whichever handles are open and skips those that are null, so it can be called
        /// repeatedly before any write.
        /// </summary>
        public void ReleaseWorkBookFile()
        {
            if (fs_QBISWorkbookLock != null)
            {
                fs_QBISWorkbookLock.Close();
                fs_QBISWorkbookLock = null;
            }
            ReleaseTempWorkBoookXML();
        }
        /// <summary>
        /// Only locks when a temp folder is configured and workbook.xml has already been written
        /// there.
        /// </summary>
        private void LockTempWorkBoookXML()
        {
            //Lock the Workbook.Xml
            try
            {
                if (!String.IsNullOrEmpty(TempFolder))
                {
                    FileInfo wbXmlFI = new FileInfo(WorkbookTempFile);
                    if (wbXmlFI.Exists)
                    {
                        fs_TempWBXmlLock = new FileStream(WorkbookTempFile, FileMode.Open);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, for example when another handle already has the file open, are logged
                // and do not stop the caller.
                MirandaLogger.LogError("Error locking temp wb xml file.", ex);
            }
        }
        private void ReleaseTempWorkBoookXML()
        {
            //Release workbook.xml file
            try
            {
                if (fs_TempWBXmlLock != null)
                {
                    fs_TempWBXmlLock.Close();
                    fs_TempWBXmlLock = null;
                }
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("Error releasing temp wb xml file.", ex);
            }
        }
        #region Dispose

        /// <summary>
        /// File handles are released first because the open workbook.xml would otherwise block
        /// deleting the temp folder below. The database connection is released before the folder is
        /// deleted because its files live there.
        /// </summary>
        public void Dispose()
        {
            ReleaseWorkBookFile();
            SnapshotDatasetOfSelectedView -= new WorkbookActionEvent(Workbook_SnapshotDatasetOfSelectedView);
            SendTo -= new WorkbookActionEvent(Workbook_SendTo);

            if ((this.DataSheet.DataSets != null))
            {
                this.DataSheet.DataSets.ItemRemoved -= new MirandaListEvents(DataSets_ItemRemoved);
            }

            if (this.GlobalVariables != null)
            {
                this.GlobalVariables.ItemRemoved -= new MirandaListEvents(GlobalVariables_ItemRemoved);
            }

            this.DataSheet.Dispose();
            this.DataSheet = null;

            if (Views != null)
            {
                Views.Dispose();
                Views = null;
            }

            IMDDB.ReleaseConnection();
            IMDDB.CurentWorkbook = null;
            IMDDB.QDSEvaluateMethod = null;
            IMDDB = null;

            // A failed delete is logged, and the rest of the teardown still runs.
            if (!String.IsNullOrEmpty(TempFolder) && Directory.Exists(TempFolder))
            {
                try
                {
                    Directory.Delete(TempFolder, true);
                }
                catch (Exception ex)
                {
                    MirandaLogger.LogError("ToadProjectForm.CloseWorkbook() [Error] ", ex);
                }
            }
            TempFolder = null;
            MLEventQ = null;
            this.mGlobalVariables.Dispose();
            this.mGlobalVariables = null;
            RefreshLog = null;
            ChartHTMLJsFiles = null;

            OnLoadProgress = null;
            OnSaveProgress = null;
            AnalyticApp = null;
            this.mActiveDisplayView = null;
            this.mActiveWorkbookObject = null;
            OnConvertWorkbookXML = null;
            OnConvertWorkbookDB = null;
            //Kill autosave thread
            if (m_autoSaveThread != null)
            {
                // The autosave thread is stopped last, after every other reference has been
                // cleared.
                m_autoSaveThread.Abort();
                m_autoSaveThread = null;
            }
        }

        #endregion Dispose

        /// <summary>
        /// Count is checked on every pass, so events queued by a handler during this call are also
        /// raised before it returns.
        /// </summary>
        public void ExecuteQueuedEvents()
        {
            while (MLEventQ.Count > 0)
            {
                IMirandaEvent evnt = MLEventQ.Dequeue();
                evnt.Raise();
            }
        }

        /// <summary>
        /// Wraps the sender, arguments and handler so the handler runs only when
        /// ExecuteQueuedEvents drains the queue. The two methods that follow do the same for
        /// dataset and data-step events.
        /// </summary>
        public void QueueEVMirandaListEvent(object sender, MirandaListEventsArgs e, MirandaListEvents method)
        {
            EVMirandaListEvent mle = new EVMirandaListEvent();
            mle.sender = sender;
            mle.args = e;
            mle.OnEvent += method;
            MLEventQ.Enqueue(mle);
        }

        public void QueueEVDataSetFactEvent(object sender, DataSetFactEventArgs e, DataSetFactEvent method)
        {
            EVDataSetFactEvent dsfe = new EVDataSetFactEvent();
            dsfe.args = e;
            dsfe.sender = sender;
            dsfe.OnEvent += method;
            MLEventQ.Enqueue(dsfe);
        }

        public void QueueEVDataStepEvent(object sender, DataStepEventArgs e, DataStepEvent method)
        {
            EVDataStepEvent dste = new EVDataStepEvent();
            dste.args = e;
            dste.sender = sender;
            dste.OnEvent += method;
            MLEventQ.Enqueue(dste);
        }
        #region Create, Load and Save Workbook
        /// <summary>
        /// Clearing FilePath and TempFolder makes ConfigureTempFolder take the new-workbook branch
        /// and create a fresh folder. Only WithDataSet leaves the workbook marked modified, and the
        /// database is opened in the new folder last.
        /// </summary>
        public void InitAsEmptyWorkbook(WorkbookCreateMode cMode)
        {
            FilePath = String.Empty;
            TempFolder = String.Empty;
            ConfigureTempFolder();
            RefreshLog.CurrentRefreshFilePath = RefreshLogFilePath;
            RefreshLog.SuccessFilePath = SuccessLogFilePath;

            if (cMode == WorkbookCreateMode.NoDataSet)
            {
                this.DataSheet.CreateEmptyDataSheet();
            }
            this.IsModified = (cMode == WorkbookCreateMode.WithDataSet);

            IMDDB.OpenDatabase(IMcDBFilesFolder);
        }

        /// <summary>
        /// Create temporary folder for specific workbook /platform.
        /// </summary>
        private void ConfigureTempFolder()
        {
            // Shares lockThis with the unzip calls in VersionCheck and Load, so folder creation
            // and extraction do not overlap.
            lock (lockThis)
            {
                if (IsNewWorkBook)
                {
                    // A new workbook named "_Workbook1" gets a folder under the root called
                    // "__Workbook1" followed by the current time as year-to-ten-thousandths
                    // digits; the added underscore doubles the existing one.
                    TempFolder = TempDirectoryRoot;
                    TempFolder = TempFolder + "\\_" + Name + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                }
                else
                {
                    TempFolder = TempDirectoryRoot;
                    FileInfo wbFileInfo = new FileInfo(FilePath);
                    // The name is cut at its last dot, so "Sales.v2.abc" becomes "Sales.v2" plus
                    // the time digits; a name without any dot keeps a leading underscore instead.
                    if (wbFileInfo.Name.IndexOf('.') != -1)
                    {
                        TempFolder = TempFolder + "\\" + wbFileInfo.Name.Substring(0, wbFileInfo.Name.LastIndexOf('.')) + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                    }
                    else
                    {
                        TempFolder = TempFolder + "\\_" + wbFileInfo.Name + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                    }
                }
                // A folder with the same name is removed first, so every load starts from an empty
                // folder.
                if (Directory.Exists(TempFolder))
                {
                    Directory.Delete(TempFolder, true);
                }
                Directory.CreateDirectory(TempFolder);

                //Create Media Folder
                WindowsUserDataEnvironment.GetAppMediaDirectory(TempFolder); //Create Media Folder immediately.
                //start of autorecovery code for visualizer
                WorkbookAutoSaveInfo autoSaveLog = new WorkbookAutoSaveInfo();
                // Records the new temp folder in the autosave log with type "save".
                autoSaveLog.CreateAutoSaveInfo(this, "save");
            }
        }

        /// <summary>
        /// BackgroundWorker DoWork adapters; Load's result is discarded, and an exception surfaces
        /// through the worker's completion Error.
        /// </summary>
        public void Load_Async(Object sender, DoWorkEventArgs e)
        {
            Load();
        }

        public void Load_RecoverWorkbookAsync(Object sender, DoWorkEventArgs e)
        {
            Load(true);
        }

        /// <summary>
        /// Creates a temp folder and unzips the file into it. Load then finds TempFolder set and
        /// reuses this extraction instead of unzipping again.
        /// </summary>
        public bool VersionCheck()
        {
            bool bValidate = true;
            ConfigureTempFolder();
            lock (lockThis)
            {
                UnzipFile(FilePath, TempFolder);
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(WorkbookTempFile);

            XmlElement WorkbookRootElement = (XmlElement)doc.SelectSingleNode(".//Workbook");
            string workbookVersion = GetWorkbookXMLVersion(WorkbookRootElement);
            // A stored "3.0" parses lower than 3.1, so the second branch runs and the result
            // depends on Cancel. A stored "3.2" takes the first branch and always returns false. A
            // missing attribute parses to 0 and also takes the second branch.
            float newVersion = 0;
            float oldVersion = 0;
            // TryParse leaves 0 in place when the text cannot be parsed.
            float.TryParse(workbookVersion, out oldVersion);
            float.TryParse(Version, out newVersion);
            if (newVersion < oldVersion)
            {
                WorkbookNotCompatibleEventArgs args = new WorkbookNotCompatibleEventArgs(doc, FilePath, workbookVersion);
                args.IsNewerWorkbook = true;
                OnWorkbookNotCompatibleError?.Invoke(this, args);
                bValidate = false;
            }
            else if (workbookVersion != Version)
            {
                WorkbookNotCompatibleEventArgs args = new WorkbookNotCompatibleEventArgs(doc, FilePath, workbookVersion);
                OnWorkbookNotCompatibleError?.Invoke(this, args);
                bValidate = !args.Cancel;
                Tag = "openfromoldversion";
            }
            return bValidate;
        }
        private void UnzipFile(string filePath, string tempFolder)
        {
            Compression.UnzipArchive(filePath, tempFolder);
        }
        /// <summary>
        /// A new workbook that is not being recovered only gets a temp folder, a modified flag and
        /// an empty datasheet. Every other case reads workbook.xml from the temp folder, and
        /// recovery relies on a TempFolder whose contents are already in place.
        /// </summary>
        public bool Load(bool isRecover = false)
        {
            IsOpenFromRecovery = isRecover;
            WorkbookSaveLoadEventArgs e = new WorkbookSaveLoadEventArgs();
            // One argument object is reused for every progress report, so handlers should copy
            // values rather than keep the object.
            if (OnLoadProgress != null)
            {
                e.Persent = 10;
                e.Status = ProgressStatus.Start;
                e.StatusMessage = "Loading workbook ";
                OnLoadProgress.Invoke(this, e);
            }
            if (IsNewWorkBook && !IsOpenFromRecovery)
            {
                if (String.IsNullOrEmpty(TempFolder))
                {
                    ConfigureTempFolder();
                }
                IsModified = true;
                this.DataSheet.Load(null);
            }
            else
            {
                try
                {
                    if (OnLoadProgress != null)
                    {
                        e.Persent = 10;
                        e.Status = ProgressStatus.InProgress;
                        e.StatusMessage = "Extracting files";
                        OnLoadProgress.Invoke(this, e);
                    }

                    // Extraction happens only when no temp folder is set yet; after VersionCheck
                    // or a recovery the files already in TempFolder are used.
                    if (String.IsNullOrEmpty(TempFolder))
                    {
                        ConfigureTempFolder();
                        lock (lockThis)
                        {
                            UnzipFile(FilePath, TempFolder);
                        }
                    }

                    XmlDocument doc = new XmlDocument();
                    doc.Load(WorkbookTempFile);

                    XmlElement WorkbookRootElement = (XmlElement)doc.SelectSingleNode(".//Workbook");
                    string workbookVersion = GetWorkbookXMLVersion(WorkbookRootElement);

                    // Any textual difference, including a missing Version attribute, which reads
                    // as "", requires conversion.
                    bool needConvert = (workbookVersion != Version);
                    if (needConvert == true)
                    {
                        //create backup before conversion
                        FileInfo wbFi = new FileInfo(FilePath);
                        if (wbFi.Exists)
                        {
                            // For D:\w\Sales.abc the copy is D:\w\backup_Sales.abc, which
                            // overwrites any earlier backup.
                            string BackupFilePath = wbFi.DirectoryName + "\\backup_" + wbFi.Name;
                            File.Copy(wbFi.FullName, BackupFilePath, true);
                        }

                        WorkbookNotCompatibleEventArgs args = new WorkbookNotCompatibleEventArgs(doc, FilePath, workbookVersion);

                        if (OnConvertWorkbookXML != null)
                        {
                            OnConvertWorkbookXML.Invoke(this, args);
                            // The handler must fill ConvertedWorkbookXml with a Workbook element
                            // carrying the current Version, or the root becomes null and the next
                            // line throws. Only the root comes from the converted document; the
                            // later queries still read doc.
                            WorkbookRootElement = (XmlElement)args.ConvertedWorkbookXml.SelectSingleNode(".//Workbook[@Version='" + Version + "']");
                            DeleteOldHtmlFiles();
                        }
                        else
                        {
                            // Without a conversion handler the load fails; the catch below reports
                            // the error through progress and rethrows.
                            throw new Exception("WorkbookNotCompatibleError");
                        }
                    }

                    // The ActiveDisplayViewGuid attribute is required; a file without it fails
                    // here.
                    ActiveDisplayViewGuidOnSave = new Guid(WorkbookRootElement.Attributes["ActiveDisplayViewGuid"].Value);

                    // A missing or empty Id gets a fresh GUID, so every loaded workbook has an
                    // identity.
                    Guid wbId = WorkbookRootElement.getGUIDAttributeValue("Id");
                    if (wbId == Guid.Empty)
                    {
                        wbId = Guid.NewGuid();
                    }
                    this.WbGuid = wbId;

                    if (WorkbookRootElement.Attributes["SaveWithoutData"] != null)
                    {
                        this.SaveWithoutData = bool.Parse(WorkbookRootElement.Attributes["SaveWithoutData"].Value);
                    }
                    // A file saved without data starts with no preselected view.
                    if (this.SaveWithoutData)
                    {
                        ActiveDisplayViewGuidOnSave = Guid.Empty;
                    }
                    RefreshLog.CurrentRefreshFilePath = RefreshLogFilePath;
                    RefreshLog.SuccessFilePath = SuccessLogFilePath;


                    if (OnLoadProgress != null)
                    {
                        e.Persent = 20;
                        e.Status = ProgressStatus.InProgress;
                        e.StatusMessage = "Loading global variables";
                        OnLoadProgress.Invoke(this, e);
                    }
                    // Stored variables are appended to the existing list and do not replace it.
                    XmlNodeList globalVariableList = doc.SelectNodes("//GlobalVariables/Variable");
                    foreach (XmlNode node in globalVariableList)
                    {
                        GlobalVariable globalVariable = new GlobalVariable();
                        globalVariable.Load((XmlElement)node);
                        this.mGlobalVariables.Add(globalVariable);
                    }

                    if (OnLoadProgress != null)
                    {
                        e.Persent = 30;
                        e.Status = ProgressStatus.InProgress;
                        e.StatusMessage = "Loading database";
                        OnLoadProgress.Invoke(this, e);
                    }
                    // The database must be opened in the temp folder before the catalog is loaded;
                    // a file saved without data skips the catalog.
                    IMDDB.OpenDatabase(IMcDBFilesFolder);
                    if (!this.SaveWithoutData)
                    {
                        XmlElement catalogNode = (XmlElement)doc.SelectSingleNode(".//Catalog");
                        IMDDB.Load(catalogNode);
                    }
                    if (OnLoadProgress != null)
                    {
                        e.Persent = 40;
                        e.Status = ProgressStatus.InProgress;
                        e.StatusMessage = "Loading datasheets";
                        OnLoadProgress.Invoke(this, e);
                    }

                    var dataSheets = doc.SelectNodes(".//Datasheets/Datasheet");
                    // Only the first Datasheet element is loaded.
                    var xmlDataSheet = dataSheets[0];
                    this.DataSheet.Load((System.Xml.XmlElement)xmlDataSheet);
                    // just in case if any issue in loading workbook all DataSets are Hidden.
                    this.DataSheet.EnsureAtLeastOneSelectedDataSet();

                    if (OnLoadProgress != null)
                    {
                        e.Persent = 60;
                        e.Status = ProgressStatus.InProgress;
                        e.StatusMessage = "Loading views";
                        OnLoadProgress.Invoke(this, e);
                    }
                    XmlNode displayViewNodes = doc.SelectSingleNode(".//DisplayViews");
                    ViewDataBase viewData = null;
                    // Nodes for which getViewDataInstanceByType gives null are skipped. The view
                    // whose GUID matches the saved active GUID is added as selected.
                    foreach (XmlNode displayViewNode in displayViewNodes.ChildNodes)
                    {
                        viewData = this.getViewDataInstanceByType(displayViewNode);
                        if (viewData != null)
                        {
                            viewData.CurrentWorkbook = this;
                            viewData.Load((XmlElement)displayViewNode);
                            bool IsSelected = (ActiveDisplayViewGuidOnSave == viewData.ViewGuid);
                            Views.Add(viewData, IsSelected, IsSelected);
                        }

                        //This is old code where images were kept in worbook, now they are kepts in view properties
                        XmlNode imagesNode = doc.SelectSingleNode(".//DisplayImages");
                        // Each stored thumbnail is added with default item properties.
                        if (imagesNode != null)
                        {
                            Images = new MirandaCollection<ViewThumbnail, MirandaItemProperties>();
                            foreach (XmlNode imageNode in imagesNode.ChildNodes)
                            {
                                ViewThumbnail thumbnail = new ViewThumbnail();
                                thumbnail.Load((XmlElement)imageNode);
                                Images.Add(thumbnail, new MirandaItemProperties());
                            }
                        }

                    }
                    // Database conversion runs after the views are loaded, and its arguments carry
                    // no XML document.
                    if (needConvert == true)
                    {
                        WorkbookNotCompatibleEventArgs args = new WorkbookNotCompatibleEventArgs(null, FilePath, workbookVersion);
                        OnConvertWorkbookDB?.Invoke(this, args);
                    }
                    // Any variable of type "SQL" raises OnSQLGlobalVariableFound so the host can
                    // reconnect it.
                    if (mGlobalVariables.FirstOrDefault(gv => gv.m_varType == "SQL") != null)
                    {
                        this.SQLGlobalVariablFound();
                    }
                    if (OnLoadProgress != null)
                    {
                        e.Persent = 100;
                        e.Status = ProgressStatus.Finish;
                        e.StatusMessage = "Loading workbook done";
                        OnLoadProgress.Invoke(this, e);
                    }
                    // Reset so that the next Save writes data again, whatever flag the file was
                    // stored with.
                    this.SaveWithoutData = false;
                    return true;
                }
                catch (Exception ex)
                {
                    if (OnLoadProgress != null)
                    {
                        e.Persent = 100;
                        e.Status = ProgressStatus.Error;
                        e.StatusMessage = "Error loading workbook";
                        e.ErrorException = ex;
                        OnLoadProgress.Invoke(this, e);
                    }
                    // The bare throw keeps the original stack trace after the error progress
                    // event.
                    throw;
                }
            }
            return true;

        }//Load function

        #region  OBSOLETE WITH WORKBOOK  v2.5  DEPRECATED, DO NOT DELETE...
        /// <summary>
        /// Adds each predefined variable only when no variable with the same name exists, compared
        /// case-insensitively, so an existing definition wins. In May the quarter expression gives
        /// Floor((5-1)/3)+1 = 2, that is "Q2"; in February the last-quarter expression falls to 0
        /// or below and gives "Q4".
        /// </summary>
        private void InitPreDefinedGVs()
        {
            string preDefinedGv = "Expression"; //WSS-2488, GVs of every workbook have same ID so it is confusing to understand if which is the predefined at the time of save.
            GlobalVariable gv = new GlobalVariable();

            gv.m_varName = "@Today";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "today's date";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "GetDate(Now())";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.Date;
                this.mGlobalVariables.Add(gv);
            }

            gv = new GlobalVariable();
            gv.m_varName = "@Yesterday";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "yesterday's date";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "GetDate(AddDays(Now(), -1))";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.Date;
                this.mGlobalVariables.Add(gv);
            }

            gv = new GlobalVariable();
            gv.m_varName = "@This_week";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "week of current year";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "30";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.Numeric;
                this.mGlobalVariables.Add(gv);
            }

            gv = new GlobalVariable();
            gv.m_varName = "@This_Month";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "current month";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "GetMonth(Now())";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.Numeric;
                this.mGlobalVariables.Add(gv);
            }

            gv = new GlobalVariable();
            gv.m_varName = "@This_Quarter";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "current quarter";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "Concat('Q',ToStr(Floor(((GetMonth(Now())-1)/3))+1))";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.String;
                this.mGlobalVariables.Add(gv);
            }

            gv = new GlobalVariable();
            gv.m_varName = "@This_Year";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "current year";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "GetYear(Now())";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.Numeric;
                this.mGlobalVariables.Add(gv);
            }

            gv = new GlobalVariable();
            gv.m_varName = "@Last_Month";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "last month";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "GetMonth(AddMonths(Now(), -1))";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.Numeric;
                this.mGlobalVariables.Add(gv);
            }

            gv = new GlobalVariable();
            gv.m_varName = "@Last_Quarter";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "last quarter";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "Concat('Q',ToStr(Iif(Floor((GetMonth(Now())-3)/3)<=0,4, Floor((GetMonth(Now())-3)/3))+0))";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.String;
                this.mGlobalVariables.Add(gv);
            }

            gv = new GlobalVariable();
            gv.m_varName = "@Last_Year";
            if (mGlobalVariables.FindItemByNameCaseInsensitive(gv.m_varName) == null)
            {
                gv.m_varDiscription = "last year";
                gv.m_varType = preDefinedGv;
                gv.m_varValue = "GetYear(AddYears(Now(), -1))";
                gv.m_varIsUsed = false;
                gv.DataType = DataType.Numeric;
                this.mGlobalVariables.Add(gv);
            }
        }
        #endregion

        /// <summary>
        /// Called after an XML conversion to clear HTML files generated by the older format; any
        /// failure is ignored.
        /// </summary>
        private void DeleteOldHtmlFiles()
        {
            try
            {
                Array.ForEach(Directory.GetFiles(TempFolder, "*.html"), path => File.Delete(path));
            }
            catch
            {

            }
        }

        public void Save()
        {
            try
            {
                // Save, SaveWorkbookXml and WriteAutoRecoveryInfo all lock on this instance, so a
                // manual save and the recovery writer do not interleave their writes to
                // workbook.xml. The interval autosave zips under this lock as well.
                lock (this)
                {
                    // workbook.xml and the workbook file are rewritten below, so both handles are
                    // closed first.
                    ReleaseWorkBookFile();
                    MirandaLogger.LogDebug("Workbook.Save() [start]");
                    WorkbookSaveLoadEventArgs e = new WorkbookSaveLoadEventArgs();

                    // Progress is reported only while IgnoreEvent is false; the error report in
                    // the catch block ignores that flag.
                    if (OnSaveProgress != null && !IgnoreEvent)
                    {
                        e.Persent = 10;
                        e.Status = ProgressStatus.Start;
                        e.StatusMessage = "Workbook Save Start";
                        OnSaveProgress.Invoke(this, e);
                    }
                    var m_xDocWorkbook = new XmlDocument();
                    SaveWorkbookXml(TempFolder, m_xDocWorkbook);

                    if (OnSaveProgress != null && !IgnoreEvent)
                    {
                        e.Persent = 40;
                        e.Status = ProgressStatus.InProgress;
                        e.StatusMessage = "Saving database";
                        OnSaveProgress.Invoke(this, e);
                    }
                    // The database files are written into the same folder that ZipAndSaveWorkbook
                    // packs next.
                    if (!SaveWithoutData)
                    {
                        IMDDB.SaveDatabase(IMcDBFilesFolder);
                    }

                    if (OnSaveProgress != null && !IgnoreEvent)
                    {
                        e.Persent = 50;
                        e.Status = ProgressStatus.InProgress;
                        e.StatusMessage = "Ziping files";
                        OnSaveProgress.Invoke(this, e);
                    }

                    ZipAndSaveWorkbook(TempFolder);

                    if (OnSaveProgress != null && !IgnoreEvent)
                    {
                        e.Persent = 100;
                        e.Status = ProgressStatus.Finish;
                        e.StatusMessage = "Save Workbook Done";
                        OnSaveProgress.Invoke(this, e);
                    }
                    // A save without data leaves the workbook marked modified.
                    if (!SaveWithoutData)
                    {
                        IsModified = false;
                    }
                    // Records the completed save in the autosave log.
                    WriteAutoRecoveryLog("save");
                    MirandaLogger.LogDebug("Workbook.Save() [end]");
                }
            }
            catch (Exception ex)
            {
                WorkbookSaveLoadEventArgs e = new WorkbookSaveLoadEventArgs();
                if (OnSaveProgress != null)
                {
                    e.Persent = 100;
                    e.Status = ProgressStatus.Error;
                    e.StatusMessage = "Error while saving workbook";
                    OnSaveProgress.Invoke(this, e);
                }
                MirandaLogger.LogError("Workbook.Save() [error]", ex);
                throw ex;//Re-Throw the exception for serialized data so that actual exception should be propegated to caller
            }
            finally
            {
                // The locks are taken again even after a failure, but not after a save without
                // data, so the files stay unlocked in that case.
                if (!SaveWithoutData)
                    LockWorkBookFile();
            }
        }

        /// <summary>
        /// Re-entering the lock on this instance is allowed for the thread that already holds it
        /// from Save or WriteAutoRecoveryInfo. The catalog from IMDDB is appended after the rest of
        /// the workbook XML, and only when data is saved.
        /// </summary>
        private void SaveWorkbookXml(string TempPath, XmlDocument xDocWorkbook)
        {
            lock (this)
            {
                GetWorkbookXml(xDocWorkbook);

                var WorkbookElement = (XmlElement)xDocWorkbook.SelectSingleNode(".//Workbook");

                if (!SaveWithoutData)
                {
                    XmlElement CatalogElement = IMDDB.GetXml(xDocWorkbook);
                    WorkbookElement.AppendChild(CatalogElement);
                }

                xDocWorkbook.Save(TempPath + "//workbook.xml");
            }
        }

        /// <summary>
        /// Guards temp folder creation and extraction only; saving uses the lock on this instance
        /// instead.
        /// </summary>
        private readonly object lockThis = new object(); // Some lock object of your choise.

        /// <summary>
        /// Gathers the files to pack, each mapped to its folder inside the archive ("" for the
        /// root, "Media" for thumbnails), and zips them into FilePath. Files that do not exist are
        /// skipped, except workbook.xml, which is always listed.
        /// </summary>
        private void ZipAndSaveWorkbook(string tempPath)
        {
            FileInfo wbPath_FI = new FileInfo(tempPath);
            if (wbPath_FI.Exists)
            {
                if (wbPath_FI.IsReadOnly)
                {
                    throw new Exception("Cannot save read only file");
                }
            }

          
            Dictionary<string, string> fileList = new Dictionary<string, string>()
            {
                {tempPath + "//workbook.xml", "" }
            };
           

            if (!SaveWithoutData)
            {

                foreach (string dbFile in IMDDB.DatabaseFiles())
                {
                    string fileName = tempPath + "\\" + dbFile;
                    if (File.Exists(fileName))
                        fileList.Add(fileName, "");
                }

            }


            // The log paths are absolute paths inside TempFolder, not inside tempPath, so an
            // autosave from the copy folder still packs them from TempFolder.
            if (File.Exists(RefreshLog.SuccessFilePath))
                fileList.Add(RefreshLog.SuccessFilePath, "");
            if (File.Exists(RefreshLog.CurrentRefreshFilePath))
                fileList.Add(RefreshLog.CurrentRefreshFilePath, "");


            foreach (var file in ChartHTMLJsFiles)
            {
                var filePath = tempPath + "//" + file;
                if (File.Exists(filePath))
                    fileList.Add(filePath, "");
            }
            // Only visible chart views that have a thumbnail contribute media files.
            foreach (ViewDataBase k in Views.Keys)
            {
                if ((!k.IsHidden) && (k is ChartViewBase) && (!(String.IsNullOrEmpty(k.ThumbnailName))))
                {
                    var szFfilePath = Path.Combine(tempPath, "Media", k.ThumbnailName);
                    if (File.Exists(szFfilePath))
                        fileList.Add(szFfilePath, "Media");
                }
            }

            foreach (var item in Images.Keys)
            {
                if (!(String.IsNullOrEmpty(item.ThumbnailName)))
                {
                    // The file name is the view GUID plus the text after the first dot of
                    // ThumbnailName, so "chart.png" maps to "<ViewGuid>.png".
                    string imagename = item.ViewGuid.ToString() + "." + item.ThumbnailName.Split('.')[1];
                    var szFfilePath = Path.Combine(tempPath, "Media", imagename);
                    if (File.Exists(szFfilePath))
                        fileList.Add(szFfilePath, "Media");
                }
            }
            Compression.ZipFiles(fileList, FilePath);
        }

        /// <summary>
        /// Clears the given document and rebuilds it with a Workbook root whose children are, in
        /// order, GlobalVariables, Datasheets, DisplayViews and DisplayImages. The catalog is not
        /// included; callers append it. Also resets ChartHTMLJsFiles and reports 20% save progress
        /// whenever a handler exists, whatever IgnoreEvent says.
        /// </summary>
        public XmlElement GetWorkbookXml(XmlDocument m_xDocWorkbook)
        {
            MirandaLogger.LogDebug("Workbook.GetElementXml() [start]");
            m_xDocWorkbook.RemoveAll();
            XmlElement WorkbookElement = m_xDocWorkbook.CreateElement("Workbook");
            
            WorkbookElement.setStringAttributeValue("Id", WbGuid.ToString());
            WorkbookElement.setStringAttributeValue("ActiveDisplayViewGuid", ActiveDisplayViewGuidOnSave.ToString());
            WorkbookElement.setStringAttributeValue("Version", Version);
            WorkbookElement.setStringAttributeValue("SaveWithoutData", SaveWithoutData.ToString());

            m_xDocWorkbook.AppendChild(WorkbookElement);

            // --------------------
            // Create Globalvariables element
            XmlElement GlobalVariablesElement = m_xDocWorkbook.CreateElement("GlobalVariables");
            foreach (GlobalVariable g in mGlobalVariables)
            {
                GlobalVariablesElement.AppendChild(g.GetXml(m_xDocWorkbook));
            }
            WorkbookElement.AppendChild(GlobalVariablesElement);

            // --------------------
            // Create Datasheets element for the datasheet object	
            XmlElement DataSheetsElement = m_xDocWorkbook.CreateElement("Datasheets");
            WorkbookElement.AppendChild(DataSheetsElement);
            var dataSheetElement = this.DataSheet.GetXml(m_xDocWorkbook);
            DataSheetsElement.AppendChild(dataSheetElement);


            ChartHTMLJsFiles = new List<string>();
            // ---------------------
            // Create displayviews element for the visual output
            XmlElement displayviewsElement = m_xDocWorkbook.CreateElement("DisplayViews");
            WorkbookElement.AppendChild(displayviewsElement);

            // Views are written in position order, so a reload adds them back in the same order.
            foreach (ViewDataBase v in Views.GetSortedByPosition())
            {
                XmlElement displayviewElement = v.GetXml(m_xDocWorkbook);
                displayviewsElement.AppendChild(displayviewElement);
            }

            // ---------------------
            // Create displayImages element for the images used in output
            XmlElement displayimgsElement = m_xDocWorkbook.CreateElement("DisplayImages");
            WorkbookElement.AppendChild(displayimgsElement);
            foreach (ViewThumbnail t in Images.GetSortedByPosition())
            {
                XmlElement displayimgElement = t.GetXml(m_xDocWorkbook);
                displayimgsElement.AppendChild(displayimgElement);
            }

            // ---------------------
            MirandaLogger.LogDebug("Workbook.GetElementXml() [end]");
            WorkbookSaveLoadEventArgs e = new WorkbookSaveLoadEventArgs();
            if (OnSaveProgress != null)
            {
                e.Persent = 20;
                e.Status = ProgressStatus.InProgress;
                e.StatusMessage = "Getting basic info";
                OnSaveProgress.Invoke(this, e);
            }
            return WorkbookElement;
        }
        #endregion

        // -------------------
        // Begin Event Subscriptions
        // -------------------
        private void DataSets_ItemRemoved(object sender, MirandaListEventsArgs e)
        {
            // The matching views are copied into a list first, because removing from Views while
            // enumerating it would break the enumeration.
            DataSetFact removedDsf = e.EventObject as DataSetFact;
            if (removedDsf != null)
            {
                foreach (ViewDataBase vdb in Views.Keys.Where<ViewDataBase>(x => x.DataSetFact != null && x.DataSetFact.GUID == removedDsf.GUID).ToList<ViewDataBase>())
                {
                    Views.Remove(vdb);
                }
            }
        }

        #region Methods to fetch and update properties of analytic application & workbook

        /// <summary>
        /// A missing Version attribute yields "", which never equals Version, so Load treats such a
        /// file as needing conversion.
        /// </summary>
        public string GetWorkbookXMLVersion(XmlElement WorkbookRootElement)
        {
            string VersionString = "";
            if (WorkbookRootElement.Attributes["Version"] != null)
            {
                VersionString = WorkbookRootElement.Attributes["Version"].Value;
            }

            return VersionString;
        }

        #endregion

        #region Auto Save - recoverly log

        System.Threading.Thread m_autoSaveThread;

        /// <summary>
        /// The interval is captured once; for 5 the thread sleeps 300000 ms between runs. Any
        /// running thread is aborted first, so at most one loop from this method runs at a time.
        /// </summary>
        private void StartAutoSave(int Interval)
        {
            try
            {
                if (m_autoSaveThread != null && m_autoSaveThread.IsAlive)
                {
                    //Kill existing auto-save thread from here as well for safe-side
                    m_autoSaveThread.Abort();
                }

                m_autoSaveThread = new System.Threading.Thread(
                    () =>
                    {
                        while (Interval != 0)
                        {
                            System.Threading.Thread.Sleep(60000 * Interval);
                            AutoSaveWorkbookOnInterval();
                        }
                    });
                m_autoSaveThread.Name = "auto_save_wb_" + Name;
                m_autoSaveThread.IsBackground = true; //Thread will get killed by system after application closing
                m_autoSaveThread.Start();
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("[Error] StartAutoSave. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Set while an autosave runs so that a run starting meanwhile returns at once instead of
        /// saving concurrently.
        /// </summary>
        bool autoSaveInProgress = false;
        /// <summary>
        /// Skips read-only files and unmodified workbooks. It first writes workbook.xml and the
        /// database into the temp folder through WriteAutoRecoveryInfo; for a workbook that has a
        /// FilePath it then copies the folder to "&lt;TempFolder&gt;_autosave", zips from the copy
        /// into FilePath and deletes the copy. Errors are logged and never reach the timer loop.
        /// </summary>
        private void AutoSaveWorkbookOnInterval()
        {
            try
            {
                FileInfo wbPath_FI = new FileInfo(FilePath);
                if (wbPath_FI.Exists)
                {
                    if (wbPath_FI.IsReadOnly)
                    {
                        return;
                    }
                }
                if (!IsModified)
                {
                    return;
                }
                // Condition added to avoid the concurrent auto saving due to which OLEDB data did not get detected and leading
                // recovery failure
                if (autoSaveInProgress)
                {
                    return;
                }
                autoSaveInProgress = true;
                lock (this)
                {
                    var tmpFolderPath = TempFolder + "_autosave";
                    try
                    {
                        WriteAutoRecoveryInfo("save");


                        ReleaseWorkBookFile();
                        if (!IsNewWorkBook)
                        {
                            if (AutoSaveInterval != 0)
                            {
                                // Cleared before zipping, so changes made during the zip mark the
                                // workbook modified again for the next run.
                                IsModified = false;                        
                                // Save in a new folder called Temp_autosave and then zip to the wb file - To fix WSS-15033
                                WindowsUserDataEnvironment.CopyDirectory(TempFolder, tmpFolderPath);
                                ZipAndSaveWorkbook(tmpFolderPath);
                                Directory.Delete(tmpFolderPath, true);
                            }

                        }
                    }
                    finally
                    {
                        // Whatever happened, the flag is cleared, the locks are taken again and
                        // any leftover copy folder is removed.
                        autoSaveInProgress = false;
                        ReleaseWorkBookFile();
                        LockWorkBookFile();
                        if (Directory.Exists(tmpFolderPath))
                            Directory.Delete(tmpFolderPath, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("[Error] AutoSaveWorkbookOnInterval. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes workbook.xml and the database into the temp folder without zipping, then records
        /// the given type in the autosave log. Does nothing when the workbook is unmodified, and
        /// errors are logged rather than thrown.
        /// </summary>
        public void WriteAutoRecoveryInfo(string AutoSaveType = "recover")
        {
            lock (this)
            {
                try
                {
                    if (!IsModified)
                    {
                        return;
                    }

                    ReleaseWorkBookFile();
                    var m_xDocWorkbook = new XmlDocument();
                    SaveWorkbookXml(TempFolder, m_xDocWorkbook);

                    IMDDB.SaveDatabase(IMcDBFilesFolder);
                    WriteAutoRecoveryLog(AutoSaveType);

                    LockWorkBookFile();
                }
                catch (Exception ex)
                {
                    MirandaLogger.LogError("[Error] AutoSaveWorkbookOnInterval. " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Every call writes a new autosave record for this workbook with the given type.
        /// </summary>
        void WriteAutoRecoveryLog(string AutoSaveType)
        {
            //start of autorecovery code for visualizer
            var autoSaveLog = new WorkbookAutoSaveInfo();
            autoSaveLog.CreateAutoSaveInfo(this, AutoSaveType);
        }

        #endregion

        /// <summary>
        /// This function is called  when workbook containes global variable of type SQL
        /// It alerts the cureent user to reconnect DB to SQL type global variable.
        /// </summary>
        public void SQLGlobalVariablFound()
        {
            // Does nothing when no handler is subscribed.
            if (OnSQLGlobalVariableFound != null)
            {
                OnSQLGlobalVariableFound(this, new WorkbookEventArgs());
            }
        }
        /// <summary>
        /// WSS-1938: Remove SQL gobal varibles if data comes from Excel.
        /// </summary>
        public void RemoveSQLGlobalVariable()
        {
            // The loop runs over a copy because removing from mGlobalVariables while enumerating
            // it would break the enumeration. Each removal raises ItemRemoved, and since the
            // variable is then missing, GlobalVariables_ItemRemoved strips it from every dataset.
            MirandaList<GlobalVariable> gv = new MirandaList<GlobalVariable>();
            gv.AddRange(mGlobalVariables);
            if (mGlobalVariables.FirstOrDefault(gvars => gvars.m_varType == "SQL") != null)
            {
                foreach (GlobalVariable l in gv)
                {
                    if (l.m_varType == "SQL")
                    {
                        mGlobalVariables.Remove(l, true);
                    }
                }
            }
        }

        /// <summary>
        /// Updates instance of Workbook with passed instance of IIMDBInterface
        /// </summary>
        /// <param name="IMDB">Instance of IIMDBInterface</param>
        public void IMDDB_IMDBRefresh(IIMDBInterface IMDB)
        {
            IMDDB = IMDB;
        }

        public void RaiseUpdateEvent()
        {
            // Both conditions must hold: a subscriber exists and events are not suppressed.
            if (Update != null && !IgnoreEvent)
            {
                WorkbookEventArgs args = new WorkbookEventArgs();
                Update.Invoke(this, args);
            }
        }


        /// <summary>
        /// Any datasheet change marks the workbook modified, which raises Update at most once until
        /// the next save resets the flag.
        /// </summary>
        private void OnDataSheetUpdate(object sender, DataSheetEventArgs e)
        {
            this.IsModified = true;
        }

        /// <summary>
        /// Writes a full copy, catalog and database included whatever SaveWithoutData says, into
        /// "&lt;TempFolder&gt;_copy" and returns the path of the new zip there. Logs, chart files
        /// and media are not packed, and the folder is left in place for the caller.
        /// </summary>
        public string SaveCopyForPublish(string copyWBFileName)
        {
            bool wbIsModified = IsModified;
            string wbCopyFolderPath = string.Format("{0}_copy", TempFolder);
            if (Directory.Exists(wbCopyFolderPath))
            {
                Directory.Delete(wbCopyFolderPath, true);
            }
            Directory.CreateDirectory(wbCopyFolderPath);

            // The check is a case-insensitive Contains, so "Report" gets the workbook extension
            // appended, while a name already containing it anywhere is kept as given.
            if (!copyWBFileName.ToLower().Contains(Res.AppWorkbookExtension.ToLower()))
            {
                copyWBFileName = copyWBFileName + Res.AppWorkbookExtension;
            }
            var newWbFilePath = Path.Combine(wbCopyFolderPath, copyWBFileName);
            try
            {

                var m_xDocWorkbook = new XmlDocument();
                // This also resets ChartHTMLJsFiles and may raise the 20% save progress event.
                GetWorkbookXml(m_xDocWorkbook);

                var WorkbookElement = (XmlElement)m_xDocWorkbook.SelectSingleNode(".//Workbook");

                XmlElement CatalogElement = IMDDB.GetXml(m_xDocWorkbook);
                WorkbookElement.AppendChild(CatalogElement);

                m_xDocWorkbook.Save(wbCopyFolderPath + "//workbook.xml");

                IMDDB.SaveDatabase(wbCopyFolderPath);
                Dictionary<string, string> fileList = new Dictionary<string, string>()
            {
                {  wbCopyFolderPath + "//workbook.xml", "" }
            };

                foreach (string dbFile in IMDDB.DatabaseFiles())
                {
                    string fileName = wbCopyFolderPath + "\\" + dbFile;
                    if (File.Exists(fileName))
                        fileList.Add(fileName, "");
                }

                Compression.ZipFiles(fileList, newWbFilePath);
            }
            finally
            {
                // Restored even on failure, so publishing never changes the modified state.
                IsModified = wbIsModified;
            }



            return newWbFilePath;
        }

        #region Eventing
        /// <summary>
        /// This function calls  the update snapshot on selected view event
        /// </summary>
        /// <param name="viewbase"></param>
        public void CreateSnapshotDataset(ViewDataBase viewbase)
        {
            // The view is passed as the sender, not the workbook.
            if (SnapshotDatasetOfSelectedView != null)
            {
                SnapshotDatasetOfSelectedView.Invoke(viewbase, new WorkbookActionEventArgs(viewbase.ViewGuid, viewbase, SendToOption.None));
            }
        }
        /// <summary>
        /// This function invokes the send to event
        /// </summary>
        /// <param name="viewbase"></param>
        /// <param name="sendToType"></param>
        public void InvokeSendTOEvent(ViewDataBase viewbase, SendToOption sendToType)
        {
            if (SendTo != null)
            {
                SendTo.Invoke(viewbase, new WorkbookActionEventArgs(viewbase.ViewGuid, viewbase, sendToType));
            }
        }
        /// <summary>
        /// When Dimensional table is to be generated for View, this function inovkes the GetDimViewOption event to get the DimViewOption User choice.
        /// </summary>
        /// <param name="viewbase"></param>
        /// <param name="showWarning"></param>
        /// <returns></returns>
        public DimViewOption InvokeEventForDimViewOption(ViewDataBase viewbase, bool showWarning)
        {
            // Without a handler the default is one dimension table for all columns. With several
            // handlers, only the last handler's return value is kept.
            DimViewOption dimViewOption = DimViewOption.AllColsInOneDimTable;
            if (EVGetDimViewOption != null)
            {
                dimViewOption = EVGetDimViewOption.Invoke(viewbase, showWarning);
            }
            return dimViewOption;
        }
        /// <summary>
        /// This function invokes the event to get the confirmation if the view data is ready to use
        /// </summary>
        /// <param name="viewbase"></param>
        /// <returns></returns>
        public bool InvokeEventForGetConfirmation(ViewDataBase viewbase)
        {
            // Without a handler the view is treated as ready.
            bool confirmation = true;
            if (EVValidateViewDataBeforeSendTo != null)
            {
                confirmation = EVValidateViewDataBeforeSendTo.Invoke(viewbase, new WorkbookEventArgs());
            }
            return confirmation;
        }

        public bool InvokeOnCreateDashboardWizard(List<string> selectedVisulations,string buttonAction,string IsViewLinked, bool IsApplyOriginalChartStyle,string selectedFixedLayout, bool isLandscape, string pageSize)
        {
            // Without a handler the wizard counts as successful.
            bool isSuccess = true;
            if (OnCreateDashboardWizard != null)
            {
                isSuccess = OnCreateDashboardWizard(selectedVisulations, buttonAction,IsViewLinked,IsApplyOriginalChartStyle,selectedFixedLayout, isLandscape, pageSize);
            }
            return isSuccess;
        }
        #endregion

        void Workbook_SnapshotDatasetOfSelectedView(object sender, WorkbookActionEventArgs e)
        {
        }

        void Workbook_SendTo(object sender, WorkbookActionEventArgs e)
        {
        }


        /// <summary>
        /// EventObject is the variable as it was before removal. If a variable with the same GUID
        /// is still in the list, the removal is handled as an edit. A missing variable or a changed
        /// data type removes it from all datasets; otherwise a true result from Compare pushes the
        /// new definition and name into the datasets, their source filters and the domain columns.
        /// More than one match on the same GUID makes SingleOrDefault throw.
        /// </summary>
        void GlobalVariables_ItemRemoved(object sender, MirandaListEventsArgs e)
        {
            GlobalVariable preGlobalVar = e.EventObject as GlobalVariable;
            var currGlobalVar = this.GlobalVariables.SingleOrDefault(gv => gv.GUID == preGlobalVar.GUID);
            var isGlobalVarToBeDeleted = currGlobalVar == null;
            var isGlobalVarModified = false;

            if (currGlobalVar != null)
            {
                // if dataType of global variable modified , ignore saving global variable.
                isGlobalVarToBeDeleted = preGlobalVar.DataType != currGlobalVar.DataType;
                // expression , static , servicenow and sql types
                isGlobalVarModified = preGlobalVar.Compare(currGlobalVar);
            }

            // if global variable is deleted from global variable tab in workbook or global variable data type modified ,
            // delete the global variable from datasetfacts and domaincolumns
            if (isGlobalVarToBeDeleted)
            {
                foreach (DataSetFact dsf in this.DataSheet.DataSets.Keys)
                {
                    dsf.UpdateDatasetONDeleteGlobalVariable(preGlobalVar);
                }
            }
            // if any changes in global variable , update the datasetfacts and  domaincolumns for the same global variable.
            else if (isGlobalVarModified)
            {
                foreach (DataSetFact dsf in this.DataSheet.DataSets.Keys)
                {
                    dsf.UpdateDatasetONEditGlobalVariable(preGlobalVar, currGlobalVar);
                    dsf.objDataSourceFilter.UpdateGlobalVariableNameInExpression(preGlobalVar.m_varNameInExpression, currGlobalVar.m_varNameInExpression);
                }

                foreach (DomainColumn dmc in this.DataSheet.DomainColumns)
                {
                    dmc.UpdateDomainColumnForGlobleVariable(preGlobalVar, currGlobalVar);
                }
            }
        }
    }
}
