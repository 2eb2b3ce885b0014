/*
 * Models a pie chart view whose PieItems list holds a top-level pie followed by drill-down pies
 * for the same dimension column. AddFactColumn keeps at most one measure and one dimension: it
 * replaces any column already in that role, stamps the measure's GUID on every pie, and fills the
 * active pie's legend with the dimension's distinct values. ExpandColumn and CollapseColumn add,
 * show and hide the later pies, while the legend and palette methods keep segment colours in step
 * with the data. GetXml and Load round-trip the chart, and Load rebuilds its sections in a fixed
 * order because sort columns look up the drop columns loaded before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml;
using Quest.Analytics.Model;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Pie charts have no axes, so AddAxis returns null. The layout gets its own containers, and
    /// each pie carries its own legend instead of relying only on the shared chart legend.
    /// </summary>
    public class PieChart : ChartViewBase
    {
        /// <summary>
        /// Delegates to the two-argument constructor with the plain pie chart type.
        /// </summary>
        public PieChart(Workbook ProjectWorkbook) : this(ProjectWorkbook, Quest.Analytics.Model.Enums.ChartType.Pie)
        {
        }

        /// <summary>
        /// Ordered list of pies: index 0 is the top level, and each later pie is a drill-down step.
        /// ExpandColumn treats the pie just before another as its parent, so list order carries
        /// meaning.
        /// </summary>
        public List<Pie> PieItems = new List<Pie>();      

        /// <summary>
        /// Init runs first, so the default pie and legend width exist before the chart type and
        /// label defaults are applied. AddMappedURL then registers a URL for this chart's GUID.
        /// </summary>
        public PieChart(Workbook ProjectWorkbook,Quest.Analytics.Model.Enums.ChartType type)
            : base(ProjectWorkbook)
        {
            // Resets PieItems to a single empty pie through AddDefaultPie.
            Init();
            Marks.MartType = type;
            DefaultChartType = type;
            SelectedColorPalette = "DellColor";
            DefaultShowLabel = true;
            // Registers a new mapping for every instance created. This is why CopyClone removes
            // the mapping of the temporary chart it builds.
            AddMappedURL();
        }

        /// <summary>
        /// Calls the base initialisation first, then replaces PieItems with one default pie. Any
        /// pies present before the call are lost.
        /// </summary>
        public override void Init()
        {
            base.Init();
            AddDefaultPie();
            // 250 matches the width of the "Legend" container built in AddContainerElements.
            Legend.Width = 250;
        }

        /// <summary>
        /// Pie charts have no axes; callers of AddAxis must handle the null result.
        /// </summary>
        public override ChartAxis AddAxis()
        {
            return null;
        }

        /// <summary>
        /// Rebuilds the whole layout dictionary from scratch. SetChartStyle and other code index it
        /// by these exact key names, so renaming a key here breaks those lookups.
        /// </summary>
        protected override void AddContainerElements()
        {
            Containers.Clear();
            // Heights are 40 for the header, 25 for the subheader and 50 for the footer, in the
            // units the container properties use.
            ElementContainer objHeader = new ElementContainer();
            objHeader.Property.Height = 40;
            Containers.Add("Header", objHeader);
            ElementContainer objSubHeader = new ElementContainer();
            objSubHeader.Property.Height = 25;
            Containers.Add("SubHeader", objSubHeader);
            ElementContainer objFooterLeft = new ElementContainer();
            objFooterLeft.Property.Height = 50;
            Containers.Add("Footer", objFooterLeft);
            if (!Containers.ContainsKey("ExtraFooterLeft"))
            {
                ElementContainer objExtraFooterLeft = new ElementContainer();
                objExtraFooterLeft.Property.Height = 20;
                Containers.Add("ExtraFooterLeft", objExtraFooterLeft);
            }
            if (!Containers.ContainsKey("ExtraFooter"))
            {
                ElementContainer objExtraFooterRight = new ElementContainer();
                objExtraFooterRight.Property.Height = 20;
                Containers.Add("ExtraFooter", objExtraFooterRight);
            }
            ElementContainer objLegend = new ElementContainer();
            objLegend.Property.Width = 250;
            Containers.Add("Legend", objLegend);
            // The chart area sets no size of its own, so it gets whatever space the fixed-size
            // containers leave.
            ElementContainer objChartArea = new ElementContainer();
            objChartArea.IsVisible = true;
            Containers.Add("ChartArea", objChartArea);
            ElementContainer Background = new ElementContainer();
            Background.Property.BackColorHex = "#E7E7E7";
            Containers.Add("Background", Background);
            // The four margin containers start hidden and 20 wide, so they take up no room until
            // something makes them visible.
            if (!Containers.ContainsKey("LeftMargin"))
            {
                ElementContainer objLeftMargin = new ElementContainer();
                objLeftMargin.IsVisible = false;
                objLeftMargin.Property.Width = 20;//width
                Containers.Add("LeftMargin", objLeftMargin);
            }
            if (!Containers.ContainsKey("RightMargin"))
            {
                ElementContainer objRightMargin = new ElementContainer();
                objRightMargin.IsVisible = false;
                objRightMargin.Property.Width = 20;//width
                Containers.Add("RightMargin", objRightMargin);
            }
            if (!Containers.ContainsKey("LeftPageMargin"))
            {
                ElementContainer objLeftPageMargin = new ElementContainer();
                objLeftPageMargin.IsVisible = false;
                objLeftPageMargin.Property.Width = 20;//width
                Containers.Add("LeftPageMargin", objLeftPageMargin);
            }
            if (!Containers.ContainsKey("RightPageMargin"))
            {
                ElementContainer objRightPageMargin = new ElementContainer();
                objRightPageMargin.IsVisible = false;
                objRightPageMargin.Property.Width = 20;//width
                Containers.Add("RightPageMargin", objRightPageMargin);
            }            
        }

        /// <summary>
        /// Applies one of three preset looks to the header, subheader, footer and chart area
        /// containers. Any other style value only updates Style and StyleName. The containers must
        /// already exist under the keys added by AddContainerElements, or the indexer throws.
        /// </summary>
        public override void SetChartStyle(Quest.Analytics.Model.Enums.ElementStyle style)
        {
            Style = style;
            StyleName = GetStyleElements(style);

            switch (Style)
            {
                case Enums.ElementStyle.Style0:
                    {
                        Containers["Header"].Property.BackColor = System.Drawing.Color.Black;
                        Containers["Header"].Property.ForeColor = Color.White;
                        Containers["Header"].Property.FontSize = 24;
                        Containers["SubHeader"].Property.FontSize = 14;
                        Containers["SubHeader"].Property.ForeColor = System.Drawing.Color.Gray;
                        // CssClass is rebuilt from the property map after the colours and sizes
                        // are set, so it reflects the values just assigned. Moving these lines
                        // above the property changes would leave the old values in the CSS.
                        Containers["Header"].Property.CssClass = Containers["Header"].Property.BuildPropertyMap();
                        Containers["SubHeader"].Property.CssClass = Containers["SubHeader"].Property.BuildPropertyMap();

                        // Placeholder text is written only when the container is empty, so text a
                        // user has already entered survives a style change.
                        if (String.IsNullOrEmpty(Containers["Header"].Html))
                        {
                            Containers["Header"].Html = this.Name;
                        }
                        if (String.IsNullOrEmpty(Containers["SubHeader"].Html))
                        {
                            Containers["SubHeader"].Html = "sub-heading";
                        }

                        Containers["Footer"].Property.TextAlign = "right";
                        Containers["Footer"].Property.ForeColor = System.Drawing.Color.Gray;
                        Containers["Footer"].Property.CssClass = Containers["Footer"].Property.BuildPropertyMap();

                        if (String.IsNullOrEmpty(Containers["ExtraFooterLeft"].Html))
                        {
                            // The extra footer is stamped with the current time only the first
                            // time; later style changes keep the earlier timestamp.
                            Containers["ExtraFooterLeft"].Html = DateTime.Now.toDisplayString(true);
                        }

                        Containers["ChartArea"].Property.BackColor = System.Drawing.Color.Transparent;
                        break;
                    }
                // Style1 also forces the header, subheader and footer to be visible, and puts the
                // timestamp in the main footer instead of the extra footer.
                case Enums.ElementStyle.Style1:
                    {
                        Containers["Header"].IsVisible = true;
                        Containers["Header"].Property.BackColor = System.Drawing.Color.White;
                        Containers["Header"].Property.ForeColor = System.Drawing.Color.Gray;
                        Containers["Header"].Property.CssClass = Containers["Header"].Property.BuildPropertyMap();
                        if (String.IsNullOrEmpty(Containers["Header"].Html))
                        {
                            Containers["Header"].Html = this.Name;
                        }
                        if (String.IsNullOrEmpty(Containers["SubHeader"].Html))
                        {
                            Containers["SubHeader"].Html = "sub-heading";
                        }

                        Containers["SubHeader"].IsVisible = true;
                        Containers["SubHeader"].Property.ForeColor = System.Drawing.Color.LightGray;
                        Containers["SubHeader"].Property.CssClass = Containers["SubHeader"].Property.BuildPropertyMap();
                        if (String.IsNullOrEmpty(Containers["Footer"].Html))
                        {
                            Containers["Footer"].Html = DateTime.Now.toDisplayString(true);
                        }

                        Containers["Footer"].IsVisible = true;
                        Containers["ChartArea"].Property.BackColor = System.Drawing.Color.Transparent;
                        break;
                    }
                // Style2 changes no fonts or CSS. It only ensures visibility and a header text,
                // and gives the chart area a light grey background.
                case Enums.ElementStyle.Style2:
                    {
                        Containers["Header"].IsVisible = true;
                        if (String.IsNullOrEmpty(Containers["Header"].Html))
                        {
                            Containers["Header"].Html = this.Name;
                        }
                        Containers["SubHeader"].IsVisible = true;
                        Containers["Footer"].IsVisible = true;
                        Containers["ChartArea"].Property.BackColor = System.Drawing.Color.LightGray;
                        break;
                    }               
            }
        }

        /// <summary>
        /// Builds a random numeric key between 1111 and 999999 and maps it to the chart container
        /// page for this chart's GUID, plus a direct print URL. Load calls this again after
        /// replacing ViewGuid, so that both URLs point at the loaded GUID.
        /// </summary>
        public override void AddMappedURL()
        {
            this.MappedUrl = Randomizer.GetRendomNumber(1111, 999999).ToString();

            Quest.Analytics.Utils.UrlMapping.AddMapping(this.MappedUrl, "ChartContainer.html?basehtml=/html/pie/pie.xhtml&chartid=" + this.ViewGuid.ToString());

            this.Property.PrintURL = "/html/pie/pie.xhtml?id=" + this.ViewGuid.ToString();
        }

        /// <summary>
        /// Serialises the chart into a PieChart element with child sections for datasets, measure
        /// columns, dimension columns, pies and the base chart. The element names, including
        /// "MeasureCoumns" and "DimCoumns", must stay spelled exactly as Load reads them.
        /// </summary>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement objXmlEleComponent;
            objXmlEleComponent = xDoc.CreateElement("PieChart");
            objXmlEleComponent.SetAttribute("GUID", ViewGuid.ToString());
            objXmlEleComponent.SetAttribute("Name", Name);
            objXmlEleComponent.SetAttribute("DisplayName", DisplayName);

            XmlElement Datasets = xDoc.CreateElement("Datasets");
            foreach (DataSetFact ds in DataSets)
            {
                XmlElement DatasetEl = xDoc.CreateElement("Dataset");
                DatasetEl.SetAttribute("DataSetGUID", ds.GUID.ToString());
                Datasets.AppendChild(DatasetEl);
            }
            objXmlEleComponent.AppendChild(Datasets);

            // Each column keeps its stored position as an attribute, and Load parses it back with
            // short.Parse.
            XmlElement MeasureCoumns = xDoc.CreateElement("MeasureCoumns");
            foreach (var col in this.MeasureColumns)
            {
                XmlElement dmcol = col.Key.GetXml(xDoc);
                dmcol.SetAttribute("Position", col.Value.position.ToString());
                MeasureCoumns.AppendChild(dmcol);
            }
            objXmlEleComponent.AppendChild(MeasureCoumns);

            XmlElement DimCoumns = xDoc.CreateElement("DimCoumns");
            foreach (var col in this.DimColumns)
            {
                XmlElement dcol = col.Key.GetXml(xDoc);
                dcol.SetAttribute("Position", col.Value.position.ToString());
                DimCoumns.AppendChild(dcol);
            }
            objXmlEleComponent.AppendChild(DimCoumns);

            // The main dataset GUID is written only when one is set; Load checks for this
            // attribute before resolving it.
            if (this.DataSetFact != null)
            {
                objXmlEleComponent.SetAttribute("DataSetGUID", this.DataSetFact.GUID.ToString());
            }

            XmlElement PieItems = xDoc.CreateElement("PieItems");
            foreach (Pie pi in this.PieItems)
            {
                PieItems.AppendChild(pi.GetXml(xDoc));
            }
            objXmlEleComponent.AppendChild(PieItems);

            // The base chart section is nested as a child element. Load reads it back from the
            // child named "ChartBase" and also reads DBSessions and SortColumns from inside it.
            XmlElement ChartBase = base.GetXml(xDoc);
            objXmlEleComponent.AppendChild(ChartBase);

            return objXmlEleComponent;
        }

        /// <summary>
        /// Restores the chart from the element written by GetXml. The steps run in order: identity,
        /// datasets, DB sessions, measure columns, pies, dimension columns, base state, sort
        /// columns, then the URL mapping and drop zone. The sort columns resolve against drop
        /// columns that must already be loaded. The element needs GUID and Name attributes and a
        /// ChartBase child, or the code throws.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {
            this.ViewGuid = new Guid(objXmlEleComponent.Attributes["GUID"].Value);
            this.Name = objXmlEleComponent.Attributes["Name"].Value;
            try
            {
                // A missing DisplayName attribute throws on .Value; the catch handles that by
                // falling back to Name, as does an empty value.
                this.DisplayName = string.IsNullOrEmpty(Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value)) ? this.Name : Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value);
            }
            catch
            {
                this.DisplayName = this.Name;
            }

            if (objXmlEleComponent.Attributes["DataSetGUID"] != null)
            {
                // When the default DB session has no datasets, the stored GUID is looked up in the
                // workbook's data sheet. Otherwise the session's first dataset is used and the
                // stored GUID is ignored.
                if (DefaultDBSession.Datasets.Count == 0)
                {
                    this.DataSetFact = CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault<DataSetFact>(f => f.GUID.ToString() == objXmlEleComponent.Attributes["DataSetGUID"].Value);
                }
                else
                {
                    m_DataSetFact = DefaultDBSession.Datasets[0];
                }
                if (DataSetFact != null)
                {
                    DataSetFactName = DataSetFact.Name;
                }
            }

            // Load Datasets
            if (objXmlEleComponent["Datasets"] != null)
            {
                foreach (XmlNode nNode in objXmlEleComponent["Datasets"].ChildNodes)
                {
                    // A GUID with no matching dataset adds null to DataSets, because
                    // FirstOrDefault returns null.
                    this.DataSets.Add(CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault<DataSetFact>(f => f.GUID.ToString() == nNode.Attributes["DataSetGUID"].Value));
                }
            }
            // Load DB Session
            if (objXmlEleComponent["ChartBase"]["DBSessions"] != null)
            {
                // Existing sessions are cleared only when the XML holds at least one session. An
                // empty DBSessions element therefore keeps the sessions created during
                // construction.
                if (objXmlEleComponent["ChartBase"]["DBSessions"].ChildNodes.Count > 0)
                {
                    this.DBSessions.Clear();
                }
                foreach (XmlNode nNode in objXmlEleComponent["ChartBase"]["DBSessions"])
                {
                    DBSession objDBSession = new DBSession(this.CurrentWorkbook.IMDDB);
                    objDBSession.Load(nNode as XmlElement, CurrentWorkbook.DataSheet.DataSets.Select(d => d.Key).ToList());
                    this.DBSessions.Add(objDBSession);
                }
               
            }

            // Columns whose fact column cannot be resolved (Column stays null) are skipped. A
            // chart can therefore load with fewer columns than were saved.
            foreach (XmlNode nNode in objXmlEleComponent["MeasureCoumns"])
            {
                DropColumn objDropColumn = new DropColumn(this);
                objDropColumn.Chart = this;
                objDropColumn.Load(nNode as XmlElement);
                if (objDropColumn.Column != null)
                {
                    MirandaItemProperties objMirandaProp = new MirandaItemProperties();
                    if (nNode.Attributes["Position"] != null)
                    {
                        // Position is optional; without it, the item properties keep their default
                        // position.
                        objMirandaProp.position = short.Parse(nNode.Attributes["Position"].Value);
                    }
                    this.MeasureColumns.Add(objDropColumn, objMirandaProp, false);
                }
            }

            // Saved pies replace the single default pie created by Init. When the element is
            // missing, that default pie stays.
            if (objXmlEleComponent["PieItems"] != null)
            {
                PieItems.Clear();
                foreach (XmlNode nNode in objXmlEleComponent["PieItems"].ChildNodes)
                {
                    Pie pi = new Pie();
                    pi.Load(nNode as XmlElement);
                    PieItems.Add(pi);
                }
            }

            foreach (XmlNode nNode in objXmlEleComponent["DimCoumns"])
            {
                DropColumn objDropColumn = new DropColumn(this);
                objDropColumn.Chart = this;
                objDropColumn.Load(nNode as XmlElement);
                if (objDropColumn.Column != null)
                {
                    MirandaItemProperties objMirandaProp = new MirandaItemProperties();
                    if (nNode.Attributes["Position"] != null) 
                    {
                        objMirandaProp.position = short.Parse(nNode.Attributes["Position"].Value);
                    }
                    this.DimColumns.Add(objDropColumn, objMirandaProp, false);
                }
            }

            // The base state loads after the drop columns, so the sort columns below can find
            // those drop columns through GetAllDropColumns.
            base.Load(objXmlEleComponent["ChartBase"]);
            this.SortColumns.Clear();
            if (objXmlEleComponent["ChartBase"]["SortColumns"] != null)
            {
                foreach (XmlNode nSortNode in objXmlEleComponent["ChartBase"]["SortColumns"])
                {
                    SortColumn objSortColumn = new SortColumn();
                    objSortColumn.Chart = this;
                    objSortColumn.Load(nSortNode as XmlElement);                  

                    // Sort entries without a ColumnID are added as loaded. Entries whose ColumnID
                    // no longer resolves are dropped by the continue.
                    if (nSortNode.Attributes["ColumnID"] != null)
                    {
                        var fcol = AllFactColumns().findColumnByGuid(Guid.Parse(nSortNode.Attributes["ColumnID"].Value));
                        if (fcol == null)
                            continue;

                        var fcSBM = default(FactColumn); 
                        if (nSortNode.Attributes["SortByMeasureColumn"] != null)
                        {
                            fcSBM = AllFactColumns().findColumnByGuid(Guid.Parse(nSortNode.Attributes["SortByMeasureColumn"].Value));
                            objSortColumn.SortByMeasureColumn = fcSBM;
                        }

                        // measureCol matches on the underlying fact column GUID, while objColumn
                        // matches on the sort column's own GUID. If no drop column shares that
                        // GUID, the resolved fact column is used directly.
                        var measureCol = GetAllDropColumns().Find(d => d.Column.GUID == fcol.GUID);
                        var objColumn = GetAllDropColumns().Find(d => d.GUID == objSortColumn.GUID);
                        if (objColumn == null)
                        {
                            objSortColumn.Column = fcol;
                        }
                        else
                        {
                            objSortColumn.Column = objColumn.Column;
                        }

                        if (measureCol != null)
                        {
                            // Date sorting entry i is paired with the DateOptionView whose value
                            // is i + 1, so entry 0 pairs with value 1 and entry 2 with value 3.
                            // The drop column's date group column is preferred, and the fact
                            // column's own date component is used only when the group has none.
                            for (var i = 0; i < objSortColumn.DateSotringColumnInfo.Count; i++)
                            {
                                var dfc = objSortColumn.DateSotringColumnInfo[i];
                                var rdfc = measureCol.GetDateGroupColumns(true)
                                .Find(d => d.DateViewOption == (Quest.Analytics.Model.Enums.DateOptionView)(i + 1));

                                if (rdfc != null)
                                {
                                    dfc.Column = rdfc;
                                }
                                else
                                {
                                    dfc.Column = objSortColumn.Column.DateComponents[(Quest.Analytics.Model.Enums.DateOptionView)(i + 1)];
                                }
                            }
                        }
                    }

                    SortColumns.Add(objSortColumn);
                }
            }

            // Re-registers the URL mapping because ViewGuid changed above.
            this.AddMappedURL();
            this.InitDropZone();
        }

        /// <summary>
        /// Returns a new list, so callers can change it without changing PieItems. The pies inside
        /// are the same objects.
        /// </summary>
        public List<Pie> GetVisiblePie()
        {
            List<Pie> lstPie = new List<Pie>();
            lstPie.AddRange(PieItems.Where(f => f.IsVisible).Select(f => f));
            return lstPie;
        }

        /// <summary>
        /// Leaves exactly one pie with default settings. Init relies on this so that
        /// GetActiveOrDefaultPie always has a pie after construction.
        /// </summary>
        private void AddDefaultPie()
        {
            PieItems.Clear();
            PieItems.Add(new Pie());
        }

        /// <summary>
        /// Returns the first pie flagged active, or the first pie when none is active, or null only
        /// when PieItems is empty.
        /// </summary>
        public Pie GetActiveOrDefaultPie()
        {
            Pie objPie = PieItems.FirstOrDefault(f => f.IsActive);

            if (objPie == null && PieItems.Count > 0)
            {
                objPie = PieItems[0];
            }
            return objPie;
        }

        /// <summary>
        /// Drops a fact column onto the chart. A numeric, aggregated, non-dimension column becomes
        /// the single measure; anything else becomes the single dimension, and any column already
        /// in that role is removed first. For a date or time column, Dvo picks the date part to
        /// show. HierarchyChildColumn is needed when fc is a custom hierarchy child, because its
        /// InternalName sets the drop level at the end.
        /// </summary>
        public DropColumn AddFactColumn(FactColumn fc, Quest.Analytics.Model.Enums.ChartDropArea dropArea, Quest.Analytics.Model.Enums.DateOptionView Dvo,FactColumn HierarchyChildColumn = null)
        {
            // A date column with a date part chosen, or a time column with a part other than Time,
            // is swapped for the column found by its group root GUID and parent fact name before
            // the drop column is built.
            if (fc.DataType == Quest.Analytics.Model.Enums.DataType.Date && Dvo != Quest.Analytics.Model.Enums.DateOptionView.None || (fc.DataType == Quest.Analytics.Model.Enums.DataType.Time && Dvo != Quest.Analytics.Model.Enums.DateOptionView.Time))
            {
                fc = this.Chart.getFactColumnFromGuidAndParentName(fc.GroupRootGuid, fc.ParentFactName);
            }
            DropColumn objDrop = this.dropColumnInit(fc,dropArea);
            
            // Date and time drops start and stop expanding at the chosen part, so ExpandUpto and
            // StartDateOptionView both get Dvo before SetExpandLevel runs.
            if (fc.DataType == Quest.Analytics.Model.Enums.DataType.Date || fc.DataType == Quest.Analytics.Model.Enums.DataType.Time)
            {
                objDrop.ExpandUpto = Dvo;
                objDrop.StartDateOptionView = Dvo;
                objDrop.SetExpandLevel();
            }

            // Only one measure is kept. Dropping a second measure calls RemoveColumn on the first,
            // which also removes its sort entry and clears the measure GUID on every pie before
            // the new GUID is stamped on them below.
            if (IsMeasureDrop(objDrop.Column))
            {
                if (MeasureColumns.Count > 0)
                {
                    this.RemoveColumn(MeasureColumns.First().Key);
                }
                MeasureColumns.Add(objDrop, new MirandaItemProperties());

                if (this.MeasureColumns.Count > 0)
                {
                    objDrop.Column.DisplayProperties.UseCommaSeparator = true;
                    // The measure's descending sort goes to the front of SortColumns, so it takes
                    // precedence over the dimension's ascending sort.
                    AddColumnSort(objDrop, SortColumnSortingOrder.Desc, true);
                };

                // With no dimension in the body, the legend lists measure names instead of
                // dimension values.
                if (DimColumns.Where(f => f.Key.DropArea == Enums.ChartDropArea.Body).Count() == 0)
                {
                    this.BuildMeasureLegend();
                }

                this.UpdatePieMeasureColumnGUID(objDrop.GUID);
            }
            else
            {
                // A numeric column that has no aggregate is dropped as a dimension, and the drop
                // column is rebuilt with the extra true argument.
                if (objDrop.Column.DataType == Quest.Analytics.Model.Enums.DataType.Numeric && objDrop.Column.Aggregate == Quest.Analytics.Model.Enums.AggregateType.None)
                {
                    objDrop = this.dropColumnInit(fc, dropArea,true);
                }

                if (DimColumns.Count > 0)
                {
                    RemoveColumn(this.DimColumns.First().Key);
                }

                
                // Only a body drop builds a pie legend. For a date column with no date part of its
                // own, the legend uses the component for Dvo. For example, a Date column with
                // DateViewOption None dropped with a Dvo other than None builds the legend from
                // fc.DateComponents[Dvo].
                if (dropArea == Quest.Analytics.Model.Enums.ChartDropArea.Body)
                {
                    var fc1 = fc;
                    if (((fc.DataType == Quest.Analytics.Model.Enums.DataType.Date
                        && fc.DateViewOption == Enums.DateOptionView.None
                        && Dvo != Enums.DateOptionView.None))
                        || (fc.DataType == Enums.DataType.Time
                        && fc.DateViewOption == Enums.DateOptionView.Time
                        && Dvo != Enums.DateOptionView.Time))
                    {
                        fc1 = fc.DateComponents[Dvo];
                    }
                    else if(HierarchyChildColumn != null)
                    {
                        fc1 = HierarchyChildColumn;
                    }
                    // The legend is built on the active pie, or the first one, so dropping a new
                    // dimension overwrites that pie's legend in place.
                    BuildPie(objDrop, fc1, GetActiveOrDefaultPie(), Dvo);
                }

                AddColumnSort(objDrop, SortColumnSortingOrder.Asc, false);

                DimColumns.Add(objDrop, new MirandaItemProperties());
            }

            // Schema state and the workbook's modified flag are updated on both paths, after the
            // column is in its dictionary.
            this.updateSchemaState();
            this.CurrentWorkbook.IsModified = true;

            if (objDrop != null)
            {
                if (fc.IsCustomHierarchyChildColumn())
                {
                    objDrop.SetDropLevelinHierarchy(HierarchyChildColumn.InternalName, false);
                }
            }
            return objDrop;
        }

        /// <summary>
        /// Example: a Numeric column with an aggregate such as a sum is a measure. The same column
        /// with IsTreatAsDim set, or with AggregateType.None, is dropped as a dimension.
        /// </summary>
        public bool IsMeasureDrop(FactColumn fc)
        {
            return (fc.DataType == Quest.Analytics.Model.Enums.DataType.Numeric) && !fc.IsTreatAsDim && (fc.Aggregate != Quest.Analytics.Model.Enums.AggregateType.None);
        }

        /// <summary>
        /// Removes a drop column from whichever role holds it and returns true. A column that is
        /// neither a measure nor a dimension returns false, but still marks the schema and workbook
        /// as changed.
        /// </summary>
        public override bool RemoveColumn(DropColumn Dc)
        {
            if (MeasureColumns.ContainsKey(Dc))
            {
                MeasureColumns.Remove(Dc);
                this.RemoveSortInfo(Dc);
                // Guid.Empty tells every pie that it has no measure.
                UpdatePieMeasureColumnGUID(Guid.Empty);
                this.updateSchemaState();
                this.CurrentWorkbook.IsModified = true;
                return true;
            }
            else if (DimColumns.ContainsKey(Dc))
            {
                DimColumns.Remove(Dc);
                this.RemoveSortInfo(Dc);
                // Removing the dimension discards every drill-down pie and keeps only the first.
                // RemoveRange(1, Count - 1) leaves index 0, which then becomes the active pie.
                if (PieItems.Count > 1)
                {
                    PieItems.RemoveRange(1, this.PieItems.Count - 1);

                    var objActivePie = GetActiveOrDefaultPie();
                    objActivePie.IsActive = true;
                }
                // When no body dimension remains, each pie's legend falls back to measure names.
                if (DimColumns.Where(f => f.Key.DropArea == Enums.ChartDropArea.Body).Count() == 0)
                {
                    BuildMeasureLegend();
                }
                this.updateSchemaState();
                this.CurrentWorkbook.IsModified = true;
                return true;
            }

            this.updateSchemaState();
            this.CurrentWorkbook.IsModified = true;
            return false;
        }

        /// <summary>
        /// Rewrites every pie's legend with one item per measure column. Colours are picked by the
        /// item's index in the measure dictionary, and the legend name is cleared. Include and
        /// exclude lists are emptied, so earlier grouping choices are lost.
        /// </summary>
        private void BuildMeasureLegend()
        {
            foreach (var objPie in PieItems)
            {
                // Empty already present legend data
                objPie.Legend.LegendItems.Clear();
                objPie.Legend.ExcludeInPie.Clear();
                objPie.Legend.IncludeInPie.Clear();
                objPie.Legend.ColorPalette = this.SelectedColorPalette;
                objPie.Legend.Name = "";
                int i = 0;
                foreach (DropColumn odc in this.MeasureColumns.Keys)
                {
                    PieLegendItem legendItem = new PieLegendItem();

                    Color col = this.getNextAvailableColor(objPie.Legend.ColorPalette, objPie.Legend, i, true);

                    legendItem.TextValue = legendItem.Text = odc.Column.FriendlyName;
                    legendItem.Color = col;
                    objPie.Legend.LegendItems.Add(legendItem);
                    i++;
                }
            }
        }

        /// <summary>
        /// Build Legend for the pie by the give fact column
        /// </summary>
        /// <param name="fc"></param>
        /// <param name="pi"></param>
        public Pie BuildPie(DropColumn dc, FactColumn fc, Pie pi, Quest.Analytics.Model.Enums.DateOptionView dvo, string filterData = "")
        {
            // Update DimColumn GUID
            pi.DimColumnGUID = dc.GUID;
            // BuildPie stores which drop column, fact column and date part the pie shows, plus the
            // parent filter text. UpgradeLegend and ExpandColumn later use these to find this pie
            // again.
            pi.DVO = dvo;
            pi.DimFCGUID = fc.GUID;
            pi.ParentFilterData = filterData;
            // A new legend GUID is issued on each build, so GUIDs held from earlier by
            // ChangeLegendName or UpdateColorPalette no longer match this pie.
            pi.Legend.GUID = Guid.NewGuid();
            // Naming priority for the legend: a custom hierarchy child uses the drop column's
            // friendly name, then a non-empty editable name, and otherwise the column's friendly
            // name.
            if (fc.IsCustomHierarchyChildColumn())
            {
                pi.Legend.Name = dc.Column.FriendlyName;
            }
            else if (!string.IsNullOrEmpty(fc.EditableName))
            {
                pi.Legend.Name = fc.EditableName;
            }
            else
            {
                pi.Legend.Name = fc.FriendlyName;
            }
            BuildLegend(fc, pi, pi.Legend);
            return pi;
        }

        /// <summary>
        /// Every pie shares the one measure, so its GUID is written to all of them together.
        /// </summary>
        private void UpdatePieMeasureColumnGUID(Guid dcGUID)
        {
            foreach (var pi in PieItems)
            {
                pi.MeasureColumnGUID = dcGUID;
            }
        }

        
        /// <summary>
        /// Fills the legend with one item per distinct value of the column, coloured by position in
        /// the distinct list. A null legend is replaced by a new one and returned. A legend passed
        /// in is filled in place, which is how BuildPie uses it.
        /// </summary>
        private PieLegend BuildLegend(FactColumn fc, Pie pi, PieLegend legend)
        {
            if (legend == null)
            {
                legend = new PieLegend();
            }
            List<string> lstDistValues = new List<string>();

            // The clone has its aggregate cleared so that getDistinctValues sees raw values, and
            // the caller's column keeps its aggregate.
            FactColumn objFact = (FactColumn)fc.Clone();
            objFact.Aggregate = Enums.AggregateType.None;
            {
                legend.ColorPalette = this.SelectedColorPalette;
            }
            lstDistValues = this.getDistinctValues(objFact);
            {
                legend.LegendItems.Clear();
                legend.ExcludeInPie.Clear();
                legend.IncludeInPie.Clear();
                for (int i = 0; i < lstDistValues.Count; i++)
                {
                    Color col = this.getNextAvailableColor(legend.ColorPalette, legend, i, true);
                    PieLegendItem legendItem = new PieLegendItem();
                    legendItem.TextValue = legendItem.Text = lstDistValues[i];
                    legendItem.Color = col;
                    legend.LegendItems.Add(legendItem);
                }
            }

            return legend;
        }

        /// <summary>
        /// Refreshes every pie's legend against current data and removes pies whose drop column no
        /// longer exists. The count is checked as each stale pie is handled, so the last one left
        /// is reset instead of removed. Example: with three pies all stale, the first two are
        /// removed and the third keeps its place with cleared GUIDs and a reset legend.
        /// </summary>
        public void UpgradeLegend()
        {
            List<Pie> innvalidPies = new List<Pie>();
            foreach (Pie pi in this.PieItems)
            {
                DropColumn dc = GetAllDropColumns().FirstOrDefault(f => f.GUID == pi.DimColumnGUID);
                if (dc == null)
                {
                    innvalidPies.Add(pi);
                    continue;
                }
                FactColumn fc = GetFactColumn(dc, pi.DimFCGUID, pi.DVO);
                UpgradeLegend(fc, pi, pi.Legend);
            }

            foreach (Pie pi in innvalidPies)
            {
                if (PieItems.Count == 1)
                {
                    pi.DimFCGUID = Guid.Empty;
                    pi.MeasureColumnGUID = Guid.Empty;
                    pi.Legend.Reset();
                }
                else
                {
                    PieItems.Remove(pi);
                }
            }
        }

        /// <summary>
        /// Upgrade legend
        /// </summary>
        /// <param name="fc"></param>
        /// <param name="pi"></param>
        /// <param name="legend"></param>
        /// <returns></returns>
        public PieLegend UpgradeLegend(FactColumn fc, Pie pi, PieLegend legend)
        {
            List<string> lstDistValues = new List<string>();
            FactColumn objFact = (FactColumn)fc.Clone();
            objFact.Aggregate = Enums.AggregateType.None;
            lstDistValues = this.getDistinctValues(objFact);

            List<PieLegendItem> removeLegendItems = new List<PieLegendItem>();
            // Items are collected first and removed after the loop, because removing from
            // LegendItems while enumerating it would throw.
            foreach (var i in legend.LegendItems)
            {
                if (!lstDistValues.Contains(i.TextValue))
                {
                    removeLegendItems.Add(i);
                }
            }
            
            for (int i = 0; i < lstDistValues.Count; i++)
            {
                var val = lstDistValues[i];
                if (legend.LegendItems.Find(m => m.TextValue == val) == null)
                {
                    Color col = this.getNextAvailableColor(legend.ColorPalette, legend, i, true);
                    PieLegendItem legendItem = new PieLegendItem();
                    legendItem.TextValue = legendItem.Text = lstDistValues[i];
                    legendItem.Color = col;
                    legend.LegendItems.Add(createNewLegendItem(legend, val, i));
                }
            }

            foreach (var i in removeLegendItems)
            {
                legend.LegendItems.Remove(i);
            }
            return legend;
        }

        /// <summary>
        /// Creates one legend item whose colour is picked from the legend's palette by the given
        /// index, with both Text and TextValue set to text. The item is not added to the legend.
        /// </summary>
        public PieLegendItem createNewLegendItem(PieLegend legend, string text, int legendItemCount)
        {
            Color col = this.getNextAvailableColor(legend.ColorPalette, legend, legendItemCount, true);
            PieLegendItem legendItem = new PieLegendItem();
            legendItem.TextValue = legendItem.Text = text;
            legendItem.Color = col;
            return legendItem;
        }

        /// <summary>
        /// Creates a sort entry for the drop column; the second constructor argument is true for
        /// date and time columns. High-priority sorts go to index 0, others to the end. The method
        /// always returns true.
        /// </summary>
        public bool AddColumnSort(DropColumn Dc, SortColumnSortingOrder Order,bool IsOnHighPriority)
        {
            var sortCol = new SortColumn(Dc,(Dc.Column.DataType == Quest.Analytics.Model.Enums.DataType.Date || Dc.Column.DataType == Quest.Analytics.Model.Enums.DataType.Time));
            
            sortCol.SortingOrder = Order;
            if (IsOnHighPriority)
            {
                this.SortColumns.Insert(0, sortCol);
            }
            else
            {
                this.SortColumns.Add(sortCol);
            }
            return true;
        }


        /// <summary>
        /// Matches sort entries by internal name and parent fact name, not by object reference.
        /// Every entry for the same underlying column is removed, even one built from another drop
        /// column. Always returns true.
        /// </summary>
        public bool RemoveSortInfo(DropColumn dc)
        {
            List<SortColumn> removeItems = new List<SortColumn>();
            removeItems.AddRange(SortColumns.Where(f => f.Column.InternalName == dc.Column.InternalName && f.Column.ParentFactName == dc.Column.ParentFactName).Select(f => f));
            foreach (var item in removeItems)
            {
                SortColumns.Remove(item);
            }
            return true;
        }

        /// <summary>
        /// Records an undo entry before changing the active pie's legend, so the previous include
        /// and exclude lists can be restored. The lists are assigned directly, so later changes by
        /// the caller show up in the legend.
        /// </summary>
        public void ManageLegendOthers(List<string> IncludeItems, List<string> ExcludeItems)
        {
            this.AddToUndoLog(false);
            this.GetActiveOrDefaultPie().Legend.ExcludeInPie = ExcludeItems;
            this.GetActiveOrDefaultPie().Legend.IncludeInPie = IncludeItems;
            this.updateSchemaState();
            this.CurrentWorkbook.IsModified = true;
        }

        /// <summary>
        /// Drills from a pie into the next level for the same drop column. An existing pie for that
        /// level, found by date part or by hierarchy column, is reshown. Otherwise a new pie is
        /// created. Either way the pie before it records ParentFilterData as its selected value and
        /// is left visible but inactive. For a custom hierarchy, HierachyColumn must not be null.
        /// </summary>
        public void ExpandColumn(DropColumn dc, Quest.Analytics.Model.Enums.DateOptionView next, string ParentFilterData, bool IscustomHierachy = false, FactColumn HierachyColumn = null)
        {
            var objNextPie = default(Pie);
            
            if (!IscustomHierachy)
            {
                objNextPie = PieItems.FirstOrDefault(f => f.DimColumnGUID == dc.GUID && f.DVO == next);
            }
            else
            {
                objNextPie = PieItems.FirstOrDefault(f => f.DimColumnGUID == dc.GUID && f.DimFCGUID == HierachyColumn.GUID);
            }

            var objCurPie = default(Pie);

            if (objNextPie != null)
            {
                int nextPieIndex = this.PieItems.IndexOf(objNextPie);

                //do not take selected filter if current pie is the first pie
                if (nextPieIndex != 0)
                {
                    objCurPie = this.PieItems[nextPieIndex - 1];
                }

                objNextPie.IsVisible = true;
                objNextPie.IsActive = true;
                objNextPie.ParentFilterData = ParentFilterData;
            }
            else
            {
                // The parent is taken as the last pie for this drop column before the new pie is
                // appended, so it is the deepest level shown so far.
                objCurPie = PieItems.LastOrDefault(f => f.DimColumnGUID == dc.GUID);
                CreateNewPie(dc, next, ParentFilterData, IscustomHierachy, HierachyColumn);
            }

            if (objCurPie != null)
            {
                objCurPie.Legend.SelectedValue.Clear();
                objCurPie.Legend.SelectedValue.Add(ParentFilterData);
                objCurPie.IsActive = false;
                objCurPie.IsVisible = true;
            }
        }

        /// <summary>
        /// Appends a pie for the next drill level. Every pie is deactivated first, so
        /// GetActiveOrDefaultPie then returns the first pie, and the new pie copies that pie's
        /// measure GUID, total and percent switches and label settings. Nothing is added when no
        /// fact column resolves for the level.
        /// </summary>
        private void CreateNewPie(DropColumn dc, Quest.Analytics.Model.Enums.DateOptionView next, string ParentFilterData = "", bool IscustomHierachy = false, FactColumn HierachyColumn = null)
        {
            // Without a hierarchy column, Guid.Empty is passed, and GetFactColumn picks by date
            // part or falls back to the raw column.
            var fc = GetFactColumn(dc, HierachyColumn != null ? HierachyColumn.GUID : Guid.Empty, next);
            if (fc != null)
            {
                // The new pie builds its legend from a clone, so later changes to the clone leave
                // the drop column's own fact column untouched.
                fc = (FactColumn)fc.Clone();
                PieItems.ForEach(f => f.IsActive = false);
                Pie nextPie = new Pie();
                var basePie = GetActiveOrDefaultPie();

                if (basePie != null)
                {
                    nextPie.MeasureColumnGUID = basePie.MeasureColumnGUID;
                    
                    nextPie.Legend.ShowTotal = basePie.Legend.ShowTotal;
                    nextPie.Legend.ShowPercent = basePie.Legend.ShowPercent;
                    // Labels are copied key by key into nextPie's own dictionary, so changes on
                    // one pie do not show up in the other.
                    nextPie.ShowLabels.Clear();
                    foreach (var l in basePie.ShowLabels)
                    {
                        nextPie.ShowLabels[l.Key] = l.Value;
                    }
                }

                PieItems.Add(nextPie);
                nextPie.IsVisible = true;
                BuildPie(dc, fc, nextPie, next, ParentFilterData);
            }
        }

        /// <summary>
        /// Colours the legend items as a chain, in sorted order. The pie's base colour is blended
        /// once with black, then each item that is not an "other" group is blended with white from
        /// the previous item's colour. Each segment therefore builds on the one before. "Other"
        /// group items keep their colour and do not advance the chain.
        /// </summary>
        public void ApplyColorOnLegend(PieLegend legend, Pie pie)
        {
            Color lightColor = pie.BaseColor;
            List<PieLegendItem> items = new List<PieLegendItem>();
            items.AddRange(legend.GetSortedItemList());
            lightColor = lightColor.lighterColor(Color.Black, 0.2f);
            foreach (PieLegendItem li in items)
            {
                if (!li.IsOtherGroup)
                {
                    Color col = lightColor.lighterColor(Color.White, 0.2f);
                    lightColor = col;
                    li.Color = col;
                }
            }
        }

        /// <summary>
        /// Resolves which fact column a pie shows. A custom hierarchy child looks up FcGUID among
        /// the hierarchy's columns. A date column with a date part, or a time column with a part
        /// other than Time, uses that component. Anything else uses the drop column's raw fact
        /// column. The hierarchy lookup can return null.
        /// </summary>
        private FactColumn GetFactColumn(DropColumn dc, Guid FcGUID, Quest.Analytics.Model.Enums.DateOptionView dvo)
        {
            FactColumn fc = null;
            if (dc.Column.IsCustomHierarchyChildColumn())
            {
                fc = dc.GetAllColumnsInCustomHierarchy().findColumnByGuid(FcGUID);
            }
            else if ((dc.Column.DataType == Quest.Analytics.Model.Enums.DataType.Date && (dvo != Quest.Analytics.Model.Enums.DateOptionView.None))
                        || dc.Column.DataType == Quest.Analytics.Model.Enums.DataType.Time && dvo != Quest.Analytics.Model.Enums.DateOptionView.Time)
            {
                fc = dc.Column.DateComponents[dvo];
            }
            else
            {
                fc = dc.RawFactColumn;
            }
            return fc;
        }

        /// <summary>
        /// Collapses the drill-down to one level by walking the pies in order. Every pie up to and
        /// including the first match stays visible, and that match becomes active. Every pie after
        /// it is hidden but kept in the list. Example: pies at parts A, B and C collapsed to B
        /// leaves A and B visible, B active, and C hidden.
        /// </summary>
        public void CollapseColumn(DropColumn dc, Quest.Analytics.Model.Enums.DateOptionView dvo, string p, bool IscustomHierachy = false, FactColumn HierachyColumn = null)
        {
            bool nextPieVisible = true;
            foreach (var pieChart in this.PieItems)
            {
                pieChart.IsVisible = nextPieVisible;
                if (IscustomHierachy)
                {
                    if (pieChart.DimFCGUID == HierachyColumn.GUID)
                    {
                        pieChart.IsActive = true;
                        nextPieVisible = false;
                    }
                }
                else if (pieChart.DVO == dvo)
                {
                    pieChart.IsActive = true;
                    nextPieVisible = false;
                }
            }
        }

        /// <summary>
        /// Returns a hierarchy dimension to its first level. The drop column's start and drop level
        /// are reset to the hierarchy's first grouped column, and PieItems is cut down to that
        /// level's pie, or rebuilt with the old measure GUID. A measure that is itself one of the
        /// hierarchy's grouped columns is then removed from the chart.
        /// </summary>
        public void ResetHierarchyPie(HierarchyFactColumn hierarchyFactColumn)
        {
            var dc = GetAllDropColumns().FirstOrDefault(f => f.RawFactColumn.GUID == hierarchyFactColumn.GUID);

            if (dc != null)
            {
                // GroupedColumnList must contain at least one column, because the first one
                // becomes the top level.
                var fc = hierarchyFactColumn.GroupedColumnList[0];
               
                dc.StartofHierarchy = fc;
                dc.DropLevelInhierarchy = fc;

                var pi = PieItems.FirstOrDefault(f => f.DimFCGUID == fc.GUID);
                if (pi != null)
                {
                    pi.IsActive = true;
                    pi.IsVisible = true;
                    PieItems.Clear();
                    PieItems.Add(pi);
                }
                else
                {
                    // The measure GUID is read before Clear, because the old pies are gone once
                    // the list is emptied.
                    var prev = GetActiveOrDefaultPie().MeasureColumnGUID;
                    PieItems.Clear();
                    CreateNewPie(dc, Enums.DateOptionView.None, "", true, fc);
                    GetActiveOrDefaultPie().MeasureColumnGUID = prev;
                }
            }

            var dcMeasure = GetAllDropColumns().FirstOrDefault(f => f.GUID == GetActiveOrDefaultPie().MeasureColumnGUID);
            if (dcMeasure != null)
            {
                FactColumn match = hierarchyFactColumn.GroupedColumnList.FirstOrDefault(f => f.GUID == dcMeasure.Column.GUID);
                if (match != null)
                {
                    RemoveColumn(dcMeasure);
                }
            }
        }

        /// <summary>
        /// Changes a segment colour only on the active pie, matching on the raw TextValue. An
        /// unknown value does nothing.
        /// </summary>
        public void ChangeSegmentColor(string value, string hexcolor)
        {
            PieLegendItem piItem = GetActiveOrDefaultPie().Legend.LegendItems.FirstOrDefault(f => f.TextValue == value);
            if (piItem != null)
            {
                piItem.HexColor = hexcolor;
            }
        }

        /// <summary>
        /// Renames the legend whose GUID matches. A string that is not a GUID, or a GUID no pie
        /// holds, changes nothing.
        /// </summary>
        public void ChangeLegendName(string legendGUID, string newVal)
        {
            Guid lGUID = Guid.Empty;
            if (Guid.TryParse(legendGUID, out lGUID))
            {
                var pi = PieItems.FirstOrDefault(f => f.Legend.GUID == lGUID);
                if (pi != null)
                {
                    pi.Legend.Name = newVal;
                }
            }
        }

        /// <summary>
        /// Does nothing when the palette is unchanged. Otherwise the chart-wide palette is set even
        /// if the legend GUID is invalid, but only the matching pie's legend is recoloured.
        /// </summary>
        public void UpdateColorPalette(string legendGUID,string colorPalette)
        {
            Guid lGUID = Guid.Empty;
            if (this.SelectedColorPalette != colorPalette)
            {
                this.SelectedColorPalette = colorPalette;
                if (Guid.TryParse(legendGUID, out lGUID))
                {
                    var pi = PieItems.FirstOrDefault(f => f.Legend.GUID == lGUID);
                    if (pi != null)
                    {
                        pi.Legend.ColorPalette = colorPalette ;
                        this.ApplyColorPalette(pi.Legend);
                    }
                }
            }
        }

        /// <summary>
        /// Recolours the legend in three passes that share one counter, so no two groups draw the
        /// same palette index. Ordinary items come first, then the single "other" group, then
        /// "other" members and filter-data items. Example: three ordinary items, an other group and
        /// two members get indices 0–2, 3, then 4–5.
        /// </summary>
        private void ApplyColorPalette(PieLegend Legend)
        {
            int i = 0;
            foreach (var li in Legend.GetSortedItemList().Where(f => f.IsOtherGroup == false && f.IsOtherMember == false && f.IsFilterData == false))
            {
                var color = this.getNextAvailableColor(Legend.ColorPalette, Legend, i, false);
                li.Color = color;
                i++;
            }

            var oth = Legend.LegendItems.FirstOrDefault(f => f.IsOtherGroup == true);
            if (oth != null)
            {
                Color cl = this.getNextAvailableColor(Legend.ColorPalette, Legend, i, true);
                oth.Color = cl;
                i++;
            }

            foreach (var li in Legend.GetSortedItemList().Where(f => f.IsOtherGroup == false && (f.IsOtherMember == true || f.IsFilterData == true)))
            {
                var color = this.getNextAvailableColor(Legend.ColorPalette, Legend, i, true);
                li.Color = color;
                i++;
            }
        }

        /// <summary>
        /// Swaps a fact column for a replacement in every pie that uses it, either as the dimension
        /// or as the measure. A dimension pie looks up the drop column for the new column,
        /// refreshes its legend against the new values, and takes the new column's friendly name.
        /// </summary>
        internal void ReplaceReference(FactColumn oldFc, FactColumn newFc)
        {
            var PiesToReplace = this.PieItems.Where(f => f.DimFCGUID == oldFc.GUID);
            foreach (var pie in PiesToReplace)
            {
                var dc = this.DimColumns.FirstOrDefault(f => f.Key.Column.GUID == newFc.GUID).Key;
                // A numeric column standing in as a dimension is turned into a string dimension
                // with no aggregate. Its real type is saved in FactColumnActualDataType so that it
                // can be restored.
                if (dc.Column.DataType == Enums.DataType.Numeric && !dc.Column.IsTreatAsDim)
                {
                    dc.Column.IsTreatAsDim = true;
                    dc.FactColumnActualDataType = dc.Column.DataType;
                    dc.Column.DataType = Enums.DataType.String;
                    dc.Column.Aggregate = Enums.AggregateType.None;
                }
                pie.DimFCGUID = newFc.GUID;
                pie.Legend.Name = newFc.FriendlyName;
                this.UpgradeLegend(newFc, pie, pie.Legend);
            }
            var PiesOfMeasureToReplace = this.PieItems.Where(f => f.MeasureColumnGUID == oldFc.GUID);
            foreach (var pie1 in PiesOfMeasureToReplace)
            {
                pie1.MeasureColumnGUID = newFc.GUID;
            }
           
        }

        /// <summary>
        /// Only the "label" key is acted on. Its value is a JSON object of string pairs, and every
        /// pie gets its own new dictionary holding the same entries, replacing its previous labels.
        /// Other keys are ignored, and JSON that is not a flat string map throws on
        /// deserialisation.
        /// </summary>
        public void UpdateSettings(Dictionary<string, string> Settings)
        {
            foreach (var pair in Settings)
            {
                switch (pair.Key)
                {
                    case "label":
                        { 
                            Dictionary<string,string> nameValuePair = (Dictionary<string,string>)Newtonsoft.Json.JsonConvert.DeserializeObject(pair.Value, typeof(Dictionary<string, string>));
                            foreach (var pi in PieItems)
                            {
                                pi.ShowLabels = new Dictionary<string, string>();
                                foreach (var kp in nameValuePair)
                                {
                                    pi.ShowLabels.Add(kp.Key, kp.Value);
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Makes a copy under newGuid. A PieChart is constructed only to remove the URL mapping its
        /// constructor registered, then replaced by a memberwise copy of this chart. The base clone
        /// state and filters are copied for the new GUID, and the pies are cloned one by one so
        /// that the copy does not share Pie objects.
        /// </summary>
        public override ViewDataBase CopyClone(Guid newGuid)
        {
            PieChart objPieChart1 = new PieChart(this.CurrentWorkbook);
            //remove redandant mapped url
            UrlMapping.RemoveMappedUrl(objPieChart1.MappedUrl);
            objPieChart1 = (PieChart)this.MemberwiseClone();
            objPieChart1.ViewGuid = newGuid;

            this.CopyCloneBase(objPieChart1);

            foreach (KeyValuePair<string, Filter> kvp in objFilterClass)
            {
                objPieChart1.objFilterClass[kvp.Key] = kvp.Value.CreateCopy(IMDDB, objPieChart1.ViewGuid, kvp.Key);
            }

            // A memberwise copy shares the same list object, so a new list of cloned pies is
            // assigned. Without it, drilling in the copy would change this chart's pies.
            objPieChart1.PieItems = new List<Pie>();
            foreach (var p in this.PieItems)
            {
                objPieChart1.PieItems.Add((Pie)p.Clone());
            }

            return objPieChart1;
        }

        /// <summary>
        /// Copy original chart style only
        /// </summary>
        public override void CopyOriginalChartStyle(ChartViewBase destinationChart)
        {
            // destinationChart must be a PieChart, or the cast inside throws. Pies are matched by
            // both drop column GUID and fact column GUID, legend items are matched by TextValue,
            // and only colours are copied. Unmatched pies and items are left as they are.
            try
            {
                base.CopyOriginalChartStyle(destinationChart);
                foreach (var item in this.PieItems)
                {
                    var pieToCopy = ((PieChart)destinationChart).PieItems.Where(p => p.DimColumnGUID == item.DimColumnGUID && p.DimFCGUID == item.DimFCGUID).FirstOrDefault();
                    if (pieToCopy != null)
                    {
                        foreach (var olegendItem in item.Legend.LegendItems)
                        {
                            var legendItem = pieToCopy.Legend.LegendItems.Where(l => l.TextValue == olegendItem.TextValue).FirstOrDefault();
                            if (legendItem != null)
                            {
                                legendItem.Color = olegendItem.Color;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
