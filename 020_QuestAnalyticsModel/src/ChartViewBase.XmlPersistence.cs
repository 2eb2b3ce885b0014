/*
 * Saves a chart view's state into one "ChartBase" XML element and rebuilds that state from such an
 * element. GetXml writes each collection as a child element and each scalar setting as an
 * attribute. Load reads them back in an order where later steps look up objects restored by
 * earlier ones: for example, series are restored before unbound columns, which search the series
 * for trend lines. The file also remaps dropped columns when a data set is replaced, and it has
 * helpers that report quick calculations and check whether a column may be dropped or removed
 * through CheckViewConsistency.
 */
using Quest.Analytics.Model.Chart;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement, IMarksComponent, IComponentXML
    {
        /// <summary>
        /// Collections become child elements in a fixed sequence, and scalar settings are added as
        /// attributes at the end. Load finds children by element name, not by position, so the
        /// order mainly matters for the side panes handling below.
        /// </summary>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlEleGlobalUI = xDoc.CreateElement("ChartBase");
            // A fresh SidePanes element replaces whatever Load stored in m_xmlEleUI. It and the
            // target document are put in fields before ChartViewSaved is raised, so code reached
            // through that event can use them. The element is attached only after ElementStyles,
            // so anything added to it during the event is included in the output.
            m_xmlEleUI = xDoc.CreateElement("SidePanes");
            tempXmlDoc = xDoc;
            ChartViewSaved?.Invoke();
            XmlElement xEleChartSeries = xDoc.CreateElement("ChartSeries");
            // Series are written in list order, and Load adds them back in the same order.
            foreach (ChartSeries chartSeries in Series)
            {
                XmlElement newChartSeries = chartSeries.GetXml(xDoc);
                xEleChartSeries.AppendChild(newChartSeries);
            }

            xmlEleGlobalUI.AppendChild(xEleChartSeries);
            XmlElement xEleChartAxis = xDoc.CreateElement("ChartAxis");
            foreach (ChartAxis chartAxis in Axis)
            {
                XmlElement newChartAxis = chartAxis.GetXml(xDoc);
                xEleChartAxis.AppendChild(newChartAxis);
            }

            xmlEleGlobalUI.AppendChild(xEleChartAxis);
            XmlElement xEleUnboundColumns = xDoc.CreateElement("UnboundColumns");
            foreach (UnboundColumn unboundCol in UnboundColumnsNew)
            {
                XmlElement xEleNewUnboundColumns = unboundCol.GetXml(xDoc);
                xEleUnboundColumns.AppendChild(xEleNewUnboundColumns);
            }

            xmlEleGlobalUI.AppendChild(xEleUnboundColumns);

            XmlElement xEleSortColumns = xDoc.CreateElement("SortColumns");
            foreach (SortColumn sort in SortColumns)
            {
                XmlElement xEleNewSortColumns = sort.GetXml(xDoc);
                xEleSortColumns.AppendChild(xEleNewSortColumns);
            }

            xmlEleGlobalUI.AppendChild(xEleSortColumns);
            xmlEleGlobalUI.AppendChild(Legend.GetXml(xDoc));
            XmlElement xEleContainers = xDoc.CreateElement("Containers");
            // The container's own XML does not hold its dictionary key, so the key is stored as a
            // "Key" attribute. Load uses that attribute to rebuild the dictionary.
            foreach (KeyValuePair<string, ElementContainer> keyValue in Containers)
            {

                XmlElement xmlContainer = keyValue.Value.GetXml(xDoc);
                xmlContainer.SetAttribute("Key", keyValue.Key);
                xEleContainers.AppendChild(xmlContainer);
            }

            xmlEleGlobalUI.AppendChild(xEleContainers);

            xmlEleGlobalUI.AppendChild(Property.GetXml(xDoc));

            xmlEleGlobalUI.AppendChild(Marks.GetXml(xDoc));

            XmlElement xEleDBSessions = xDoc.CreateElement("DBSessions");
            foreach (DBSession dbSession in DBSessions)
            {
                xEleDBSessions.AppendChild(dbSession.GetXml(xDoc));
            }

            xmlEleGlobalUI.AppendChild(xEleDBSessions);

            XmlElement xEleChartElementsStyles = xDoc.CreateElement("ElementStyles");
            foreach (ChartElementStyle elementStyle in ElementStyles)
            {
                xEleChartElementsStyles.AppendChild(elementStyle.GetXml(xDoc));
            }

            xmlEleGlobalUI.AppendChild(xEleChartElementsStyles);
            xmlEleGlobalUI.AppendChild(m_xmlEleUI);
            XmlElement xEleAnnotations = xDoc.CreateElement("Annotations");
            foreach (ChartAnnotation annotation in Annotations)
            {
                xEleAnnotations.AppendChild(annotation.GetXml(xDoc));
            }

            xmlEleGlobalUI.AppendChild(xEleAnnotations);
            // Every attribute name written here must match the name Load reads, including the
            // "SelectedColotPalette" spelling. Changing one side alone makes the setting silently
            // fall back on load.
            xmlEleGlobalUI.SetAttribute("LastDrillDownColumns", LastDrillDownColumns);
            xmlEleGlobalUI.AppendChild(JSFilter.GetXml(xDoc));

            xmlEleGlobalUI.SetAttribute("SelectedColotPalette", SelectedColorPalette);

            xmlEleGlobalUI.SetAttribute("ChartStyle", ChartStyle);
            xmlEleGlobalUI.SetAttribute("Style", STYLE);
            xmlEleGlobalUI.SetAttribute("StyleName", StyleName);
            // Booleans and integers are written with ToString so that Load can turn them back with
            // bool.Parse and int.Parse.
            xmlEleGlobalUI.SetAttribute("IsPaginationEnabled", IsPaginationEnabled.ToString());
            xmlEleGlobalUI.SetAttribute("CurrentPageNumber", CurrentPageNumber.ToString());
            xmlEleGlobalUI.SetAttribute("NoOfPages", NoOfPages.ToString());
            xmlEleGlobalUI.SetAttribute("ColorPaletteFilePath", ColorPaletteFilePath);
            xmlEleGlobalUI.SetAttribute("ThumbnailName", ThumbnailName);
            xmlEleGlobalUI.SetAttribute("IsHidden", IsHidden.ToString());

            xmlEleGlobalUI.SetAttribute("DefaultMarkSize", DefaultMarkSize.ToString());
            xmlEleGlobalUI.SetAttribute("DefaultShowLabel", DefaultShowLabel.ToString());
            xmlEleGlobalUI.SetAttribute("DefaultIsSolidColor", DefaultIsSolidColor.ToString());
            xmlEleGlobalUI.SetAttribute("DefaultShowAxisLine", DefaultShowAxisLine.ToString());
            xmlEleGlobalUI.SetAttribute("DefaultAxisLineStyle", DefaultAxisLineStyle);
            xmlEleGlobalUI.SetAttribute("isTabNameChanged", isTabNameChanged.ToString());
            return xmlEleGlobalUI;
        }

        /// <summary>
        /// The ChartAxis, ChartSeries and UnboundColumns children are read without a null check, so
        /// the element must contain all three. The other sections are optional. Axis and Series are
        /// cleared before they are filled. Unbound columns, sort columns and element styles are
        /// appended to the existing lists.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent["DBSessions"] != null)
            {
                // Existing sessions are cleared only when the saved DBSessions element has
                // children. A missing or empty element leaves the current sessions in place.
                if (objXmlEleComponent["DBSessions"].ChildNodes.Count != 0)
                {
                    DBSessions.Clear();
                }

                foreach (XmlNode item in objXmlEleComponent["DBSessions"])
                {
                    // Each session is built on the workbook's IMDDB and is given the keys of the
                    // data sheet's data sets to load against.
                    var dSession = new DBSession(CurrentWorkbook.IMDDB);
                    dSession.Load((XmlElement)item, CurrentWorkbook.DataSheet.DataSets.Select(d => d.Key).ToList());
                    DBSessions.Add(dSession);
                }

            }

            Axis.Clear();

            foreach (XmlNode chartAxis in objXmlEleComponent["ChartAxis"].ChildNodes)
            {
                var newChartAxis = new ChartAxis();
                newChartAxis.Load((XmlElement)chartAxis);
                Axis.Add(newChartAxis);
            }

            Series.Clear();

            foreach (XmlNode chartSeriesxml in objXmlEleComponent["ChartSeries"].ChildNodes)
            {
                // Each series is created with this view as its owner before it reads its own XML.
                var newChartSeries = new ChartSeries(this);
                newChartSeries.Load((XmlElement)chartSeriesxml);
                Series.Add(newChartSeries);
            }

            if (objXmlEleComponent["ChartMark"] != null)
            {
                // Marks are replaced only when a ChartMark child exists, and Marks.Load receives
                // the whole component element rather than that child.
                Marks = new ChartMarks(this, false);
                Marks.Load(objXmlEleComponent);
            }

            foreach (XmlNode nchartUbCol in objXmlEleComponent["UnboundColumns"].ChildNodes)
            {
                // CalcType is required. A missing attribute throws on the null access, and a name
                // that is not in UnboundCalculationType makes Enum.Parse throw.
                UnboundCalculationType calcType = (UnboundCalculationType)Enum.Parse(typeof(UnboundCalculationType), nchartUbCol.Attributes["CalcType"].Value);
                // Both ids keep their default value when their attribute is absent.
                Guid tlGuid = new Guid();
                if (nchartUbCol.Attributes["TrendLineID"] != null)
                {
                    tlGuid = Guid.Parse(nchartUbCol.Attributes["TrendLineID"].Value);
                }
                Guid sourceColID = new Guid();
                if (nchartUbCol.Attributes["SourceColID"] != null)
                {
                    sourceColID = Guid.Parse(nchartUbCol.Attributes["SourceColID"].Value);
                }

                DropColumn sourceDropColumn = GetAllDropColumns().Find(d => d.Column.GUID == sourceColID);
                UnboundColumn col = new UnboundColumn(calcType, null);
                col.Load((XmlElement)nchartUbCol);
                // This lookup runs after col.Load and matches a drop column whose GUID string
                // equals col.DCGUID. Its result, not the SourceColID search above, decides
                // col.Column below.
                sourceDropColumn = GetAllDropColumns().Find(d => d.GUID.ToString() == col.DCGUID);

                if (nchartUbCol.Attributes["MarkColumn"] != null)
                {
                    // MarkColumn is matched by GUID string among the prepared fact columns. With
                    // no match it becomes null.
                    col.MarkColumn = this.preparedFactColumns().FirstOrDefault(f => f.GUID.ToString() == nchartUbCol.Attributes["MarkColumn"].Value);
                }
                //When store project file is loaded there is no available columns available hence null reference
                if (sourceDropColumn != null)
                {
                    // The unbound column is bound to the first prepared fact column derived from
                    // the matched drop column.
                    col.Column = this.Chart.preparedFactColumn(sourceDropColumn).FirstOrDefault();
                }
                // This searches every series for a trend line with the saved id. When one is
                // found, the unbound column is linked to that trend line and takes its colour
                // column from that series' marks.
                ChartSeries tl = Series.Find(s => s.TrendLines.Find(t => t.GUID == tlGuid) != null);
                if (tl != null) // Trend Line
                {
                    col.TrendlineInfo = tl.TrendLines.Find(t => t.GUID == tlGuid);
                    col.MarkColumnOnColor = tl.Marks.Color.DroppedColumn;

                }
                // The exact-type check excludes subclasses of ScatterPlot. For a scatter plot, the
                // plot's own trend line list overrides any series match, and TrendlineInfo is null
                // when no line there has the id. The colour column becomes the first drop column
                // in the MarkColor area.
                if (this.GetType() == typeof(ScatterPlot))
                {
                    col.TrendlineInfo = (this as ScatterPlot).TrendLines.Find(t => t.GUID == tlGuid);
                    col.MarkColumnOnColor = GetAllDropColumns().FirstOrDefault(dc => dc.DropArea == ChartDropArea.MarkColor);

                }
                UnboundColumnsNew.Add(col);
            }

            if (objXmlEleComponent["SortColumns"] != null)
            {
                foreach (XmlNode xEleSortCol in objXmlEleComponent["SortColumns"])
                {
                    SortColumn sortCol = new SortColumn();
                    sortCol.Chart = this;
                    sortCol.Load((XmlElement)xEleSortCol);
                    if (xEleSortCol.Attributes["ColumnID"] != null) // If datamodel changed, there is no fact column present for sort table. Because of that load the xml resulted null ref execption. 
                    {
                        // The saved column is looked up among all fact columns. If it no longer
                        // exists, the sort entry is skipped and never added.
                        var fcol = AllFactColumns().findColumnByGuid(Guid.Parse(xEleSortCol.Attributes["ColumnID"].Value));
                        if (fcol == null)
                        {
                            continue;
                        }

                        FactColumn sortByMeasureInfo = null;

                        if (xEleSortCol.Attributes["SortByMeasureColumn"] != null)
                        {
                            // A saved sort measure that no longer exists falls back to the first
                            // data set's CountOfRows, so AllDatasets must be non-empty here.
                            sortByMeasureInfo = AllFactColumns().findColumnByGuid(Guid.Parse(xEleSortCol.Attributes["SortByMeasureColumn"].Value));
                            if (sortByMeasureInfo == null)
                            {
                                sortByMeasureInfo = AllDatasets[0].CountOfRows;
                            }
                            sortCol.SortByMeasureColumn = sortByMeasureInfo;
                        }

                        // The first lookup finds the drop column holding the fact column. The
                        // second finds the drop column with the sort column's own GUID. When the
                        // second exists, the sort uses that drop column's Column instead of the
                        // plain fact column.
                        DropColumn dropCanvasColumn = GetAllDropColumns().Find(d => d.Column.GUID == fcol.GUID);
                        DropColumn dropColCanvasColumn = GetAllDropColumns().Find(d => d.GUID == sortCol.GUID);
                        if (dropColCanvasColumn == null)
                            sortCol.Column = fcol;
                        else
                            sortCol.Column = dropColCanvasColumn.Column;

                        if (dropCanvasColumn != null)
                        {
                            // Date part i is matched to DateViewOption i + 1, so index 0 uses
                            // option 1. A date-group column from the drop column's
                            // GetDateGroupColumns(true) is preferred. Otherwise the entry in the
                            // column's DateComponents for that option is used.
                            for (int i = 0; i < sortCol.DateSotringColumnInfo.Count; i++)
                            {
                                var item = sortCol.DateSotringColumnInfo[i];
                                FactColumn userdategroupView = dropCanvasColumn.GetDateGroupColumns(true).Find(s => (int)s.DateViewOption == (i + 1));
                                if (userdategroupView != null)
                                {
                                    item.Column = userdategroupView;
                                }
                                else
                                {
                                    item.Column = sortCol.Column.DateComponents[(DateOptionView)(i + 1)];
                                }
                            }
                        }
                    }
                    // Numeric columns that are not treated as dimensions are left out of
                    // SortColumns. When no ColumnID attribute was present, sortCol.Column comes
                    // only from sortCol.Load and must not be null here.
                    bool exists = sortCol.Column.DataType == Enums.DataType.Numeric && !sortCol.TreatAsDim;

                    if (!exists)
                    {
                        SortColumns.Add(sortCol);
                    }

                }
            }

            if (objXmlEleComponent["ChartLegend"] != null)
            {
                Legend = new ChartLegend();
                Legend.LoadXml(objXmlEleComponent["ChartLegend"]);
            }

            // Containers always start from a new dictionary, so containers held before loading are
            // dropped even if the XML has none. If two entries share a Key, the later one wins
            // through the indexer.
            Containers = new MirandaDictionary<string, ElementContainer>();

            if (objXmlEleComponent["Containers"] != null)
            {
                foreach (XmlNode chartContainer in objXmlEleComponent["Containers"])
                {
                    var container = new ElementContainer();
                    container.Load((XmlElement)chartContainer);
                    Containers[chartContainer.Attributes["Key"].Value] = container;
                }
            }
            AddMargins();
            // A saved Header height of 65 is rewritten to 40 for both Header and SubHeader. This
            // assumes a SubHeader entry exists whenever Header does.
            if (Containers.ContainsKey("Header") && Containers["Header"].Property.Height == 65)
            {
                Containers["Header"].Property.Height = 40;
                Containers["SubHeader"].Property.Height = 40;
            }

            // Containers missing from the XML are added with defaults: the two footer rows get
            // height 20 and Background gets back colour #E7E7E7. Containers that were loaded keep
            // their saved properties.
            if (!Containers.ContainsKey("ExtraFooterLeft"))
            {
                var xorContainer = new ElementContainer();
                xorContainer.Property.Height = 20;
                Containers.Add("ExtraFooterLeft", xorContainer);
            }

            if (!Containers.ContainsKey("ExtraFooter"))
            {
                var xorContainer = new ElementContainer();
                xorContainer.Property.Height = 20;
                Containers.Add("ExtraFooter", xorContainer);
            }

            if (!Containers.ContainsKey("Background"))
            {
                var xorContainer = new ElementContainer();
                xorContainer.Property.BackColorHex = "#E7E7E7";
                Containers.Add("Background", xorContainer);
            }

            // Property, like Legend, is kept unchanged when its element is missing, whereas
            // Annotations and JSFilter below are reset in that case.
            if (objXmlEleComponent["Property"] != null)
            {
                Property = new ChartProperty();
                Property.Load(objXmlEleComponent["Property"]);
            }

            // Each scalar attribute is optional. When it is absent, the member keeps its current
            // value. bool.Parse accepts the "True" and "False" text that ToString writes.
            if (objXmlEleComponent.Attributes["SelectedColotPalette"] != null)
            {
                SelectedColorPalette = objXmlEleComponent.Attributes["SelectedColotPalette"].Value;
            }

            var ncolorPaletteFilePath = objXmlEleComponent.Attributes["ColorPaletteFilePath"];

            if (objXmlEleComponent.Attributes["ThumbnailName"] != null)
            {
                ThumbnailName = objXmlEleComponent.Attributes["ThumbnailName"].Value;
            }

            if (objXmlEleComponent.Attributes["IsHidden"] != null)
            {
                IsHidden = bool.Parse(objXmlEleComponent.Attributes["IsHidden"].Value);
            }

            if (objXmlEleComponent.Attributes["isTabNameChanged"] != null)
            {
                isTabNameChanged = bool.Parse(objXmlEleComponent.Attributes["isTabNameChanged"].Value);
            }

            if (objXmlEleComponent.Attributes["ChartStyle"] != null)
            {
                ChartStyle = objXmlEleComponent.Attributes["ChartStyle"].Value;
            }

            if (objXmlEleComponent.Attributes["Style"] != null)
            {
                STYLE = objXmlEleComponent.Attributes["Style"].Value;
            }

            if (objXmlEleComponent.Attributes["StyleName"] != null)
            {
                StyleName = objXmlEleComponent.Attributes["StyleName"].Value;

                // The three names listed here are compared case-insensitively and replaced by the
                // ChartStylesList entry at the index given by Style.
                if (StyleName.ToLower() == "Corporate Black Background".ToLower())
                {
                    StyleName = ChartStyles.ChartStylesList[(int)Style];
                }
                else if (StyleName.ToLower() == "Corporate Pastel".ToLower())
                {
                    StyleName = ChartStyles.ChartStylesList[(int)Style];
                }
                else if (StyleName.ToLower() == "Corporate Vibrant".ToLower())
                {
                    StyleName = ChartStyles.ChartStylesList[(int)Style];
                }

                bool StyleupdtedFlag = false;
                // StyleName is then normalised to the first list entry that appears inside it as a
                // substring. For example, if entry 2 occurs within the saved text, StyleName
                // becomes exactly entry 2.
                for (int i = 0; i < ChartStyles.ChartStylesList.Length; i++)
                {
                    if (StyleName.IndexOf(ChartStyles.ChartStylesList[i]) != -1)
                    {
                        StyleName = ChartStyles.ChartStylesList[i];
                        StyleupdtedFlag = true;
                        break;
                    }
                }

                // With no substring match, the name falls back to the entry indexed by Style,
                // except when STYLE is "Style6", which keeps the saved text unchanged.
                if (!StyleupdtedFlag && STYLE != "Style6")
                {
                    StyleName = ChartStyles.ChartStylesList[(int)Style];
                }
            }
            // For "Style6", a Header back colour whose Name is "ff000000" becomes transparent. A
            // Header container must exist here, because the defaults above do not add one.
            if (STYLE == "Style6") {
                if (Containers["Header"].Property.BackColor.Name == "ff000000")
                { 
                    Containers["Header"].Property.BackColor = Color.Transparent;
                }
            }

            if (objXmlEleComponent.Attributes["IsPaginationEnabled"] != null)
            {
                IsPaginationEnabled = bool.Parse(objXmlEleComponent.Attributes["IsPaginationEnabled"].Value);
            }

            if (objXmlEleComponent.Attributes["CurrentPageNumber"] != null)
            {
                CurrentPageNumber = int.Parse(objXmlEleComponent.Attributes["CurrentPageNumber"].Value);
            }

            if (objXmlEleComponent.Attributes["DefaultMarkSize"] != null)
            {
                DefaultMarkSize = int.Parse(objXmlEleComponent.Attributes["DefaultMarkSize"].Value);
            }

            if (objXmlEleComponent.Attributes["DefaultShowLabel"] != null)
            {
                DefaultShowLabel = bool.Parse(objXmlEleComponent.Attributes["DefaultShowLabel"].Value);
            }
            if (objXmlEleComponent.Attributes["DefaultIsSolidColor"] != null)
            {
                DefaultIsSolidColor = bool.Parse(objXmlEleComponent.Attributes["DefaultIsSolidColor"].Value);
            }

            if (objXmlEleComponent.Attributes["DefaultShowAxisLine"] != null)
            {
                DefaultShowAxisLine = bool.Parse(objXmlEleComponent.Attributes["DefaultShowAxisLine"].Value);
            }
            if (objXmlEleComponent.Attributes["DefaultAxisLineStyle"] != null)
            {
                DefaultAxisLineStyle = objXmlEleComponent.Attributes["DefaultAxisLineStyle"].Value;
            }
            if (objXmlEleComponent["ElementStyles"] != null)
            {
                // Element styles are appended to the existing list without clearing it first.
                foreach (XmlNode chartElementStyle in objXmlEleComponent["ElementStyles"])
                {
                    var newChartElementStyle = new ChartElementStyle();
                    newChartElementStyle.Load((XmlElement)chartElementStyle);
                    ElementStyles.Add(newChartElementStyle);
                }
            }
            // Annotations and JSFilter are replaced with fresh instances even when their elements
            // are absent, so content from before the load does not survive.
            Annotations = new MirandaList<ChartAnnotation>();
            if (objXmlEleComponent["Annotations"] != null)
            {
                foreach (XmlNode chartAnnotation in objXmlEleComponent["Annotations"])
                {
                    var newChartAnnotation = new ChartAnnotation();
                    newChartAnnotation.Load((XmlElement)chartAnnotation);
                    Annotations.Add(newChartAnnotation);
                }
            }

            if (objXmlEleComponent.Attributes["LastDrillDownColumns"] != null)
            {
                LastDrillDownColumns = objXmlEleComponent.Attributes["LastDrillDownColumns"].Value;
            }

            JSFilter = new JSFilterComponent();
            if (objXmlEleComponent["JSFilter"] != null)
            {
                JSFilter.Load(objXmlEleComponent["JSFilter"]);
            }

            // The XPath "./SidePanes" selects only a direct child. The element is kept in
            // m_xmlEleUI, the field that GetXml later replaces and refills.
            if (objXmlEleComponent.SelectSingleNode("./SidePanes") != null)
            {
                var xmlEleSidePanes = objXmlEleComponent.SelectSingleNode("./SidePanes");
                m_xmlEleUI = (XmlElement)xmlEleSidePanes;
            }

            // The view is enabled only after every section has been restored.
            ViewEnableStatus = true;
        }

        /// <summary>
        /// Remaps every drop column when a data set is replaced. Columns from the old data set are
        /// looked up in the new one by name or internal name. Columns whose ParentFactName is
        /// "Shared" are looked up in the join pair's join columns. When a match is found, the drop
        /// column gets a clone as Column and the matched column itself as RawFactColumn.
        /// </summary>
        public override void ReplaceDsUpdateColumnReferences(DataSetFact OldDs, DataSetFact newDs, DatasetJoinPair joinPair)
        {
            List<DropColumn> removelist = new List<DropColumn>();
            foreach (var dc in GetAllDropColumns())
            {
                FactColumn newCol = null;
                if (dc.Column.ParentFactName == OldDs.Name)
                {
                    newCol = newDs.FactColumns.FindByNameORInternalName(dc.Column.Name,dc.Column.InternalName);
                }
                else if (dc.Column.ParentFactName == "Shared")
                {
                    newCol = joinPair.JoinColumns.FindByNameORInternalName(dc.Column.Name, dc.Column.InternalName);
                }

                if (newCol != null)
                {
                    dc.Column = (FactColumn)newCol.Clone();
                    dc.RawFactColumn = newCol;
                }
                else
                {
                    // Old-data-set columns with no match are collected and removed after the loop
                    // finishes. Unmatched "Shared" columns are kept as they are.
                    if (dc.Column.ParentFactName == OldDs.Name)
                        removelist.Add(dc);
                }
            }
            foreach (var col in removelist)
            {
                RemoveColumn(col);
            }
        }

        /// <summary>
        /// Returns true when at least one drop column's ChartCalculation matches both the given
        /// type and the given scope.
        /// </summary>
        public bool IsQuicCalcApplied(ChartCalculationType CalcType, ChartCalculationScope CalcScope)
        {
            if (GetAllDropColumns().Where(f => f.ChartCalculation.CalculationType == CalcType && f.ChartCalculation.Scope == CalcScope).Count() > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Only unbound columns tied to this drop column by GUID string with type PercentOfTotal or
        /// DifferenceFrom count. Other calculation types return false.
        /// </summary>
        public bool IsQuickCalculationApplied(DropColumn dc)
        {
            if (UnboundColumnsNew.Where(f => f.DCGUID == dc.GUID.ToString() && (f.CalcType == UnboundCalculationType.PercentOfTotal || f.CalcType == UnboundCalculationType.DifferenceFrom)).Count() > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Collects the column of every drop column in GetAllDropColumns order, keeping duplicates.
        /// </summary>
        public List<FactColumn> GetDimFactColumns()
        {
            List<FactColumn> lst = new MirandaList<FactColumn>();
            lst.AddRange((from f in GetAllDropColumns() select f.Column).ToArray());
            return lst;
        }
        /// <summary>
        /// Any drop is accepted while the chart has no data sets. A "Shared" column is rejected if
        /// a column with the same internal name is already dropped. Any other column is rejected if
        /// a "Shared" column with its internal name is dropped. Otherwise the current columns plus
        /// fc are checked with CheckAction.Drop.
        /// </summary>
        public bool ValidateDrop(FactColumn fc)
        {
            if (Chart.DataSets.Count == 0)
                return true;
            var cols = (from f in GetAllDropColumns() select f.Column);
            if (fc.ParentFactName == "Shared")
            {
                if (cols.FirstOrDefault(f => f.InternalName == fc.InternalName) != null)
                    return false;
            }
            else
            if (cols.FirstOrDefault(f => f.InternalName == fc.InternalName && f.ParentFactName == "Shared") != null)
                return false;
            MirandaList<FactColumn> lst = new MirandaList<FactColumn>();
            lst.AddRange(cols.ToList());
            lst.Add(fc);
            return CheckViewConsistency(lst, CheckAction.Drop);
        }
        /// <summary>
        /// Removal is allowed outright with one data set or when only one column is dropped.
        /// Otherwise the first occurrence of the column is taken out of a copy and the rest is
        /// checked with CheckAction.Remove. If the column is not in the list, the unchanged list is
        /// checked.
        /// </summary>
        public bool ValidateRemove(DropColumn dropColumn)
        {
            if (AllDatasets.Count == 1)
                return true;
            var cols = (from v in GetAllDropColumns() select v.Column);
            MirandaList<FactColumn> dupcols = new MirandaList<FactColumn>();
            dupcols.AddRange(cols.ToList());
            if (dupcols.Count == 1)
                return true;
            if (dupcols.IndexOf(dropColumn.Column) != -1)
                dupcols.RemoveAt(dupcols.IndexOf(dropColumn.Column));
            return CheckViewConsistency(dupcols, CheckAction.Remove);
        }
    }
}
