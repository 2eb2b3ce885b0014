/*
 * Describes how one series value is drawn: its colour, optional colour class and id, trend-line
 * visibility, z-order, line style and solid fill. GetXml and Load round-trip these as attributes
 * of a MarkValue element, with the colour stored as an ARGB integer, and HexColor offers the
 * colour as hex text for serializers that skip Color. ScatterMarkValue adds x and y coordinates.
 */
using System;
using System.Drawing;
using Quest.Analytics.Utils;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class SeriesMarkValue : IComponentXML, ICloneable
    {
        public SeriesMarkValue()
        {
        }
        /// <summary>
        /// Sets only the value and colour; the other settings keep their field defaults, such as
        /// the 3px stroke and solid fill.
        /// </summary>
        public SeriesMarkValue(string Val, System.Drawing.Color MarkColor)
        {
            _value = Val;
            this.Color = MarkColor;
        }
        string _value;
        public string Value { get { return _value; } set { _value = value; } }

        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public Color Color { get { return m_color; } set { m_color = value; } }
        public string HexColor { 
            get
            {
                return ColorCodeConverter.ColorToHexString(this.m_color);
            }
            set
            {
                this.m_color = System.Drawing.ColorTranslator.FromHtml(value);
            }
        }
        public string ColorClassName { get { return m_ColorClassName; } set { m_ColorClassName = value; } }
        public string ColorID { get { return m_ColorID; } set { m_ColorID = value; } }
        public bool TrendLineVisible { get { return m_trendlinevisible; } set { m_trendlinevisible = value; } }
        /// <summary>
        /// Captures TrendLineVisible on its first read, unless a value was set before, and keeps it
        /// from then on; e.g. visible false, then a read gives false, then setting visible true
        /// still reads false here. Clone copies the captured value too.
        /// </summary>
        public bool TrendLineVisible_Original
        {
            get
            {
                if (m_showTrendLine_original == null)
                {
                    m_showTrendLine_original = this.m_trendlinevisible;
                }
                if (m_showTrendLine_original == true)
                {
                    return true;
                }
                return false;
            }
            set { m_showTrendLine_original = value; }
        }
        public int ZIndex { get { return m_zIndex; } set { m_zIndex = value; } }

        public string LineStyle { get { return m_LineStyle; } set { m_LineStyle = value; } }

        public bool IsSolidColor { get { return m_isSolidColor; } set { m_isSolidColor = value; } }



        Color m_color;
        string m_ColorClassName;
        string m_ColorID;
        /// <summary>
        /// Default CSS-style stroke, written and read verbatim as the LineStyle attribute.
        /// </summary>
        string m_LineStyle = "stroke-width:3px;";
        bool m_trendlinevisible;
        bool? m_showTrendLine_original = null;
        int m_zIndex;
        bool m_isSolidColor = true;

        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement rootEle = xDoc.CreateElement("MarkValue");
            rootEle.SetAttribute("Value", this.Value);
            rootEle.SetAttribute("Color", m_color.ToArgb().ToString());
            rootEle.SetAttribute("ZIndex", ZIndex.ToString());
            // ColorClassName and ColorID are written only when non-empty, so Load leaves them
            // unchanged when they were empty at save time.
            if (!string.IsNullOrEmpty(ColorClassName))
            {
                rootEle.SetAttribute("ColorClassName", ColorClassName);
            }
            if (!string.IsNullOrEmpty(ColorID))
            {
                rootEle.SetAttribute("ColorID", ColorID);
            }
            // The attribute is spelled TrnedLineVisible and Load reads the same spelling, so
            // renaming it on one side only would lose the setting.
            rootEle.SetAttribute("TrnedLineVisible", TrendLineVisible.ToString());
            rootEle.SetAttribute("LineStyle", LineStyle);
            rootEle.SetAttribute("SolidFill", IsSolidColor.ToString());
            return rootEle;
        }
        /// <summary>
        /// Accepts either a MarkValue element or a parent that holds one; if the parent has no
        /// MarkValue child, nothing changes. The Color and Value attributes are required and the
        /// rest are optional.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            XmlElement mvEle = null;
            if (objXmlEleComponent.Name != "MarkValue")
            {
                mvEle = objXmlEleComponent["MarkValue"]; ;
            }
            else
            {
                mvEle = objXmlEleComponent;
            }
            if (mvEle != null)
            {
                this.Color = Color.FromArgb(int.Parse(mvEle.Attributes["Color"].Value));
                this.Value = mvEle.Attributes["Value"].Value;

                if (mvEle.Attributes["TrnedLineVisible"] != null)
                {
                    this.TrendLineVisible = bool.Parse(mvEle.Attributes["TrnedLineVisible"].Value);
                }
                if (mvEle.Attributes["ZIndex"] != null)
                {
                    this.ZIndex = int.Parse(mvEle.Attributes["ZIndex"].Value);
                }
                if (mvEle.Attributes["LineStyle"] != null)
                {
                    this.LineStyle = mvEle.Attributes["LineStyle"].Value;
                }
                if (mvEle.Attributes["SolidFill"] != null)
                {
                    this.IsSolidColor = bool.Parse(mvEle.Attributes["SolidFill"].Value);
                }

                if (mvEle.Attributes["ColorClassName"] != null)
                {
                    this.ColorClassName = mvEle.Attributes["ColorClassName"].Value;
                }
                if (mvEle.Attributes["ColorID"] != null)
                {
                    this.ColorID = mvEle.Attributes["ColorID"].Value;
                }
            }
        }

        /// <summary>
        /// Not written by GetXml or read by Load, so it stays true after loading.
        /// </summary>
        public bool Show = true;

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// A memberwise copy is complete here, since all fields are strings, value types or the
        /// nullable bool.
        /// </summary>
        public object Clone()
        {
            SeriesMarkValue o = (SeriesMarkValue)this.MemberwiseClone();
            return o;
        }

    }


    /// <summary>
    /// Adds x and y coordinates, which the inherited GetXml and Load neither write nor read.
    /// </summary>
    public class ScatterMarkValue : SeriesMarkValue
    {
        public ScatterMarkValue()
        {

        }
        public double x { get; set; }
        public double y { get; set; }
    }
}
