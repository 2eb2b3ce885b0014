/*
 * Holds the saved state of one table view: its selected columns, calculated ("unbound") columns,
 * position, size, stacking order, grid layout bytes, cached table data and row expansion info.
 * GetXml writes all of this into one "Grid" element, and Load reads that element back into the
 * same fields. Load finds each saved column again among the current datasets before applying the
 * saved settings, so DataSetFact, DataSets and ProjectDataSheet must already be usable when it
 * runs. CopyClone builds a copy under a new view Guid, and ObjectCleanup clears the column list,
 * the cached data, the find filter, the row info and the layout.
 */
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class DimTableViewData : ViewDataBase
    {

        public string DimensionTableHeaderText;
        public bool ShowSearchBox;
        public bool ShowSubFooter;
        /// <summary>
        /// Row ids paired with a level; GetXml writes each pair as an InfoId element and Load
        /// appends them back in document order.
        /// </summary>
        public List<Enums.RowInfo> GridRowInfo;

        /// <summary>
        /// Maps a display name to a visible index. GetXml writes each entry as its own
        /// VisibleIndexes element, and Load adds entries with Dictionary.Add, so a repeated
        /// DisplayName in a file throws ArgumentException.
        /// </summary>
        public Dictionary<string, int> DimTableVisibleIndexDict = new Dictionary<string, int>();

        public MirandaCollection<FactColumn, MirandaItemProperties> GridFilterList = new MirandaCollection<FactColumn, MirandaItemProperties>();

        private int m_ZIndex;

        /// <summary>
        /// Starts with an empty, non-null layout stream, so GetXml and CopyClone can read
        /// SerializedGridViewLayout before any layout has been stored.
        /// </summary>
        public DimTableViewData()
        {
            SelectedColumns = new MirandaList<FactColumn>();
            SerializedDataTable = null;
            GridFindFilter = "";
            GridRowInfo = new List<Enums.RowInfo>();
            SerializedGridViewLayout = new MemoryStream();
            SerializedGridViewLayout.SetLength(0);
        }

        public DimTableViewData(Guid viewID) : this()
        {
            ViewGuid = viewID;
        }

        /// <summary>
        /// Clears SelectedColumns in place, so anyone holding that list object sees it empty, but
        /// gives the layout a new stream. Position, size, ZIndex, header text, the show flags,
        /// UnboundColumns and DimTableVisibleIndexDict are left as they were.
        /// </summary>
        public override void ObjectCleanup()
        {
            SelectedColumns.Clear();
            SerializedDataTable = null;
            GridFindFilter = string.Empty;
            GridRowInfo.Clear();
            SerializedGridViewLayout = new MemoryStream();
            SerializedGridViewLayout.SetLength(0);
        }

        public string SerializedDataTable { get; set; }
        public string GridFindFilter { get; set; }
        public Point TableLeftTop { get; set; }
        public Size TableSize { get; set; }
        public MemoryStream SerializedGridViewLayout { get; set; }
        public int ZIndex
        {
            get
            {
                return m_ZIndex;
            }
            set
            {
                m_ZIndex = value;
            }
        }

        /// <summary>
        /// The copy gets the same workbook, per-column clones, geometry, flags and layout bytes.
        /// SerializedDataTable and GridRowInfo are not copied, so the new view starts with null
        /// table data and no row info.
        /// </summary>
        public override ViewDataBase CopyClone(Guid viewID)
        {
            DimTableViewData newDimViewData = new DimTableViewData(viewID);
            // Only the reference is assigned here, so the copy and the source point at the same
            // workbook object.
            newDimViewData.CurrentWorkbook = CurrentWorkbook;
            // Each column is cloned, so renaming or re-sorting a column in the copy goes through
            // its own FactColumn instance.
            foreach (FactColumn selectColumn in SelectedColumns)
            {
                //fact column clone include friendlyname, isexpanded , external name and all.
                newDimViewData.SelectedColumns.Add((FactColumn)selectColumn.Clone());
            }
            foreach (FactColumn unboundColumn in UnboundColumns)
            {
                newDimViewData.UnboundColumns.Add((FactColumn)unboundColumn.Clone());
            }
            newDimViewData.TableLeftTop = TableLeftTop;
            newDimViewData.TableSize = TableSize;

            // The find filter of the table is kept when the analysis sheet is copied.
            newDimViewData.GridFindFilter = GridFindFilter;
            newDimViewData.ZIndex = ZIndex;
            newDimViewData.DimensionTableHeaderText = DimensionTableHeaderText;
            newDimViewData.ShowSearchBox = ShowSearchBox;
            newDimViewData.ShowSubFooter = ShowSubFooter;
            newDimViewData.IsFullExpand = IsFullExpand;
            // CopyTo reads from the current position onward. A stream left at its end, as Load
            // leaves it after Write, would copy zero bytes without this rewind. The source stream
            // is at its end again once the copy finishes.
            SerializedGridViewLayout.Seek(0, SeekOrigin.Begin);
            SerializedGridViewLayout.CopyTo(newDimViewData.SerializedGridViewLayout);

            // The map is rebuilt entry by entry so that later adds or removes on the copy leave
            // the source map untouched.
            newDimViewData.DimTableVisibleIndexDict = new Dictionary<string, int>();
            foreach (KeyValuePair<string, int> kvp in DimTableVisibleIndexDict)
                newDimViewData.DimTableVisibleIndexDict.Add(kvp.Key, kvp.Value);

            return newDimViewData;
        }

        public override ViewDataBase ConvertToView(Enums.SendToOption viewType)
        {
            throw new NotImplementedException();
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            // The child elements come out in this order: GridLayout, GridData, one VisibleIndexes
            // per map entry, GridRowInfo, then Column and UnboundColumn elements. Load finds each
            // of them by XPath, so the order is not needed for reading. Booleans go through
            // ToString or Convert.ToString as "True" or "False", which Convert.ToBoolean and
            // Boolean.Parse accept when the file is loaded.
            XmlElement xEleGridNode = xDoc.CreateElement("Grid");
            xEleGridNode.SetAttribute("GridX", TableLeftTop.X.ToString());
            xEleGridNode.SetAttribute("GridY", TableLeftTop.Y.ToString());
            xEleGridNode.SetAttribute("GridHeight", TableSize.Height.ToString());
            xEleGridNode.SetAttribute("GridWidth", TableSize.Width.ToString());
            xEleGridNode.SetAttribute("Guid", ViewGuid.ToString());
            xEleGridNode.SetAttribute("DimensionTableHeaderText", DimensionTableHeaderText);
            xEleGridNode.SetAttribute("IsFullExpand", IsFullExpand.ToString());
            xEleGridNode.SetAttribute("ShowSearchBox", Convert.ToString(ShowSearchBox));
            xEleGridNode.SetAttribute("ShowSubFooter", Convert.ToString(ShowSubFooter));
            xEleGridNode.SetAttribute("GridFindFilter", GridFindFilter);
            xEleGridNode.SetAttribute("ZIndex", ZIndex.ToString());
            XmlElement xEleGridDesign = xDoc.CreateElement("GridLayout");
            // ToArray returns the whole buffer whatever the stream position is, and the bytes are
            // stored as Base64 inside CDATA. When the stream is null, an empty GridLayout element
            // is still written.
            if (SerializedGridViewLayout != null)
            {
                XmlCDataSection cdataSection =
                    xDoc.CreateCDataSection(Convert.ToBase64String(SerializedGridViewLayout.ToArray()));
                xEleGridDesign.AppendChild(cdataSection);
            }
            xEleGridNode.AppendChild(xEleGridDesign);

            XmlElement xEleGridData = xDoc.CreateElement("GridData");
            if (SerializedDataTable != null)
            {
                // CurrentWorkbook is dereferenced only when there is table data. With
                // SaveWithoutData set, GridData is written empty and Load then leaves
                // SerializedDataTable as it was.
                if (!CurrentWorkbook.SaveWithoutData)
                {
                    XmlCDataSection objCdataSection = xDoc.CreateCDataSection(SerializedDataTable);
                    xEleGridData.AppendChild(objCdataSection);
                }
            }
            xEleGridNode.AppendChild(xEleGridData);

            // One element per entry; the key and the value are written as attributes, which is the
            // shape the VisibleIndexes loop in Load reads.
            foreach (KeyValuePair<string, int> kvp in DimTableVisibleIndexDict)
            {
                XmlElement xEleVisibleIndex = xDoc.CreateElement("VisibleIndexes");
                xEleVisibleIndex.SetAttribute("DisplayName", kvp.Key);
                xEleVisibleIndex.SetAttribute("VisibleIndex", Convert.ToString(kvp.Value));
                xEleGridNode.AppendChild(xEleVisibleIndex);
            }

            XmlElement xEleInfo = xDoc.CreateElement("GridRowInfo");
            foreach (Enums.RowInfo gridInfo in GridRowInfo)
            {
                XmlElement xEleIDVal = xDoc.CreateElement("InfoId");
                xEleIDVal.SetAttribute("RowId", gridInfo.Id.ToString());
                xEleIDVal.SetAttribute("level", gridInfo.level.ToString());
                xEleInfo.AppendChild(xEleIDVal);
            }
            xEleGridNode.AppendChild(xEleInfo);

            // Name and FriendlyName both carry FriendlyName. Load prefers FriendlyName and falls
            // back to Name for files that lack it, while ParentDataSet and InternalName are what
            // Load uses to find the column again.
            foreach (FactColumn objColInfo in SelectedColumns)
            {
                XmlElement xEleCol = xDoc.CreateElement("Column");
                xEleCol.setStringAttributeValue("GUID", objColInfo.GUID.ToString());
                xEleCol.SetAttribute("Name", objColInfo.FriendlyName);
                xEleCol.SetAttribute("InternalName", objColInfo.InternalName);
                xEleCol.SetAttribute("VisibleIndex", Convert.ToString(objColInfo.VisibleIndex));
                xEleCol.SetAttribute("VisibleWidth", Convert.ToString(objColInfo.VisibleWidth));
                xEleCol.SetAttribute("EditableName", objColInfo.EditableName);
                xEleCol.setStringAttributeValue("FriendlyName", objColInfo.FriendlyName);
                xEleCol.SetAttribute("IsExpanded", Convert.ToString(objColInfo.IsExpanded));
                xEleCol.SetAttribute("IsGroupMember", Convert.ToString(objColInfo.IsGroupMember));
                xEleCol.setStringAttributeValue("IsVisible", Convert.ToString(objColInfo.IsVisible));
                xEleCol.SetAttribute("DateViewOption", Convert.ToString(objColInfo.DateViewOption));
                xEleCol.SetAttribute("ParentDataSet", objColInfo.ParentFactName);
                xEleCol.SetAttribute("Aggregate", objColInfo.Aggregate.ToString());
                xEleCol.SetAttribute("HierarchyParentName", objColInfo.HierarchyParentName);
                xEleCol.SetAttribute("SortOrder", Convert.ToString(objColInfo.SortOrder));
                xEleCol.SetAttribute("IsPartialHierarchyColumn", objColInfo.IsPartialHierarchyColumn.ToString());
                xEleCol.SetAttribute("Expression", objColInfo.Properties.SourceExpression);

                // The column's display settings are nested as a child; Load reads them back from a
                // DisplayProperties child element.
                XmlElement xEleFactDisplayProp = objColInfo.DisplayProperties.GetXml(xDoc);
                xEleCol.AppendChild(xEleFactDisplayProp);
                xEleGridNode.AppendChild(xEleCol);
            }

            // Calculated columns keep their own definition (CalcType, DataType, Expression)
            // because Load rebuilds them from scratch instead of looking them up in a dataset.
            foreach (FactColumn unboundColumn in UnboundColumns)
            {
                XmlElement xEleCol = xDoc.CreateElement("UnboundColumn");
                xEleCol.setStringAttributeValue("FriendlyName", unboundColumn.FriendlyName);
                xEleCol.setStringAttributeValue("Name", unboundColumn.Name);
                xEleCol.setStringAttributeValue("CalcType", unboundColumn.CalcType.ToString());
                xEleCol.setStringAttributeValue("ParentFactName", unboundColumn.ParentFactName);
                xEleCol.setStringAttributeValue("EditableName", unboundColumn.EditableName);
                xEleCol.setStringAttributeValue("InternalName", unboundColumn.InternalName);
                xEleCol.setStringAttributeValue("DataType", unboundColumn.DataType.ToString());
                xEleCol.setStringAttributeValue("DateViewOption", unboundColumn.DateViewOption.ToString());
                xEleCol.SetAttribute("Expression", unboundColumn.Expression);
                xEleCol.SetAttribute("VisibleIndex", Convert.ToString(unboundColumn.VisibleIndex));
                xEleCol.SetAttribute("VisibleWidth", Convert.ToString(unboundColumn.VisibleWidth));
                xEleCol.SetAttribute("IsExpanded", Convert.ToString(unboundColumn.IsExpanded));
                xEleCol.setStringAttributeValue("IsVisible", Convert.ToString(unboundColumn.IsVisible));
                xEleCol.SetAttribute("SortOrder", Convert.ToString(unboundColumn.SortOrder));
                xEleCol.SetAttribute("NestedCalculationExpression", Convert.ToString(unboundColumn.NestedCalculationExpression));
                xEleCol.AppendChild(unboundColumn.DisplayProperties.GetXml(xDoc));
                xEleGridNode.AppendChild(xEleCol);
            }

            return xEleGridNode;
        }

        /// <summary>
        /// Calling this on a view that already holds data adds to GridRowInfo,
        /// DimTableVisibleIndexDict, SelectedColumns and UnboundColumns rather than replacing them.
        /// Columns whose dataset or column can no longer be found are skipped and produce no error.
        /// </summary>
        public override void Load(XmlElement xEleGridNode)
        {
            // Guid, GridX, GridY, GridWidth and GridHeight must be present. The attribute indexer
            // returns null for a missing name, so reading Value then throws
            // NullReferenceException.
            Guid id = new Guid(xEleGridNode.Attributes["Guid"].Value.Trim());
            ViewGuid = id;
            Int32 intGridCoordX = Convert.ToInt32(xEleGridNode.Attributes["GridX"].Value);
            Int32 intGridCoordY = Convert.ToInt32(xEleGridNode.Attributes["GridY"].Value);
            Int32 intGridWidth = Convert.ToInt32(xEleGridNode.Attributes["GridWidth"].Value);
            Int32 intGridHeight = Convert.ToInt32(xEleGridNode.Attributes["GridHeight"].Value);
            if (xEleGridNode.HasAttribute("GridFindFilter"))
            {
                GridFindFilter = xEleGridNode.Attributes["GridFindFilter"].Value;
            }
            // A GridLayout element without any CDATA child leaves the current stream, for example
            // the empty one from the constructor, in place.
            XmlNode xEleGridLayout = xEleGridNode.SelectSingleNode("./GridLayout");
            if (xEleGridLayout != null)
            {
                IEnumerable<XmlNode> cDataNodes =
                    from XmlNode nd in xEleGridLayout.ChildNodes
                    where nd.NodeType == XmlNodeType.CDATA
                    select nd;
                // Only the first CDATA child is used. The decoded bytes go into a fresh stream
                // whose position ends up at its length, which is why CopyClone rewinds before
                // copying.
                if (cDataNodes.Count() > 0)
                    //it is the one which contains the current output in the main grid. In old versions , this node does not exists. 
                {
                    XmlCDataSection xCdataSection = cDataNodes.First() as XmlCDataSection;
                    SerializedGridViewLayout = new MemoryStream();
                    byte[] src = Convert.FromBase64String(xCdataSection.Value);
                    SerializedGridViewLayout.Write(src, 0, src.Length);
                }
            }
            XmlNode xEleGridData = xEleGridNode.SelectSingleNode("./GridData");
            if (xEleGridData != null)
            {
                IEnumerable<XmlNode> cDataNodes =
                    from XmlNode nd in xEleGridData.ChildNodes
                    where nd.NodeType == XmlNodeType.CDATA
                    select nd;
                if (cDataNodes.Count() > 0)
                //it is the one which contains the current output in the main grid. In old versions , this node does not exists. 
                {
                    XmlCDataSection xCdataSection = cDataNodes.First() as XmlCDataSection;
                    SerializedDataTable = xCdataSection.Value;
                }
            }
            // These attributes are optional. When one is absent, the field keeps its current
            // value: for a new instance that is null, false or 0, while GridFindFilter is the
            // constructor's "".
            if (xEleGridNode.Attributes["DimensionTableHeaderText"] != null)
            {
                DimensionTableHeaderText = xEleGridNode.Attributes["DimensionTableHeaderText"].Value;
            }
            if (xEleGridNode.Attributes["IsFullExpand"] != null)
            {
                IsFullExpand = Convert.ToBoolean(xEleGridNode.Attributes["IsFullExpand"].Value);
            }
            if (xEleGridNode.Attributes["ShowSearchBox"] != null)
            {
                ShowSearchBox = Convert.ToBoolean(xEleGridNode.Attributes["ShowSearchBox"].Value);
            }
            if (xEleGridNode.Attributes["ShowSubFooter"] != null)
            {
                ShowSubFooter = Convert.ToBoolean(xEleGridNode.Attributes["ShowSubFooter"].Value);
            }
            if (xEleGridNode.Attributes["ZIndex"] != null)
            {
                // The value is parsed as a 16-bit integer, so it must lie between -32768 and 32767
                // even though ZIndex itself is an int.
                ZIndex = Convert.ToInt16(xEleGridNode.Attributes["ZIndex"].Value);
            }
            //RowInfoId
            XmlNodeList xRowInfoListNode = xEleGridNode.SelectNodes(".//InfoId");
            // The ".//" path matches InfoId elements at any depth below the Grid element, not only
            // inside GridRowInfo. A RowId or level attribute that is missing leaves that member of
            // RowInfo at its default.
            foreach (XmlNode aNode in xRowInfoListNode)
            {
                Enums.RowInfo objGridinfo = new Enums.RowInfo();
                if (aNode.Attributes["RowId"] != null)
                {
                    objGridinfo.Id = aNode.Attributes["RowId"].Value;
                }
                if (aNode.Attributes["level"] != null)
                {
                    objGridinfo.level = int.Parse(aNode.Attributes["level"].Value);
                }
                GridRowInfo.Add(objGridinfo);
            }

            TableLeftTop = new Point(intGridCoordX, intGridCoordY);
            TableSize = new Size(intGridWidth, intGridHeight);

            //VisibleIndexes - Selection UI
            XmlNodeList listDimTableViewIndexes = xEleGridNode.SelectNodes("./VisibleIndexes");
            // Entries need both attributes; a node missing either is skipped. Names and numbers
            // are trimmed, so " 3 " parses as 3.
            foreach (XmlNode xNd in listDimTableViewIndexes)
            {
                if ((xNd.Attributes["DisplayName"] != null) && (xNd.Attributes["VisibleIndex"] != null))
                {
                    DimTableVisibleIndexDict.Add(xNd.Attributes["DisplayName"].Value.Trim(), int.Parse(xNd.Attributes["VisibleIndex"].Value.Trim()));
                }
            }

            // For each saved column, a live column is found first, cloned, and then the saved
            // attributes are laid over the clone. ParentDataSet and Name are required on every
            // Column node.
            XmlNodeList xColNodeList = xEleGridNode.SelectNodes("./Column");
            DataSetFact dsFact = DataSetFact;

            foreach (XmlNode xNode in xColNodeList)
            {
                FactColumn newColumn = null;
                string parentDataset = xNode.Attributes["ParentDataSet"].Value.Trim();
                // Files that store "_shared" are treated exactly like "Shared", and this mapped
                // name is later written into the column's ParentFactName.
                if (parentDataset == "_shared")
                {
                    parentDataset = "Shared";
                }
                FactColumn oldColumn = null;
                // First looks for the saved column in its own dataset by internal name. A
                // non-shared dataset name that FindByName does not find leaves oldColumn null.
                if (parentDataset.Equals(DataSetFact.Name))
                {
                    oldColumn = DataSetFact.FactColumns.findColumnByName(xNode.Attributes["InternalName"].Value);
                }
                else if (parentDataset != "Shared")
                {
                    DataSetFact ds = DataSets.FindByName(parentDataset);
                    if (ds != null)
                        oldColumn = ds.FactColumns.findColumnByName(xNode.Attributes["InternalName"].Value);
                }

                // The "Count of rows" column is taken from the dataset it belongs to.
                DataSetFact ds1 = null;
                // The row-count column is never looked up by internal name; it is the CountOfRows
                // column of the matching dataset. Shared and the current dataset both resolve to
                // DataSetFact.
                if (xNode.Attributes["Name"].Value.Trim() == "Count of rows")
                {
                    if (parentDataset == "Shared")
                    {
                        ds1 = DataSetFact;
                    }
                    else if (parentDataset == DataSetFact.Name)
                    {
                        ds1 = DataSetFact;
                    }
                    else
                    {
                        ds1 = DataSets.SingleOrDefault(d => d.Name == parentDataset);
                    }
                    newColumn = ds1.CountOfRows;
                }
                else if (oldColumn != null)
                {
                    // oldColumn was found by internal name in the column's own dataset, so its
                    // clone is used unchanged and the later overrides come from the file.
                    newColumn = (FactColumn)oldColumn.Clone();
                }
                else // i.e the column is the right oncolumn/ dbcolumn for the current dataset
                {
                    // Reached when no oldColumn was found. A Shared column is looked for in
                    // DataSetFact first, other names in the dataset with that exact name.
                    // SingleOrDefault throws InvalidOperationException if two datasets share the
                    // name.
                    if (parentDataset == "Shared")
                    {
                        ds1 = DataSetFact;
                    }
                    else
                    {
                        ds1 = DataSets.SingleOrDefault(d => d.Name == parentDataset);
                    }
                    if (ds1 != null)
                    {
                        FactColumn c = null;
                        c = ds1.FactColumns.findColumnByName(xNode.Attributes["InternalName"].Value);
                        if (c != null)
                        {
                            newColumn = (FactColumn)c.Clone();
                            newColumn.ParentFactName = parentDataset;
                            if (c.MappedDomainColumn != null)
                            {
                                newColumn.FriendlyName = c.MappedDomainColumn.Properties.ColumnName;
                            }
                        }
                        // A shared column not found in the current dataset is looked up in the other datasets.
                        if (c == null && parentDataset == "Shared")
                        {
                            // Datasets are searched in order and the first one that has the
                            // internal name wins. Both branches break, so a later dataset is never
                            // consulted once a match is found, whether or not the match is mapped
                            // to a domain column.
                            foreach (var dset in DataSets)
                            {
                                c = null;
                                c = dset.FactColumns.findColumnByName(xNode.Attributes["InternalName"].Value);
                                if (c != null)
                                {
                                    newColumn = (FactColumn)c.Clone();
                                    newColumn.ParentFactName = parentDataset;
                                    if (c.MappedDomainColumn != null)
                                    {
                                        newColumn.FriendlyName = c.MappedDomainColumn.Properties.ColumnName;
                                        break;// i.e we have got the exact column
                                    }
                                    else
                                        break;
                                }
                            }
                        }
                    }
                }
                // The overrides below are applied to a clone of newColumn rather than to newColumn
                // itself. With the clone, the row-count column and looked-up columns are not
                // changed by the saved attributes.
                if (newColumn != null)
                {
                    FactColumn fc2 = (FactColumn)newColumn.Clone();
                    if (xNode.Attributes["DateViewOption"] != null)
                    {
                        fc2.DateViewOption = (Enums.DateOptionView)Enum.Parse(typeof(Enums.DateOptionView),
                                                                       xNode.Attributes["DateViewOption"].Value);
                    }
                    if (xNode.Attributes["HierarchyParentName"] != null)
                    {
                        fc2.HierarchyParentName = Convert.ToString(xNode.Attributes["HierarchyParentName"].Value);
                    }
                    if (xNode.Attributes["Aggregate"] != null)
                    {
                        fc2.Aggregate = (Enums.AggregateType)Enum.Parse(typeof(Enums.AggregateType),
                                                                       xNode.Attributes["Aggregate"].Value);
                    }
                    if (xNode.Attributes["IsExpanded"] != null)
                    {
                        fc2.IsExpanded = Convert.ToBoolean(xNode.Attributes["IsExpanded"].Value);
                    }
                    if (xNode.Attributes["IsGroupMember"] != null)
                    {
                        fc2.IsGroupMember = Convert.ToBoolean(xNode.Attributes["IsGroupMember"].Value);
                    }
                    if (xNode.Attributes["VisibleWidth"] != null)
                    {
                        fc2.VisibleWidth = Convert.ToInt32(xNode.Attributes["VisibleWidth"].Value);
                    }
                    if (xNode.Attributes["VisibleIndex"] != null)
                    {
                        fc2.VisibleIndex = Convert.ToInt16(xNode.Attributes["VisibleIndex"].Value);
                    }
                    if (xNode.Attributes["IsPartialHierarchyColumn"] != null)
                    {
                        fc2.IsPartialHierarchyColumn = Boolean.Parse(xNode.Attributes["IsPartialHierarchyColumn"].Value.Trim());
                    }
                    if (xNode.Attributes["EditableName"] != null)
                    {
                        fc2.EditableName = xNode.Attributes["EditableName"].Value.Trim();
                    }
                    if (xNode.Attributes["FriendlyName"] != null)
                    {
                        fc2.FriendlyName = xNode.Attributes["FriendlyName"].Value;
                    }
                    // Older files store only the Name attribute.
                    else if (xNode.Attributes["Name"] != null)
                    {
                        // A new GUID assigned here survives only when the node has no GUID
                        // attribute, because the GUID attribute is applied further down and
                        // replaces it.
                        if (fc2.DataType == Enums.DataType.Date || fc2.DataType == Enums.DataType.Time)
                        {
                            fc2.GUID = Guid.NewGuid();
                        }
                        fc2.FriendlyName = xNode.Attributes["Name"].Value;
                    }
                    // Visibility defaults to true when the attribute is missing, whatever the
                    // source column held.
                    if (xNode.Attributes["IsVisible"] != null)
                    {
                        fc2.IsVisible = Convert.ToBoolean(xNode.Attributes["IsVisible"].Value);
                    }
                    else
                    {
                        fc2.IsVisible = true;
                    }
                    // Applied after the Name fallback, so a stored GUID always takes precedence
                    // over one generated for a Date or Time column.
                    if (xNode.Attributes["GUID"] != null)
                    {
                        fc2.GUID = new Guid(xNode.Attributes["GUID"].Value);
                    }
                    if (xNode.Attributes["SortOrder"] != null)
                    {
                        fc2.SortOrder = (Enums.SortOrder)Enum.Parse(typeof(Enums.SortOrder), xNode.Attributes["SortOrder"].Value);
                    }
                    // ParentDataSet is required above, so this is skipped only for an empty value.
                    // "_shared" arrives here already mapped to "Shared".
                    if (!string.IsNullOrEmpty(parentDataset))
                    {
                        fc2.ParentFactName = parentDataset;
                    }
                    // The stored expression sets both Expression and Properties.SourceExpression
                    // to the same trimmed text.
                    if (xNode.Attributes["Expression"] != null)
                    {
                        fc2.Expression = fc2.Properties.SourceExpression = xNode.Attributes["Expression"].Value.Trim();
                    }
                    // Files without a stored expression take it from the dataset's column.
                    else if ((fc2.ParentFactName != "Shared"))
                    {
                        // The dataset column is matched by friendly or internal name. When none is
                        // found, the expression inherited from the cloned source column stays.
                        FactColumn dbCol =
                            ProjectDataSheet.GetDataSetFactByName(parentDataset).
                               FactColumns.FindByNameORInternalName(fc2.FriendlyName, fc2.InternalName);
                        if (dbCol != null)
                        {
                            fc2.Expression = fc2.Properties.SourceExpression = dbCol.Properties.SourceExpression;
                        }
                    }
                    // restoring displayproperties
                    XmlNode xNodeDisplayProp = xNode.SelectSingleNode("./DisplayProperties");

                    // Without a DisplayProperties child, the clone keeps the display settings it
                    // copied from the source column.
                    if (xNodeDisplayProp != null)
                    {
                        FactColumnDisplayProperties fcp = new FactColumnDisplayProperties();
                        fcp.Load(xNodeDisplayProp as XmlElement);
                        fc2.DisplayProperties = fcp;
                    }

                    SelectedColumns.Add(fc2);
                    // This runs after every single addition, so it runs once per loaded column,
                    // not once after the loop.
                    SelectedColumns.ResetDisplayColumnVisibleIndex();
                }
            }
            XmlNodeList xUnboundColNodeList = xEleGridNode.SelectNodes("./UnboundColumn");
            foreach (XmlNode xNode in xUnboundColNodeList)
            {
                // Unbound columns are built fresh from their attributes. None of them is looked up
                // in a dataset.
                FactColumn unBoundColumn = new FactColumn();
                if (xNode.Attributes["FriendlyName"] != null)
                {
                    unBoundColumn.FriendlyName = xNode.Attributes["FriendlyName"].Value;
                }
                // When Name is absent it copies FriendlyName, which is null if FriendlyName was
                // absent too.
                if (xNode.Attributes["Name"] != null)
                {
                    unBoundColumn.Name = xNode.Attributes["Name"].Value;
                }
                else
                {
                    unBoundColumn.Name = unBoundColumn.FriendlyName;
                }
                if (xNode.Attributes["EditableName"] != null)
                {
                    unBoundColumn.EditableName = xNode.Attributes["EditableName"].Value;
                }
                if (xNode.Attributes["ParentFactName"] != null)
                {
                    unBoundColumn.ParentFactName = xNode.Attributes["ParentFactName"].Value;
                }
                // A missing InternalName is derived from FriendlyName through
                // IMDDB.CatalogGetValidName.
                if (xNode.Attributes["InternalName"] != null)
                {
                    unBoundColumn.InternalName = xNode.Attributes["InternalName"].Value;
                }
                else
                {
                    unBoundColumn.InternalName = IMDDB.CatalogGetValidName(unBoundColumn.FriendlyName);
                }
                if (xNode.Attributes["DataType"] != null)
                {
                    unBoundColumn.DataType = (Enums.DataType)Enum.Parse(typeof(Enums.DataType), xNode.Attributes["DataType"].Value);
                }
                if (xNode.Attributes["CalcType"] != null)
                {
                    unBoundColumn.CalcType = xNode.Attributes["CalcType"].Value.Trim().GetCalciType();
                }
                if (xNode.Attributes["DateViewOption"] != null)
                {
                    unBoundColumn.DateViewOption = (Enums.DateOptionView)Enum.Parse(typeof(Enums.DateOptionView),
                                                  xNode.Attributes["DateViewOption"].Value);
                }
                //Expression
                if (xNode.Attributes["Expression"] != null)
                {
                    unBoundColumn.Expression = xNode.Attributes["Expression"].Value;
                }
                else
                {
                    // A missing expression becomes "" rather than null, so SourceExpression below
                    // is set to an empty string.
                    unBoundColumn.Expression = "";
                }
                // SourceExpression always mirrors Expression for calculated columns, matching how
                // GetXml writes only Expression for them.
                unBoundColumn.Properties.SourceExpression = unBoundColumn.Expression;

                if (xNode.Attributes["VisibleIndex"] != null)
                {
                    unBoundColumn.VisibleIndex = Convert.ToInt16(xNode.Attributes["VisibleIndex"].Value);
                }
                if (xNode.Attributes["VisibleWidth"] != null)
                {
                    unBoundColumn.VisibleWidth = Convert.ToInt32(xNode.Attributes["VisibleWidth"].Value);
                }
                if (xNode.Attributes["IsExpanded"] != null)
                {
                    unBoundColumn.IsExpanded = Convert.ToBoolean(xNode.Attributes["IsExpanded"].Value);
                }
                if (xNode.Attributes["IsVisible"] != null)
                {
                    unBoundColumn.IsVisible = Convert.ToBoolean(xNode.Attributes["IsVisible"].Value);
                }
                if (xNode.Attributes["SortOrder"] != null)
                {
                    unBoundColumn.SortOrder = (Enums.SortOrder)Enum.Parse(typeof(Enums.SortOrder), xNode.Attributes["SortOrder"].Value);
                }
                if (xNode.Attributes["NestedCalculationExpression"] != null)
                {
                    unBoundColumn.NestedCalculationExpression = xNode.Attributes["NestedCalculationExpression"].Value;
                }
                // restoring displayproperties
                XmlNode xNodeDisplayProp = xNode.SelectSingleNode("./DisplayProperties");

                if (xNodeDisplayProp != null)
                {
                    FactColumnDisplayProperties fcp = new FactColumnDisplayProperties();
                    fcp.Load(xNodeDisplayProp as XmlElement);
                    unBoundColumn.DisplayProperties = fcp;
                }
                // Every loaded unbound column is marked Calculated, whatever the file says.
                unBoundColumn.ColumnType = Enums.ColumnType.Calculated;
                UnboundColumns.Add(unBoundColumn);
            }
        }

        /// <summary>
        /// Returns the SelectedColumns list itself, not a copy, so additions or removals made by
        /// the caller change this view's columns.
        /// </summary>
        public override MirandaList<FactColumn> GetSelectedFactColumns()
        {
            return SelectedColumns;
        }
        /// <summary>
        /// This view keeps its columns without a table Guid, so this overload always throws.
        /// Callers use the parameterless GetSelectedFactColumns instead.
        /// </summary>
        public override MirandaList<FactColumn> GetSelectedFactColumns(Guid tableGuid)
        {
            throw new InvalidOperationException("Get selected columns by Guid is for DimViewData and not for DimTableData.");
        }

        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns(Guid tableGuid)
        {
            throw new InvalidOperationException("Get unbound selected columns by Guid is for DimViewData and not for DimTableData.");
        }
        /// <summary>
        /// Unbound columns of this view are reached through UnboundColumns; both unbound overloads
        /// always throw.
        /// </summary>
        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns()
        {
            throw new InvalidOperationException("Get unbound selected columns by Guid is for DimViewData and not for DimTableData.");
        }

        // change in datasource
        public override void ReplaceDsUpdateColumnReferences(DataSetFact OldDs, DataSetFact newDs, DatasetJoinPair joinPair)
        {
            // Each selected column from the old dataset is either swapped for the new dataset's
            // column with the same friendly name, kept at the same index, or dropped. For example,
            // [A(old), B(other), C(old)] where the new dataset has only A becomes [A(new), B].
            var parentColumns = from v in SelectedColumns where v.ParentFactName == OldDs.Name select v;
            // The query is materialized first because the loop replaces and removes entries in
            // SelectedColumns, the collection the query reads from.
            var cols = parentColumns.ToList();
            foreach (var col in cols)
            {
                // The replacement is the new dataset's column object as returned, not a clone.
                if (newDs.GetConfiguredFactColumnsPriorRefresh().FindByFriendlyName(col) != null)
                {
                    SelectedColumns[SelectedColumns.IndexOf(col)] = newDs.GetConfiguredFactColumnsPriorRefresh().FindByFriendlyName(col);
                }
                else
                {
                    SelectedColumns.Remove(col);
                }
            }
        }

        /// <summary>
        /// Keeps at most one undo entry per filter key. Any existing column with the same
        /// FilterKeyName is removed, and then the new column is added with fresh
        /// MirandaItemProperties. For example, an entry for column A with key "Region" is replaced
        /// when B with key "Region" arrives.
        /// </summary>
        public override void AddToUndoFilterlist(FactColumn FilterFactCol)
        {
            // The keys are copied into a separate list first, because entries are removed from
            // UndoFilterList while looping and its live Keys cannot be enumerated during that
            // removal.
            MirandaList<FactColumn> templist = new MirandaList<FactColumn>();
            foreach (FactColumn col in UndoFilterList.Keys)
            {
                templist.Add(col);
            }
            foreach (FactColumn col in templist)
            {
                if (col.FilterKeyName() == FilterFactCol.FilterKeyName())
                {
                    UndoFilterList.Remove(col);
                }
            }
            // Added after the removals, so the new column is never removed in the same call.
            UndoFilterList.Add(FilterFactCol, new MirandaItemProperties());
        }

        public override void AddToUndoLog(bool IsFromRedo = false)
        {
            base.AddToUndoLog(IsFromRedo);
        }
    }
}
