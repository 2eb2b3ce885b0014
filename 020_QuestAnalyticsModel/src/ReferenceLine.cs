/*
 * Models a chart reference line: its type and scope, summary value or constant, line and fill
 * colours, label and visibility. Enum and Color properties are paired with upper-case string
 * properties, and several of the typed ones are skipped by the JSON and XML serializers, so those
 * serializers carry the string forms. GetXml and Load use their own RefLine element, storing
 * colours as ARGB integers and only a subset of the properties. Three subclasses differ only in
 * the RefLineType their constructors set, and ReferenceLineData pairs a series number with a
 * value.
 */
using System;
using System.Drawing;
using Quest.Analytics.Utils;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class ReferenceLineBase : ICloneable, IComponentXML
    {
        /// <summary>
        /// Defaults are a hidden gray Line over the entire table using the average, with constant
        /// 0, transparent fills, series 0 and empty label text.
        /// </summary>
        public ReferenceLineBase()
        {
            this.GUID = Guid.NewGuid();
            this.RefLineType = Model.ReferenceLineType.Line;
            this.LABELVALUE = "Reference Line";
            this.Scope = Model.ReferenceLineScope.EntireTable;
            this.SPLIT_SERIES_NO = 0;
            this.FillAboveColor = Color.Transparent;
            this.FillBelowColor = Color.Transparent;
            LABELTEXT = string.Empty;
            LABELVALUE = string.Empty;
            LineColor = Color.Gray;
            ConstValue = 0;
            IsVisible = false;
            this.SummaryValue = ReferenceLineSummaryValue.Average;
        }
        /// <summary>
        /// Set by the Scope setter; assigning SCOPE directly does not change Scope.
        /// </summary>
        public string SCOPE { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public ReferenceLineScope Scope { get { return m_Scope; } set { m_Scope = value; this.SCOPE = value.ToString(); } }

        /// <summary>
        /// Parses case-insensitively and ignores text that names no member, so assigning an unknown
        /// string keeps the current summary value.
        /// </summary>
        public string SUMMARYVALUE { get { return this.SummaryValue.ToString(); } set { ReferenceLineSummaryValue item = ReferenceLineSummaryValue.None; if (Enum.TryParse<ReferenceLineSummaryValue>(value, true, out item)) { m_SummaryValue = item; } } }
        private ReferenceLineSummaryValue m_SummaryValue = ReferenceLineSummaryValue.Average;
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public ReferenceLineSummaryValue SummaryValue { get { return m_SummaryValue; } set { m_SummaryValue = value; } }
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public ReferenceLineLabel Label { get; set; }
        public double ConstValue { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public ReferenceLineFill ColorSelected { get; set; }
        /// <summary>
        /// Kept in step by the RefLineType setter; assigning REFLINETYPE directly does not change
        /// RefLineType.
        /// </summary>
        public string REFLINETYPE { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public ReferenceLineType RefLineType { get { return m_RefLineType; } set { m_RefLineType = value; REFLINETYPE = value.ToString(); } }
        /// <summary>
        /// Any colour with alpha 0 reads as transparent instead of hex, and FromHtml turns
        /// transparent back into Color.Transparent, so the text form round-trips.
        /// </summary>
        public string FILLABOVECOLOR { get { if (m_FillAboveColor.A == 0) { return "transparent"; } return ColorCodeConverter.ColorToHexString(m_FillAboveColor); } set { m_FillAboveColor = System.Drawing.ColorTranslator.FromHtml(value); } }
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public Color FillAboveColor { get { return m_FillAboveColor; } set { m_FillAboveColor = value; } }
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public Color LineColor { get; set; }
        public string LINE_COLOR { get { return ColorCodeConverter.ColorToHexString(LineColor); } set { LineColor = System.Drawing.ColorTranslator.FromHtml(value); } }
        /// <summary>
        /// Always 2; there is no setter.
        /// </summary>
        public int LINE_WIDTH { get { return 2; } }
        public string FILLBELOWCOLOR { get { if (m_FillBelowColor.A == 0) { return "transparent"; } return ColorCodeConverter.ColorToHexString(m_FillBelowColor); } set { this.FillBelowColor = System.Drawing.ColorTranslator.FromHtml(value); } }
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public Color FillBelowColor { get { return m_FillBelowColor; } set { m_FillBelowColor = value; } }
        public Guid GUID { get; set; }
        public int SPLIT_SERIES_NO { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public string LABELVALUE { get; set; }
        public string LABELTEXT { get; set; }
        public bool IsVisible { get { return m_isVisible; } set { m_isVisible = value; } }

        /// <summary>
        /// Not written by GetXml and not copied by UpdateRefLineValue or Copy.
        /// </summary>
        public double REFLINEVALUE { get; set; }
        /// <summary>
        /// RefLineType is copied, which also sets REFLINETYPE, the string. Scope, GUID and
        /// SPLIT_SERIES_NO are not copied.
        /// </summary>
        public void UpdateRefLineValue(ReferenceLineBase refLine)
        {
            this.ColorSelected = refLine.ColorSelected;
            this.ConstValue = refLine.ConstValue;
            this.FillAboveColor = refLine.FillAboveColor;
            this.FillBelowColor = refLine.FillBelowColor;
            this.IsVisible = refLine.IsVisible;
            this.Label = refLine.Label;
            this.LABELTEXT = refLine.LABELTEXT;
            this.LABELVALUE = refLine.LABELVALUE;
            this.LineColor = refLine.LineColor;
            this.RefLineType = refLine.RefLineType;
            this.ConstValue = refLine.ConstValue;
            this.SummaryValue = refLine.SummaryValue;
        }


        bool m_isVisible = false;
        /// <summary>
        /// The clone keeps the same GUID value, and every other field is copied as it stands by
        /// MemberwiseClone.
        /// </summary>
        public object Clone()
        {
            ReferenceLineBase refLine_Base = new ReferenceLineBase();
            refLine_Base = (ReferenceLineBase)MemberwiseClone();
            refLine_Base.GUID = new Guid(GUID.ToString());
            return refLine_Base;
        }

        /// <summary>
        /// Copies the other way from UpdateRefLineValue, from this line onto o; the Scope and
        /// RefLineType setters also refresh o's SCOPE and REFLINETYPE strings.
        /// </summary>
        public void Copy(ReferenceLineBase o)
        {
            o.ColorSelected = this.ColorSelected;
            o.Label = this.Label;
            o.RefLineType = this.RefLineType;
            o.Scope = this.Scope;
            o.SummaryValue = this.SummaryValue;
        }

        ReferenceLineScope m_Scope;
        ReferenceLineType m_RefLineType;
        Color m_FillAboveColor;
        Color m_FillBelowColor;

        /// <summary>
        /// Writes colours as ARGB integers rather than the hex or transparent text of the string
        /// properties; Scope, GUID, SPLIT_SERIES_NO, LABELVALUE and REFLINEVALUE are not written.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement rootEle = xDoc.CreateElement("RefLine");
            rootEle.SetAttribute("FILLABOVECOLOR", m_FillAboveColor.ToArgb().ToString());
            rootEle.SetAttribute("FILLBELOWCOLOR", m_FillBelowColor.ToArgb().ToString());
            rootEle.SetAttribute("LINE_COLOR", LineColor.ToArgb().ToString());
            rootEle.SetAttribute("SUMMARYVALUE", this.SUMMARYVALUE);
            // ToString here and double.Parse in Load both use the current culture, so the value
            // reads back only under a culture with the same decimal separator.
            rootEle.SetAttribute("CONSTVALUE", this.ConstValue.ToString());
            rootEle.SetAttribute("REFLINETYPE", this.REFLINETYPE);
            rootEle.SetAttribute("LABELTEXT", this.LABELTEXT);
            rootEle.SetAttribute("IsVisible", IsVisible.ToString());
            return rootEle;
        }
        /// <summary>
        /// FILLABOVECOLOR, FILLBELOWCOLOR and CONSTVALUE must be present; the other attributes are
        /// optional and keep their current values when absent.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            this.FillAboveColor = Color.FromArgb(int.Parse(objXmlEleComponent.Attributes["FILLABOVECOLOR"].Value));
            this.FillBelowColor = Color.FromArgb(int.Parse(objXmlEleComponent.Attributes["FILLBELOWCOLOR"].Value));
            this.ConstValue = double.Parse(objXmlEleComponent.Attributes["CONSTVALUE"].Value);

            if (objXmlEleComponent.Attributes["LABELTEXT"] != null)
            {
                this.LABELTEXT = objXmlEleComponent.Attributes["LABELTEXT"].Value;
            }

            if (objXmlEleComponent.Attributes["SUMMARYVALUE"] != null)
            {
                // Enum.Parse is case-sensitive here and throws on an unknown name, whereas the
                // SUMMARYVALUE setter ignores one; GetXml writes the exact member name, so its own
                // output parses.
                this.SummaryValue = (ReferenceLineSummaryValue)Enum.Parse(typeof(ReferenceLineSummaryValue), objXmlEleComponent.Attributes["SUMMARYVALUE"].Value);
            }
            if (objXmlEleComponent.Attributes["REFLINETYPE"] != null)
            {
                this.RefLineType = (ReferenceLineType)Enum.Parse(typeof(ReferenceLineType), objXmlEleComponent.Attributes["REFLINETYPE"].Value);
            }
            if (objXmlEleComponent.Attributes["LINE_COLOR"] != null)
            {
                LineColor = Color.FromArgb(int.Parse(objXmlEleComponent.Attributes["LINE_COLOR"].Value));
            }
            if (objXmlEleComponent.Attributes["IsVisible"] != null)
            {
                this.IsVisible = bool.Parse(objXmlEleComponent.Attributes["IsVisible"].Value);
            }
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }
    }//End of class RefLineBase

    /// <summary>
    /// The base constructor has already set Line; setting it again also refreshes REFLINETYPE.
    /// </summary>
    public class RefLineLineType : ReferenceLineBase
    {
        public RefLineLineType()
        {
            this.RefLineType = ReferenceLineType.Line;
        }
    }

    /// <summary>
    /// Replaces the base default of Line with Band, so REFLINETYPE reads Band as well.
    /// </summary>
    public class RefLineBandType : ReferenceLineBase
    {
        public RefLineBandType()
        {
            this.RefLineType = ReferenceLineType.Band;
        }
    }
    public class RefLineDistributionType : ReferenceLineBase
    {
        public RefLineDistributionType()
        {
            this.RefLineType = ReferenceLineType.Distribution;
        }
    }
    /// <summary>
    /// Pairs a series number, matching SPLIT_SERIES_NO on ReferenceLineBase, with a decimal value.
    /// </summary>
    public class ReferenceLineData
    {
        public int SPLIT_SERIES_NO { get; set; }
        public decimal VALUE { get; set; }
    }
}
