/*
 * Holds a chart's display and print settings on top of the container properties and moves them to
 * and from XML. The constructor picks a default paper size, portrait orientation and an empty
 * print URL. GetXml first builds the base element, then appends the size element and writes the
 * remaining settings as attributes. Load restores the base first, then overwrites each setting
 * only when its attribute or child is present, so missing entries keep their current values. Clone
 * gives the copy its own cloned size.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model.Chart
{
    public class ChartProperty : ContainerProperty
    {
        public ChartSize Size
        {
            get => _size;
            set => _size = value;
        }

        #region Variables

        private ViewDisplayType _displayType;
        private bool m_showpanelines;
        protected ChartDisplayAxis m_DisplayAxis;
        private PaperSize m_paperSize;
        private Orientation m_orientation;
        private string m_PrintURL;
        private ChartSize _size = new ChartSize();
        /// <summary>
        /// Bottom stays in effect when loaded XML has no ShowHierarchyOn attribute.
        /// </summary>
        private Enums.showHierarchyOn m_ShowHierarchyOn = Enums.showHierarchyOn.Bottom;
        private Dictionary<string, object> _miscProperties = new Dictionary<string, object>();
        #endregion
        public ViewDisplayType DisplayType
        {
            get => _displayType;
            set => _displayType = value;
        }

        public bool ShowPaneLines
        {
            get { return m_showpanelines; }
            set { m_showpanelines = value; }
        }

        public Enums.showHierarchyOn ShowHierarchyOn
        {
            get { return m_ShowHierarchyOn; }
            set { m_ShowHierarchyOn = value; }
        }

        /// <summary>
        /// Name of the display type as text, for example "Grid" if that member is set.
        /// </summary>
        public string DY => _displayType.ToString();
        public string ExternalURL { get; set; }

        public Dictionary<string, object> MiscProperties
        {
            get => _miscProperties;
            set => _miscProperties = value;
        }

        /// <summary>
        /// Both JSON and XmlSerializer skip this member; DISPLAY_AXIS exposes it as read-only text,
        /// and GetXml writes it by hand.
        /// </summary>
        [JsonIgnore] [System.Xml.Serialization.XmlIgnore]
        public ChartDisplayAxis DisplayAxis
        {
            get { return m_DisplayAxis; }
            set { m_DisplayAxis = value; }
        }

        public string DISPLAY_AXIS
        {
            get { return m_DisplayAxis.ToString(); }
        }

        public PaperSize PageSize
        {
            get => m_paperSize;
            set => m_paperSize = value;
        }

        /// <summary>
        /// JSON holds the orientation name, such as "Portrait", rather than its number.
        /// </summary>
        [JsonConverter(typeof (StringEnumConverter))]
        public Orientation Orientation
        {
            get => m_orientation;
            set => m_orientation = value;
        }

        public string PrintURL
        {
            get => m_PrintURL;
            set => m_PrintURL = value;
        }

        public ChartProperty()
        {
            // The cast needs GetPaperSizes to return a List; an empty list leaves PageSize null.
            PageSize = ((System.Collections.Generic.List<PaperSize>)WebPrintHelper.GetPaperSizes()).FirstOrDefault();
            Orientation = Orientation.Portrait;
            PrintURL = string.Empty;
        }

        #region Save And Load Properties From XML

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            var xCompRoot = base.GetXml(xDoc);
            xCompRoot.AppendChild(Size.GetXml(xDoc));
            xCompRoot.SetAttribute("showPaneLines", ShowPaneLines.ToString());
            xCompRoot.SetAttribute("ShowHierarchyOn", ShowHierarchyOn.ToString());
            xCompRoot.SetAttribute("DisplayAxis", DisplayAxis.ToString());
            xCompRoot.SetAttribute("Orientation", Orientation.ToString());
            // PageSize must be non-null here, because its PaperName is read directly.
            xCompRoot.SetAttribute("PaperSize", PageSize.PaperName);
            return xCompRoot;
        }

        public override void Load(XmlElement objXmlEleComponent)
        {
            base.Load(objXmlEleComponent);
            // Size is replaced only when the child element exists; otherwise the current size is
            // kept.
            if (objXmlEleComponent["ChartSizing"] != null)
            {
                Size = new ChartSize();
                Size.Load(objXmlEleComponent["ChartSizing"]);
            }

            if (objXmlEleComponent.Attributes["showPaneLines"] != null)
                ShowPaneLines = bool.Parse(objXmlEleComponent.Attributes["showPaneLines"].Value);
            if (objXmlEleComponent.Attributes["ShowHierarchyOn"] != null)
                ShowHierarchyOn =
                    (Enums.showHierarchyOn) System.Enum.Parse(typeof (Enums.showHierarchyOn),
                        objXmlEleComponent.Attributes["ShowHierarchyOn"].Value);
            if (objXmlEleComponent.Attributes["DisplayAxis"] != null)
                DisplayAxis =
                    (ChartDisplayAxis) System.Enum.Parse(typeof (ChartDisplayAxis),
                        objXmlEleComponent.Attributes["DisplayAxis"].Value);
            if (objXmlEleComponent.Attributes["Orientation"] != null)
                Orientation =
                    (Orientation) System.Enum.Parse(typeof (Orientation), objXmlEleComponent.Attributes["Orientation"].Value);
            if (objXmlEleComponent.Attributes["PaperSize"] != null)
            {
                // The stored name is matched exactly against each PaperName.
                PageSize = ((System.Collections.Generic.List<PaperSize>)WebPrintHelper.GetPaperSizes())
                    .FirstOrDefault(f => f.PaperName == objXmlEleComponent.Attributes["PaperSize"].Value);
                // An unknown name falls back to the first listed size; this indexing throws when
                // the list is empty.
                if (PageSize == null)
                    PageSize = (((System.Collections.Generic.List<PaperSize>)WebPrintHelper.GetPaperSizes()) as List<PaperSize>)[0];
            }
        }

        #endregion Save And Load Properties From XML

        public override object Clone()
        {
            var objChartProperty = new ChartProperty();
            objChartProperty = (ChartProperty) MemberwiseClone();
            // The returned object comes from base.Clone, which must produce a ChartProperty for
            // this cast to succeed.
            objChartProperty = (ChartProperty)base.Clone();
            objChartProperty.Size = new ChartSize();
            // The copy gets the ChartSize returned by Size.Clone rather than a reference to this
            // instance's Size.
            objChartProperty.Size = (ChartSize) Size.Clone();

            return objChartProperty;
        }
    }
}
