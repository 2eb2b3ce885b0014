/*
 * Keeps the saved state of one grid view and converts it to and from a "TabularView" XML element.
 * That state is the selected and unbound (calculated) columns, serialized grid data and layout,
 * find filter, row info, per-dataset filters, join settings and side-pane XML. GetXml writes the
 * element, and Load reads the same shape back, rebuilding columns from the primary DataSetFact
 * that ProjectDataSheet resolves by name. CopyClone builds an independent copy under a new Guid.
 * ReplaceDsUpdateColumnReferences and UpdateViewMetaDataOnDatasetRemove prune or swap columns when
 * a dataset is replaced or removed, and AddToUndoLog drops the grid data after base logging.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    public partial class TabularViewData : ViewDataBase, IComponentXML
    {
        /// <summary>
        /// Grid data text written as a CDATA section under Grid/GridData only when non-null; Load
        /// resets it to null first, so a missing or empty GridData element leaves it null.
        /// </summary>
        public string SerializedDataTable { get; set; }
        /// <summary>
        /// Raw grid layout bytes, stored as base64 CDATA under Grid/GridLayout; an empty stream
        /// round-trips as an empty CDATA section and decodes back to an empty stream.
        /// </summary>
        public MemoryStream SerializedGridViewLayout { get; set; }
        /// <summary>
        /// Written as an attribute on every save; Load only overwrites it when the attribute is
        /// present, otherwise the current value stays.
        /// </summary>
        public string GridFindFilter { get; set; }
        /// <summary>
        /// Defaults to true; Load forces it back to true before reading the attribute, so views
        /// saved without the attribute load as enabled.
        /// </summary>
        public bool ViewEnableStatus { get; set; }

        /// <summary>
        /// Replaced by a new empty SidePanes element on every GetXml call and appended to the
        /// output; after Load it holds the stored SidePanes node, or null when the element is
        /// absent.
        /// </summary>
        private XmlElement m_xmlEleUI;
        
        public XmlElement XmlEleUI
        {
            get
            {
                return m_xmlEleUI;
            }
        }

        /// <summary>
        /// Holds the last XmlDocument passed to GetXml; it is set before TabularViewSaved fires, so
        /// handlers can create nodes for that document.
        /// </summary>
        public XmlDocument tempXmlDoc;
        /// <summary>
        /// Raised at the start of GetXml only when AllowEntryToStack is true. That is after the new
        /// SidePanes element exists and before it is appended, so a handler can add children to it
        /// through XmlEleUI.
        /// </summary>
        public event TabularViewSavedEvent TabularViewSaved;

        /// <summary>
        /// Id and level pairs written as InfoId elements under Grid/GridRowInfo; Load appends to
        /// this list without clearing it.
        /// </summary>
        public List<RowInfo> GridRowInfo;

        /// <summary>
        /// Sets the same defaults that ObjectCleanup restores, including a fresh random ViewGuid
        /// that Load replaces only if the XML carries a GUID attribute.
        /// </summary>
        public TabularViewData()
        {
            SelectedColumns = new MirandaList<FactColumn>();
            ViewGuid = Guid.NewGuid();
            SerializedDataTable = null;
            // The layout stream starts empty, so GetXml writes an empty GridLayout CDATA section
            // until a layout is stored.
            SerializedGridViewLayout = new MemoryStream();
            SerializedGridViewLayout.SetLength(0);
            GridFindFilter = string.Empty;
            ViewEnableStatus = true;
            this.GridRowInfo = new List<RowInfo>();
        }

        /// <summary>
        /// Returns the view to its constructor state and also empties datasets, join lists and
        /// unbound columns. It then rebuilds UndoOrRedoReferenceActionFilter from the current
        /// objFilterClass entries.
        /// </summary>
        public override void ObjectCleanup()
        {
            SelectedColumns.Clear();
            UnboundColumns.Clear();
            // A new Guid here means the cleaned object no longer matches the identity of the view
            // it held before.
            this.ViewGuid = Guid.NewGuid();
            SerializedDataTable = null;
            SerializedGridViewLayout = new MemoryStream();
            SerializedGridViewLayout.SetLength(0);
            GridFindFilter = string.Empty;
            ViewEnableStatus = true;
            GridRowInfo.Clear();
            this.DataSets.Clear();
            this.ViewJoinSettingColl.ViewJoinList.Clear();
            this.ViewJoinSettingColl.SharedCols.Clear();
            UndoOrRedoReferenceActionFilter.Clear();
            // Each key and Filter from objFilterClass is added as is, so both dictionaries end up
            // holding the same Filter objects.
            foreach (var item in objFilterClass)
            {
                if (!UndoOrRedoReferenceActionFilter.ContainsKey(item.Key))
                    UndoOrRedoReferenceActionFilter.Add(item.Key, item.Value);
            }
        }
        /// <summary>
        /// The get action.
        /// </summary>
        /// <param name="xDoc">
        /// The x doc.
        /// </param>
        /// <returns>
        /// The <see cref="XmlElement"/>.
        /// </returns>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            // The element is built in a fixed order: attributes, Datasets, Grid, ViewFilters, join
            // settings, SidePanes, and finally unbound columns appended inside Grid. Load reads
            // each part by path, so element names must stay in step with it.
            MirandaLogger.LogDebug("TabularViewData::GetXml() [Start]");
            var xmlViewElement = xDoc.CreateElement("TabularView");
                 // A new SidePanes element per call means side-pane content from an earlier save
                 // is not carried over unless a TabularViewSaved handler adds it again.
                 m_xmlEleUI = xDoc.CreateElement("SidePanes");
            this.tempXmlDoc = xDoc;

            try
            {
                if (TabularViewSaved != null && AllowEntryToStack)
                    TabularViewSaved();

                // Load requires Name and DataSetFactName; the other attributes here are optional
                // on read and fall back to defaults or current values.
                xmlViewElement.SetAttribute("Name", Name);
                xmlViewElement.SetAttribute("SelectedQF", SelectedQF);
                xmlViewElement.SetAttribute("GridFindFilter", GridFindFilter);
                xmlViewElement.SetAttribute("DataSetFactName", DataSetFactName);
                xmlViewElement.SetAttribute("GUID", ViewGuid.ToString());
                xmlViewElement.SetAttribute("IsFullExpand", IsFullExpand.ToString());
                xmlViewElement.SetAttribute("ViewEnableStatus", ViewEnableStatus.ToString());
                
                xmlViewElement.SetAttribute("isTabNameChanged", isTabNameChanged.ToString());

                // Only dataset names are stored; Load turns each name back into a DataSetFact via
                // ProjectDataSheet, so renamed datasets will not resolve.
                XmlElement datasets = xDoc.CreateElement("Datasets");
                //Fill the datasets used for this viewData.
                foreach (DataSetFact ds in  DataSets)
                {
                    XmlElement datasetEle = xDoc.CreateElement("Dataset");
                    datasetEle.SetAttribute("Name", ds.Name);
                    datasets.AppendChild(datasetEle);
                }

                xmlViewElement.AppendChild(datasets);
                
                // Grid collects GridData, GridLayout, one Column per selected column, GridRowInfo
                // and then each UnboundColumn, in that order.
                var gridElement = xDoc.CreateElement("Grid");
                xmlViewElement.AppendChild(gridElement);

                var gridDataElement = xDoc.CreateElement("GridData");
                if (SerializedDataTable != null) { XmlCDataSection cData = xDoc.CreateCDataSection(SerializedDataTable); gridDataElement.AppendChild(cData);}
                gridElement.AppendChild(gridDataElement);

                var gridLayoutElement = xDoc.CreateElement("GridLayout");
                if (SerializedGridViewLayout != null)
                {
                    // MemoryStream.ToArray returns the whole buffer regardless of Position, so no
                    // seek is needed before encoding.
                    XmlCDataSection cData = xDoc.CreateCDataSection(Convert.ToBase64String(SerializedGridViewLayout.ToArray()));
                    gridLayoutElement.AppendChild(cData);
                }
                gridElement.AppendChild(gridLayoutElement);

                // The GUID written here is what Load uses to find and clone the matching column in
                // the primary dataset before applying the stored attributes.
                foreach (FactColumn selected in SelectedColumns)
                {
                    var viewColumnElement = xDoc.CreateElement("Column");
                    viewColumnElement.setStringAttributeValue("Name", selected.Name);
                    viewColumnElement.setStringAttributeValue("ParentFactName", selected.ParentFactName);
                    viewColumnElement.setStringAttributeValue("InternalName", selected.InternalName);
                    viewColumnElement.SetAttribute("EditableName", selected.EditableName);
                    viewColumnElement.setStringAttributeValue("FriendlyName", selected.FriendlyName);
                    viewColumnElement.setStringAttributeValue("GUID", selected.GUID.ToString());
                    viewColumnElement.setStringAttributeValue("VisibleWidth", selected.VisibleWidth.ToString());
                    viewColumnElement.setStringAttributeValue("VisibleIndex", selected.VisibleIndex.ToString());
                    viewColumnElement.setStringAttributeValue("IsVisible", selected.IsVisible.ToString());
                    viewColumnElement.setStringAttributeValue("IsExpanded", selected.IsExpanded.ToString());
                    viewColumnElement.setStringAttributeValue("IsGroupMember", selected.IsGroupMember.ToString());
                    viewColumnElement.setStringAttributeValue("IsPartialHierarchyColumn", selected.IsPartialHierarchyColumn.ToString());
                    // Load reads this attribute back into both Expression and
                    // Properties.SourceExpression, so the two stay equal after a round trip.
                    viewColumnElement.setStringAttributeValue("Expression", selected.Properties.SourceExpression);
                    // The enum member name is written, and Load turns it back with Enum.Parse, so
                    // renaming an SortOrder member breaks loading of saved views.
                    viewColumnElement.SetAttribute("SortOrder", Convert.ToString(selected.SortOrder));
                    XmlElement xmlEleDisplayProperties = selected.DisplayProperties.GetXml(xDoc);
                    viewColumnElement.AppendChild(xmlEleDisplayProperties);
                    gridElement.AppendChild(viewColumnElement);
                }

                var gridRowInfo = xDoc.CreateElement("GridRowInfo");

                foreach (RowInfo rf in this.GridRowInfo)
                {
                    var rowInfoId = xDoc.CreateElement("InfoId");
                    rowInfoId.SetAttribute("RowId", rf.Id.ToString());
                    rowInfoId.SetAttribute("level", rf.level.ToString());
                    gridRowInfo.AppendChild(rowInfoId);
                }

                gridElement.AppendChild(gridRowInfo);

                //Fill the Datafilters

                XmlElement xmlFilters = xDoc.CreateElement("ViewFilters");
                xmlViewElement.AppendChild(xmlFilters);

                // One DatasetFilter per objFilterClass entry, named by its dictionary key; Load
                // passes that name to CreateFilterInstance to recreate the filter.
                foreach (KeyValuePair<string, Filter> dataSet in  objFilterClass)
                {
                    XmlElement xmlEleFilter = xDoc.CreateElement("DatasetFilter");
                    xmlEleFilter.SetAttribute("Name", dataSet.Key);
                    xmlFilters.AppendChild(xmlEleFilter);
                    xmlEleFilter.AppendChild(dataSet.Value.GetXMLOnElement(xDoc));
                }

                xmlViewElement.AppendChild(ViewJoinSettingColl.GetXml(xDoc));
                xmlViewElement.AppendChild(m_xmlEleUI);


                // Unbound columns carry their full definition, not just a reference, because Load
                // builds them from scratch as calculated columns.
                foreach (Model.FactColumn ufc in this.UnboundColumns)
                {
                    XmlElement xmlEleCalcColumn = xDoc.CreateElement("UnboundColumn");
                    xmlEleCalcColumn.setStringAttributeValue("FriendlyName", ufc.FriendlyName);
                    xmlEleCalcColumn.setStringAttributeValue("CalcType", ufc.CalcType.ToString());
                    xmlEleCalcColumn.setStringAttributeValue("ParentFactName", ufc.ParentFactName);
                    xmlEleCalcColumn.setStringAttributeValue("EditableName", ufc.EditableName);
                    xmlEleCalcColumn.setStringAttributeValue("InternalName", ufc.InternalName);
                    xmlEleCalcColumn.setStringAttributeValue("DataType", ufc.DataType.ToString());
                    xmlEleCalcColumn.setStringAttributeValue("DateViewOption", ufc.DateViewOption.ToString());
                    xmlEleCalcColumn.SetAttribute("Expression", ufc.Expression);
                    xmlEleCalcColumn.SetAttribute("VisibleIndex", Convert.ToString(ufc.VisibleIndex));
                    xmlEleCalcColumn.SetAttribute("VisibleWidth", Convert.ToString(ufc.VisibleWidth));
                    xmlEleCalcColumn.SetAttribute("IsExpanded", Convert.ToString(ufc.IsExpanded));
                    xmlEleCalcColumn.setStringAttributeValue("IsVisible", Convert.ToString(ufc.IsVisible));
                    xmlEleCalcColumn.SetAttribute("SortOrder", Convert.ToString(ufc.SortOrder));
                    xmlEleCalcColumn.SetAttribute("NestedCalculationExpression", Convert.ToString(ufc.NestedCalculationExpression));
                    xmlEleCalcColumn.AppendChild(ufc.DisplayProperties.GetXml(xDoc));
                    gridElement.AppendChild(xmlEleCalcColumn);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and then rethrown, so a failed save produces no element.
                MirandaLogger.LogError("TabularViewData::GetXml()", ex);

                throw ex;
            }

            MirandaLogger.LogDebug("TabularViewData::GetXml() [End]");
            return xmlViewElement;
        }

        /// <summary>
        /// The load.
        /// </summary>
        /// <param name="objXmlEleComponent">
        /// The obj xml ele component.
        /// </param>
        /// <exception cref="Exception">
        /// List of exceptions
        /// </exception>
        public override void Load(XmlElement objXmlEleComponent)
        {
            // Reads an element in the shape GetXml writes. A missing Name or DataSetFactName
            // attribute throws, and the exception is logged and rethrown. Collections such as
            // DataSets, SelectedColumns, GridRowInfo and UnboundColumns are appended to, not
            // cleared.
            MirandaLogger.LogDebug("TabularViewData::Load() [Start]");
            try
            {
                Name = objXmlEleComponent.Attributes["Name"].Value;
                DataSetFactName = objXmlEleComponent.Attributes["DataSetFactName"].Value;
                // DataSetFact must be resolved before the Column loop, which looks columns up in
                // its FactColumns.
                DataSetFact = ProjectDataSheet.GetDataSetFactByName(DataSetFactName);

                if (objXmlEleComponent.Attributes["isTabNameChanged"] != null)
                    isTabNameChanged = bool.Parse(objXmlEleComponent.Attributes["isTabNameChanged"].Value);

                var datasetNodes = objXmlEleComponent.SelectNodes("./Datasets/Dataset");

                if (datasetNodes != null)
                {
                    foreach (XmlNode dsnode in datasetNodes)
                    {
                        DataSets.Add(ProjectDataSheet.DataSets.Keys.getDatasetByName(dsnode.Attributes["Name"].Value));
                    }
                }

                SerializedDataTable = null;
                var xmlNodeGridData = objXmlEleComponent.SelectSingleNode("./Grid/GridData");

                if (xmlNodeGridData != null)
                {
                    // Only the first CDATA child is used; other child nodes of GridData are
                    // ignored.
                    var cDataSectionGridData1 = from IXmlNode in xmlNodeGridData.ChildNodes.Cast<XmlNode>() where IXmlNode.NodeType == XmlNodeType.CDATA select IXmlNode;

                    if (cDataSectionGridData1.Count() > 0)
                    {
                        var cDataSectionGridData = cDataSectionGridData1.First() as XmlCDataSection;
                        SerializedDataTable = cDataSectionGridData.Value;
                    }
                }

                var xmlNodeGridLayout = objXmlEleComponent.SelectSingleNode("./Grid/GridLayout");

                if (xmlNodeGridLayout != null)
                {
                    var cDataSectionGridLayout1 = from IXmlNode in xmlNodeGridLayout.ChildNodes.Cast<XmlNode>() where IXmlNode.NodeType == XmlNodeType.CDATA select IXmlNode;
                    if (cDataSectionGridLayout1.Count() > 0)
                    {

                        var cDataSectionGridLayout = cDataSectionGridLayout1.First() as XmlCDataSection;
                        // After Write the stream Position is at its end, which is why CopyClone
                        // seeks to the start before copying.
                        SerializedGridViewLayout = new MemoryStream();
                        // An empty CDATA value decodes to an empty byte array, giving an empty
                        // layout stream.
                        var decodedBytes = Convert.FromBase64String(cDataSectionGridLayout.Value);
                        SerializedGridViewLayout.Write(decodedBytes, 0, decodedBytes.Length);
                    }
                }

                var gridColumns = objXmlEleComponent.SelectNodes("./Grid/Column");

                // Each stored column starts as a clone of the dataset column with the same GUID,
                // or as a new FactColumn when none matches. The stored attributes then overwrite
                // the identifying fields.
                foreach (XmlElement columnElement in gridColumns)
                {
                    Guid columnGuid = columnElement.getGUIDAttributeValue("GUID");
                    FactColumn selectedColumn = DataSetFact.FactColumns.findColumnByGuid(columnGuid);
                    FactColumn objSelected = selectedColumn != null ? (FactColumn)selectedColumn.Clone() : new FactColumn();
                    objSelected.ParentFactName = columnElement.getStringAttributeValue("ParentFactName");
                    objSelected.FriendlyName = columnElement.getStringAttributeValue("FriendlyName");
                    if (columnElement.Attributes["EditableName"] != null) objSelected.EditableName = columnElement.Attributes["EditableName"].Value.Trim();
                    objSelected.GUID = columnElement.getGUIDAttributeValue("GUID");
                    objSelected.InternalName = columnElement.getStringAttributeValue("InternalName");
                    objSelected.Name = columnElement.getStringAttributeValue("Name");

                    // Missing attributes fall back to width 0, index 0, visible, expanded and not
                    // a partial hierarchy column.
                    objSelected.VisibleWidth = columnElement.getIntAttributeValue("VisibleWidth", 0);
                    // Convert.ToInt16 throws OverflowException for indexes above 32767.
                    objSelected.VisibleIndex = Convert.ToInt16(columnElement.getIntAttributeValue("VisibleIndex", 0));
                    objSelected.IsVisible = columnElement.getBoolAttributeValue("IsVisible", true);
                    objSelected.IsExpanded = columnElement.getBoolAttributeValue("IsExpanded", true);
                    objSelected.IsPartialHierarchyColumn = columnElement.getBoolAttributeValue("IsPartialHierarchyColumn", false);
                    if (columnElement.Attributes["SortOrder"] != null) objSelected.SortOrder = (Enums.SortOrder)Enum.Parse(typeof(Enums.SortOrder), columnElement.Attributes["SortOrder"].Value);

                    // Expression is chosen in order. A stored Expression attribute wins and is
                    // trimmed. Otherwise, for non-Shared columns, it is copied from a column found
                    // by friendly or internal name. When the attribute is absent and nothing is
                    // found, the clone's own expression stays.
                    if (columnElement.Attributes["Expression"] != null)
                    {
                        objSelected.Expression = objSelected.Properties.SourceExpression = columnElement.Attributes["Expression"].Value.Trim();
                    }
                    else
                    {
                        if (objSelected.ParentFactName != "Shared")
                        {
                            FactColumn calcColExpr = null;
                            // With an empty parent the lookup runs in the primary dataset. For
                            // example, a column "Sales" found in dataset "Orders" gets
                            // ParentFactName "Orders" and that column's GUID.
                            if (objSelected.ParentFactName == string.Empty)
                            {
                                calcColExpr = this.DataSetFact.FactColumns.FindByNameORInternalName(objSelected.FriendlyName, objSelected.InternalName);

                                if (calcColExpr != null)
                                {
                                    objSelected.ParentFactName = this.DataSetFact.Name;
                                    objSelected.GUID = calcColExpr.GUID;
                                }
                            }
                            else
                            {
                                calcColExpr = ProjectDataSheet.GetDataSetFactByName(objSelected.ParentFactName).FactColumns.FindByNameORInternalName(objSelected.FriendlyName, objSelected.InternalName);
                            }

                            if (calcColExpr != null)
                            {
                                objSelected.Expression = objSelected.Properties.SourceExpression = calcColExpr.Properties.SourceExpression;
                            }
                        }
                    }

                    // A stored DisplayProperties child replaces the display settings taken from
                    // the clone; without it, the clone's settings are kept.
                    XmlNode xmlNodeDisplayProp = columnElement.SelectSingleNode("./DisplayProperties");

                    if (xmlNodeDisplayProp != null)
                    {
                        FactColumnDisplayProperties objDisplayProperties = new FactColumnDisplayProperties();
                        objDisplayProperties.Load((XmlElement)xmlNodeDisplayProp);
                        objSelected.DisplayProperties = objDisplayProperties;
                    }

                    SelectedColumns.Add(objSelected);
                }

                // Runs once, after every stored column has been added.
                SelectedColumns.ResetDisplayColumnVisibleIndex();

                this.ViewEnableStatus = true;
                if (objXmlEleComponent.HasAttribute("ViewEnableStatus"))
                    this.ViewEnableStatus = Convert.ToBoolean(objXmlEleComponent.Attributes["ViewEnableStatus"].Value);
                // Without a GUID attribute the view keeps the random Guid from construction, so it
                // gets a new identity on every load.
                if (objXmlEleComponent.Attributes["GUID"] != null) this.ViewGuid = new Guid(objXmlEleComponent.Attributes["GUID"].Value);

                if (objXmlEleComponent.Attributes["IsFullExpand"] != null) this.IsFullExpand = Convert.ToBoolean(objXmlEleComponent.Attributes["IsFullExpand"].Value);

                if (objXmlEleComponent.Attributes["SelectedQF"] != null) this.SelectedQF = objXmlEleComponent.Attributes["SelectedQF"].Value;

                if (objXmlEleComponent.HasAttribute("GridFindFilter"))
                    this.GridFindFilter = objXmlEleComponent.Attributes["GridFindFilter"].Value;

                // The .// path matches InfoId elements at any depth below the view element, not
                // only under Grid/GridRowInfo.
                var rowInfoElements = objXmlEleComponent.SelectNodes(".//InfoId");

                foreach (XmlNode rowInfoElement in rowInfoElements)
                {
                    RowInfo rf = new RowInfo();

                    if (rowInfoElement.Attributes["RowId"] != null)
                        rf.Id = rowInfoElement.Attributes["RowId"].Value;

                    if (rowInfoElement.Attributes["level"] != null)
                        rf.level = int.Parse(rowInfoElement.Attributes["level"].Value);

                    this.GridRowInfo.Add(rf);
                }

                //For Old Views
                var xmlOldFilterNodes = objXmlEleComponent.SelectNodes("./FieldFilters");
                // When a FieldFilters child exists, only the first is read, as the filter of the
                // primary dataset, and any ViewFilters content is skipped.
                if (xmlOldFilterNodes != null && xmlOldFilterNodes.Count > 0)
                {
                    var selectedFilter = CreateFilterInstance(DataSetFact.Name);
                    selectedFilter.LoadFilterInfoFromXML((XmlElement)xmlOldFilterNodes[0]);
                }
                else
                {
                    var xmlNonPrimaryDatasetFilterNodes = objXmlEleComponent.SelectNodes("./ViewFilters/DatasetFilter");
                    foreach (XmlNode node in xmlNonPrimaryDatasetFilterNodes)
                    {
                        // Each DatasetFilter's Name attribute becomes the key of a new filter
                        // instance that then reads its settings from the node.
                        var view = CreateFilterInstance(node.Attributes["Name"].Value);
                        view.LoadFilterInfoFromXML((XmlElement)node);
                    }
                }

                // Join settings are loaded against AllDatasets after the filters.
                ViewJoinSettingColl.LoadXml(objXmlEleComponent, AllDatasets);

                var xmlEleUIElement = objXmlEleComponent.SelectSingleNode("./SidePanes");
                // Casting a null node yields null, so XmlEleUI is null when the element has no
                // SidePanes child.
                m_xmlEleUI = (XmlElement)xmlEleUIElement;

                var calcColumnsElements = objXmlEleComponent.SelectNodes("./Grid/UnboundColumn");
                foreach (XmlNode calColumnele in calcColumnsElements)
                {
                    // Every field is set only when its attribute exists; otherwise the FactColumn
                    // default stays. The exceptions are InternalName, which is derived from
                    // FriendlyName through IMDDB.CatalogGetValidName, and Expression, which
                    // becomes empty.
                    Model.FactColumn columnNode = new Model.FactColumn();

                    if (calColumnele.Attributes["FriendlyName"] != null) columnNode.FriendlyName = calColumnele.Attributes["FriendlyName"].Value;

                    if (calColumnele.Attributes["ParentFactName"] != null) columnNode.ParentFactName = calColumnele.Attributes["ParentFactName"].Value;
                    if (calColumnele.Attributes["EditableName"] != null) columnNode.EditableName = calColumnele.Attributes["EditableName"].Value;

                    if (calColumnele.Attributes["InternalName"] != null) columnNode.InternalName = calColumnele.Attributes["InternalName"].Value; else columnNode.InternalName = IMDDB.CatalogGetValidName(columnNode.FriendlyName);

                    if (calColumnele.Attributes["DataType"] != null) columnNode.DataType = (DataType)Enum.Parse(typeof(DataType), calColumnele.Attributes["DataType"].Value);

                    if (calColumnele.Attributes["CalcType"] != null) columnNode.CalcType = (Enums.CalculationTypes)Enum.Parse(typeof(Enums.CalculationTypes), calColumnele.Attributes["CalcType"].Value);
                    if (calColumnele.Attributes["DateViewOption"] != null) columnNode.DateViewOption = (DateOptionView)Enum.Parse(typeof(DateOptionView), calColumnele.Attributes["DateViewOption"].Value);
                    if (calColumnele.Attributes["Expression"] != null) { columnNode.Expression = calColumnele.Attributes["Expression"].Value; }
                    else { columnNode.Expression = string.Empty; }
                    // Copying Expression into SourceExpression keeps both equal, matching what the
                    // Column loop does for selected columns.
                    columnNode.Properties.SourceExpression = columnNode.Expression;

                    // Convert.ToInt16 and Convert.ToInt32 throw on malformed or out-of-range
                    // values, aborting the load.
                    if (calColumnele.Attributes["VisibleIndex"] != null) columnNode.VisibleIndex = Convert.ToInt16(calColumnele.Attributes["VisibleIndex"].Value);
                    if (calColumnele.Attributes["VisibleWidth"] != null) columnNode.VisibleWidth = Convert.ToInt32(calColumnele.Attributes["VisibleWidth"].Value);
                    if (calColumnele.Attributes["IsExpanded"] != null) columnNode.IsExpanded = Convert.ToBoolean(calColumnele.Attributes["IsExpanded"].Value);
                    if (calColumnele.Attributes["IsVisible"] != null) columnNode.IsVisible = Convert.ToBoolean(calColumnele.Attributes["IsVisible"].Value);
                    if (calColumnele.Attributes["SortOrder"] != null)
                    {
                        columnNode.SortOrder = (Enums.SortOrder)Enum.Parse(typeof(Enums.SortOrder), calColumnele.Attributes["SortOrder"].Value);
                    }
                    if (calColumnele.Attributes["NestedCalculationExpression"] != null)
                        columnNode.NestedCalculationExpression = calColumnele.Attributes["NestedCalculationExpression"].Value;

                    XmlNode xmlNodeDisplayProp = calColumnele.SelectSingleNode("./DisplayProperties");
                    if (xmlNodeDisplayProp != null)
                    {
                        FactColumnDisplayProperties objDisplayProperties = new FactColumnDisplayProperties();
                        objDisplayProperties.Load((XmlElement)xmlNodeDisplayProp);
                        columnNode.DisplayProperties = objDisplayProperties;
                    }

                    // Every column read from an UnboundColumn element is marked Calculated,
                    // whatever the stored attributes say.
                    columnNode.ColumnType = ColumnType.Calculated;
                    this.UnboundColumns.Add(columnNode);
                }
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("TabularViewData::Load() [Exception]+ ", ex);
                throw ex;
            }

            MirandaLogger.LogDebug("TabularViewData::Load() [End]");
        }

        /// <summary>
        /// Returns a new list holding only the visible displayed columns. Adding or removing items
        /// in it does not change SelectedColumns, but the column objects are shared.
        /// </summary>
        public override MirandaList<FactColumn> GetSelectedFactColumns()
        {
            MirandaList<FactColumn> selectedFactCols = new MirandaList<FactColumn>();

            selectedFactCols.AddRange(SelectedColumnsVisibleOnly.ToArray());
            return selectedFactCols;
        }

        public IEnumerable<FactColumn> SelectedColumnsVisibleOnly
        {
            get
            {
                return SelectedColumns.VisibleDisplayedColumns();
            }
        }

        /// <summary>
        /// Returns the live UnboundColumns list, so callers that change it change this view.
        /// </summary>
        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns()
        {
            return this.UnboundColumns;
        }

        public FactColumn GetFactColumn(string columnName)
        {
            // Single throws InvalidOperationException when no column, or more than one column, in
            // the primary dataset has this name.
            var item = DataSetFact.FactColumns.Single(f => f.Name == columnName);
            return item;
        }

        /// <summary>
        /// Makes a deep copy 
        /// </summary>
        /// <param name="newGuid">guid of new copied view </param>
        /// <returns>Copied ViewDataBase</returns>
        public override ViewDataBase CopyClone(Guid newGuid)
        {
            // Columns, join settings and filters are cloned, while DataSetFact objects and
            // CurrentWorkbook are shared by reference. SerializedDataTable and GridRowInfo keep
            // the new view's defaults.
            TabularViewData newView = new TabularViewData();
            newView.ViewGuid = newGuid;
            newView.DataSets = new List<DataSetFact>();
            newView.DataSets.AddRange(this.DataSets);
            newView.CurrentWorkbook = this.CurrentWorkbook;
            newView.JoinSettings = this.JoinSettings.Clone();
            newView.ViewJoinSettingColl = this.ViewJoinSettingColl.Clone();
            newView.DataSetFact = this.DataSetFact;
            newView.CurrentWorkbook = this.CurrentWorkbook;
            newView.SelectedColumns = new MirandaList<FactColumn>();
            foreach (FactColumn c in this.SelectedColumns)
            {
                newView.SelectedColumns.Add((FactColumn)c.Clone());
            }
            foreach (FactColumn c in this.UnboundColumns)
            {
                newView.UnboundColumns.Add((FactColumn)c.Clone());
            }
            newView.GridFindFilter = this.GridFindFilter;
            newView.SelectedQF = this.SelectedQF;
            newView.ViewEnableStatus = this.ViewEnableStatus;
            newView.DataSetFactName = this.DataSetFactName;
            newView.objFilterClass = new Dictionary<string, Filter>();
            // The layout stream is usually positioned at its end after Load or a write, and CopyTo
            // copies only from the current position. Without this seek the copy could get no
            // bytes.
            this.SerializedGridViewLayout.Seek(0, SeekOrigin.Begin);
            this.SerializedGridViewLayout.CopyTo(newView.SerializedGridViewLayout);
            foreach (KeyValuePair<string, Filter> f in this.objFilterClass)
            {
                // Each filter is copied under the same dataset key but bound to the new view's
                // Guid, so the copy's filters do not point back at this view.
                newView.objFilterClass[f.Key] = f.Value.CreateCopy(this.IMDDB, newView.ViewGuid, f.Key);
            }
            return newView;
        }

        /// <summary>
        /// Replaces the column references for tabular views based on the new datasets
        /// </summary>
        /// <param name="OldDs">Old dataset</param>
        /// <param name="newDs">New dataset</param>
        /// <param name="joinPair">Modified join setting</param>
        public override void ReplaceDsUpdateColumnReferences(DataSetFact OldDs, DataSetFact newDs, DatasetJoinPair joinPair)
        {
            //Modify the columns present in the grid
            var columns = SelectedColumns.Where(v => v.ParentFactName == OldDs.Name);
            // A snapshot list is needed because the loop replaces and removes items in
            // SelectedColumns while iterating.
            var selectedColumns = columns.ToList();
            foreach (var column in selectedColumns)
            {
                // A column is matched by friendly name in the new dataset's pre-refresh columns. A
                // match takes its place at the same position, otherwise the column is dropped.
                if (newDs.GetConfiguredFactColumnsPriorRefresh().FindByFriendlyName(column) != null)
                {
                    // The new dataset's column object itself is stored, not a clone, so later
                    // edits to it through this view affect that dataset's column.
                    SelectedColumns[SelectedColumns.IndexOf(column)] = newDs.GetConfiguredFactColumnsPriorRefresh().FindByFriendlyName(column);
                }
                else
                {
                    SelectedColumns.Remove(column);
                }
            }
        }


        /// <summary>
        /// Update the Column information's for Tabular view if the DS get removed 
        /// </summary>
        /// <param name="dsRemoved">Removed Dataset</param>
        public override void UpdateViewMetaDataOnDatasetRemove(DataSetFact dsRemoved)
        {
            // Columns are collected first and removed afterwards, so neither loop enumerates a
            // collection while it is being changed. The same list is then cleared and reused for
            // unbound columns.
            List<FactColumn> colsToRemove = new List<FactColumn>();
            foreach (var column in SelectedColumns)
            {
                if (column.ParentFactName == dsRemoved.Name)
                {
                    colsToRemove.Add(column);
                }
                else if (column.ParentFactName == "Shared" && !ViewJoinSettingColl.IsFactColumnShared(column))
                {
                    colsToRemove.Add(column);
                }
            }
            //Remove the columns that belongs to the removed dataset
            foreach (var column in colsToRemove)
            {
                SelectedColumns.Remove(column);
            }
            colsToRemove.Clear();

            //Update the calculated columns also
            foreach (var column in UnboundColumns)
            {
                if (column.ParentFactName == dsRemoved.Name)
                {
                    colsToRemove.Add(column);
                }
                else if (column.ParentFactName == "Shared" && !ViewJoinSettingColl.IsFactColumnShared(column))
                {
                    colsToRemove.Add(column);
                }
            }
            //Remove the columns that belongs to the removed dataset
            foreach (var column in colsToRemove)
            {
                UnboundColumns.Remove(column);
            }
        }


        /// <summary>
        /// Clearing happens after the base call, so the next GetXml writes an empty GridData
        /// element unless the table is set again.
        /// </summary>
        public override void AddToUndoLog(bool IsFromRedo = false)
        {
            base.AddToUndoLog(IsFromRedo);
            //SerializedDataTable is used to save Datagrid as xml and we don't need to store 
            //in stacks , reason it will be generated everytime when it will be saved.
            SerializedDataTable = null;
        }
    }
}
