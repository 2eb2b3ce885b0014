/*
 * Holds a workbook's dataset facts, domain columns and snapshot view-join settings, writes them to
 * XML and reads them back. Assigning DataSets binds this sheet's handlers to the collection's item
 * events. An added dataset is parented, named, placed and hooked to this sheet. A removed one is
 * unregistered from the IMDB, its references are marked, and it is unhooked and disposed. Dataset
 * updates set IsModified, which raises Update unless IgnoreEvents is on. Load needs the
 * constructor's collections and a ParentWorkBook, and reads domain columns before datasets so that
 * fact columns can be linked to them by GUID.
 */
using Newtonsoft.Json;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Functions;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;
using Quest.Talsaro.Logger.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Quest.Analytics.Model
{
    #region DataSheet

    public partial class DataSheet : IComponentXML, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pWorkbook"></param>
        public DataSheet(Workbook pWorkbook)
        {
            MirandaLogger.LogDebug("DataSheet.DataSheet() [start]");
            // Set first because IMDDB reads through ParentWorkBook, so Load, deletion and
            // domain-column loading all need this reference to be non-null.
            ParentWorkBook = pWorkbook;
            #region Set Identifier
            // This is the same value that Load maps the older sheet names onto, so new and loaded
            // sheets share one name.
            Name = "Datasets";
            // A fresh GUID per sheet; Load replaces it only when the XML carries a GUID attribute.
            GUID = Guid.NewGuid();
            #endregion
            // Initialization

            // Initilizing DataSetDictionary Here ...
            DataSets = new MirandaCollection<DataSetFact, MirandaItemProperties>();

            // Load swaps this list for a new one, so entries added here before a Load do not
            // survive it.
            ViewJoinCollectionsForSnapshotDS = new MirandaList<ViewJoinSettingsForSnapshotDS>();

            // Load appends the domain columns it reads into this list instead of replacing it.
            DomainColumns = new MirandaList<DomainColumn>();
           
            // Init dsfactIdenityCounter to keep track of dataset name
            mDSFactIdentityCounter = 1;


            MirandaLogger.LogDebug("DataSheet.DataSheet() [end]");
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the DataSheet
        /// </summary>
        public void Dispose()
        {
            // The parent and the Update subscribers are dropped first, so the IsModified changes
            // made during teardown raise nothing outside.
            ParentWorkBook = null;

            Update = null;

            if (DomainColumns != null)
            {
                DomainColumns.Dispose();
                DomainColumns = null;
            }

            // Handlers are detached before the collection is disposed, so any item events it
            // raises while disposing no longer reach this sheet.
            UnbindSetList();

            if (mDataSets != null)
            {
                mDataSets.Dispose();
                // After this, DataSets returns null and members that walk DataSets.Keys cannot be
                // used, so the sheet is not reusable after Dispose.
                mDataSets = null;
            }

            if (ViewJoinCollectionsForSnapshotDS != null)
            {
                ViewJoinCollectionsForSnapshotDS.Dispose();
                ViewJoinCollectionsForSnapshotDS = null;
            }
        }

        #endregion

        #region Domain Column

        /// <summary>
        /// Domain Columns edited
        /// </summary>
        public event DomainColumnEditedDelegate DomainColumnEdited;
        
        /// <summary>
        /// Flag that is raised when DomainColumn is Edited
        /// </summary>
        public void InvokeDomainColumnEdited(DomainColumnEventArgs objDomainColumnEventArgs)
        {
            // Datasets are updated only when at least one subscriber exists. The internal update
            // runs before the external handlers, so subscribers see datasets already adjusted.
            if (DomainColumnEdited != null)
            {
                this.DomainColumn_ItemUpdate(this, objDomainColumnEventArgs);
                DomainColumnEdited(this, objDomainColumnEventArgs);
            }
        }

        /// <summary>
        /// Event handler for the collection event for Domain column editing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DomainColumn_ItemUpdate(object sender, DomainColumnEventArgs e)
        {
            // Every dataset receives the parent workbook and the same event args and applies the
            // domain column edit itself.
            foreach (DataSetFact objMirandaItem in this.DataSets.Keys)
            {                
                objMirandaItem.UpdateDatasetOnEditDomaiColumn(ParentWorkBook, e);
            }
        }

        #endregion Domain Column

        #region Events

        /// <summary>
        /// Event for updates in the Data sheet
        /// </summary>
        public event DataSheetEvent Update;

        /// <summary>
        /// Flag used to temporarily disable event handling
        /// </summary>
        private bool mIgnoreEvents { get; set; }

        /// <summary>
        /// Flag used to temporarily disable event handling
        /// </summary>
        public bool IgnoreEvents
        {
            get
            {
                return mIgnoreEvents;
            }
            set
            {
                // The value is pushed to every dataset present now. Datasets added later copy it
                // in mDataSets_ItemAdded, so the whole sheet stays in one mode.
                mIgnoreEvents = value;
                foreach (DataSetFact tmpTab in this.DataSets.Keys)
                {
                    tmpTab.IgnoreEvents = value;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Domain columns of the datasheet
        /// </summary>
        public MirandaList<DomainColumn> DomainColumns;

        /// <summary>
        /// Collection holding the DataSets(DataSetFacts)
        /// </summary>
        private MirandaCollection<DataSetFact, MirandaItemProperties> mDataSets;

        /// <summary>
        /// Gets TheDataSource Names and objects in the DataSheet
        /// </summary>
        private MirandaDictionary<string, DataSource> DataSources
        {
            get
            {
                // A new dictionary is built on every read and keyed by data source name. Datasets
                // without a source are skipped, and for a shared name the first dataset's source
                // is kept.
                MirandaDictionary<string, DataSource> dataSources = new MirandaDictionary<string, DataSource>();
                foreach (DataSetFact dFact in this.DataSets.Keys)
                {
                    if (dFact.DataSource != null
                        && !dataSources.ContainsKey(dFact.DataSource.Name))
                        dataSources.Add(dFact.DataSource.Name, dFact.DataSource);
                }
                return dataSources;
            }
        }

        /// <summary>
        /// Workbook this dataSheet belongs to
        /// </summary>
        public Workbook ParentWorkBook { get; set; }

        /// <summary>
        /// Flag to indicate if the workbook has been modified
        /// </summary>
        private bool mIsModified { get; set; }

        /// <summary>
        /// Flag to indicate if the workbook is modified
        /// </summary>
        public bool IsModified
        {
            get
            {
                return this.mIsModified;
            }
            set
            {
                // Update is raised on every assignment, including false and an unchanged value,
                // unless IgnoreEvents is set.
                this.mIsModified = value;
                RaiseUpdateEvent();
            }
        }
        /// <summary>
        /// gets the Dictionary which contains all the DataSets(DataSetFacts)
        /// </summary>
        public MirandaCollection<DataSetFact, MirandaItemProperties> DataSets
        {
            get
            {
                return mDataSets;
            }
            set
            {
                // Assigning the same instance does nothing, which prevents double subscription of
                // the handlers.
                if (mDataSets != value)
                {
                    if (mDataSets != null)
                    {
                        // The old collection is unbound before the swap so its events stop
                        // reaching this sheet.
                        this.UnbindSetList();
                    }

                    // A null value leaves mDataSets pointing at the old, now unbound, collection.
                    if (value != null)
                    {
                        mDataSets = value;
                        this.BindSetList();
                    }
                }
            }
        }

        /// <summary>
        /// Binds collection events to event handlers
        /// </summary>
        public void BindSetList()
        {
            if (mDataSets != null)
            {
                // Calling this twice subscribes twice and each handler then runs twice per event,
                // so it is paired with UnbindSetList in the DataSets setter.
                mDataSets.ItemAdded += new MirandaListEvents(mDataSets_ItemAdded);
                mDataSets.ItemRemoved += new MirandaListEvents(mDataSets_ItemRemoved);
                mDataSets.ItemRemove += new MirandaListRemoveEvents(mDataSets_ItemRemove);
                mDataSets.ItemSelectedChanged += new MirandaListEvents(mDataSets_ItemSelectedChanged);
            }
        }

        /// <summary>
        /// Unbinds collection events from event handlers
        /// </summary>
        public void UnbindSetList()
        {
            if (mDataSets != null)
            {
                // Removal works with new delegate instances because delegate equality compares
                // target and method.
                mDataSets.ItemAdded -= new MirandaListEvents(mDataSets_ItemAdded);
                mDataSets.ItemRemoved -= new MirandaListEvents(mDataSets_ItemRemoved);
                mDataSets.ItemRemove -= new MirandaListRemoveEvents(mDataSets_ItemRemove);
                mDataSets.ItemSelectedChanged -= new MirandaListEvents(mDataSets_ItemSelectedChanged);
            }
        }

        /// <summary>
        /// Gets or sets the GUID field
        /// </summary>
        public Guid GUID { get; set; }

        /// <summary>
        /// Gets or sets the Snapshot viewjoinSettings list
        /// </summary>
        public MirandaList<ViewJoinSettingsForSnapshotDS> ViewJoinCollectionsForSnapshotDS { get; set; }

        /// <summary>
        /// Name of the datasheet
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Forwards to the parent workbook, so it throws NullReferenceException when ParentWorkBook
        /// is null, as after Dispose.
        /// </summary>
        public IIMDBInterface IMDDB { get { return ParentWorkBook.IMDDB; } }

        #endregion

        #region Functions

        /// <summary>
        /// Sorts the datasets in the order which they must be refreshed in
        /// </summary>
        /// <param name="selectedFacts"></param>
        /// <returns></returns>
        public List<DataSetFact> SortDataSetsForRefresh(List<DataSetFact> selectedFacts)
        {
            // The sorter is given every dataset in the sheet, while only the selected names are
            // requested. The order comes from DatasetSort.GetSequenceForRefresh, with false passed
            // as its second argument.
            var sorter = new DatasetSort()
            {
                AllDataSets = DataSets.Keys.ToList()
            };
            var refreshNames = selectedFacts.Select(d => d.Name).ToList();
            return sorter.GetSequenceForRefresh(refreshNames, false);
        }        

        public IEnumerable<string> DataSetsValidForRefresh(List<DataSetFact> sets)
        {
            // Yields the names of the sets that fail IsValid(). The query is deferred, so it runs
            // again each time it is enumerated.
            return sets.Where(x=> !x.IsValid()).Select(x => x.Name);
        }


        /// <summary>
        /// return a new location for adding datasets into the Datasheet
        /// </summary>
        /// <param name="top"></param>
        /// <param name="left"></param>
        public void GeNewDataSetLocation(ref int top, ref int left)
        {
            // The incoming values are discarded. For an empty sheet the result is top 0 and left
            // 0.
            top = 0;
            left = 0;
            foreach (var tFact in DataSets.Keys)
            {
                // A dataset whose Top lies strictly within 30 of the running top pushes the
                // candidate to just below it; any other dataset still advances the candidate by
                // 30. Each dataset therefore moves the candidate at least 30 down and 20 right,
                // and the result depends on iteration order.
                if (tFact.Top > top - 30 && tFact.Top < top + 30)
                {
                    top = tFact.Top + 30;
                }
                else
                {
                    top = top + 30;
                }

                // Worked example: datasets at (Top 0, Left 0) then (Top 100, Left 0). The first
                // gives top 30 and left 20. For the second, 100 is not within (0, 60), so top
                // becomes 60, and 0 > 0 fails, so left becomes 40, giving (60, 40).
                if (tFact.Left > left - 20 && tFact.Left < left + 20)
                {
                    left = tFact.Left + 20;
                }
                else
                {
                    left = left + 20;
                }
            }
        }

        /// <summary>
        /// Validates if the Entered DataSet Name is valid
        /// </summary>
        /// <param name="datasetName"></param>
        /// <returns></returns>
        public bool IsDatasetNewNameValid(string datasetName, DataSetFact dFact)
        {
            // This never returns false. A null or empty name throws the empty-name message, and a
            // duplicate throws the duplicate message; a whitespace-only name passes.
            if (!string.IsNullOrEmpty(datasetName))
            {
                datasetName = datasetName.ToUpper();
                // The comparison is case-insensitive through ToUpper and is made against
                // FriendlyName, not Name. The dataset being renamed is excluded by GUID, so
                // keeping its own name is allowed.
                var matching = DataSets.Keys.Where(d => d.GUID != dFact.GUID && d.FriendlyName.ToUpper() == datasetName);
                if (matching.Any())
                {
                    throw new Exception(Res.DataSetFactConfig_Wizard_duplicate_dataset_name);
                }

                return true;
            }
            throw new Exception(Res.DataSetFactConfig_Wizard_empty_dataset_name);
        }

        /// <summary>
        /// Ensures that when we import workbooks / process workbooks we will always have a a single dataset selected;
        /// if none is selected, select the first.
        /// </summary>
        public void EnsureAtLeastOneSelectedDataSet()
        {
            // Selects the first dataset only when there is at least one dataset and none is
            // selected. An existing selection, single or multiple, is left alone.
            if (this.DataSets.Count > 0 && 
                this.DataSets.GetSelected().Count() == 0)
                this.DataSets.Keys.First().Selected(true, true);
        }
    
        /// <summary>
        /// Gets all the names of the selected dataSets in the workbook
        /// </summary>
        public List<string> RefreshDatasets
        {
            get
            {
                // Returns internal Name values rather than FriendlyName, in collection order, as a
                // new list on each read.
                return this.DataSets.Keys.Cast<DataSetFact>().Where(ds => ds.IsSelected).Select(ds => ds.Name).ToList();
            }
        }

        /// <summary>
        /// Handle Deleting datasets
        /// </summary>
        /// <param name="dsf"></param>
        public void DeleteDataSetFromIMDB(DataSetFact dsf)
        {
            // The dataset's DataSource must be non-null. Its refresh mode is set to Replace before
            // the fact is unregistered from the IMDB.
            dsf.DataSource.RefreshMode = RefreshMode.Replace;
            IMDDB.UnregisterFactOnFactDelete(dsf);
        }

        /// <summary>
        /// Handle References in other datasets when deleting datasets
        /// </summary>
        /// <param name="dset"></param>
        public void DeleteHandleReferencedDatasets(DataSetFact dset)
        {
            // Every dataset must have a DataSource with a non-null ObjectSchemaName here, or the
            // check throws.
            foreach (DataSetFact tmpDataSet in this.DataSets.Keys)
            {
                // mark any referenced datasets
                if (tmpDataSet.DataSource.ObjectName == dset.Name
                  && !tmpDataSet.DataSource.ObjectSchemaName.Contains("(deleted)"))
                {
                    // Datasets whose source ObjectName equals the deleted dataset's Name get "
                    // (deleted)" appended. The Contains check keeps a second delete from appending
                    // the marker again.
                    tmpDataSet.DataSource.ObjectSchemaName += " (deleted)";
                }
            }
        }

        public void DeleteDataSetFromMD(DataSetFact dset)
        {
            // Called from mDataSets_ItemRemoved while the dataset still has its source and parent;
            // the IMDB unregister runs before references are marked.
            DeleteDataSetFromIMDB(dset);
            DeleteHandleReferencedDatasets(dset);
        }
        #endregion

        #region IComponentXML Members

        /// <summary>
        /// Converts data sheet component to XML
        /// </summary>
        /// <param name="objXmlDocument"></param>
        /// <returns></returns>
        public XmlElement GetXml(XmlDocument objXmlDocument)
        {
            try
            {
                MirandaLogger.LogDebug("DataSheet.GetXml() [start]");

                // Produces a Datasheet element with Name, GUID and DSFactIdentityCounter
                // attributes and DataSets, ViewJoinCollectionsForSnapshotDS, DomainColumns and
                // NamedFilters children, which are the paths Load reads back.
                XmlElement objXmlEleComponent = objXmlDocument.CreateElement("Datasheet");
                objXmlEleComponent.SetAttribute("Name", Name);
                objXmlEleComponent.SetAttribute("GUID", GUID.ToString());

                // The counter is saved so Load can restore it. Without this attribute Load falls
                // back to 15.
                objXmlEleComponent.SetAttribute("DSFactIdentityCounter", mDSFactIdentityCounter.ToString());

                //Creating the Datasets node
                XmlElement objXmlEleDataSetFactsParent = objXmlDocument.CreateElement("DataSets");
                objXmlEleComponent.AppendChild(objXmlEleDataSetFactsParent);
                // Datasets are written in collection order, and Load re-adds them in document
                // order.
                foreach (var objDSFact in this.DataSets.Keys)
                {
                    XmlElement objXmlEleDataSetFactChild = objDSFact.GetXml(objXmlDocument);
                    objXmlEleDataSetFactsParent.AppendChild(objXmlEleDataSetFactChild);
                }

                // Creating the JoinSettingsForSnapshotDataSets
                var tmpXmlEleViewJoinCollectionsForSnapshotDS = objXmlDocument.CreateElement("ViewJoinCollectionsForSnapshotDS");
                foreach (var objViewJoinSettings in this.ViewJoinCollectionsForSnapshotDS)
                {
                    tmpXmlEleViewJoinCollectionsForSnapshotDS.AppendChild(objViewJoinSettings.GetXml(objXmlDocument));
                }
                objXmlEleComponent.AppendChild(tmpXmlEleViewJoinCollectionsForSnapshotDS);
                // Add domain columns to the Datasheet 
                XmlElement objXmlEleDataSheetDomainColumns = objXmlDocument.CreateElement("DomainColumns");
                objXmlEleComponent.AppendChild(objXmlEleDataSheetDomainColumns);
                // Add each domain column to the datasheet
                foreach (DomainColumn objDomainColumn in this.DomainColumns)
                {
                    objXmlEleDataSheetDomainColumns.AppendChild(objDomainColumn.GetXml(objXmlDocument));
                }
                // Create the named filters node
                XmlElement objXmlEleDataSheetNamedFilters = objXmlDocument.CreateElement("NamedFilters");
                // NamedFilters is always written empty here, and Load does not read it.
                objXmlEleComponent.AppendChild(objXmlEleDataSheetNamedFilters);

                MirandaLogger.LogDebug("DataSheet.GetXml() [end]");

                return objXmlEleComponent;
            }
            catch (Exception)
            {
                // Logged only at debug level and rethrown with `throw;`, which keeps the original
                // stack trace.
                MirandaLogger.LogDebug("DataSheet.GetXml() [error]");
                throw;
            }
        }

        /// <summary>
        /// Converts xml component to object
        /// </summary>
        /// <param name="objXmlEleComponent"></param>
        public void Load(XmlElement objXmlEleComponent)
        {
            try
            {
                MirandaLogger.LogDebug("DataSheet.Load() [start]");

                // A null element means a new workbook: the sheet gets one unconfigured, selected
                // dataset instead.
                if (objXmlEleComponent != null)
                {
                    // The Name attribute is required. If it is missing, this throws, and the catch
                    // logs the error and rethrows.
                    Name = objXmlEleComponent.Attributes["Name"].Value;
                    // Three spellings are normalized to "Datasets", and any other name is kept as
                    // written.
                    if (Name == "Data sheet" || Name == "Datasets" || Name == "Datasheet")
                    {
                        Name = "Datasets";
                    }

                    if (objXmlEleComponent.Attributes["GUID"] != null)
                    {
                        GUID = new Guid(objXmlEleComponent.Attributes["GUID"].Value);
                    }

                    // Convert.ToInt32 throws for a non-numeric value. An absent attribute gives 15
                    // rather than the constructor's 1.
                    if (objXmlEleComponent.HasAttribute("DSFactIdentityCounter"))
                        mDSFactIdentityCounter = Convert.ToInt32(objXmlEleComponent.Attributes["DSFactIdentityCounter"].Value);
                    else
                        mDSFactIdentityCounter = 15;

                    // Start loading domain columns
                    XmlNodeList tmpXMLNodesWithDomainColumns = objXmlEleComponent.SelectNodes(@"./DomainColumns/DomainColumn");
                    // Domain columns are loaded before datasets because the dataset loop below
                    // links fact columns to them by GUID. Each column is built against the parent
                    // workbook's IMDDB.
                    foreach (XmlNode tmpXMLNodeWithDomainColumns in tmpXMLNodesWithDomainColumns)
                    {
                        DomainColumn tmpDomainColumn = new DomainColumn(ParentWorkBook.IMDDB);
                        tmpDomainColumn.Load((XmlElement)tmpXMLNodeWithDomainColumns);
                        // add loaded domainColumn to the list
                        this.DomainColumns.Add(tmpDomainColumn);
                        
                    }

                    // Start loading DataSources
                    MirandaDictionary<string, DataSource> tmpDataSources = null;
                    // An optional DataSources section, keyed by each source's Name. When there is
                    // none, tmpDataSources stays null, and null is what each dataset's Load
                    // receives.
                    XmlNodeList tmpXmlNodeWithDataSources = objXmlEleComponent.SelectNodes(@"./DataSources/DataSource");
                    if (tmpXmlNodeWithDataSources != null && tmpXmlNodeWithDataSources.Count > 0)
                    {
                        tmpDataSources = new MirandaDictionary<string, DataSource>();
                        foreach (XmlNode xmlNode in tmpXmlNodeWithDataSources)
                        {
                            DataSource tmpDataSource = new DataSource();
                            tmpDataSource.Load((XmlElement)xmlNode);
                            tmpDataSources.Add(tmpDataSource.Name, tmpDataSource);
                        }
                    }

                    //Prepare to load the datasets.
                    XmlNodeList objXmlNodeCollection = objXmlEleComponent.SelectNodes(@"./DataSets/DataSetFact");
                    foreach (XmlNode tmpXmlDsFact in objXmlNodeCollection)
                    {
                        // The fact is parented and added to DataSets before its Load. Any handling
                        // done on add therefore sees the fact before its XML is read, and the
                        // selected flag is taken from its pre-load IsSelected value.
                        PreloadedDataSetFact objDataSetFact = new PreloadedDataSetFact();
                        objDataSetFact.ParentDataSheet = this;
                        this.DataSets.Add(objDataSetFact, new MirandaItemProperties()
                        {
                            selected = objDataSetFact.IsSelected
                        });
                        objDataSetFact.Load((XmlElement)tmpXmlDsFact, tmpDataSources);
                        // Set mapped domain columns and step factcolumns
                        foreach (FactColumn fc in ((DataSourceStep)objDataSetFact.Steps[0]).FactColumnsSourceConfigured)
                        {
                            // Columns whose DomainColumGUID matches no loaded domain column keep
                            // their current MappedDomainColumn.
                            DomainColumn dc = DomainColumns.Find(d => d.GUID == fc.DomainColumGUID);
                            if (dc != null)
                            {
                                fc.MappedDomainColumn = dc;
                            }
                        }
                        // set the domain columns for factcolumns
                        foreach (FactColumn fc in objDataSetFact.FactColumns)
                        {
                            DomainColumn dc = DomainColumns.Find(d => d.GUID == fc.DomainColumGUID);
                            if (dc != null)
                            {
                                fc.MappedDomainColumn = dc;
                            }
                        }
                        // set the steps
                        foreach (DataStep step in objDataSetFact.Steps)
                        {
                            // Transform steps remap their added, transformed and deleted columns
                            // the same way. A filter step instead copies GetNewColumnList() from
                            // the step before it, so a filter step must not be first: at index 0
                            // IndexOf minus one is -1 and ElementAt throws.
                            if (step is TransformStep)
                            {
                                TransformStep ts = (TransformStep)step;
                                foreach (FactColumn fc in ts.AddedCols)
                                {
                                    DomainColumn dc = DomainColumns.Find(d => d.GUID == fc.DomainColumGUID);
                                    if (dc != null)
                                    {
                                        fc.MappedDomainColumn = dc;
                                    }
                                }
                                foreach (FactColumn fc in ts.Transformedcols)
                                {
                                    DomainColumn dc = DomainColumns.Find(d => d.GUID == fc.DomainColumGUID);
                                    if (dc != null)
                                    {
                                        fc.MappedDomainColumn = dc;
                                    }
                                }
                                foreach (FactColumn fc in ts.DeletedCols)
                                {
                                    DomainColumn dc = DomainColumns.Find(d => d.GUID == fc.DomainColumGUID);
                                    if (dc != null)
                                    {
                                        fc.MappedDomainColumn = dc;
                                    }
                                }
                            }
                            else if (step is FilterStep)
                            {
                                (step as FilterStep).StepFactColumnList = objDataSetFact.Steps.ElementAt(objDataSetFact.Steps.IndexOf(step) - 1).GetNewColumnList();
                            }
                        }
                        // Each selected source column's friendly name is registered against its
                        // internal name in the IMDB, which requires ParentWorkBook.
                        foreach (FactColumn fc in ((DataSourceStep)objDataSetFact.Steps[0]).FactColumnsSourceConfigured.Where(f=>f.IsSelected))
                        {
                            IMDDB.SetValidName(fc.FriendlyName, fc.InternalName);
                        }
                    }

                    //Loading ViewJoin settings for snapshot datasets.

                    // looping the collection to load
                    XmlNodeList objXmlViewJoinSettingCollection = objXmlEleComponent.SelectNodes(@"./ViewJoinCollectionsForSnapshotDS/ViewJoinSettingsForSnapshotDS");

                    // A new list replaces the current one, so after Load only the entries read
                    // from the XML remain.
                    this.ViewJoinCollectionsForSnapshotDS = new MirandaList<ViewJoinSettingsForSnapshotDS>();
                    foreach (XmlNode obXmlViewJoinSetting in objXmlViewJoinSettingCollection)
                    {
                        ViewJoinSettingsForSnapshotDS objViewJoinSettingForSnapshot = new ViewJoinSettingsForSnapshotDS();

                        // The sheet is assigned before the settings object loads.
                        objViewJoinSettingForSnapshot.ActiveDatasheet = this;
                        objViewJoinSettingForSnapshot.Load((XmlElement)obXmlViewJoinSetting);

                        // Datasets were all loaded above, so the GUID lookup can resolve. Settings
                        // with no matching dataset are still kept in the list.
                        var objDataSet = this.DataSets.FindByGuid(objViewJoinSettingForSnapshot.SnapshotDatasetGuid);
                        if (objDataSet != null)
                        {
                            objDataSet.ViewJoinSettingForSnapshot = objViewJoinSettingForSnapshot.ViewJoinCollectionSetting;
                        }

                        ViewJoinCollectionsForSnapshotDS.Add(objViewJoinSettingForSnapshot);
                    }
                }
                else
                {
                    //Create an empty datasetFact when creating a new workbook
                    CreateEmptyDataSheet();
                }

                MirandaLogger.LogDebug("DataSheet.Load() [end]");
            }

            catch (Exception ex)
            {
                // Logged as an error and rethrown. Whatever was loaded before the failure stays in
                // the sheet.
                MirandaLogger.LogError("DataSheet.Load() [error]", ex);
                throw;
            }
        }
        #endregion  

        #region CustomFunctions
        /// <summary>
        /// Collects the datasets whose RefreshStatus is RefreshedSuccessfully, in collection order.
        /// The result is empty when none qualify.
        /// </summary>
        public List<DataSetFact> GetRefreshedDatasets()
        {
            List<DataSetFact> refreshedDatasets = new List<DataSetFact>();
            foreach (DataSetFact dsFact in this.DataSets.Keys)
            {
                if (dsFact.RefreshStatus == RefreshStatus.RefreshedSuccessfully)
                {
                    refreshedDatasets.Add(dsFact);
                }
            }

            return refreshedDatasets;
        }

        /// <summary>
        /// Creates an empty DataSetFact object and adds it to the dataSets collection.
        /// </summary>
        public void CreateEmptyDataSheet()
        {
            // The dataset is added to the collection before it is given its unconfigured step and
            // selected, so add-time parenting and naming are already in place.
            DataSetFact tmpDataSetFact = this.NewDataSet(DataSourceType.UNDEFINED);
            this.DataSets.Add(tmpDataSetFact, new MirandaItemProperties());
            tmpDataSetFact.AddNewDataSetStep(DataSetFactStepType.UnConfigured);
            tmpDataSetFact.Selected(true, true);
        }
        private void RaiseUpdateEvent()
        {
            // Raised only when there are subscribers and IgnoreEvents is false. The args carry no
            // data, so handlers only learn that something changed.
            if (this.Update != null && !this.IgnoreEvents)
            {
                DataSheetEventArgs objDataSheetEventArgs = new DataSheetEventArgs();

                this.Update(this, objDataSheetEventArgs);
            }
        }

        void mDataSets_ItemSelectedChanged(object sender, MirandaListEventsArgs e)
        {
            // The collection's selected flag for this dataset is pushed to the dataset with false
            // as the second argument, where EnsureAtLeastOneSelectedDataSet and
            // CreateEmptyDataSheet pass true.
            DataSetFact dsf = this.GetDataSetFromEventObject(e.EventObject);
            dsf.Selected(this.DataSets[dsf].selected, false);
            this.IsModified = true;
        }

        void mDataSets_ItemAdded(object sender, MirandaListEventsArgs e)
        {
            DataSetFact dFact = this.GetDataSetFromEventObject(e.EventObject);
            // The dataset is parented, and an empty Name gets the next unique name. An empty
            // FriendlyName then copies that Name, so both are set after this handler.
            dFact.ParentDataSheet = this;
            if (dFact.Name == "")
            {
                dFact.Name = this.GetNextUniqueDatasetName();
            }
            if (dFact.FriendlyName == "")
            {
                dFact.FriendlyName = dFact.Name;
            }
            // The sheet's IgnoreEvents is copied so a dataset added while events are suppressed is
            // suppressed too.
            dFact.IgnoreEvents = this.IgnoreEvents;
            // These subscriptions are removed in mDataSets_ItemRemoved with equal delegates.
            dFact.Update += new DataSetFactEvent(dsf_Update);
            dFact.NameChanged += new DataSetFactEvent(dsf_NameChanged);
            //if for some reason the Dataset does not have Top or Left...
            if (dFact.mLeft + dFact.mTop == 0)
            {
                // Placement runs when mLeft plus mTop is 0, for example both 0. The dataset then
                // gets the next free spot from GeNewDataSetLocation and is marked modified.
                int top = 0, left = 0;
                GeNewDataSetLocation(ref top, ref left);
                dFact.mLeft = left;
                dFact.mTop = top;
                dFact.IsModified = true;
            }
        }

        /// <summary>
        /// Handles the dataset Name change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dsf_NameChanged(object sender, DataSetFactEventArgs e)
        {
            // The old name comes from the event args and the new one from the dataset's
            // FriendlyName.
            string oldname = e.OldDataSetName;
            string newName = e.DataSet.FriendlyName;
            foreach (var dset in this.DataSets.Keys)
            {
                foreach (FactColumn fc in dset.FactColumns)
                {
                    // SourceExpression is preferred when it is set, otherwise Expression is used.
                    // Only expressions containing the old name in brackets are rewritten.
                    string expr = string.IsNullOrEmpty(fc.Properties.SourceExpression) ? fc.Expression : fc.Properties.SourceExpression;
                    if (!string.IsNullOrEmpty(expr) && expr.Contains("[" + oldname + "]"))
                    {
                        // Both SourceExpression and Expression receive the rewritten text, for
                        // example "[Sales].Amount" becomes "[Revenue].Amount" when Sales is
                        // renamed to Revenue.
                        fc.Properties.SourceExpression = fc.Expression = expr.Replace(oldname, newName);
                    }
                }
                // The source step's configured columns are scanned too, and this again requires
                // Steps[0] to be a DataSourceStep.
                foreach (FactColumn fc in ((DataSourceStep)dset.Steps[0]).FactColumnsSourceConfigured)
                {
                    string expr = string.IsNullOrEmpty(fc.Properties.SourceExpression) ? fc.Expression : fc.Properties.SourceExpression;
                    if (!string.IsNullOrEmpty(expr) && expr.Contains("[" + oldname + "]"))
                    {
                        fc.Properties.SourceExpression = fc.Expression = expr.Replace(oldname, newName);
                    }
                }
            }
        }

        void dsf_Update(object sender, DataSetFactEventArgs e)
        {
            // Any dataset update marks the sheet modified, which raises Update through the
            // IsModified setter.
            IsModified = true;
        }

        private DataSetFact GetDataSetFromEventObject(object e)
        {
            // An event object whose exact type is DataSetFact or PreloadedDataSetFact is the
            // dataset itself. Any other object, including other DataSetFact subclasses, is read
            // through a public Value property by reflection, as on a key/value pair. A type
            // without Value throws NullReferenceException.
            if (e.GetType() == typeof(DataSetFact) || e.GetType() == typeof(PreloadedDataSetFact))
            {
                return e as DataSetFact;
            }

            Type k = e.GetType();
            return k.GetProperty(@"Value").GetValue(e, null) as DataSetFact;
        }

        /// <summary>
        /// This handler is bound and unbound with the others but does nothing; the removal work
        /// happens in mDataSets_ItemRemoved.
        /// </summary>
        void mDataSets_ItemRemove(object sender, MirandaListRemoveEventsArgs e)
        {

        }
        void mDataSets_ItemRemoved(object sender, MirandaListEventsArgs e)
        {
            // The dataset is unregistered from the IMDB and its references are marked while it
            // still has its source. It is then detached, unsubscribed and disposed, in that order.
            DataSetFact dFact = this.GetDataSetFromEventObject(e.EventObject);
            DeleteDataSetFromMD(dFact);
            dFact.ParentDataSheet = null;
            dFact.Update -= new DataSetFactEvent(dsf_Update);
            dFact.NameChanged -= new DataSetFactEvent(dsf_NameChanged);
            dFact.Dispose();
            IsModified = true;
        }

        /// <summary>
        /// Starts at 1 in the constructor, is written by GetXml, and is restored by Load, which
        /// uses 15 when the attribute is missing.
        /// </summary>
        public int mDSFactIdentityCounter;
        #endregion
    }
    #endregion    

    #region DataSheetEvent
    /// <summary>
    ///  DataSheetEvent Event detail
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void DataSheetEvent(object sender, DataSheetEventArgs e);

    /// <summary>
    /// Domain Column Event delegate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void DomainColumnEditedDelegate(object sender, DomainColumnEventArgs e);


    #endregion DataSheetEvent

    #region DataSheetEventArgs

    /// <summary>
    /// Carries no data, so Update subscribers learn only that the sheet changed, not what changed.
    /// </summary>
    public class DataSheetEventArgs : EventArgs
    {
        #region Constructor

        public DataSheetEventArgs()
        {
        }

        #endregion

    }

    #endregion

}
