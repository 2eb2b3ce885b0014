/*
 * Models a pivot-table view in which dimension columns can be dropped on the Row or Column area
 * and measure columns only on the Body. A numeric measure that is not treated as a dimension gets
 * one chart series the first time it is added. The display flags and a PivotState object travel
 * with the view through GetXml and Load, which must use the same attribute and element names.
 * Construction runs Init, which rebuilds the drop zones and resets the state, and then registers a
 * random mapped URL. CopyClone and ConvertToView unregister the mapping of the view they create,
 * then copy state and filters into it.
 */
using System;
using System.Linq;
using Quest.Analytics.Model.Config;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.General;
using Quest.Analytics.Utils;
using System.Xml;
using Quest.Analytics.Delegate;
using Quest.Analytics.Model.FilterComponents;
using System.Data;
using FastData;

namespace Quest.Analytics.Model
{
    public class PivotChart : ChartViewBase
    {
        /// <summary>
        /// Pivot state object. The constructor, Init and ClenupObject each replace it with a new
        /// instance. GetXml writes it through its own GetXml, and Load reads it by handing the
        /// whole Pivot element to its own Load.
        /// </summary>
        public PivotState State;
        #region Properties
        
        /// <summary>
        /// The backing field is public, so callers can set it without going through ShowTotal. It
        /// defaults to true, and Load overwrites it only when the ShowTotal attribute is present,
        /// so XML without that attribute keeps the default.
        /// </summary>
        public bool m_showtotal = true;
        public bool ShowTotal
        {
            get
            {
                return m_showtotal;
            }
            set
            {
                m_showtotal = value;
            }
        }

        /// <summary>
        /// Saved as the RowSummary attribute. Like the other flags, it keeps its default when that
        /// attribute is absent on load.
        /// </summary>
        public bool m_rowsummary = true;
        public bool ShowRowSummary
        {
            get
            {
                return m_rowsummary;
            }
            set
            {
                m_rowsummary = value;
            }
        }

        public bool m_colsummary = true;
        public bool ShowColumnSummary
        {
            get
            {
                return m_colsummary;
            }
            set
            {
                m_colsummary = value;
            }
        }

        /// <summary>
        /// Saved as DefaultRowGrouping, a name that differs from the property, so GetXml and Load
        /// must be changed together.
        /// </summary>
        public bool m_defaultrowexpandedshown = false;
        public bool DefaultRowExpandedShown
        {
            get
            {
                return m_defaultrowexpandedshown;
            }
            set
            {
                m_defaultrowexpandedshown = value;
            }
        }

        /// <summary>
        /// Saved as DefaultColGrouping and defaults to false, unlike the three summary flags above.
        /// </summary>
        public bool m_defaultcolexpandedshown = false;
        public bool DefaultColExpandedShown
        {
            get
            {
                return m_defaultcolexpandedshown;
            }
            set
            {
                m_defaultcolexpandedshown = value;
            }
        }
        /// <summary>
        /// Built fresh on every read, so it always reflects the current columns. Each measure and
        /// each dimension adds one DroppedCol that carries only its drop area. For example, two
        /// measures in Body and one dimension in Row give Measures [Body, Body] and Dimensions
        /// [Row].
        /// </summary>
        public override Chart.VizualizationTypeBasedOnDropAreaAndOrientationAndChartType VizType
        {
            get
            {
                //For each viz type the measures are dropped in the body. The dimensions can be in the row or column.
                Chart.VizualizationTypeBasedOnDropAreaAndOrientationAndChartType viz = new Chart.VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(ChartType.PivotChart, base.Property.DisplayAxis, StackOptions.Standard, string.Empty, string.Empty);

                foreach (var item in MeasureColumns)
                {
                    viz.Measures.Add(new Chart.DroppedCol(item.Key.DropArea));
                }

                foreach (var item in DimColumns)
                {
                    viz.Dimensions.Add(new Chart.DroppedCol(item.Key.DropArea));
                }
                return viz;

            }
        }
        #endregion
        /// <summary>
        /// Init already creates a PivotState, and the constructor assigns another fresh one.
        /// AddMappedURL runs last and embeds ViewGuid in both the mapping target and the print URL.
        /// </summary>
        public PivotChart(Workbook ProjectWorkbook)
            : base(ProjectWorkbook)
        {
            Init();

            State = new PivotState();
            this.AddMappedURL();
        }
        /// <summary>
        /// base.Init runs first; the drop zones and pivot state are then rebuilt on top of it, so a
        /// re-initialized pivot keeps no earlier pivot state.
        /// </summary>
        public override void Init()
        {
            base.Init();

            InitDropZones();
            State = new PivotState();
            DefaultChartType = ChartType.PivotChart;
        }
        /// <summary>
        /// Both lists are cleared before adding, so repeated Init calls do not duplicate zones.
        /// Dimensions may go to Row or Column; measures go only to Body.
        /// </summary>
        private void InitDropZones()
        {
            DimColumnsDropZone.Clear();
            MeasureColumnsDropZone.Clear();

            DimColumnsDropZone.Add(ChartDropArea.Row);
            DimColumnsDropZone.Add(ChartDropArea.Column);

            MeasureColumnsDropZone.Add(ChartDropArea.Body);
        }
        //Assign mapped URL
        public override void AddMappedURL()
        {
            // The mapping key is a random number between 1111 and 999999 turned into text. It
            // points the container page at Pivot.xhtml with this view's GUID.
            this.MappedUrl = Randomizer.GetRendomNumber(1111, 999999).ToString();
            UrlMapping.AddMapping(this.MappedUrl, "ChartContainer.html?basehtml=Pivot.xhtml&chartid=" + this.ViewGuid.ToString());
            // The print URL is set directly on the property and is not registered with UrlMapping.
            this.Property.PrintURL = "Pivot.xhtml?id=" + this.ViewGuid.ToString();
        }

        public override DropColumn AddFactColumn(FactColumn fc, ChartDropArea DropArea, ChartAxis OnAxis = null)
        {
            // After the base adds the column, a series is created only if the column is numeric,
            // is not flagged TreatAsDim, and has no series yet in Chart.Series. For example,
            // dropping a numeric Sales column twice yields one series, while a text column yields
            // none.
            DropColumn dc = base.AddFactColumn(fc, DropArea, OnAxis);


            //If it is a measure column and for the first time then add a series
            if (dc != null && Chart.Series.Count(f => f.DropColumn == dc) == 0
                && dc.Column.DataType == DataType.Numeric && !dc.TreatAsDim)
            {
                // The series always goes on Axis[0], whatever OnAxis was passed, and is named with
                // the column's friendly name.
                Chart.AddChartSeries(dc, Axis[0], dc.FCFriendlyName);
            }
            return dc;
        }
        /// <summary>
        /// The date-range overload only forwards to the base. Unlike the overload above, it never
        /// adds a chart series.
        /// </summary>
        public override DropColumn AddFactColumn(FactColumn fc, ChartDropArea DropArea, ChartAxis OnAxis, DateOptionView StartFromDVO, DateOptionView ExpandUpToDVO)
        {
            DropColumn dc = base.AddFactColumn(fc, DropArea, OnAxis, StartFromDVO, ExpandUpToDVO);
            return dc;
        }

        protected override void AddContainerElements()
        {
            // Clearing first means every call starts from an empty set, so the unguarded Add calls
            // below never meet an existing key.
            this.Containers.Clear();

            //Add header container
            ElementContainer HeaderContainer = new ElementContainer();
            HeaderContainer.Property.Height = 40;
            Containers.Add("Header", HeaderContainer);

            //Add sub header container
            ElementContainer SubHeaderContainer = new ElementContainer();
            SubHeaderContainer.Property.Height = 25;
            Containers.Add("SubHeader", SubHeaderContainer);

            //Add footer container
            ElementContainer FooterContainer = new ElementContainer();
            FooterContainer.Property.Height = 50;
            Containers.Add("Footer", FooterContainer);

            //Add Footer Container left (the text that goes below the footer in the left)
            if (!Containers.ContainsKey("ExtraFooterLeft"))
            {
                ElementContainer ExtraFooterLeftContainer = new ElementContainer();
                ExtraFooterLeftContainer.Property.Height = 20;
                Containers.Add("ExtraFooterLeft", ExtraFooterLeftContainer);
            }

            //Add Footer Container right (the text that goes below the footer in the right)
            if (!Containers.ContainsKey("ExtraFooter"))
            {
                ElementContainer ExtraFooterContainer = new ElementContainer();
                ExtraFooterContainer.Property.Height = 20;
                Containers.Add("ExtraFooter", ExtraFooterContainer);
            }

            //Add Legend container
            ElementContainer LegendContainer = new ElementContainer();
            LegendContainer.Property.Width = 250;
            Containers.Add("Legend", LegendContainer);

            //Add Chart Area container
            ElementContainer ChartArea = new ElementContainer();
            ChartArea.IsVisible = true;
            this.Containers.Add("ChartArea", ChartArea);

            //Add background container
            ElementContainer Background = new ElementContainer();
            //Light gray background
            Background.Property.BackColorHex = "#E7E7E7";
            this.Containers.Add("Background", Background);



            if (!Containers.ContainsKey("LeftMargin"))
            {
                //Add LeftMargin container
                ElementContainer LeftMargin = new ElementContainer();
                LeftMargin.IsVisible = false;
                LeftMargin.Property.Width = 20;
                Containers.Add("LeftMargin", LeftMargin);
            }

            if (!Containers.ContainsKey("RightMargin"))
            {
                //Add RightMargin container
                ElementContainer RightMargin = new ElementContainer();
                RightMargin.IsVisible = false;
                RightMargin.Property.Width = 20;
                Containers.Add("RightMargin", RightMargin);
            }

            if (!Containers.ContainsKey("LeftPageMargin"))
            {
                //Add LeftPageMargin container
                ElementContainer LeftPageMargin = new ElementContainer();
                LeftPageMargin.IsVisible = false;
                LeftPageMargin.Property.Width = 20;
                Containers.Add("LeftPageMargin", LeftPageMargin);
            }

            if (!Containers.ContainsKey("RightPageMargin"))
            {
                //Add RightPageMargin container
                ElementContainer RightPageMargin = new ElementContainer();
                RightPageMargin.IsVisible = false;
                RightPageMargin.Property.Width = 20;
                Containers.Add("RightPageMargin", RightPageMargin);
            }
        }



        /// <summary>
        /// The pivot state is reset after the base cleanup, so a cleaned view serializes an empty
        /// PivotState.
        /// </summary>
        public override void ClenupObject()
        {
            base.ClenupObject();
            State = new PivotState();
        }

        public override bool RemoveColumn(DropColumn dc)
        {
            // Series bound to this column are matched by GUID and removed before the base removes
            // the column, so no series keeps pointing at a removed column.
            Series.RemoveAll(f => f.DropColumn.GUID == dc.GUID);
            return base.RemoveColumn(dc);
        }

        #region MetaData Save / Load
        /// <summary>
        /// Writes the view as a Pivot element. The display flags become attributes, the Datasets
        /// child lists dataset GUIDs, and MeasureCoumns and DimCoumns hold each column's own XML
        /// plus a Position. The fact dataset GUID is written when set, followed by the state
        /// element and finally the base element. Load relies on these exact spellings.
        /// </summary>
        public override System.Xml.XmlElement GetXml(XmlDocument xDoc)
        {
            System.Xml.XmlElement chartEle = xDoc.CreateElement("Pivot");
            chartEle.SetAttribute("GUID", this.ViewGuid.ToString());
            chartEle.SetAttribute("Name", this.Name);
            chartEle.SetAttribute("DisplayName", this.DisplayName);
            chartEle.SetAttribute("ShowTotal", ShowTotal.ToString());
            chartEle.SetAttribute("RowSummary", ShowRowSummary.ToString());
            chartEle.SetAttribute("ColumnSummary", ShowColumnSummary.ToString());
            chartEle.SetAttribute("DefaultRowGrouping", DefaultRowExpandedShown.ToString());
            chartEle.SetAttribute("DefaultColGrouping", DefaultColExpandedShown.ToString());


            //With MultiDataset implementation
            System.Xml.XmlElement Datasets = xDoc.CreateElement("Datasets");
            foreach (var item in this.DataSets)
            {
                System.Xml.XmlElement datasetEle = xDoc.CreateElement("Dataset");
                datasetEle.SetAttribute("DataSetGUID", item.GUID.ToString());
                Datasets.AppendChild(datasetEle);
            }
            chartEle.AppendChild(Datasets);


            System.Xml.XmlElement MeasureCoumns = xDoc.CreateElement("MeasureCoumns");
            foreach (var item in this.MeasureColumns)
            {
                System.Xml.XmlElement columnEle = item.Key.GetXml(xDoc);
                // Position comes from the item properties, not from the column, and Load restores
                // it from this attribute.
                columnEle.SetAttribute("Position", item.Value.position.ToString());
                MeasureCoumns.AppendChild(columnEle);
            }
            chartEle.AppendChild(MeasureCoumns);

            System.Xml.XmlElement Dimensions = xDoc.CreateElement("DimCoumns");
            foreach (var item in this.DimColumns)
            {
                System.Xml.XmlElement columnEle = item.Key.GetXml(xDoc);
                columnEle.SetAttribute("Position", item.Value.position.ToString());
                Dimensions.AppendChild(columnEle);
            }
            chartEle.AppendChild(Dimensions);

            if (this.DataSetFact != null)
            {
                chartEle.SetAttribute("DataSetGUID", this.DataSetFact.GUID.ToString());
            }
            System.Xml.XmlElement stateEle = State.GetXml(xDoc);
            chartEle.AppendChild(stateEle);

            System.Xml.XmlElement chartbaseEle = base.GetXml(xDoc);
            chartEle.AppendChild(chartbaseEle);

            return chartEle;

        }
        /// <summary>
        /// Reads what GetXml writes. GUID and Name are required, and reading either one fails when
        /// it is missing. The flag attributes are optional, but bool.Parse throws on any text other
        /// than true or false, ignoring case. Sessions are loaded first, then columns, then state,
        /// and the base properties last.
        /// </summary>
        public override void Load(System.Xml.XmlElement objXmlEleComponent)
        {
            ViewGuid = new Guid(objXmlEleComponent.Attributes["GUID"].Value);
            this.Name = objXmlEleComponent.Attributes["Name"].Value;
            if (objXmlEleComponent.Attributes["ShowTotal"] != null) ShowTotal = bool.Parse(objXmlEleComponent.Attributes["ShowTotal"].Value);

            if (objXmlEleComponent.Attributes["RowSummary"] != null) ShowRowSummary = bool.Parse(objXmlEleComponent.Attributes["RowSummary"].Value);

            if (objXmlEleComponent.Attributes["ColumnSummary"] != null) ShowColumnSummary = bool.Parse(objXmlEleComponent.Attributes["ColumnSummary"].Value);

            if (objXmlEleComponent.Attributes["DefaultRowGrouping"] != null) DefaultRowExpandedShown = bool.Parse(objXmlEleComponent.Attributes["DefaultRowGrouping"].Value);

            if (objXmlEleComponent.Attributes["DefaultColGrouping"] != null) DefaultColExpandedShown = bool.Parse(objXmlEleComponent.Attributes["DefaultColGrouping"].Value);
            

            try
            {
                // A missing DisplayName attribute throws inside the try, and an empty one is
                // caught by the conditional. Either way DisplayName falls back to Name.
                this.DisplayName = string.IsNullOrEmpty(Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value)) ? this.Name : Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value);
            }
            catch
            {
                this.DisplayName = this.Name;
            }

            if (objXmlEleComponent.Attributes["DataSetGUID"] != null)
            {
                // When the default session already has datasets, the first of them wins and the
                // saved GUID is ignored. A saved GUID that matches no dataset leaves DataSetFact
                // null, and the name is then not read.
                if (DefaultDBSession.Datasets.Count == 0)
                {
                    //With Multidataset implementation
                    this.DataSetFact = this.CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault(f => f.GUID.ToString() == objXmlEleComponent.Attributes["DataSetGUID"].Value);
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


            if (objXmlEleComponent["Datasets"] != null)
            {
                foreach (System.Xml.XmlNode datasetNode in objXmlEleComponent["Datasets"].ChildNodes)
                {
                    // Each saved dataset GUID is looked up among the workbook's dataset keys by
                    // comparing GUID strings, and the match is appended to DataSets.
                    DataSets.Add(this.CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault(f => f.GUID.ToString() == (string)datasetNode.Attributes["DataSetGUID"].Value));
                }
            }
            // Existing sessions are cleared only when the saved DBSessions element has children,
            // so an empty element keeps the current sessions. Each saved session is loaded against
            // the full list of workbook datasets.
            if (objXmlEleComponent["ChartBase"]["DBSessions"] != null)
            {
                //If there are any data sessions in them already, then remove it first as it will be loaded from saved xml
                if (objXmlEleComponent["ChartBase"]["DBSessions"].ChildNodes.Count > 0)
                {
                    this.DBSessions.Clear();
                }
                //For each datasession node in the component
                foreach (System.Xml.XmlNode nDBSessionNode in objXmlEleComponent["ChartBase"]["DBSessions"])
                {
                    //Create a blank session
                    DBSession objNewSession = new DBSession(this.CurrentWorkbook.IMDDB);
                    //load the session
                    objNewSession.Load((XmlElement)nDBSessionNode, CurrentWorkbook.DataSheet.DataSets.Select(d => d.Key).ToList());
                    //Add to Datasession collection of component
                    DBSessions.Add(objNewSession);
                }
            }

            // Each measure is rebuilt from its own XML. A column whose Column comes back null is
            // skipped, so it drops out of the view without an error. Position is parsed as a
            // short, so values outside -32768 to 32767 throw.
            foreach (XmlNode nColumn in objXmlEleComponent["MeasureCoumns"])
            {
                DropColumn dc = new DropColumn(this);
                dc.Chart = this;
                dc.Load((XmlElement)nColumn);
                if (dc.Column != null)
                {
                    MirandaItemProperties mp = new MirandaItemProperties();
                    if (nColumn.Attributes["Position"] != null)
                    {
                        mp.position = short.Parse(nColumn.Attributes["Position"].Value);
                    }
                    MeasureColumns.Add(dc, mp, false);
                }

            }

            // Dimensions load the same way as measures: columns whose Column is null are skipped,
            // and Position is restored when present.
            foreach (System.Xml.XmlNode nColumn in objXmlEleComponent["DimCoumns"])
            {
                DropColumn dc = new DropColumn(this);
                dc.Chart = this;
                dc.Load((System.Xml.XmlElement)nColumn);
                if (dc.Column != null)
                {
                    MirandaItemProperties mp = new MirandaItemProperties();
                    if (nColumn.Attributes["Position"] != null)
                    {
                        mp.position = short.Parse(nColumn.Attributes["Position"].Value);
                    }
                    DimColumns.Add(dc, mp, false);
                }
            }



            // State is given the Pivot element itself, matching GetXml, which appends the state
            // element directly under it.
            State.Load(objXmlEleComponent);

            if (objXmlEleComponent["ChartBase"] != null)
            {
                // The base properties load last, from the ChartBase child, and only when that
                // child exists.
                base.Load(objXmlEleComponent["ChartBase"]);
            }

            // A new random mapping is registered on every load, so it must come after ViewGuid has
            // been set from the GUID attribute.
            this.AddMappedURL();
        }

        #endregion
        /// <summary>
        /// Creates a copy of this pivot with the given GUID and copies its filters to it
        /// </summary>
        /// <param name="newGuid">The Guid to use for the copied view</param>
        /// <returns></returns>
        public override ViewDataBase CopyClone(Guid newGuid)
        {
            // The constructor registers a mapping that is removed at once, because newPivot is
            // replaced next by a memberwise copy of this view.
            PivotChart newPivot = new PivotChart(this.CurrentWorkbook);

            //Remove the mapped URL that is added in constructor
            UrlMapping.RemoveMappedUrl(newPivot.MappedUrl);

            // MemberwiseClone is shallow: State, the column collections and objFilterClass still
            // point at this view's objects here, which is why the state and the filters are
            // copied into the clone afterwards.
            newPivot = (PivotChart)MemberwiseClone();
            // The copy takes the new GUID. Guid is a value type, so this view's own ViewGuid is
            // unchanged.
            newPivot.ViewGuid = newGuid;

            // The state is deep-copied by a round trip through a scratch document. It is written
            // under a Pivot element and loaded back into a new PivotState, because PivotState.Load
            // reads from the parent element.
            XmlDocument stateDoc = new XmlDocument();
            XmlElement stateParent = stateDoc.CreateElement("Pivot");
            stateDoc.AppendChild(stateParent);
            stateParent.AppendChild(State.GetXml(stateDoc));
            newPivot.State = new PivotState();
            newPivot.State.Load(stateParent);

            CopyCloneBase(newPivot);
            // Each filter entry is rebuilt with CreateCopy for the clone's GUID and stored under
            // the same key, after CopyCloneBase has run.
            foreach (var item in objFilterClass)
            {
                newPivot.objFilterClass[item.Key] = item.Value.CreateCopy(IMDDB, newPivot.ViewGuid, item.Key);
            }

            return newPivot;
        }

        /// <summary>
        /// Only BarChart, AreaChart and LineChart create a view. Each is added to the workbook as
        /// its own chart type, its fresh mapping is unregistered at once, and this pivot's content
        /// is copied in by CopyToDiffTypedView.
        /// </summary>
        public override ViewDataBase ConvertToView(SendToOption viewType)
        {
            ViewDataBase view = null;

            switch (viewType)
            {
                case SendToOption.BarChart:
                    view = CurrentWorkbook.AddChartView(ChartType.BarChart, "", false);
                    UrlMapping.RemoveMappedUrl(view.MappedUrl);
                    CopyToDiffTypedView(view);

                    break;

                case SendToOption.AreaChart:
                    view = CurrentWorkbook.AddChartView(ChartType.AreaChart, "", false);
                    UrlMapping.RemoveMappedUrl(view.MappedUrl);
                    CopyToDiffTypedView(view);

                    break;
                case SendToOption.LineChart:
                    view = CurrentWorkbook.AddChartView(ChartType.LineChart, "", false);
                    UrlMapping.RemoveMappedUrl(view.MappedUrl);
                    CopyToDiffTypedView(view);

                    break;

            }

            // Filters are copied for every option except CrossTabChart, re-created for the target
            // view's GUID under the same keys.
            if (viewType != SendToOption.CrossTabChart)
            {
                foreach (var item in objFilterClass)
                {
                    view.objFilterClass[item.Key] = item.Value.CreateCopy(IMDDB, view.ViewGuid, item.Key);
                }
            }


            return view;

        }


    }
}
