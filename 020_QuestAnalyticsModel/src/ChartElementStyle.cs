/*
 * Holds the styling of one chart element (CSS text, size, selector, text orientation, HTML and
 * default-size flags) and moves it to and from XML and JSON. Enum and Guid values are exposed
 * twice. Typed properties are hidden from the JSON and XML serializers, and string mirrors (ID,
 * SELECTOR_TYPE, ORIENTATION) carry the values in serialized form; these parse leniently and keep
 * the old value on bad text. GetXml writes each property as an attribute of an ElementStyle
 * element, with the HTML as a CDATA child, and Load reads the same names back while skipping
 * absent attributes. updateCss rewrites the semicolon-separated CSS string, and Clone copies the
 * style under a new GUID.
 */
using Newtonsoft.Json;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Quest.Analytics.Model
{
    [Serializable()]
    public class ChartElementStyle : ICloneable
    {
        #region Member Variables
        /// <summary>
        /// Identity of the style. The constructor replaces this empty initial value with a new
        /// GUID, and Clone gives each copy its own.
        /// </summary>
        Guid m_guid = Guid.Empty;
        string m_css;
        int m_width;
        int m_height;
        string m_selector;
        private bool _isTemp;
        ChartElementStyleSelectorType m_selectorType;
        /// <summary>
        /// Auto stays in place whenever Load or the ORIENTATION setter meets text that is absent or
        /// not a member name.
        /// </summary>
        TextOrientation _orientation = TextOrientation.Auto;
        private bool _wordWrap;
        /// <summary>
        /// _isApply, _applySwap and both use-default flags start true, so a style loaded from XML
        /// without those attributes keeps them set.
        /// </summary>
        private bool _isApply = true;
        private string _html = string.Empty;
        private string _chartDisplayAxis = string.Empty;
        private bool _applySwap = true;
        private bool _usedefualt = true, _usedefualtheight = true;
        private int _defaultWidth, _defaultHeight;
        #endregion

        #region Properties
        /// <summary>
        /// Hidden from the JSON and XML serializers; the string ID property carries the same value
        /// in serialized form.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Guid GUID
        {
            get
            {
                return m_guid;
            }
            set { m_guid = value; }
        }

        public string ID
        {
            get { return m_guid.ToString(); }
            // Text that Guid.TryParse rejects leaves the current GUID untouched instead of
            // throwing.
            set
            {
                Guid gVal = Guid.Empty;
                if (Guid.TryParse(value, out gVal))
                {
                    // Guid.Empty is never stored through this setter. It is swapped for a freshly
                    // generated GUID, so deserializing an empty identity still yields a distinct
                    // style.
                    if (gVal == Guid.Empty)
                    {
                        m_guid = Guid.NewGuid();
                    }
                    else
                    {
                        m_guid = gVal;
                    }
                }
            }
        }
        public string CSS
        {
            get
            {
                return m_css;
            }
            set
            {
                m_css = value;
            }
        }

        public int Width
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
        public int Height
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
        public string Selector
        {
            get
            {
                return m_selector;
            }
            set
            {
                m_selector = value;
            }
        }


        public bool IsTemp
        {
            get
            {
                return _isTemp;
            }
            set
            {
                _isTemp = value;
            }
        }

        /// <summary>
        /// Typed view of the selector type, hidden from the serializers; SELECTOR_TYPE is the
        /// serialized string form.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public ChartElementStyleSelectorType SelectorType
        {
            get
            {
                return m_selectorType;
            }
            set
            {
                m_selectorType = value;
            }
        }

        public string SELECTOR_TYPE
        {
            get { return m_selectorType.ToString(); }
            set
            {
                // The initial value only satisfies the out parameter. On a parse failure
                // m_selectorType keeps its previous value, so unknown names are ignored rather
                // than thrown.
                ChartElementStyleSelectorType enVal = ChartElementStyleSelectorType.JS;
                if (Enum.TryParse(value, out enVal))
                {
                    m_selectorType = enVal;
                }
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public TextOrientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                _orientation = value;
            }
        }

        public string ORIENTATION
        {
            get { return _orientation.ToString(); }
            set
            {
                TextOrientation enVal;
                // Same lenient pattern as SELECTOR_TYPE: an unknown name leaves _orientation as it
                // was.
                if (Enum.TryParse(value, out enVal))
                {
                    _orientation = enVal;
                }
            }
        }
        public bool WordWrap
        {
            get { return _wordWrap; }
            set { _wordWrap = value; }
        }

        public bool IsApply
        {
            get { return _isApply; }
            set { _isApply = value; }
        }

        public string HTML
        {
            get
            {
                return _html;
            }
            set
            {
                _html = value;
            }
        }

        public string DisplayAxis
        {
            get { return _chartDisplayAxis; }
            set { _chartDisplayAxis = value; }
        }

        public bool ApplySwapAxis
        {
            get { return _applySwap; }
            set { _applySwap = value; }
        }

        public bool UseDefault
        {
            get
            {
                return _usedefualt;
            }
            set { _usedefualt = value; }
        }

        public bool UseDefaultHeight
        {
            get
            {
                return _usedefualtheight;
            }
            set { _usedefualtheight = value; }
        }

        public int DefaultWidth
        {
            get
            {
                return _defaultWidth;
            }
            set { _defaultWidth = value; }
        }

        public int DefaultHeight
        {
            get
            {
                return _defaultHeight;
            }
            set { _defaultHeight = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Strings start empty rather than null, so updateCss's empty check and its splitting have
        /// a value to work on. m_guid gets a new value, so every constructed style is distinct.
        /// </summary>
        public ChartElementStyle()
        {
            Selector = string.Empty;
            Width = 0;
            Height = 0;
            CSS = string.Empty;
            m_guid = Guid.NewGuid();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds an ElementStyle element on xDoc without attaching it; the caller appends it.
        /// Booleans are written as True/False and enums by name, which are the forms Load parses
        /// back.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xComponentElement = xDoc.CreateElement("ElementStyle");

            //Set Component’s Property
            xComponentElement.SetAttribute("CSS", CSS);
            xComponentElement.SetAttribute("Width", Width.ToString());
            xComponentElement.SetAttribute("Height", Height.ToString());
            xComponentElement.SetAttribute("Selector", Selector);
            xComponentElement.SetAttribute("GUID", GUID.ToString());
            xComponentElement.SetAttribute("SelectorType", SelectorType.ToString());
            xComponentElement.SetAttribute("Orientation", Orientation.ToString());
            xComponentElement.SetAttribute("WordWrap", WordWrap.ToString());
            xComponentElement.SetAttribute("IsApply", IsApply.ToString());
            xComponentElement.SetAttribute("IsTemp", IsTemp.ToString());
            xComponentElement.SetAttribute("DisplayAxis", DisplayAxis);
            xComponentElement.SetAttribute("ApplySwapAxis", ApplySwapAxis.ToString());
            xComponentElement.SetAttribute("UseDefault", UseDefault.ToString());
            xComponentElement.SetAttribute("UseDefaultHeight", UseDefaultHeight.ToString());
            xComponentElement.SetAttribute("DefaultWidth", DefaultWidth.ToString());
            xComponentElement.SetAttribute("DefaultHeight", DefaultHeight.ToString());
            // HTML goes into a CDATA child so any markup is stored as text. Load recovers it only
            // when this section is the first child.
            xComponentElement.AppendChild(xDoc.CreateCDataSection(HTML));
            return xComponentElement;
        }

        /// <summary>
        /// Applies the attributes of an ElementStyle element to the current object. An absent
        /// attribute keeps the value the property already had, so loading into a new instance
        /// leaves the constructor defaults in place.
        /// </summary>
        public void Load(XmlElement ele)
        {
            if (ele.HasAttribute("CSS"))
            {
                CSS = ele.GetAttribute("CSS");
            }
            if (ele.HasAttribute("Width"))
            {
                // Int32.Parse throws FormatException on non-numeric text. A malformed Width
                // therefore aborts the load after CSS has already been applied.
                Width = Int32.Parse(ele.GetAttribute("Width"));
            }
            if (ele.HasAttribute("Height"))
            {
                Height = Int32.Parse(ele.GetAttribute("Height"));
            }
            if (ele.HasAttribute("Selector"))
            {
                Selector = ele.GetAttribute("Selector");
            }
            if (ele.HasAttribute("GUID"))
            {
                // Unlike the ID setter, this keeps Guid.Empty as it is, and it throws on a
                // malformed string.
                GUID = new Guid(ele.GetAttribute("GUID"));
            }
            if (ele.HasAttribute("SelectorType"))
            {
                // Enum.Parse throws on an unknown name, unlike the lenient SELECTOR_TYPE setter.
                SelectorType = (ChartElementStyleSelectorType)Enum.Parse(typeof(ChartElementStyleSelectorType), ele.GetAttribute("SelectorType"));
            }
            // Orientation is read with TryParse, so a bad value is skipped. The Vertical
            // initializer never reaches the property, because the property is assigned only on
            // success.
            TextOrientation enVal = TextOrientation.Vertical;
            if (ele.Attributes["Orientation"] != null && Enum.TryParse(ele.Attributes["Orientation"].Value, out enVal))
            {
                Orientation = enVal;
            }
            if (ele.Attributes["WordWrap"] != null)
            {
                WordWrap = Boolean.Parse(ele.Attributes["WordWrap"].Value);
            }
            if (ele.Attributes["IsApply"] != null)
            {
                IsApply = Boolean.Parse(ele.Attributes["IsApply"].Value);
            }
            if (ele.Attributes["IsTemp"] != null)
            {
                IsTemp = Boolean.Parse(ele.Attributes["IsTemp"].Value);
            }
            if (ele.Attributes["DisplayAxis"] != null)
            {
                DisplayAxis = ele.Attributes["DisplayAxis"].Value;
            }
            if (ele.Attributes["ApplySwapAxis"] != null)
            {
                ApplySwapAxis = Boolean.Parse(ele.Attributes["ApplySwapAxis"].Value);
            }
            if (ele.Attributes["UseDefault"] != null)
            {
                UseDefault = Boolean.Parse(ele.Attributes["UseDefault"].Value);
            }
            if (ele.Attributes["UseDefaultHeight"] != null)
            {
                UseDefaultHeight = Boolean.Parse(ele.Attributes["UseDefaultHeight"].Value);
            }
            if (ele.Attributes["DefaultWidth"] != null)
            {
                DefaultWidth = int.Parse(ele.Attributes["DefaultWidth"].Value);
            }
            if (ele.Attributes["DefaultHeight"] != null)
            {
                DefaultHeight = int.Parse(ele.Attributes["DefaultHeight"].Value);
            }
            // HTML is restored only when the first child node is a CDATA section; whitespace or
            // any other node in first place leaves HTML unchanged.
            if (ele.ChildNodes.Count > 0 && ele.ChildNodes[0] is XmlCDataSection)
            {
                HTML = (ele.ChildNodes[0] as XmlCDataSection).Data;
            }
        }

        /// <summary>
        /// Merges cssProperties into the semicolon-separated CSS text. With empty CSS the whole
        /// dictionary is written out: for example, {color: red, width: 10px} gives
        /// "color:red;width:10px", in dictionary enumeration order.
        /// </summary>
        public void updateCss(Dictionary<string, string> cssProperties)
        {
            if (CSS == "")
            {
                string[] cssArr = new string[cssProperties.Count];
                int index = 0;
                foreach (KeyValuePair<string, string> kv in cssProperties)
                {
                    cssArr[index] = kv.Key + ":" + kv.Value;
                    index++;
                }
                CSS = string.Join(";", cssArr);
                return;
            }

            // Otherwise only declarations already present are changed, and new keys are not added.
            // For CSS "color:blue;top:0" and {color: red, left: 5} the result is
            // "color:red;top:0". Keys must match exactly, spaces included.
            string[] cssArray = CSS.Split(';');
            for (int i = 0; i < cssArray.Length; i++)
            {
                string[] keyValue = cssArray[i].Split(':');

                // An empty entry, such as the one after a trailing semicolon, is skipped and
                // written back unchanged.
                if (keyValue[0] != "" && cssProperties.ContainsKey(keyValue[0]))
                {
                    cssArray[i] = keyValue[0] + ":" + cssProperties[keyValue[0]];
                }
            }
            CSS = string.Join(";", cssArray);
        }
        /// <summary>
        /// All fields are value types or strings, so the memberwise copy is independent. The new
        /// GUID keeps the clone from sharing the original's identity.
        /// </summary>
        public object Clone()
        {
            ChartElementStyle objCloneChartElementStyle = (ChartElementStyle)this.MemberwiseClone();
            objCloneChartElementStyle.GUID = Guid.NewGuid();
            return objCloneChartElementStyle;
        }

        #endregion
    }
}
