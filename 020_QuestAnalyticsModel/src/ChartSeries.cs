/*
 * Models one data series on a chart and saves it to and loads it from an XML element. The
 * constructor ties a series to its owning ChartViewBase, and much of the state falls back to or is
 * looked up from that chart: the colour palette, the legend template, drop columns, measure
 * columns and axes. GetXml writes the series with its drop column, trend lines, marks, axis GUID
 * and stack sort. Load reverses this by resolving GUIDs against the chart, so the chart's columns
 * and axes must already exist before Load runs. The two Clone overloads copy a series within the
 * same chart or rebind it to another chart.
 */
using Newtonsoft.Json;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Quest.Analytics.Model
{
    public partial class ChartSeries : IMarksElement, IMarksComponent, IComponentXML, ICloneable
    {
        /// <summary>
        /// One generator is shared by every instance and is used only by SetSeriesColor to pick
        /// fallback colours.
        /// </summary>
        private static readonly Random random = new Random();
        #region Delclarations

        #region Basic

        private string m_seriesName;

        #endregion

        #region Options

        private bool m_visible;

        #endregion

        #region Dropped Columns

        public string SeriesName
        {
            get
            {
                return m_seriesName;
            }
            set
            {
                m_seriesName = value;
            }
        }

        private string m_seriesDbValue;

        #endregion

        #region Marking

        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
            }
        }

        private Guid _GUID;

        #endregion

        #region Ordering

        public string SeriesDBValue
        {
            get
            {
                return m_seriesDbValue;
            }
            set
            {
                m_seriesDbValue = value;
            }
        }

        private ChartMarks m_marks;

        #endregion

        #region XML Loading Saving

        public Guid GUID
        {
            get
            {
                return this._GUID;
            }
            set
            {
                this._GUID = value;
            }
        }

        public ChartMarks Marks
        {
            get
            {
                return m_marks;
            }
            set
            {
                m_marks = value;
            }
        }

        /// <summary>
        /// Reads through Marks, so Marks must not be null; the constructor always creates one.
        /// </summary>
        public string MarkShape
        {
            get
            {
                return m_marks.Shape.ToString();
            }
        }

        #endregion

        #endregion

        #region Constructors

        private string _selectedColorPalette;

        /// <summary>
        /// When no palette of the series' own is set, the chart's palette is returned, and an empty
        /// string if there is no chart. Setting null or an empty string therefore makes the series
        /// follow the chart's palette again.
        /// </summary>
        public string SelectedColorPalette
        {
            get
            {
                if (String.IsNullOrEmpty(_selectedColorPalette))
                {
                    if (this.Chart != null)
                    {
                        return Chart.SelectedColorPalette;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                else
                {
                    return _selectedColorPalette;
                }
            }
            set
            {
                _selectedColorPalette = value;
            }
        }

        /// <summary>
        /// DropColumn and OnAxis start as null on this path, so the members that read them (the
        /// DROP_COLUMN_* and AggregateType getters, OnAxisGUID, GetXml) need them set first.
        /// </summary>
        public ChartSeries(ChartViewBase ch)
            : this(ch, null, null)
        {
        }

        private DropColumn m_dropColumn;

        [JsonIgnore]
        [XmlIgnore]
        public DropColumn DropColumn
        {
            get
            {
                return this.m_dropColumn;
            }
            set
            {
                this.m_dropColumn = value;
            }
        }

        /// <summary>
        /// Needs DropColumn to be set; FACT_COLUMN_GUID and DROP_COLUMN_CalcType below also need
        /// DropColumn.Column.
        /// </summary>
        public string DROP_COLUMN_GUID
        {
            get { return this.DropColumn.GUID.ToString(); }
        }

        public string FACT_COLUMN_GUID
        {
            get { return this.DropColumn.Column.GUID.ToString(); }
        }

        public string DROP_COLUMN_CalcType
        {
            get { return this.DropColumn.Column.CalcType.ToString(); }
        }

        protected StackChartSort m_StackSortOption = new StackChartSort();

        private ChartViewBase m_Chart;

        [JsonIgnore]
        [XmlIgnore]
        public ChartViewBase Chart
        {
            get
            {
                return this.m_Chart;
            }

            set
            {
                this.m_Chart = value;
            }
        }

        /// <summary>
        /// Needs a drop column. When that column has no Column yet, the result is "Sum"; otherwise
        /// it is the column's aggregate name.
        /// </summary>
        public string AggregateType
        {
            get
            {
                if (m_dropColumn.Column == null)
                {
                    return Enums.AggregateType.Sum.ToString();
                }

                return m_dropColumn.Column.Aggregate.ToString();
            }
        }

        public StackChartSort StackSortOption
        {
            get { return m_StackSortOption; }
            set { m_StackSortOption = value; }
        }

        public string m_aggregatetype;
        private ChartAxis _onAxis;

        [JsonIgnore]
        [XmlIgnore]
        public ChartAxis OnAxis
        {
            get
            {
                return _onAxis;
            }
            set
            {
                _onAxis = value;
            }
        }
        /// <summary>
        /// Needs OnAxis to be set. GetXml reads this unconditionally.
        /// </summary>
        public string OnAxisGUID
        {
            get
            {
                return _onAxis.GUID.ToString();
            }
        }
        #endregion

        #region Properties

        private double m_MinVal;

        public double MinVal
        {
            get
            {
                return m_MinVal;
            }
            set
            {
                m_MinVal = value;
            }
        }

        private double m_MaxVal;

        public double MaxVal
        {
            get
            {
                return m_MaxVal;
            }
            set
            {
                m_MaxVal = value;
            }
        }

        public bool IS_TREND_LINE_SERIES { get; set; }

        private bool m_showTrendLine;
        public bool SHOW_TREND_LINE
        {
            get
            {
                return m_showTrendLine;
            }
            set
            {
                m_showTrendLine = value;
            }
        }

        private bool? m_showTrendLine_original;
        /// <summary>
        /// If nothing was ever assigned, the first read captures the current SHOW_TREND_LINE value
        /// and keeps it, so later changes to SHOW_TREND_LINE no longer affect the result. A stored
        /// null can only come from that first read, and any value other than true reads as false.
        /// </summary>
        public bool SHOW_TREND_LINE_ORIGINAL
        {
            get
            {
                if (!this.m_showTrendLine_original.HasValue)
                    m_showTrendLine_original = this.m_showTrendLine;

                if (m_showTrendLine_original != true)
                {
                    return false;
                }

                return true;
            }
            set
            {
                m_showTrendLine_original = value;
            }
        }

        public string RootSeriesName { get; set; }

        public string EditableSeriesName { get; set; }

        private List<TrendLine> m_TrendLines;
        public List<TrendLine> TrendLines
        {
            get { return m_TrendLines; }
            set { m_TrendLines = value; }
        }

        /// <summary>
        /// The base colour is the series mark colour when there are no trend lines, otherwise the
        /// colour of the last trend line. If any channel of the base is above 245, the step is -20
        /// instead of +20. For example, base (250, 90, 90) has R above 245, so GetLighterColor gets
        /// -20; base (40, 90, 200) gets +20.
        /// </summary>
        public System.Drawing.Color NextTrendLineColor
        {
            get
            {
                int increment = 20;
                if (TrendLines.Count == 0)
                {
                    if (Marks.Color.Color.R > 245 || Marks.Color.Color.G > 245 || Marks.Color.Color.B > 245)
                    {
                        increment = -20;
                    }
                    return ColorCodeConverter.GetLighterColor(Marks.Color.Color, increment);
                }
                else
                {
                    if (TrendLines[TrendLines.Count - 1].LineColor.R > 245 || TrendLines[TrendLines.Count - 1].LineColor.G > 245 || TrendLines[TrendLines.Count - 1].LineColor.B > 245)
                    {
                        increment = -20;
                    }
                    return ColorCodeConverter.GetLighterColor(TrendLines[TrendLines.Count - 1].LineColor, increment);
                }

            }
        }

        private bool m_IsShowLabel;
        public bool IS_SHOW_LABEL
        {
            get
            {
                return m_IsShowLabel;
            }
            set
            {
                m_IsShowLabel = value;
            }
        }

        public string Comment { get; set; }

        /// <summary>
        /// Has no field of its own: it reads and writes Legend.LegendBoxForceVisible, so Legend
        /// must be assigned before it is used.
        /// </summary>
        public bool LegendVisible
        {
            get { return Legend.LegendBoxForceVisible; }
            set { Legend.LegendBoxForceVisible = value; }
        }

        private int m_zIndex;
        public int ZIndex
        {
            get { return m_zIndex; }
            set { m_zIndex = value; }
        }

        private ChartLegend m_legend;
        public ChartLegend Legend
        {
            get { return m_legend; }
            set { m_legend = value; }
        }
        #endregion

        /// <summary>
        /// ch must not be null, because DefaultShowLabel and Legend are read from it. A new GUID is
        /// issued on every construction, and Load and Clone overwrite it when they restore an
        /// identity.
        /// </summary>
        public ChartSeries(ChartViewBase ch, DropColumn Dc, ChartAxis Axis)
        {
            Chart = ch;
            GUID = Guid.NewGuid();
            Marks = new ChartMarks(ch, false);
            Visible = true;
            IS_SHOW_LABEL = ch.DefaultShowLabel;
            IS_TREND_LINE_SERIES = false;
            m_TrendLines = new List<TrendLine>();
            RootSeriesName = String.Empty;
            Comment = String.Empty;
            SeriesDBValue = String.Empty;
            // The series gets its own copy of the chart legend, so changing this series' legend
            // leaves the chart's legend alone.
            Legend = (ChartLegend)ch.Legend.Clone();
            // Must come after the Legend assignment, because this setter writes into Legend.
            LegendVisible = true;
            DropColumn = Dc;
            OnAxis = Axis;
        }

        #region XML

        /// <summary>
        /// Writes the series as one "ChartSeries" element, with scalar settings as attributes and
        /// drop column, trend lines, marks and stack sort as child elements. OnAxis must be set.
        /// SelectedColorPalette writes the effective value, which may be inherited from the chart;
        /// after a load that name is stored on the series itself.
        /// </summary>
        public System.Xml.XmlElement GetXml(System.Xml.XmlDocument xDoc)
        {
            System.Xml.XmlElement xEleSeries = xDoc.CreateElement("ChartSeries");
            xEleSeries.SetAttribute("SeriesName", SeriesName);
            xEleSeries.SetAttribute("RootSeriesName", RootSeriesName);
            xEleSeries.SetAttribute("EditableSeriesName", EditableSeriesName);
            xEleSeries.SetAttribute("SeriesDBValue", SeriesDBValue);
            xEleSeries.SetAttribute("Visible", Visible.ToString());
            xEleSeries.SetAttribute("SHOW_TREND_LINE", SHOW_TREND_LINE.ToString());
            xEleSeries.SetAttribute("ZIndex", ZIndex.ToString());
            xEleSeries.SetAttribute("GUID", GUID.ToString());
            // A drop column without a Column still records its GUID, so Load can look it up among
            // the chart's columns even though no child element was written.
            if (this.DropColumn != null)
            {
                if (this.DropColumn.Column != null)
                {
                    xEleSeries.AppendChild(this.DropColumn.GetXml(xDoc));
                }
                xEleSeries.SetAttribute("DropColumnGUID", this.DropColumn.GUID.ToString());
            }
            xEleSeries.SetAttribute("LegendVisible", LegendVisible.ToString());
            XmlElement xEleTrendLinesXML = xDoc.CreateElement("TrendLines");
            foreach (TrendLine objTrendLine in TrendLines)
            {
                xEleTrendLinesXML.AppendChild(objTrendLine.GetXml(xDoc));
            }
            xEleSeries.AppendChild(xEleTrendLinesXML);
            xEleSeries.AppendChild(Marks.GetXml(xDoc));
            xEleSeries.SetAttribute("OnAxisGUID", this.OnAxisGUID);
            xEleSeries.SetAttribute("SelectedColorPalette", SelectedColorPalette);
            if (StackSortOption != null)
            {
                xEleSeries.AppendChild(StackSortOption.GetXml(xDoc));
            }
            return xEleSeries;
        }

        /// <summary>
        /// Accepts either the "ChartSeries" element itself or a parent that contains one. The
        /// chart's drop columns, measure columns and axes must already be loaded, because the
        /// series links to them by GUID. Attributes that are missing keep their current or
        /// constructor values.
        /// </summary>
        public void Load(System.Xml.XmlElement objXmlEleComponent)
        {
            ChartViewBase xFactChart = Chart;
            XmlElement xEleSeries = objXmlEleComponent;
            if (objXmlEleComponent.Name != "ChartSeries")
            {
                xEleSeries = objXmlEleComponent["ChartSeries"];
            }
            // SeriesName and SeriesDBValue must be present; most other attributes are optional and
            // checked for null first.
            SeriesName = xEleSeries.Attributes["SeriesName"].Value;
            SeriesDBValue = xEleSeries.Attributes["SeriesDBValue"].Value;
            if (xEleSeries.Attributes["Visible"] != null)
            {
                Visible = Boolean.Parse(xEleSeries.Attributes["Visible"].Value);
            }
            if (xEleSeries.Attributes["RootSeriesName"] != null)
            {
                RootSeriesName = xEleSeries.Attributes["RootSeriesName"].Value;
            }
            if (xEleSeries.Attributes["EditableSeriesName"] != null)
            {
                EditableSeriesName = xEleSeries.Attributes["EditableSeriesName"].Value;
            }
            if (xEleSeries.Attributes["LegendVisible"] != null)
            {
                LegendVisible = Boolean.Parse(xEleSeries.Attributes["LegendVisible"].Value);
            }
            if (xEleSeries.Attributes["ZIndex"] != null)
            {
                ZIndex = Int32.Parse(xEleSeries.Attributes["ZIndex"].Value);
            }
            DropColumn objDropColumn = null;
            // The GUID is first matched against all of the chart's drop columns, where at most one
            // match is expected. If none is found, it is matched against the keys of the chart's
            // measure columns. When nothing matches, the series ends up with a null DropColumn.
            if (xEleSeries.Attributes["DropColumnGUID"] != null)
            {
                string strDropColumnGUID = xEleSeries.Attributes["DropColumnGUID"].Value;
                if (objDropColumn == null)
                {
                    objDropColumn = xFactChart.GetAllDropColumns().SingleOrDefault(f => f.GUID.ToString() == strDropColumnGUID);
                }
                if (objDropColumn == null)
                {
                    objDropColumn = this.Chart.MeasureColumns.FirstOrDefault(f => f.Key.GUID.ToString() == xEleSeries.Attributes["DropColumnGUID"].Value).Key;
                }
            }
            if (xEleSeries.Attributes["SHOW_TREND_LINE"] != null)
            {
                SHOW_TREND_LINE = Boolean.Parse(xEleSeries.Attributes["SHOW_TREND_LINE"].Value);
            }
            if (xEleSeries.Attributes["SelectedColorPalette"] != null)
            {
                this.SelectedColorPalette = xEleSeries.Attributes["SelectedColorPalette"].Value;
            }
            // Each trend line needs a SourceColumnGUID attribute. Its source column is taken from
            // the first measure column with that GUID. Only when no measure column matches and the
            // series' drop column is an unbound grid column does the drop column's own column
            // become the source.
            if (xEleSeries["TrendLines"] != null)
            {
                foreach (XmlElement xEleTrendLine in xEleSeries["TrendLines"])
                {
                    TrendLine objTrendLine = new TrendLine();
                    objTrendLine.Load(xEleTrendLine);
                    Guid sourColGuid = Guid.Parse(xEleTrendLine.Attributes["SourceColumnGUID"].Value);
                    var groupedByboundColumns = xFactChart.MeasureColumns.Where(c => c.Key.GUID == sourColGuid);
                    if (groupedByboundColumns.Count() > 0)
                    {
                        objTrendLine.SourceColumn = groupedByboundColumns.ElementAt(0).Key.Column;
                        objTrendLine.SourceColumnGuid = sourColGuid;
                    }
                    else if (objDropColumn != null && objDropColumn.Column.CalcType == CalculationTypes.UnboundGridColumn)
                    {
                        objTrendLine.SourceColumn = objDropColumn.Column;
                    }
                    TrendLines.Add(objTrendLine);
                }
            }
            // OnAxisGUID must be present. It is matched against the chart's primary axes first,
            // then against each axis's DUAL_AXIS.
            this.OnAxis = Chart.Axis.FirstOrDefault(a => a.GUID.ToString() == xEleSeries.Attributes["OnAxisGUID"].Value);
            if (this.OnAxis == null)
            {
                // when loading old chart with on secondary axis
                var axis = (from a in Chart.Axis where a.DUAL_AXIS.GUID.ToString() == xEleSeries.Attributes["OnAxisGUID"].Value select a).FirstOrDefault();
                if (axis != null)
                {
                    this.OnAxis = axis.DUAL_AXIS;
                }
            }

            // Without a GUID attribute the series keeps the new GUID issued by the constructor.
            if (xEleSeries.Attributes["GUID"] != null)
                GUID = Guid.Parse(xEleSeries.Attributes["GUID"].Value);
            // The drop column is assigned only now, after the trend lines have read the local
            // lookup result.
            this.DropColumn = objDropColumn;
            // Receives the element originally passed in, not the resolved "ChartSeries" element,
            // so when a parent was passed the marks load from that parent.
            this.Marks.Load(objXmlEleComponent);
            // The existing sort option is replaced only when the XML carries one.
            if (xEleSeries["StackChartSorting"] != null)
            {
                StackSortOption = new StackChartSort();
                StackSortOption.Load(xEleSeries["StackChartSorting"]);
            }
        }

        #endregion

        /// <summary>
        /// Picks the palette colour at the index equal to the current series count. For example,
        /// with a 10-colour palette and 3 series, the result is colour index 3. Once the palette
        /// runs out, a random colour with each channel in 100–249 is drawn.
        /// </summary>
        public static Color SetSeriesColor(ChartViewBase Chart)
        {
            Color objColor = Color.SteelBlue;
            List<Color> ColorList = ColorPalettes.GetColorPalette(Chart.SelectedColorPalette, Chart.ColorPaletteFilePath).PaletteColor.Select(p => p.Value).ToList();
            if (Chart.Series.Count < ColorList.Count)
            {
                objColor = ColorList[Chart.Series.Count];
            }
            else
            {
                objColor = Color.FromArgb(random.Next(100, 250), random.Next(100, 250), random.Next(100, 250));
            }
            // If any existing series already uses the chosen colour, one new random colour is
            // drawn and the search stops.
            foreach (ChartSeries objChartSeries in Chart.Series)
            {
                if (objChartSeries.Marks.Color.Color == objColor)
                {
                    objColor = Color.FromArgb(random.Next(100, 250), random.Next(100, 250), random.Next(100, 250));
                    break;
                }
            }
            return objColor;
        }

        /// <summary>
        /// Builds a series name from the column's friendly name. counter starts at the number of
        /// non-trend-line series whose trimmed name equals that friendly name, ignoring case. For
        /// example, with one "Sales" series, the candidate is "Sales1". Returns an empty string
        /// when objDropColumn is null.
        /// </summary>
        public static String GetSeriesName(DropColumn objDropColumn)
        {
            Func<ChartSeries, bool> IndexOf = null;
            string strSeriesName = string.Empty;
            if (objDropColumn != null)
            {
                int counter = objDropColumn.Chart.Series.Where(f => f.SeriesName.Trim().ToUpper() == objDropColumn.Column.FriendlyName.Trim().ToUpper() && !f.IS_TREND_LINE_SERIES).Count();
                // The loop condition's delegate is cached in IndexOf but reads strSeriesName
                // through the closure, so each pass tests the latest candidate. The loop keeps
                // incrementing while any series name contains the candidate followed by "(".
                do
                {
                    if (counter == 0)
                    {
                        strSeriesName = objDropColumn.Column.FriendlyName;
                    }
                    else
                    {
                        strSeriesName = objDropColumn.Column.FriendlyName + counter;
                    }
                    counter++;
                }
                while (objDropColumn.Chart.Series.Where(IndexOf ?? (IndexOf = new Func<ChartSeries, bool>(f => f.SeriesName.IndexOf(strSeriesName + "(") != -1))).Count() != 0);
            }
            // Apostrophes in the result are replaced with spaces.
            return strSeriesName.Replace('\'', ' ');
        }

        #region ICloneable Members

        /// <summary>
        /// Built through the constructor with the same chart, then given this series' GUID, so the
        /// copy keeps the same identity. Marks and trend lines are cloned, and DropColumn is shared
        /// by reference. OnAxis, Visible, ZIndex, StackSortOption, SHOW_TREND_LINE and the series'
        /// own palette keep the constructor defaults, and the legend is a fresh copy of the
        /// chart's.
        /// </summary>
        public object Clone()
        {
            ChartSeries objChartSeries = new ChartSeries(this.Chart);
            objChartSeries.GUID = GUID;
            objChartSeries.Marks = (ChartMarks)Marks.Clone();
            objChartSeries.SeriesName = SeriesName;
            objChartSeries.SeriesDBValue = SeriesDBValue;
            objChartSeries.DropColumn = this.DropColumn;
            objChartSeries.LegendVisible = LegendVisible;
            objChartSeries.TrendLines.Clear();
            objChartSeries.EditableSeriesName = EditableSeriesName;
            objChartSeries.RootSeriesName = RootSeriesName;
            foreach (TrendLine objTrendLine in TrendLines)
            {
                objChartSeries.TrendLines.Add((TrendLine)objTrendLine.Clone());
            }
            return objChartSeries;
        }

        /// <summary>
        /// Rebinds a copy to another chart: marks are cloned for that chart, and the drop column
        /// and axis are found there by GUID. This series' DropColumn and OnAxis must not be null.
        /// The copy's legend still comes from the original chart, because the parameterless Clone
        /// builds it before Chart is reassigned.
        /// </summary>
        public object Clone(ChartViewBase Chart)
        {
            ChartSeries objChartSeries = (ChartSeries)Clone();

            objChartSeries.Marks = (ChartMarks)Marks.Clone(Chart);
            objChartSeries.SeriesName = SeriesName;
            objChartSeries.SeriesDBValue = SeriesDBValue;
            // If the target chart has no drop column with this GUID, the copy's DropColumn is
            // null; otherwise it is a clone bound to the target chart.
            objChartSeries.DropColumn = Chart.GetAllDropColumns().FirstOrDefault(f => f.GUID == this.DropColumn.GUID);
            if (objChartSeries.DropColumn != null)
            {
                objChartSeries.DropColumn = (DropColumn)objChartSeries.DropColumn.Clone(Chart);
            }
            objChartSeries.Chart = Chart;
            objChartSeries.TrendLines.Clear();
            objChartSeries.SHOW_TREND_LINE = this.SHOW_TREND_LINE;
            foreach (TrendLine objTrendLine in TrendLines)
            {
                objChartSeries.TrendLines.Add((TrendLine)objTrendLine.Clone());
            }
            // A primary axis with the same GUID wins. Otherwise the matching DUAL_AXIS of a target
            // axis is used, and OnAxis becomes null if neither exists.
            var objAxes = Chart.Axis.FirstOrDefault(f => f.GUID == OnAxis.GUID);
            if (objAxes == null && Chart.Axis.Any(f => f.DUAL_AXIS.GUID == OnAxis.GUID))
            {
                objAxes = Chart.Axis.FirstOrDefault(f => f.DUAL_AXIS.GUID == OnAxis.GUID).DUAL_AXIS;
            }
            objChartSeries.OnAxis = objAxes;
            return objChartSeries;
        }

        /// <summary>
        /// Sets the series palette, takes the chart's next available colour for it, and records
        /// that colour's palette key as ColorID. The key lookup has no break, so the last matching
        /// entry wins, and ColorID is left unchanged when nothing matches. The point marker then
        /// mirrors the main colour, name and ID.
        /// </summary>
        public void UpdateSelectedColorPalette(ChartViewBase ch, string selectedColorPalette)
        {
            this.SelectedColorPalette = selectedColorPalette;
            this.Marks.Color.Color = ch.getNextAvailableColor(selectedColorPalette, this);
            this.Marks.Color.ColorClassName = SelectedColorPalette;
            var colorPalette = ColorPalettes.GetAllColorPalette(ch.ColorPaletteFilePath)[SelectedColorPalette];
            foreach (var item in colorPalette.PaletteColor)
            {
                if (item.Value == this.Marks.Color.Color)
                {
                    this.Marks.Color.ColorID = item.Key;
                }
            }
            this.Marks.Point.Color.Color = this.Marks.Color.Color;
            this.Marks.Point.Color.ColorClassName = this.Marks.Color.ColorClassName;
            this.Marks.Point.Color.ColorID = this.Marks.Color.ColorID;
            // When colour is driven by a dropped column, each mark value gets its own next
            // available colour. Shown values come first; OrderBy is stable, so the existing order
            // is kept within each group. Unlike the main colour, a value whose colour is not in
            // the palette gets a null ColorID.
            if (this.Marks.Color.DroppedColumn != null)
            {
                var values = this.Marks.Color.MarkValues.OrderBy(f => f.Show ? 0 : 1).ToList();
                foreach (var item in values)
                {
                    item.Color = ch.getNextAvailableColor(selectedColorPalette, this);
                    item.ColorClassName = selectedColorPalette;
                    var colorPalette1 = ColorPalettes.GetAllColorPalette(ch.ColorPaletteFilePath)[selectedColorPalette];
                    bool IdFound = false;
                    foreach (var item1 in colorPalette1.PaletteColor)
                    {
                        if (item1.Value == item.Color)
                        {
                            item.ColorID = item1.Key;
                            IdFound = true;
                            break;
                        }
                    }
                    if (!IdFound)
                    {
                        item.ColorID = null;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Replaces this series' mark values and main colour with clones and copies from source.
        /// Each cloned value takes this series' own stroke style and solid-colour flag, not the
        /// source's.
        /// </summary>
        public void CopyMarkValuesFromSeries(ChartSeries source)
        {
            this.Marks.Color.MarkValues.Clear();
            this.Marks.Color.Color = source.Marks.Color.Color;
            this.Marks.Color.ColorID = source.Marks.Color.ColorID;
            this.Marks.Color.ColorClassName = source.Marks.Color.ColorClassName;

            foreach (SeriesMarkValue markValue in source.Marks.Color.MarkValues)
            {
                SeriesMarkValue markValueClone = (SeriesMarkValue)markValue.Clone();
                markValueClone.LineStyle = this.Marks.StrokeStyle;
                markValueClone.IsSolidColor = this.Marks.Color.IsSolidColor;
                this.Marks.Color.MarkValues.Add(markValueClone);
            }
        }
    }
}
