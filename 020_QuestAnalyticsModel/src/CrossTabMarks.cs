/*
 * Holds the display options of a cross-tab grid: grid lines and their CSS style, alternating row
 * and column colours, row and column totals, and one ConditionalFormatting per series name. GetXml
 * writes the options as attributes of a CrosstabMarks element and each format as a
 * ConditionalFormat child tagged with a Series attribute. Load reads the same names back onto an
 * instance whose constructor defaults fill in anything missing. Clone copies the options but
 * shares the format dictionary.
 */
using Quest.Analytics.Utils;
using System.Collections.Generic;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class CrossTabMarks
    {
        #region Variables

        bool m_isShowAlternateColorRow;
        bool m_IsShowAlternateColorColumn;
        bool m_isGridLines;
        /// <summary>
        /// Colour strings are stored and written exactly as given; the constructor uses "#ffffff"
        /// for the even and "#E7E7E7" for the odd rows and columns.
        /// </summary>
        public string EvenRowColor;
        public string OddRowColor;
        public string EvenColumnColor;
        public string OddColumnColor;
        bool m_showRowTotals;
        bool m_showColumnTotals;
        /// <summary>
        /// Keys are series names; each key becomes the Series attribute of the matching XML
        /// element.
        /// </summary>
        Dictionary<string, ConditionalFormatting> m_ConditionalFormats;
        #endregion
        #region Properties
        public bool IsShowAlternateColorRow
        {
            get
            {
                return m_isShowAlternateColorRow;
            }
            set
            {
                m_isShowAlternateColorRow = value;
            }
        }

        public bool IsShowAlternateColorColumn
        {
            get
            {
                return m_IsShowAlternateColorColumn;
            }
            set
            {
                m_IsShowAlternateColorColumn = value;
            }
        }

        public bool IsShowGridLines
        {
            get { return m_isGridLines; }
            set { m_isGridLines = value; }
        }
        public bool ShowRowTotals
        {
            get { return m_showRowTotals; }
            set { m_showRowTotals = value; }
        }
        public bool ShowColumnTotals
        {
            get { return m_showColumnTotals; }
            set { m_showColumnTotals = value; }
        }
        public string GridlineStyle
        {
            get;
            set;
        }
        public Dictionary<string, ConditionalFormatting> ConditionalFormats
        {
            get { return m_ConditionalFormats; }
            set { m_ConditionalFormats = value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Row striping starts on and column striping off; both totals flags start false.
        /// GridlineStyle is a CSS border value, kept and written as an opaque string.
        /// </summary>
        public CrossTabMarks()
        {
            IsShowGridLines = true;
            IsShowAlternateColorRow = true;
            IsShowAlternateColorColumn = false;
            GridlineStyle = "1px solid silver";
            ConditionalFormats = new Dictionary<string, ConditionalFormatting>();
            EvenColumnColor = "#ffffff";
            OddColumnColor = "#E7E7E7";
            OddRowColor = "#E7E7E7";
            EvenRowColor = "#ffffff";
        }
        #endregion
        #region XML
        public XmlElement GetXml(XmlDocument xDoc)
        {
            var objXmlEleRootComponent = xDoc.CreateElement("CrosstabMarks");
            objXmlEleRootComponent.SetAttribute("IsShowGridLines", this.IsShowGridLines.ToString());
            objXmlEleRootComponent.SetAttribute("IsShowAlternateColorRow", this.IsShowAlternateColorRow.ToString());
            objXmlEleRootComponent.SetAttribute("ShowColumnTotals", this.ShowColumnTotals.ToString());
            objXmlEleRootComponent.SetAttribute("ShowRowTotals", this.ShowRowTotals.ToString());
            objXmlEleRootComponent.SetAttribute("GridlineStyle", this.GridlineStyle);
            objXmlEleRootComponent.SetAttribute("IsShowAlternateColorColumn", this.IsShowAlternateColorColumn.ToString());
            objXmlEleRootComponent.SetAttribute("EvenRowColor", this.EvenRowColor);
            objXmlEleRootComponent.SetAttribute("OddRowColor", this.OddRowColor);
            objXmlEleRootComponent.SetAttribute("EvenColumnColor", this.EvenColumnColor);
            objXmlEleRootComponent.SetAttribute("OddColumnColor", this.OddColumnColor);
            

            var objXmlEleRootConditionalFormats = xDoc.CreateElement("ConditionalFormats");
            // AppendChild returns the node it added, so the Series attribute lands on the element
            // that ConditionalFormatting.GetXml just produced.
            foreach (string key in this.ConditionalFormats.Keys)
            {
                XmlElement cformat = (XmlElement)objXmlEleRootConditionalFormats
                 .AppendChild(this.ConditionalFormats[key].GetXml(xDoc));
                cformat.SetAttribute("Series", key);

            }
            // The ConditionalFormats element is written even when there are no formats, so Load
            // then replaces the dictionary with an empty one.
            objXmlEleRootComponent.AppendChild(objXmlEleRootConditionalFormats);
            return objXmlEleRootComponent;
        }

        /// <summary>
        /// Each attribute is optional and keeps its current value when absent, which for a new
        /// instance is the constructor default. Booleans must read as "true" or "false" in any
        /// letter case, or bool.Parse throws.
        /// </summary>
        public void Load(XmlElement marksComponent)
        {
            if (marksComponent.HasAttribute("IsShowGridLines"))
            {
                IsShowGridLines = bool.Parse(marksComponent.getAttributeValue("IsShowGridLines").ToString());

            }
            if (marksComponent.HasAttribute("IsShowAlternateColorRow"))
            {
                IsShowAlternateColorRow = bool.Parse(marksComponent.getAttributeValue("IsShowAlternateColorRow").ToString());

            }
            if (marksComponent.HasAttribute("ShowColumnTotals"))
            {
                ShowColumnTotals = bool.Parse(marksComponent.getAttributeValue("ShowColumnTotals").ToString());

            }
            if (marksComponent.HasAttribute("ShowRowTotals"))
            {
                ShowRowTotals = bool.Parse(marksComponent.getAttributeValue("ShowRowTotals").ToString());

            }
            if (marksComponent.HasAttribute("IsShowAlternateColorColumn"))
            {
                IsShowAlternateColorColumn = bool.Parse(marksComponent.getAttributeValue("IsShowAlternateColorColumn").ToString());

            }
            if (marksComponent.HasAttribute("EvenRowColor"))
            {
                EvenRowColor = marksComponent.getAttributeValue("EvenRowColor").ToString();
            }
            if (marksComponent.HasAttribute("OddRowColor"))
            {
                OddRowColor = marksComponent.getAttributeValue("OddRowColor").ToString();
            }
            if (marksComponent.HasAttribute("EvenColumnColor"))
            {
                EvenColumnColor = marksComponent.getAttributeValue("EvenColumnColor").ToString();
            }
            if (marksComponent.HasAttribute("OddColumnColor"))
            {
                OddColumnColor = marksComponent.getAttributeValue("OddColumnColor").ToString();
            }
            if (marksComponent.HasAttribute("GridlineStyle"))
            {
                GridlineStyle = marksComponent.getAttributeValue("GridlineStyle").ToString();
            }
            // A present ConditionalFormats element replaces the whole dictionary; when it is
            // absent, the existing dictionary stays as it was.
            if (marksComponent["ConditionalFormats"] != null)
            {
                ConditionalFormats = new Dictionary<string, ConditionalFormatting>();
                ConditionalFormatting instance = null;
                // The foreach casts every child node to XmlElement, so a comment or text node
                // among the children throws InvalidCastException.
                foreach (XmlElement child in marksComponent["ConditionalFormats"].ChildNodes)
                {
                    instance = new ConditionalFormatting();

                    // A child without a Series attribute is skipped. A repeated Series makes
                    // Dictionary.Add throw ArgumentException, ending the load with the earlier
                    // series already added.
                    if (child.HasAttribute("Series"))
                    {
                        instance.Load(child);
                        this.ConditionalFormats.Add(child.getAttributeValue("Series").ToString(), instance);
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// ConditionalFormats is copied by reference, so the clone and the original share one
        /// dictionary and its ConditionalFormatting objects: adding, removing or editing a series
        /// format in either shows in both. The other fields are bools and strings.
        /// </summary>
        public object Clone()
        {
            CrossTabMarks ctm = new CrossTabMarks();
            ctm.EvenColumnColor = this.EvenColumnColor;
            ctm.OddColumnColor = this.OddColumnColor;
            ctm.EvenRowColor = this.EvenRowColor;
            ctm.OddRowColor = this.OddRowColor;
            ctm.IsShowGridLines = this.IsShowGridLines;
            ctm.IsShowAlternateColorColumn = this.IsShowAlternateColorColumn;
            ctm.IsShowAlternateColorRow = this.IsShowAlternateColorRow;
            ctm.GridlineStyle = this.GridlineStyle;
            ctm.ConditionalFormats = this.ConditionalFormats;
            ctm.ShowColumnTotals = this.ShowColumnTotals;
            ctm.ShowRowTotals = this.ShowRowTotals;
            return ctm;
        }
    }
}
