/*
 * Holds a chart's sizing mode and custom width and height, defaulting to FitWorkArea at 0 by 0. It
 * writes and reads them as attributes of a "ChartSizing" element. Load changes only the values
 * whose attributes are present, and a value that does not parse throws.
 */
using System;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using System.Xml;

namespace Quest.Analytics.Model
{
    public partial class ChartSize : IComponentXML, ICloneable
    {
        #region Declarations

        private Int32 m_width, m_height;
        private ChartSizeOptions m_Option;

        public Int32 Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }

        public Int32 Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }

        public ChartSizeOptions Option
        {
            get
            {
                return m_Option;
            }
            set
            {
                m_Option = value;
            }
        }
        #endregion
        /// <summary>
        /// The option's enum name, the same text GetXml writes as ChartSizeOption.
        /// </summary>
        public string SizeOption
        {
            get
            {
                return m_Option.ToString();
            }
        }
        public ChartSize()
        {
            m_Option = ChartSizeOptions.FitWorkArea;
            m_height = 0;
            m_width = 0;
        }
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleChartSize = xDoc.CreateElement("ChartSizing");
            xEleChartSize.SetAttribute("ChartSizeOption", Option.ToString());
            xEleChartSize.SetAttribute("CustomHeight", Height.ToString());
            xEleChartSize.SetAttribute("CustomWidth", Width.ToString());
            return xEleChartSize;
        }
        public void Load(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent.Attributes["ChartSizeOption"] != null)
            {
                // Enum.Parse with no ignore-case flag, so the name must match an enum member's
                // case exactly.
                Option = (ChartSizeOptions)Enum.Parse(typeof(ChartSizeOptions), objXmlEleComponent.Attributes["ChartSizeOption"].Value);
            }
            if (objXmlEleComponent.Attributes["CustomHeight"] != null)
            {
                this.Height = Int32.Parse(objXmlEleComponent.Attributes["CustomHeight"].Value);
            }
            if (objXmlEleComponent.Attributes["CustomWidth"] != null)
            {
                this.Width = Int32.Parse(objXmlEleComponent.Attributes["CustomWidth"].Value);
            }
        }

        #region ICloneable Members

        /// <summary>
        /// A memberwise copy is a full copy here, because every field is a value type.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
