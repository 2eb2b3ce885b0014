/*
 * Models a cross-tab view. Dimension columns go to the Row and Column areas and measures to the
 * Body area, and the view also holds marks, totals and per-dataset filters. GetXml writes this
 * state into a CrossTab element with the base chart element appended last. Load reads it back,
 * resolves dataset GUIDs against the workbook and calls the base Load only after sessions,
 * columns, filters and totals are rebuilt. OnApplyFilter turns JSON selections into filters and
 * raises ApplyFilter for each one. The constructor and Load register a random URL key through
 * AddMappedURL; CopyClone and ConvertToView unregister the keys of the temporary views they
 * create.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quest.Analytics.Model.Auth;
using Quest.Analytics.Model.Chart;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.SafeDataWrapper;
using Quest.Analytics.Utils;
using Quest.Analytics.Utils.Observers;
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using Quest.Analytics.StringResources;
using ToadCore.Analytics;
using Quest.Talsaro.Logger;


namespace Quest.Analytics.Model
{
    public class CrossTabChart : ChartViewBase
    {
        public static string Separator = "|-|";

        public CrossTabMarks Marks;

        /// <summary>
        /// Load keeps at most one total per TotalParam, so later duplicates in the XML are dropped.
        /// </summary>
        public List<ChartTotal> Totals = new List<ChartTotal>();


        /// <summary>
        /// Returns the view itself, so base-class code that reaches Chart works on this instance;
        /// the setter discards any value.
        /// </summary>
        public override ChartViewBase Chart { get { return this; } set { } }

        /// <summary>
        /// Builds a new descriptor on each read. It has type CrossTabChart and one DroppedCol per
        /// measure and per dimension, carrying only its drop area. For example, two measures on
        /// Body and one dimension on Row give two Body entries in Measures and one Row entry in
        /// Dimensions.
        /// </summary>
        public override VizualizationTypeBasedOnDropAreaAndOrientationAndChartType VizType
        {
            get
            {
                var returnValue = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(ChartType.CrossTabChart, Property.DisplayAxis, StackOptions.Standard);
                foreach (var item in MeasureColumns)
                {
                    returnValue.Measures.Add(new DroppedCol(item.Key.DropArea));
                }
                foreach (var item in DimColumns)
                {
                    returnValue.Dimensions.Add(new DroppedCol(item.Key.DropArea));
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Init runs first so the drop zones are set before the URL is mapped. Marks starts as a
        /// new CrossTabMarks, which Load later fills in place.
        /// </summary>
        public CrossTabChart(Workbook ProjectWorkbook)
            : base(ProjectWorkbook)
        {
            Init();
            AddMappedURL();
            Marks = new CrossTabMarks();
            DefaultChartType = ChartType.CrossTabChart;
        }

        public override void Init()
        {
            base.Init();
            // InitDropZones clears both zone lists before adding, so repeated Init calls still
            // leave only Row and Column for dimensions and Body for measures.
            InitDropZones();
            ChartStyle = "none";
        }

        private void InitDropZones()
        {
            DimColumnsDropZone.Clear();
            MeasureColumnsDropZone.Clear();
            DimColumnsDropZone.Add(ChartDropArea.Row);
            DimColumnsDropZone.Add(ChartDropArea.Column);
            MeasureColumnsDropZone.Add(ChartDropArea.Body);
        }

        #region Xml Serialization and Deserialization

        /// <summary>
        /// Children are written in this order: Datasets, the marks element, ViewFilters,
        /// MeasureCoumns, DimCoumns, ChartTotals, and finally the base chart element. Load finds
        /// these children by element name.
        /// </summary>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleCrossTab = xDoc.CreateElement("CrossTab");
            xEleCrossTab.SetAttribute("GUID", ViewGuid.ToString());
            xEleCrossTab.SetAttribute("Name", Name);
            xEleCrossTab.SetAttribute("DisplayName", DisplayName);
            // Only dataset GUIDs are written; Load resolves them against the workbook's DataSheet.
            XmlElement xeleDatasets = xDoc.CreateElement("Datasets");
            foreach (DataSetFact Ds in DataSets)
            {
                XmlElement xEleDataset = xDoc.CreateElement("Dataset");
                xEleDataset.SetAttribute("DataSetGUID", Ds.GUID.ToString());
                xeleDatasets.AppendChild(xEleDataset);
            }
            xEleCrossTab.AppendChild(xeleDatasets);

            XmlElement xEleCrossTabMarks = Marks.GetXml(xDoc);
            xEleCrossTab.AppendChild(xEleCrossTabMarks);

            XmlElement xeleFilters = xDoc.CreateElement("ViewFilters");
            xEleCrossTab.AppendChild(xeleFilters);
            foreach (var Item in objFilterClass)
            {
                XmlElement xeleDsFilter = xDoc.CreateElement("DatasetFilter");
                xeleDsFilter.SetAttribute("Name", Item.Key);
                xeleFilters.AppendChild(xeleDsFilter);
                // Each filter serialises itself into its DatasetFilter element, which Load later
                // hands back to LoadFilterInfoFromXML.
                xeleDsFilter.AppendChild(Item.Value.GetXMLOnElement(xDoc));
            }

            // The element names MeasureCoumns and DimCoumns must stay identical to the names Load
            // reads.
            XmlElement xEleMeasureDropColumn = xDoc.CreateElement("MeasureCoumns");
            foreach (var Item in MeasureColumns)
            {
                XmlElement xEleDropColumn = Item.Key.GetXml(xDoc);
                // The column's position is stored as an attribute and parsed back as a short by
                // Load.
                xEleDropColumn.SetAttribute("Position", Item.Value.position.ToString());
                xEleMeasureDropColumn.AppendChild(xEleDropColumn);
            }
            xEleCrossTab.AppendChild(xEleMeasureDropColumn);

            XmlElement xEleDimDropColumn = xDoc.CreateElement("DimCoumns");
            foreach (var item in DimColumns)
            {
                XmlElement xEleDropColumn = item.Key.GetXml(xDoc);
                xEleDropColumn.SetAttribute("Position", item.Value.position.ToString());
                xEleDimDropColumn.AppendChild(xEleDropColumn);
            }
            xEleCrossTab.AppendChild(xEleDimDropColumn);

            // DataSetGUID is written only when a primary dataset is set; without it, Load skips
            // dataset resolution.
            if (DataSetFact != null)
            {
                xEleCrossTab.SetAttribute("DataSetGUID", DataSetFact.GUID.ToString());
            }

            XmlElement xEleTotals = xDoc.CreateElement("ChartTotals");
            foreach (var charttot in Totals)
            {
                xEleTotals.AppendChild(charttot.GetXml(xDoc));
            }
            xEleCrossTab.AppendChild(xEleTotals);

            XmlElement xEleChartBase = base.GetXml(xDoc);
            xEleCrossTab.AppendChild(xEleChartBase);


            return xEleCrossTab;
        }

        /// <summary>
        /// The GUID and Name attributes are required; a missing one throws NullReferenceException
        /// before anything else is loaded.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {

            ViewGuid = new System.Guid(objXmlEleComponent.Attributes["GUID"].Value);
            Name = objXmlEleComponent.Attributes["Name"].Value;
            // A missing DisplayName attribute throws inside the try and falls back to Name, and an
            // empty value falls back to Name as well.
            try
            {
                DisplayName = string.IsNullOrEmpty(Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value)) ? this.Name : Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value);
            }
            catch
            {
                DisplayName = Name;
            }
            if (objXmlEleComponent.Attributes["DataSetGUID"] != null)
            {
                // With no session datasets loaded, the dataset is matched by GUID in the workbook;
                // otherwise the first session dataset is used and the saved GUID is ignored. If
                // the lookup finds nothing, DataSetFact stays null and its name is not read.
                if (this.DefaultDBSession.Datasets.Count == 0)
                {
                   this.DataSetFact = this.CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault(f => f.GUID.ToString() == objXmlEleComponent.Attributes["DataSetGUID"].Value);
                }
                else
                {
                    this.m_DataSetFact = this.DefaultDBSession.Datasets[0];
                }
                if (this.DataSetFact != null)
                {
                    DataSetFactName = this.DataSetFact.Name;
                }
            }

            if (objXmlEleComponent["Datasets"] != null)
            {
                foreach (XmlNode nNode in objXmlEleComponent["Datasets"].ChildNodes)
                {
                    // A GUID that matches no workbook dataset adds a null entry to DataSets.
                    DataSets.Add(CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault(f => f.GUID.ToString() == nNode.Attributes["DataSetGUID"].Value));
                }
            }

            if (objXmlEleComponent["ChartBase"]["DBSessions"] != null)
            {
                // Existing sessions are cleared only when the saved list has at least one entry,
                // so an empty DBSessions element keeps the current sessions.
                if (objXmlEleComponent["ChartBase"]["DBSessions"].ChildNodes.Count > 0)
                    this.DBSessions.Clear();
                foreach (XmlNode xNode in objXmlEleComponent["ChartBase"]["DBSessions"])
                {
                    var _DBSession = new DBSession(CurrentWorkbook.IMDDB);
                    // Each session is loaded against every dataset key in the workbook's
                    // DataSheet.
                    _DBSession.Load((XmlElement)xNode, CurrentWorkbook.DataSheet.DataSets.Select(d => d.Key).ToList());
                    this.DBSessions.Add(_DBSession);
                }
            }

            if (objXmlEleComponent["CrosstabMarks"] != null)
            {
                Marks.Load(objXmlEleComponent["CrosstabMarks"]);
            }

            // Columns whose Column is still null after loading are dropped, so their Position
            // attribute is never read.
            foreach (XmlNode item in objXmlEleComponent["MeasureCoumns"])
            {
                DropColumn d_col = new DropColumn(this);
                d_col.Chart = this;
                d_col.Load((XmlElement)item);
                if (d_col.Column != null)
                {
                    var DropProperties = new MirandaItemProperties();
                    if (item.Attributes["Position"] != null)
                    {
                        // short.Parse throws on a Position that is not a 16-bit integer.
                        DropProperties.position = short.Parse(item.Attributes["Position"].Value);
                    }
                    MeasureColumns.Add(d_col, DropProperties);
                }
            }
            foreach (XmlNode item in objXmlEleComponent["DimCoumns"])
            {
                DropColumn d_col = new DropColumn(this);
                d_col.Chart = this;
                d_col.Load((XmlElement)item);
                if (d_col.Column != null)
                {
                    var DropProperties = new MirandaItemProperties();
                    if (item.Attributes["Position"] != null)
                    {
                        DropProperties.position = short.Parse(item.Attributes["Position"].Value);
                    }
                    DimColumns.Add(d_col, DropProperties);
                }
            }

            // A FieldFilters child takes priority. Only the first one is read, into a filter named
            // after DataSetFact, and ViewFilters is then ignored.
            XmlNodeList xmlFieldFilters = objXmlEleComponent.SelectNodes("./FieldFilters");
            if (xmlFieldFilters != null && xmlFieldFilters.Count > 0)
            {
                Filter fil = CreateFilterInstance(DataSetFact.Name);
                fil.LoadFilterInfoFromXML((XmlElement)xmlFieldFilters[0]);
            }
            else
            {
                // Otherwise each DatasetFilter under ViewFilters becomes a filter keyed by its
                // Name attribute, which matches what GetXml writes.
                XmlNodeList xelefilters = objXmlEleComponent.SelectNodes("./ViewFilters/DatasetFilter");
                foreach (XmlNode xeledsfilter in xelefilters)
                {
                    Filter fil = CreateFilterInstance(xeledsfilter.Attributes["Name"].Value);
                    fil.LoadFilterInfoFromXML((XmlElement)xeledsfilter);
                }
            }

            if (objXmlEleComponent["ChartTotals"] != null)
            {
                foreach (XmlNode item in objXmlEleComponent["ChartTotals"])
                {
                    ChartTotal ct = new ChartTotal();
                    ct.Load((XmlElement)item);
                    // The first total for each TotalParam wins. A later one with the same
                    // TotalParam is skipped even if its TotalType differs.
                    var alreadyExists = Totals.Where(f => f.TotalParam == ct.TotalParam).ToList();
                    if (alreadyExists.Count == 0)
                    {
                        Totals.Add(ct);
                    }

                }
            }

            if (objXmlEleComponent["ChartBase"] != null)
            {
                // The base state is loaded after this class's own members, so base values read
                // here win over anything set above.
                base.Load(objXmlEleComponent["ChartBase"]);
            }
            // Registers a new random URL key for the loaded GUID; the mapping made by the
            // constructor is not removed here.
            AddMappedURL();
        }

        #endregion Xml Serialization and Deserialization


        /// <summary>
        /// Starts with an empty delegate, so raising the event needs no null check.
        /// </summary>
        public event EV_FilterApplyOnView ApplyFilter = delegate { };

        /// <summary>
        /// FilterExpression is a JSON array of objects; each property name is a dimension column's
        /// friendly name and each value is a selected member. For example,
        /// [{"Region":"East"},{"Region":"West"}] with stroperator include leads to one InsertFilter
        /// call for Region with both values and operator "=". Any parse, cast or lookup failure is
        /// logged, and FilterObject is left unchanged.
        /// </summary>
        public override void OnApplyFilter(string FilterExpression, string stroperator)
        {
            Dictionary<FactColumn, List<string>> _NodeFilter = new Dictionary<FactColumn, List<string>>();
            try
            {
                JArray filterEntries = (JArray)JsonConvert.DeserializeObject(FilterExpression);
                foreach (var o in filterEntries)
                {
                    JObject _obj = (JObject)o;

                    foreach (JProperty prop in _obj.Properties())
                    {
                        // SingleOrDefault throws if two dimension columns share a friendly name. A
                        // name that matches none yields a null key, which Dictionary rejects with
                        // ArgumentNullException, ending in the catch below.
                        FactColumn fc = GetDimFactColumns().Where(f => f.FriendlyName == prop.Name).SingleOrDefault();

                        List<String> strFiltervalues = new List<String>();
                        // Values for the same column build up across all objects in the array.
                        if (_NodeFilter.ContainsKey(fc))
                        {
                            _NodeFilter[fc].Add((string)prop.Value);
                        }
                        else
                        {
                            strFiltervalues.Add((string)prop.Value);
                            _NodeFilter.Add(fc, strFiltervalues);
                        }


                    }
                }
                // Any operator other than the exact text include, including null, becomes !=.
                if (stroperator == "include")
                    stroperator = "=";
                else
                    stroperator = "!=";
                Dictionary<FactColumn, Filter> _Servereq = new Dictionary<FactColumn, Filter>();
                foreach (var item in _NodeFilter)
                {
                    Filter servereq = InsertFilter(item.Key, item.Value, stroperator);
                    _Servereq.Add(item.Key, servereq);
                }

                // The web event fires once before the per-column ApplyFilter events, and
                // FilterObject is replaced only after all of them have run.
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.AddFilter));
                foreach (var item in _Servereq)
                    ApplyFilter(item.Value, item.Key);
                this.FilterObject = _Servereq;
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError(ex.Message, ex);
            }
        }

        public void Resize(int height, int width)
        {
        }

        public void TriggerPrint()
        {
        }

        public void sendTo(string sendTo)
        {
        }

        /// <summary>
        /// A numeric column not treated as a dimension gets its own series on the first axis unless
        /// a series already uses it. If exactly one series exists beforehand and it is #333, it is
        /// first recoloured #0085C3; if exactly one series exists afterwards, it is set to #333.
        /// For example, adding a second numeric measure leaves the first series at #0085C3, while
        /// adding a dimension keeps one series and it ends at #333.
        /// </summary>
        public override DropColumn AddFactColumn(FactColumn fc, ChartDropArea DropArea, ChartAxis OnAxis = null)
        {
            DropColumn dc = base.AddFactColumn(fc, DropArea, OnAxis);
            if (dc != null)
            {
                if (Chart.Series.Count == 1)
                {
                    if (Chart.Series[0].Marks.Color.HexColor == "#333" || Chart.Series[0].Marks.Color.HexColor == "#333333")
                    {
                        Chart.Series[0].Marks.Color.HexColor = "#0085C3";
                    }
                }

                if (Chart.Series.Where(f => f.DropColumn == dc).Count() == 0)
                {
                    if (dc.Column.DataType == DataType.Numeric && !dc.TreatAsDim)
                        Chart.AddChartSeries(dc, this.Axis[0], dc.FCFriendlyName);
                }
                if (Chart.Series.Count == 1) 
                {
                    Chart.Series[0].Marks.Color.HexColor = "#333";
                }

            }
            return dc;
        }
        /// <summary>
        /// Series bound to the removed column are deleted first, matched by GUID, and then the base
        /// removal runs.
        /// </summary>
        public override bool RemoveColumn(DropColumn DroppedColumn)
        {
            Series.RemoveAll(f => f.DropColumn.GUID == DroppedColumn.GUID);
            return base.RemoveColumn(DroppedColumn);
        }

        public override void AddMappedURL()
        {
            // The key is a random number in the given range. It maps to the chart container page
            // for this ViewGuid, while PrintURL points straight at the cross-tab page.
            MappedUrl = Randomizer.GetRendomNumber(1111, 999999).ToString();
            UrlMapping.AddMapping(MappedUrl, "ChartContainer.html?basehtml=CrossTab.xhtml&chartid=" + ViewGuid.ToString());
            Property.PrintURL = "CrossTab.xhtml?id=" + ViewGuid.ToString();
        }

        public enum MethodMap
        {
            ResizeBrowserBody,
            PrintWebKit,
            SendToMethods
        }

        /// <summary>
        /// The constructed instance exists only to unregister the URL its constructor mapped; it is
        /// then replaced by a shallow copy that shares MappedUrl and collections with this view,
        /// apart from Marks, the Totals list and filters.
        /// </summary>
        public override ViewDataBase CopyClone(Guid newGuid)
        {
            CrossTabChart V = new CrossTabChart(this.CurrentWorkbook);
            UrlMapping.RemoveMappedUrl(V.MappedUrl);
            V = (CrossTabChart)this.MemberwiseClone();
            V.ViewGuid = newGuid;
            // Marks and the Totals list are copied, so changes to them on the clone do not reach
            // this view. The ChartTotal objects inside the list are still shared.
            V.Marks = (CrossTabMarks)this.Marks.Clone();
            V.Totals = new List<ChartTotal>(this.Totals);
            CopyCloneBase(V);

            foreach (var filter in this.objFilterClass)
            {
                V.objFilterClass[filter.Key] = filter.Value.CreateCopy(this.IMDDB, V.ViewGuid, filter.Key);
            }

            return V;
        }

        /// <summary>
        /// Bar, area and line targets are new workbook views; their new URL mapping is removed
        /// before CopyToDiffTypedView copies this view into them. A cross-tab target is a clone
        /// under a new GUID.
        /// </summary>
        public override ViewDataBase ConvertToView(SendToOption viewType)
        {
            ViewDataBase V = null;
            switch (viewType)
            {
                case SendToOption.BarChart:
                    V = CurrentWorkbook.AddChartView(ChartType.BarChart,"",false);
                    UrlMapping.RemoveMappedUrl(V.MappedUrl);
                    this.CopyToDiffTypedView(V);
                    break;
                case SendToOption.AreaChart:
                    V= CurrentWorkbook.AddChartView(ChartType.AreaChart, "", false);
                    UrlMapping.RemoveMappedUrl(V.MappedUrl);
                    this.CopyToDiffTypedView(V);
                    break;
                case SendToOption.LineChart:
                    V = CurrentWorkbook.AddChartView(ChartType.LineChart, "", false);
                    UrlMapping.RemoveMappedUrl(V.MappedUrl);
                    this.CopyToDiffTypedView(V);
                    break;
                case SendToOption.CrossTabChart:
                    V = this.CopyClone(Guid.NewGuid());
                    break;
            }
            // The cross-tab path already copies filters inside CopyClone. Only the other targets
            // copy them here, each recreated for the new view's GUID.
            if (viewType != SendToOption.CrossTabChart)
            {
                foreach (var filter in this.objFilterClass)
                {
                    V.objFilterClass[filter.Key] = filter.Value.CreateCopy(this.IMDDB, V.ViewGuid, filter.Key);
                }
            }
            return V;
        }

        public override List<DropColumn> GetAllDropColumns()
        {
            return base.GetAllDropColumns();
        }

        /// <summary>
        /// Cross-tab views never allow swapping axes.
        /// </summary>
        public override bool ValidateSwapAxis()
        {
            return false;
        }

        /// <summary>
        /// Copies the base style and then the cross-tab style fields. destinationChart must be a
        /// CrossTabChart, otherwise the cast throws InvalidCastException, which is rethrown.
        /// </summary>
        public override void CopyOriginalChartStyle(ChartViewBase destinationChart)
        {
            try
            {
                CrossTabChart newChart = (CrossTabChart)destinationChart;

                base.CopyOriginalChartStyle(destinationChart);

                newChart.Marks = (CrossTabMarks)Marks.Clone();
                newChart.SelectedColorPalette = SelectedColorPalette;
                newChart.Style = Style;
                newChart.STYLE = STYLE;
                newChart.StyleName = StyleName;
                newChart.StylesFilePath = StylesFilePath;
                newChart.ChartStyle = ChartStyle;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

    }
}
