/*
 * Holds the settings of one trend line on a chart series: color, style, calculation scope,
 * algorithm option, degree, window and the columns it reads from or marks by. It is stored in two
 * ways. JSON and XmlSerializer use string and Guid mirror properties such as LineColorHex, CALCFOR
 * and the *Guid members, and skip the object-typed members. GetXml and Load write and read XML
 * attributes by hand. Setting Option also sets MovingAvgType, so every path assigns Option
 * instead. UpdateValues copies an edited line's settings; for a non-base line it finds or creates
 * a matching base line and its UnboundColumn, and drops the old base once nothing names it.
 */
using Newtonsoft.Json;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using StringExtension = Quest.Analytics.Utils.StringExtensions;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// The class represents a trend line that can be added to ChartSeries.
    /// Using CalcFor it becomes series specific or pane specific trend line.   
    /// </summary>
    public partial class TrendLine : IComponentXML, ICloneable
    {
        public Guid GUID { get; set; }
        /// <summary>
        /// Mirrors LineColor for the serializers: ToHtml gives a known name such as "Red" or a
        /// #RRGGBB string, so alpha is not carried, and FromHtml parses it back.
        /// </summary>
        public string LineColorHex { get => ColorTranslator.ToHtml(this.LineColor); set => LineColor = ColorTranslator.FromHtml(value); }
        /// <summary>
        /// Kept out of JSON and XmlSerializer output; it is written and read only as the "type"
        /// attribute by GetXml and Load.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public TrendLineInputType Type;

        /// <summary>
        /// Never set directly by this class's callers here; the Option setter derives it, so it is
        /// not serialized.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public FilterType MovingAvgType;
        private TrendOption _option;
        private bool m_overridecolor;
        private bool m_shadow;

        /// <summary>
        /// Persisted under the attribute name "OverrideColor" by GetXml and Load.
        /// </summary>
        public bool OverrrideColor
        {
            get { return m_overridecolor; }
            set { m_overridecolor = value; }
        }

        public bool Shadow
        {
            get { return m_shadow; }
            set { m_shadow = value; }
        }

        public string TrendLineStyle
        {
            get { return m_trendLineStyle; }
            set { m_trendLineStyle = value; }
        }
        /// <summary>
        /// Default style, kept when Load finds no TrendLineStyle attribute.
        /// </summary>
        private string m_trendLineStyle = "stroke-width:3px;";

        
        /// <summary>
        /// Not serialized as a Color; serializers use LineColorHex and GetXml uses the ARGB
        /// integer.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Color LineColor { get; set; }
        [JsonIgnore]
        [XmlIgnore]
        public TrendLineCalcFor CalcFor { get; set; }
        /// <summary>
        /// String mirror of CalcFor; Enum.Parse is case-sensitive and throws on null or an unknown
        /// name.
        /// </summary>
        public string CALCFOR { get => CalcFor.ToString(); set => CalcFor = (TrendLineCalcFor)Enum.Parse(typeof(TrendLineCalcFor), value); }
        public bool IsSmoothLine { get; set; }
        public int Degree { get; set; }
        public int Window { get; set; }

      
        /// <summary>
        /// Only SourceColumnGuid is persisted, so after deserialization SourceColumn stays null
        /// until it is assigned again.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public FactColumn SourceColumn { get; set; }
        public Guid SourceColumnGuid { get; set; }

        public Guid XcolumnGuid { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        public string TrendLineHeader
        {
            // Returns "" with no SourceColumn and null when its FriendlyName is null. A name
            // already containing "_TREND_LINE_" is returned unchanged. Otherwise the parsed
            // internal name gets "_" plus this GUID, and spaces become underscores. For example, a
            // parsed name "Net Sales" gives "Net_Sales_" followed by the GUID text.
            get
            {
                if (SourceColumn != null)
                {
                    if (SourceColumn.FriendlyName == null)
                        return null;
                    if (SourceColumn.FriendlyName.IndexOf("_TREND_LINE_") != -1)
                    {
                        return SourceColumn.FriendlyName;
                    }
                    else
                    {
                        return (StringExtension.parseForInternalName(SourceColumn.FriendlyName) + "_" + this.GUID.ToString()).Replace(' ', '_');
                    }
                }
                else
                    return "";
            }
        }

        public TrendOption Option
        {
            get { return _option; }
            // Besides storing the option, picks the filter: WeightedMovingAverage maps to EMA,
            // Median and Average to SMA, LinearRegression to LRMA, and any other value to SMA.
            set
            {
                _option = value;
                if (value == TrendOption.WeightedMovingAverage)
                    MovingAvgType = FilterType.EMA;
                else if (value == TrendOption.Median || value == TrendOption.Average)
                    MovingAvgType = FilterType.SMA;
                else if (value == TrendOption.LinearRegression)
                    MovingAvgType = FilterType.LRMA;
                else
                    MovingAvgType = FilterType.SMA;

            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public FactColumn MarkColumn { get; set; }
        public Guid MarkColumnGuid { get; set; }
        public string MarkValue { get; set; }
        /// <summary>
        /// Defaults to -1, which Load keeps when the element has no MarkColumnIndex attribute.
        /// </summary>
        public int MarkColumnIndex = -1;

        public Guid BaseTLGUID { get; set; }

        /// <summary>
        /// True by default; a non-base line points at its base through BaseTLGUID, which
        /// UpdateValues relies on.
        /// </summary>
        public bool IsBaseTrendline = true;

        /// <summary>
        /// Not serialized in any form, and shared with clones because Clone copies only the
        /// reference.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public System.Collections.Generic.List<FactColumn> SplitColumns = new System.Collections.Generic.List<FactColumn>();
        /// <summary>
        /// Each new line gets a fresh GUID. Assigning Option through its setter also sets
        /// MovingAvgType to SMA. MarkColumnGuid starts as Guid.Empty.
        /// </summary>
        public TrendLine()
        {
            GUID = System.Guid.NewGuid();
            LineColor = Color.Red;
            Option = TrendOption.Linear;
            CalcFor = TrendLineCalcFor.Pane;
            Degree = 2;
            Window = 2;
            IsSmoothLine = true;
            MarkColumnGuid = new Guid();
        }

        /// <summary>
        /// SourceColumnGuid takes the drop column's GUID, not the GUID of its underlying
        /// FactColumn.
        /// </summary>
        public TrendLine(DropColumn dc) : this()
        {
            this.SourceColumn = dc.Column;
            SourceColumnGuid = dc.GUID;
        }
        /// <summary>
        /// Leaves SourceColumnGuid as Guid.Empty because there is no drop column to refer to.
        /// </summary>
        public TrendLine(FactColumn fc) : this()
        {
            this.SourceColumn = fc;
            SourceColumnGuid = new Guid();
        }

        /// <summary>
        /// LineColor is written as the signed ARGB integer, so opaque red becomes -65536. MarkValue
        /// is written only when it is not null.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            var xEle = xDoc.CreateElement("TrendLine");

            xEle.SetAttribute("GUID", GUID.ToString());
            xEle.SetAttribute("LineColor", this.LineColor.ToArgb().ToString());
            xEle.SetAttribute("Option", Option.ToString());
            xEle.SetAttribute("Degree", Degree.ToString());
            xEle.SetAttribute("Window", Window.ToString());
            xEle.SetAttribute("IsSmoothLine", IsSmoothLine.ToString());
            xEle.SetAttribute("CalcFor", CalcFor.ToString());
            xEle.SetAttribute("MarkColumnGuid", MarkColumnGuid.ToString());
            xEle.SetAttribute("MarkColumnIndex", MarkColumnIndex.ToString());
            xEle.SetAttribute("IsBaseTrendline", this.IsBaseTrendline.ToString());
            xEle.SetAttribute("BaseTLGUID", BaseTLGUID.ToString());
            xEle.SetAttribute("SourceColumnGUID", this.SourceColumnGuid.ToString());
            xEle.SetAttribute("XcolumnGuid", XcolumnGuid.ToString());
            xEle.SetAttribute("OverrideColor", this.OverrrideColor.ToString());
            xEle.SetAttribute("type", this.Type.ToString());
            xEle.SetAttribute("TrendLineStyle", this.TrendLineStyle);
            xEle.SetAttribute("Shadow", this.Shadow.ToString());
            xEle.SetAttribute("type", this.Type.ToString());

            if (this.MarkValue != null)
            {
                xEle.SetAttribute("MarkValue", MarkValue);
            }

            return xEle;
        }

        /// <summary>
        /// Option, Degree and LineColor must be present, because reading .Value of a missing
        /// attribute throws. Every other attribute is optional and leaves the current value as it
        /// was. Option is assigned through its setter, so MovingAvgType follows the loaded option.
        /// </summary>
        public void Load(System.Xml.XmlElement objXmlEleComponent)
        {
            Option = (TrendOption)Enum.Parse(typeof(TrendOption), objXmlEleComponent.Attributes["Option"].Value);
            Degree = int.Parse(objXmlEleComponent.Attributes["Degree"].Value);

            if (objXmlEleComponent.Attributes["Window"] != null)
                Window = int.Parse(objXmlEleComponent.Attributes["Window"].Value);

            if (objXmlEleComponent.Attributes["IsSmoothLine"] != null)
            {
                IsSmoothLine = bool.Parse(objXmlEleComponent.Attributes["IsSmoothLine"].Value);
            }

            if (objXmlEleComponent.Attributes["CalcFor"] != null)
            {
                CalcFor = (TrendLineCalcFor)Enum.Parse(typeof(TrendLineCalcFor), objXmlEleComponent.Attributes["CalcFor"].Value);
            }

            // Parses the integer written by GetXml, so the color round-trips with its alpha.
            this.LineColor = Color.FromArgb(int.Parse(objXmlEleComponent.Attributes["LineColor"].Value));
            // Without a GUID attribute the constructor's new GUID stays.
            if (objXmlEleComponent.Attributes["GUID"] != null)
                GUID = Guid.Parse(objXmlEleComponent.Attributes["GUID"].Value);

            if (objXmlEleComponent.Attributes["MarkColumnGuid"] != null)
                MarkColumnGuid = Guid.Parse(objXmlEleComponent.Attributes["MarkColumnGuid"].Value);

            if (objXmlEleComponent.Attributes["MarkColumnIndex"] != null)
                MarkColumnIndex = Convert.ToInt32(objXmlEleComponent.Attributes["MarkColumnIndex"].Value);

            if (objXmlEleComponent.Attributes["IsBaseTrendline"] != null)
                IsBaseTrendline = Convert.ToBoolean(objXmlEleComponent.Attributes["IsBaseTrendline"].Value);

            if (objXmlEleComponent.Attributes["BaseTLGUID"] != null)
                BaseTLGUID = Guid.Parse(objXmlEleComponent.Attributes["BaseTLGUID"].Value);

            if (objXmlEleComponent.Attributes["MarkValue"] != null)
                MarkValue = objXmlEleComponent.Attributes["MarkValue"].Value;
            if (objXmlEleComponent.Attributes["OverrideColor"] != null)
                OverrrideColor = bool.Parse(objXmlEleComponent.Attributes["OverrideColor"].Value);

            if (objXmlEleComponent.Attributes["Shadow"] != null)
                Shadow = bool.Parse(objXmlEleComponent.Attributes["Shadow"].Value);

            if (objXmlEleComponent.Attributes["TrendLineStyle"] != null)
                TrendLineStyle = objXmlEleComponent.Attributes["TrendLineStyle"].Value;
            if (objXmlEleComponent.Attributes["type"] != null)
                Type = (TrendLineInputType)Enum.Parse(typeof(TrendLineInputType), objXmlEleComponent.Attributes["type"].Value);
        }



        /// <summary>
        /// MemberwiseClone leaves the clone sharing reference members such as SplitColumns.
        /// SourceColumn and MarkColumn are replaced by their own clones, so edits to those columns
        /// do not reach the original.
        /// </summary>
        public object Clone()
        {
            var clone = (TrendLine)this.MemberwiseClone();
            if (this.SourceColumn != null)
            {
                clone.SourceColumn = new FactColumn();
                clone.SourceColumn = (FactColumn)this.SourceColumn.Clone();
            }
            if (this.MarkColumn != null)
            {
                clone.MarkColumn = new FactColumn();
                clone.MarkColumn = (FactColumn)this.MarkColumn.Clone();
            }
            return clone;
        }

        /// <summary>
        /// Copies display and calculation settings from tl into this line and keeps the chart's
        /// base trend lines and unbound columns consistent. The chart lookups assume a series
        /// exists that holds tl's current base.
        /// </summary>
        public void UpdateValues(TrendLine tl, ChartViewBase chart)
        {
            TrendLine tlbase = null;

            // check if base/ trendline with similar properties exist so that new trendlines does not create unnecessary trendlines
            if (!tl.IsBaseTrendline)
                tlbase = chart.Series.Find(s => s.TrendLines.Find(t => t.GUID == tl.BaseTLGUID) != null)
                   .TrendLines.FirstOrDefault(t => t.CalcFor == tl.CalcFor && t.Option == tl.Option && t.Degree == tl.Degree && t.Window == tl.Window && t.IsBaseTrendline);


            // Assigning through CALCFOR and Option re-runs their parsing and derivation, so
            // CalcFor and MovingAvgType stay in step with tl.
            LineColor = tl.LineColor;
            CALCFOR = tl.CALCFOR;
            Degree = tl.Degree;
            Window = tl.Window;
            Option = tl.Option;
            IsSmoothLine = tl.IsSmoothLine;
            OverrrideColor = tl.OverrrideColor;
            TrendLineStyle = tl.TrendLineStyle;
            Shadow = tl.Shadow;

            //if base column will be updated first time in case of split columns
            DropColumn dc = chart.GetAllDropColumns().Find(d => d.Column.GUID == tl.MarkColumnGuid && tl.IsBaseTrendline);

            if (dc != null)
            {
                MarkColumn = dc.Column;
                chart.UnboundColumnsNew.Find(ub => ub.TrendlineInfo.GUID == this.GUID).MarkColumn = this.MarkColumn;
            }

            if (!tl.IsBaseTrendline)
            {
                // Captures the base tl names before BaseTLGUID is reassigned below, so the old
                // base can be checked for removal afterwards.
                var basetrendLine = chart.Series
                    .Find(s => s.TrendLines.Find(t => t.GUID == tl.BaseTLGUID) != null)
                    .TrendLines.FirstOrDefault(t => t.GUID == tl.BaseTLGUID);

                // With no matching base, a new one is built from the series' DropColumn with tl's
                // calculation settings and the series' next trend-line color. This line is pointed
                // at the new base, and a TrendLine-type UnboundColumn is registered to carry it.
                if (tlbase == null)
                {
                    var serieswithbasetl = chart.Series.Find(s => s.TrendLines.Find(t => t.GUID == tl.BaseTLGUID) != null);
                    var tlnew = new TrendLine(chart.Series.Find(s => s.TrendLines.Find(t => t.GUID == tl.BaseTLGUID) != null).DropColumn);
                    tlnew.CALCFOR = tl.CALCFOR;
                    tlnew.Option = tl.Option;
                    tlnew.Degree = tl.Degree;
                    tlnew.Window = tl.Window;
                    chart.Series.Find(s => s.TrendLines.Find(t => t.GUID == tl.BaseTLGUID) != null).TrendLines.Add(tlnew);
                    tlnew.LineColor = chart.Series.Find(s => s.TrendLines.Find(t => t.GUID == tl.BaseTLGUID) != null).NextTrendLineColor;
                    BaseTLGUID = tlnew.GUID;
                    UnboundColumn ubNew = new UnboundColumn(UnboundCalculationType.TrendLine, serieswithbasetl.DropColumn.Column);
                    ubNew.TrendlineInfo = tlnew;
                    ubNew.MarkColumnOnColor = serieswithbasetl.Marks.Color.DroppedColumn;
                    ubNew.DCGUID = serieswithbasetl.DropColumn.GUID.ToString();
                    chart.UnboundColumnsNew.Add(ubNew);
                }
                else
                {
                    BaseTLGUID = tlbase.GUID; //tl refers to previous basetrendline in case of existing series split columns, reassigning the BaseTLGUID
                }

                //remove unused base trendline
                if (chart.Series.Find(s => s.TrendLines.Find(t => t.GUID == tl.BaseTLGUID) != null).TrendLines.FirstOrDefault(t => t.BaseTLGUID == basetrendLine.GUID) == null)
                {
                    // The old base and its unbound column are removed only when no trend line in
                    // that series still lists it as its BaseTLGUID.
                    chart.Series.Find(s => s.TrendLines.Find(t => t.GUID == tl.BaseTLGUID) != null).TrendLines.Remove(basetrendLine);
                    chart.UnboundColumnsNew.Remove(chart.UnboundColumnsNew.Find(ub => ub.TrendlineInfo.GUID == basetrendLine.GUID));
                }
            }
        }
    }
}
