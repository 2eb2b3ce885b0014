/*
 * Holds the state of a dimensional datasheet view: dimension tables keyed by GUID, the datasets
 * the view draws on, per-dataset filters, join settings and saved column widths. GetXml writes
 * this state to a DimensionalView element, and Load rebuilds it from one. Both shift table
 * positions so that no table sits at a negative coordinate. Load resolves dataset names through
 * ProjectDataSheet and must set DataSetFact and DataSets before creating tables, because
 * InitNewDimTableData copies both into each new table. CopyClone builds a copy with fresh GUIDs
 * for the view and each table, and the column queries and dataset-removal update walk every table
 * in the dictionary.
 */
using Newtonsoft.Json;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Dimensional Datasheet View data
    /// </summary>
    public partial class DimensionalViewData : ViewDataBase, IComponentXML
    {
        #region Dimesional Data Sheet View Events
        /// <summary>
        /// Raised with no arguments at the start of GetXml, before any element is filled in, so
        /// anything a subscriber changes in the table data is part of the written output.
        /// </summary>
        public event DimesionalViewDimTableEvent DimTableSaved;
        #endregion

        /// <summary>
        /// Each new instance gets its own GUID and starts enabled; Load later replaces the GUID
        /// with the one stored in the XML.
        /// </summary>
        public DimensionalViewData()
        {
            ViewGuid = System.Guid.NewGuid();
            ViewEnableStatus = true;
        }

        /// <summary>
        /// Maps a key to a list of grouped values; CopyClone copies the keys but shares the same
        /// list objects with the source view.
        /// </summary>
        public Dictionary<string, List<object>> ValueGroupDictionary
        {
            get
            {
                return m_ValueGroupDictionary;
            }
            set
            {
                m_ValueGroupDictionary = value;
            }
        }

        public int[] FilterFactArray
        {
            get;
            set;
        }

        public bool ViewEnableStatus
        {
            get;
            set;
        }

        public bool IsFCsBySendTo
        {
            get;
            set;
        }

        public Guid ActiveDimTableGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Column names mapped to display widths; GetXml writes them as FatColumnWidthPair elements
        /// and Load reads them back, keeping the first width when a name repeats.
        /// </summary>
        public List<FactColumn> m_deletedFactColumns = new List<FactColumn>();
        public Dictionary<string, int> m_visibleWidthOfColumns = new Dictionary<string, int>();
        public string DimensionTableHeaderText = string.Empty;
        private Dictionary<string, List<object>> m_ValueGroupDictionary = new Dictionary<string, List<object>>();
        /// <summary>
        /// Dimension tables keyed by table GUID; every per-table method here indexes this
        /// dictionary, and AddDimensionTable, Load and CopyClone are where entries are created.
        /// </summary>
        private Dictionary<Guid, DimTableViewData> m_TableDataDict = new Dictionary<Guid, DimTableViewData>();



        /// <summary>
        /// Resets the view to an empty state with a new GUID. Tables, datasets, join lists and the
        /// undo/redo filter map are cleared, then the undo/redo map is refilled with the same
        /// Filter objects held in objFilterClass, so existing filters survive the cleanup.
        /// </summary>
        public override void ObjectCleanup()
        {
            ViewGuid = System.Guid.NewGuid();
            ViewEnableStatus = true;
            TableDataDict.Clear();
            UndoOrRedoReferenceActionFilter.Clear();
            DataSets.Clear();
            ViewJoinSettingColl.ViewJoinList.Clear();
            ViewJoinSettingColl.SharedCols.Clear();
            foreach (var item in objFilterClass)
            {
                if (!UndoOrRedoReferenceActionFilter.ContainsKey(item.Key))
                {
                    UndoOrRedoReferenceActionFilter.Add(item.Key, item.Value);
                }
            }

        }


        #region IComponentXML Members
        /// <summary>
        /// Holds the document passed to the most recent GetXml call.
        /// </summary>
        public XmlDocument tempXmlDoc;
        /// <summary>
        /// The SidePanes element: created empty by GetXml and appended as its last child, or taken
        /// as is from the loaded XML by Load; null after Load when no SidePanes element exists.
        /// </summary>
        XmlElement m_xmlEleUI;
        public XmlElement XmlEleUI
        {
            get { return m_xmlEleUI; }
        }
        /// <summary>
        /// return the xml document for this component
        /// </summary>
        /// <param name="xDoc"></param>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            MirandaLogger.LogDebug("DimensionaViewData::GetXml() [Start]");
            // The root element is created up front, but children are appended only inside the try
            // block, so a failure part way leaves a partly built element that is never returned.
            XmlElement objXmlEle = xDoc.CreateElement("DimensionalView");
            m_xmlEleUI = xDoc.CreateElement("SidePanes");
            tempXmlDoc = xDoc;
            try
            {

                // Subscribers run before serialization, so they can update table data that is
                // written below.
                if (DimTableSaved != null)
                    DimTableSaved();

                objXmlEle.SetAttribute("Name", this.Name);
                objXmlEle.SetAttribute("DataSetFactName", DataSetFactName);
                objXmlEle.SetAttribute("GUID", ViewGuid.ToString());

                objXmlEle.SetAttribute("SelectedQF", SelectedQF);
                objXmlEle.SetAttribute("ViewEnableStatus", ViewEnableStatus.ToString());
                objXmlEle.SetAttribute("ActiveDimTableGuid", ActiveDimTableGuid.ToString());
                //Save the rename view Status
                objXmlEle.SetAttribute("isTabNameChanged", isTabNameChanged.ToString());

                XmlElement objXmlEleDatasets = xDoc.CreateElement("Datasets");

                foreach (DataSetFact ds in DataSets)
                {
                    XmlElement objXmlEleDataset = xDoc.CreateElement("Dataset");
                    objXmlEleDataset.SetAttribute("Name", ds.Name);
                    objXmlEleDatasets.AppendChild(objXmlEleDataset);
                }
                objXmlEle.AppendChild(objXmlEleDatasets);

                // Create XML Element for GC
                XmlElement objXmlEleGridC = xDoc.CreateElement("GridCollection");
                objXmlEle.AppendChild(objXmlEleGridC);

                // GridTop and GridLeft stay 0 when there are no tables, which skips both shifts
                // below.
                int GridTop = 0;
                int GridLeft = 0;

                if (m_TableDataDict.Values.Count > 0)
                {
                    GridTop = m_TableDataDict.Values.Min(x => x.TableLeftTop.Y);
                    GridLeft = m_TableDataDict.Values.Min(x => x.TableLeftTop.X);
                }

                foreach (Guid tableGuid in m_TableDataDict.Keys)
                {
                    DimTableViewData viewData = m_TableDataDict[tableGuid];

                    // Shifts every table down by the most negative Y so the topmost table lands at
                    // 0. Example: tables at Y = -30 and Y = 20 give GridTop = -30 and new Y values
                    // 0 and 50. Positive minimums are left alone, so tables are never pulled up
                    // toward the origin. This changes the stored TableLeftTop values, not just the
                    // XML.
                    if (GridTop < 0)
                    {
                        int newTop = viewData.TableLeftTop.Y - GridTop;
                        Point newLocation = new Point(viewData.TableLeftTop.X, newTop);
                        viewData.TableLeftTop = newLocation;
                    }

                    // The same shift along X; it is independent of the Y shift, so a table can be
                    // moved on one axis, both or neither.
                    if (GridLeft < 0)
                    {
                        int newLeft = viewData.TableLeftTop.X - GridLeft;
                        Point newLocation = new Point(newLeft, viewData.TableLeftTop.Y);
                        viewData.TableLeftTop = newLocation;
                    }

                    // Each table writes its own element after any shift, so the saved positions
                    // are never negative.
                    XmlElement objGrid = viewData.GetXml(xDoc);
                    objXmlEleGridC.AppendChild(objGrid);
                }

                //save Filters
                XmlElement objXmlEleFilters = xDoc.CreateElement("ViewFilters");
                objXmlEle.AppendChild(objXmlEleFilters); // Filters
                // One DatasetFilter element per filter entry, named by its dictionary key; Load's
                // ViewFilters branch reads these back by that Name.
                foreach (var aFilter in objFilterClass)
                {
                    XmlElement objXmlEleDatasetFilter = xDoc.CreateElement("DatasetFilter");
                    objXmlEleDatasetFilter.SetAttribute("Name", aFilter.Key);
                    objXmlEleFilters.AppendChild(objXmlEleDatasetFilter);
                    objXmlEleDatasetFilter.AppendChild(aFilter.Value.GetXMLOnElement(xDoc));
                }

                //save visible width of the columns.
                XmlElement objXmlEleWidthCollection = xDoc.CreateElement("VisibleWidthOfColumn");
                foreach (var info in this.m_visibleWidthOfColumns)
                {
                    XmlElement objXmlEleDictionElement = xDoc.CreateElement("FatColumnWidthPair");
                    objXmlEleDictionElement.SetAttribute("FatColumn", info.Key);
                    objXmlEleDictionElement.SetAttribute("Width", info.Value.ToString());
                    objXmlEleWidthCollection.AppendChild(objXmlEleDictionElement);
                }
                objXmlEle.AppendChild(objXmlEleWidthCollection);

                // Join settings come after the filters and widths; SidePanes is appended last.
                objXmlEle.AppendChild(ViewJoinSettingColl.GetXml(xDoc));
                objXmlEle.AppendChild(m_xmlEleUI);
            }
            catch (Exception crap)
            {
                MirandaLogger.LogError("DimensionaViewData::GetXml()", crap);
                // The exception is logged and rethrown, so callers still see the failure and the
                // End debug line is not written.
                throw crap;
            }
            MirandaLogger.LogDebug("DimensionaViewData::GetXml() [End]");
            return objXmlEle;
        }

        /// <summary>
        /// Rebuilds the view from a DimensionalView element. The Name, GUID and DataSetFact dataset
        /// name attributes are required: a missing one makes the attribute indexer return null, and
        /// the resulting exception is logged and rethrown. The other attributes are optional and
        /// keep their current values when absent, except ViewEnableStatus, which defaults to true.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {
            MirandaLogger.LogDebug("DimensionaViewData::Load() [Start]");
            try
            {
                //load viewDataproperty
                Name = objXmlEleComponent.Attributes["Name"].Value;
                // Trimmed before parsing; a malformed value makes the Guid constructor throw a
                // FormatException.
                ViewGuid = new System.Guid(objXmlEleComponent.Attributes["GUID"].Value.Trim());

                if (objXmlEleComponent.Attributes["isTabNameChanged"] != null)
                {
                    this.isTabNameChanged = bool.Parse(objXmlEleComponent.Attributes["isTabNameChanged"].Value);
                }

                ViewEnableStatus = true;
                if (objXmlEleComponent.HasAttribute("ViewEnableStatus"))
                {
                    ViewEnableStatus = Convert.ToBoolean(objXmlEleComponent.Attributes["ViewEnableStatus"].Value);
                }

                if (objXmlEleComponent.Attributes["SelectedQF"] != null)
                {
                    SelectedQF = objXmlEleComponent.Attributes["SelectedQF"].Value;
                }
                if (objXmlEleComponent.Attributes["ActiveDimTableGuid"] != null)
                {
                    ActiveDimTableGuid = new System.Guid(objXmlEleComponent.Attributes["ActiveDimTableGuid"].Value.Trim());
                }


                DataSetFactName = objXmlEleComponent.Attributes["DataSetFactName"].Value;

                // The default dataset is resolved by name against the project's datasets before
                // any table is created, because InitNewDimTableData hands DataSetFact to each new
                // table.
                DataSetFact = ProjectDataSheet.DataSets.Keys.ToList().getDatasetByName(DataSetFactName);

                XmlNodeList xmlDatasets = objXmlEleComponent.SelectNodes("./Datasets/Dataset");
                // Datasets are added to the existing list without clearing it first, so this
                // expects a freshly cleaned view.
                foreach (XmlNode aDatasetNode in xmlDatasets)
                {
                    DataSets.Add(ProjectDataSheet.DataSets.Keys.ToList().getDatasetByName(aDatasetNode.Attributes["Name"].Value));
                }

                // Load the GC
                XmlNodeList xmlGridList = objXmlEleComponent.SelectNodes("./GridCollection/Grid");
                foreach (XmlNode xeGrid in xmlGridList)
                {
                    // Each table is built with this view's workbook, default dataset and the same
                    // DataSets list instance, and then loads its own Grid element.
                    DimTableViewData viewData = InitNewDimTableData();
                    viewData.Load((XmlElement)xeGrid);
                    // Keyed by the GUID the table read from its own XML; Dictionary.Add throws if
                    // two grids carry the same GUID or the key is already present.
                    m_TableDataDict.Add(viewData.ViewGuid, viewData);
                }

                // For load negative value
                int GridTop = 0;
                int GridLeft = 0;

                if (m_TableDataDict.Values.Count > 0)
                {
                    GridTop = m_TableDataDict.Values.Min(x => x.TableLeftTop.Y);
                    GridLeft = m_TableDataDict.Values.Min(x => x.TableLeftTop.X);
                }

                foreach (Guid tableGuid in m_TableDataDict.Keys)
                {
                    DimTableViewData viewData = m_TableDataDict[tableGuid];
                    if (GridTop < 0)
                    {
                        int newTop = viewData.TableLeftTop.Y - GridTop;
                        Point newLocation = new Point(viewData.TableLeftTop.X, newTop);
                        viewData.TableLeftTop = newLocation;
                    }

                    if (GridLeft < 0)
                    {
                        int newLeft = viewData.TableLeftTop.X - GridLeft;
                        Point newLocation = new Point(newLeft, viewData.TableLeftTop.Y);
                        viewData.TableLeftTop = newLocation;
                    }
                }

                XmlNodeList fieldFiltersElementList = objXmlEleComponent.SelectNodes("./FieldFilters");
                // A FieldFilters element takes precedence: only the first one is loaded, into a
                // filter keyed by the default dataset's name, and any ViewFilters content is
                // ignored. Otherwise each DatasetFilter creates a filter keyed by its Name
                // attribute.
                if (fieldFiltersElementList != null && fieldFiltersElementList.Count > 0)
                {
                    Filter aFilter = CreateFilterInstance(DataSetFact.Name);
                    aFilter.LoadFilterInfoFromXML((XmlElement)fieldFiltersElementList[0]);
                }
                else
                {
                    XmlNodeList xmlFieldFiltersNodes = objXmlEleComponent.SelectNodes("./ViewFilters/DatasetFilter");

                    foreach (XmlNode aFilterNode in xmlFieldFiltersNodes)
                    {
                        Filter filter = CreateFilterInstance(aFilterNode.Attributes["Name"].Value);
                        filter.LoadFilterInfoFromXML((XmlElement)aFilterNode);
                    }
                }

                // Load the width collection.
                XmlNodeList widthCollectionNodeList = objXmlEleComponent.SelectNodes("./VisibleWidthOfColumn/FatColumnWidthPair");
                foreach (XmlNode colWidthNode in widthCollectionNodeList)
                {
                    // Keys and widths are trimmed. A width that is not an integer makes
                    // Convert.ToInt32 throw, and the whole load fails through the catch block.
                    if (colWidthNode.Attributes["FatColumn"].Value != null && colWidthNode.Attributes["Width"].Value != null)
                    {
                        // A duplicate column name keeps the first width read.
                        if (!m_visibleWidthOfColumns.ContainsKey(colWidthNode.Attributes["FatColumn"].Value.Trim()))
                        {
                            m_visibleWidthOfColumns.Add(colWidthNode.Attributes["FatColumn"].Value.Trim(),
                                Convert.ToInt32(colWidthNode.Attributes["Width"].Value.Trim()));
                        }
                    }
                }

                // JoinSettings is loaded against the default dataset, and ViewJoinSettingColl
                // against AllDatasets, which is why both dataset fields are filled in before these
                // calls.
                JoinSettings.LoadXml(objXmlEleComponent, DataSetFact);
                ViewJoinSettingColl.LoadXml(objXmlEleComponent, this.AllDatasets);

                XmlNode objXmlEleNode = objXmlEleComponent.SelectSingleNode("./SidePanes");
                m_xmlEleUI = (XmlElement)objXmlEleNode;
            }
            catch (Exception crap)
            {
                MirandaLogger.LogError("DimensionaViewData::Error", crap);
                throw crap;
            }
            MirandaLogger.LogDebug("DimensionaViewData::Load() [End]");
        }
        #endregion

        /// <summary>
        /// Creates a table that shares this view's workbook, default dataset and DataSets list by
        /// reference, so datasets added to the view later are visible to the table. It is not added
        /// to TableDataDict; the caller does that.
        /// </summary>
        public DimTableViewData InitNewDimTableData()
        {
            // Init
            DimTableViewData viewData = new DimTableViewData();
            viewData.CurrentWorkbook = this.CurrentWorkbook;

            // Default Dataset
            viewData.DataSetFact = this.DataSetFact;

            // Set all Dataset
            viewData.DataSets = this.DataSets;

            return viewData;
        }

        public Dictionary<Guid, DimTableViewData> TableDataDict
        {
            get { return m_TableDataDict; }
            set { m_TableDataDict = value; }
        }

        /// <summary>
        /// Returns the table's own SelectedColumns list, so changes the caller makes affect the
        /// table. An unknown GUID yields a new empty list rather than an exception.
        /// </summary>
        public override MirandaList<FactColumn> GetSelectedFactColumns(Guid tableGuid)
        {
            if (m_TableDataDict.ContainsKey(tableGuid))
            {
                return m_TableDataDict[tableGuid].SelectedColumns;
            }

            return new MirandaList<FactColumn>();
        }
        /// <summary>
        /// Same lookup as GetSelectedFactColumns, for the table's UnboundColumns list.
        /// </summary>
        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns(Guid tableGuid)
        {
            if (m_TableDataDict.ContainsKey(tableGuid))
            {
                return m_TableDataDict[tableGuid].UnboundColumns;
            }

            return new MirandaList<FactColumn>();
        }

        /// <summary>
        /// Concatenates the unbound columns of all tables in dictionary order; a column present in
        /// several tables appears once per table.
        /// </summary>
        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns()
        {
            var result = new MirandaList<FactColumn>();

            foreach (var item in m_TableDataDict.Values)
            {
                result.AddRange(item.UnboundColumns);
            }

            return result;
        }

        /// <summary>
        /// Unlike the unbound version, this asks each table for its GetSelectedFactColumns result
        /// instead of reading SelectedColumns directly, then concatenates them in dictionary order.
        /// </summary>
        public override MirandaList<FactColumn> GetSelectedFactColumns()
        {
            var result = new MirandaList<FactColumn>();           

            foreach(KeyValuePair<Guid, DimTableViewData> i in this.TableDataDict)
            {
                result.AddRange(i.Value.GetSelectedFactColumns());
            }

            return result;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown table GUID; removing a column that is not in
        /// the list does nothing.
        /// </summary>
        public void RemoveFactColumn(Guid tableGuid, FactColumn fc)
        {
            m_TableDataDict[tableGuid].SelectedColumns.Remove(fc);
        }

        /// <summary>
        /// For each table, removes selected and unbound columns that either belong to the removed
        /// dataset or are marked "Shared" but are no longer shared according to
        /// ViewJoinSettingColl. Matches are first collected into a side list and then removed,
        /// because removing from a list while enumerating it with foreach throws.
        /// </summary>
        public override void UpdateViewMetaDataOnDatasetRemove(DataSetFact dsRemoved)
        {
            foreach (KeyValuePair<Guid, DimTableViewData> idt in TableDataDict)
            {
                DimTableViewData dimTableData = idt.Value;

                // Remove SelectedColumns
                List<FactColumn> removedFactColumnList = new List<FactColumn>();
                foreach (FactColumn fc in dimTableData.SelectedColumns)
                {
                    if (fc.ParentFactName == dsRemoved.Name)
                    {
                        removedFactColumnList.Add(fc);
                    }
                    else if (fc.ParentFactName == "Shared" && !ViewJoinSettingColl.IsFactColumnShared(fc))
                    {
                        removedFactColumnList.Add(fc);
                    }
                }

                foreach (FactColumn fc in removedFactColumnList)
                {
                    dimTableData.SelectedColumns.Remove(fc);
                }

                // Remove UnboundColumns
                removedFactColumnList.Clear();
                foreach (FactColumn fc in dimTableData.UnboundColumns)
                {
                    if (fc.ParentFactName == dsRemoved.Name)
                    {
                        removedFactColumnList.Add(fc);
                    }
                    else if (fc.ParentFactName == "Shared" && !ViewJoinSettingColl.IsFactColumnShared(fc))
                    {
                        removedFactColumnList.Add(fc);
                    }
                }

                foreach (FactColumn fc in removedFactColumnList)
                {
                    dimTableData.UnboundColumns.Remove(fc);
                }
            }
        }

        /// <summary>
        /// Add the dimension table for Double Click in Chart View...
        /// </summary>
        /// <param name="tableGuid">Dimension Table GUID</param>
        public void AddDimensionTable(Guid tableGuid)
        {
            // The new table gets only the workbook; unlike InitNewDimTableData it does not set
            // DataSetFact or DataSets. Dictionary.Add throws if the GUID is already present.
            var dummyDimTableViewData = new DimTableViewData(tableGuid);
            dummyDimTableViewData.CurrentWorkbook = CurrentWorkbook;
            m_TableDataDict.Add(tableGuid, dummyDimTableViewData);
        }

        /// <summary>
        /// Remove the dimension tbale for Ungroup Record Function...
        /// </summary>
        /// <param name="tableGuid">Dimension Table GUID</param>
        public void RemoveDimensionTable(Guid tableGuid)
        {
            // Dictionary.Remove returns false for an unknown GUID instead of throwing.
            this.m_TableDataDict.Remove(tableGuid);
        }

        /// <summary>
        /// Both assignments index the dictionary directly, so an unknown GUID throws
        /// KeyNotFoundException before anything changes.
        /// </summary>
        public void SetTablePositionAndSize(Guid tableGuid, Point leftTop, Size tableSize)
        {
            m_TableDataDict[tableGuid].TableLeftTop = leftTop;
            m_TableDataDict[tableGuid].TableSize = tableSize;
        }


        /// <summary>
        /// Builds a new view under newGuid. Datasets go into a new list holding the same
        /// DataSetFact objects, join settings are cloned, and the workbook is shared. Every table
        /// is cloned under a freshly generated GUID.
        /// </summary>
        public override ViewDataBase CopyClone(Guid newGuid)
        {
            var newView = new DimensionalViewData();
            newView.ViewGuid = newGuid;
            newView.DataSetFact = this.DataSetFact;
            newView.SelectedQF = SelectedQF;
            newView.ViewEnableStatus = ViewEnableStatus;
            newView.DataSetFactName = DataSetFactName;

            //Copy DataSets
            newView.DataSets = new List<DataSetFact>();
            newView.DataSets.AddRange(DataSets);
            newView.JoinSettings = JoinSettings.Clone();
            newView.ViewJoinSettingColl = ViewJoinSettingColl.Clone();

            //WorkSheet copy
            newView.CurrentWorkbook = CurrentWorkbook;
            //DimTableViewData copy
            newView.TableDataDict = new Dictionary<Guid, DimTableViewData>();
            foreach (KeyValuePair<Guid, DimTableViewData> tableDataItem in this.TableDataDict)
            {
                System.Guid CloneTableGuid = System.Guid.NewGuid();
                newView.TableDataDict.Add(CloneTableGuid, (DimTableViewData)tableDataItem.Value.CopyClone(CloneTableGuid));

                // The active table is remapped to its clone's new GUID; if the active GUID matches
                // no table, the copy keeps Guid.Empty.
                if (Guid.Equals(ActiveDimTableGuid, tableDataItem.Key))
                {
                    newView.ActiveDimTableGuid = CloneTableGuid;
                }
            }

            //Value Group copy
            newView.ValueGroupDictionary = new Dictionary<string, List<object>>();
            foreach (var valueGroup in ValueGroupDictionary)
            {
                newView.ValueGroupDictionary.Add(valueGroup.Key, valueGroup.Value);
            }

            //filter copy
            newView.objFilterClass = new Dictionary<string, Filter>();
            foreach (var filter in objFilterClass)
            {
                // Filters are copied through CreateCopy with the new view's GUID, so the copies
                // are tied to the new view and not to this one.
                newView.objFilterClass[filter.Key] = filter.Value.CreateCopy(IMDDB, newView.ViewGuid, filter.Key);
            }

            return newView;
        }


        /// <summary>
        /// Hands the dataset replacement to every table; the view-level dataset lists are not
        /// changed here.
        /// </summary>
        public override void ReplaceDsUpdateColumnReferences(DataSetFact OldDs, DataSetFact newDs, DatasetJoinPair joinPair)
        {
            foreach (KeyValuePair<Guid, DimTableViewData> idt in TableDataDict)
            {
                idt.Value.ReplaceDsUpdateColumnReferences(OldDs, newDs, joinPair);
            }
        }

    }

    /// <summary>
    /// Event data that carries the DimensionalView a notification refers to.
    /// </summary>
    public class DimesionalViewDataEventArgs : EventArgs
    {
        public DimesionalViewDataEventArgs()
        {
        }

        public DimensionalViewData DimensionalView
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Extends the view event data with the DataSetFact involved.
    /// </summary>
    public class DimesionalViewDataDataSetEventArgs : DimesionalViewDataEventArgs
    {
        public DimesionalViewDataDataSetEventArgs()
        {
        }
        public DataSetFact DataSet
        {
            get;
            set;
        }
    }
}
