/*
 * Holds one chart annotation, which is an HTML fragment with a CSS string and a selector, and
 * saves it to and restores it from an Annotation XML element. GetXml writes the identifier,
 * selector and CSS as attributes and puts the HTML inside a CDATA section. Load reads that same
 * shape back. GUID and ID share one backing field, and only the ID setter swaps a blank value for
 * a fresh Guid.
 */
namespace Quest.Analytics.Model
{
    using Newtonsoft.Json;
    using Quest.Analytics.Utils;
    using System;
    using System.Xml;

    public class ChartAnnotation : IComponentXML, ICloneable
    {
        /// <summary>
        /// Backs both GUID and ID. The constructor fills it with a new Guid string, so a new
        /// annotation starts with an identifier.
        /// </summary>
        private string m_GUID;

        public string HTML
        {
            get;
            set;
        }

        /// <summary>
        /// Left out of JSON and XmlSerializer output, so those serializers carry the identifier
        /// only through ID.
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public string GUID
        {
            get
            {
                return m_GUID;
            }
            set
            {
                m_GUID = value;
            }
        }

        public string ID
        {
            get
            {
                return m_GUID;
            }
            set
            {
                // A blank or whitespace-only value, such as "  ", is replaced with a new Guid
                // string, so this setter does not leave the identifier empty.
                m_GUID = (value.Trim().Length == 0) ? Guid.NewGuid().ToString() : value;
            }
        }

        public string CSS
        {
            get;
            set;
        }

        public string Selector
        {
            get;
            set;
        }

        public ChartAnnotation()
        {
            m_GUID = Guid.NewGuid().ToString();
            CSS = string.Empty;
            HTML = string.Empty;
            Selector = string.Empty;
        }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlElement = xDoc.CreateElement("Annotation");
            xmlElement.SetAttribute("GUID", ID);
            xmlElement.SetAttribute("Selector", Selector);
            xmlElement.SetAttribute("CSS", CSS);
            XmlElement xmlElement2 = xDoc.CreateElement("HTML");
            xmlElement2.AppendChild(xDoc.CreateCDataSection(HTML));
            xmlElement.AppendChild(xmlElement2);
            return xmlElement;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            // Goes through GUID rather than ID, so a blank attribute stays blank instead of being
            // replaced. The GUID attribute must be present, while CSS and Selector keep their
            // current values when absent.
            GUID = objXmlEleComponent.Attributes["GUID"].Value;
            if (objXmlEleComponent.Attributes["CSS"] != null)
            {
                CSS = objXmlEleComponent.Attributes["CSS"].Value;
            }
            if (objXmlEleComponent.Attributes["Selector"] != null)
            {
                Selector = objXmlEleComponent.Attributes["Selector"].Value;
            }
            // Expects the HTML child element that GetXml writes, with a CDATA section as its first
            // node.
            HTML = (objXmlEleComponent["HTML"].ChildNodes[0] as XmlCDataSection).Value;
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        public object Clone()
        {
            // Every field is a string, and strings are immutable, so the shallow copy does not
            // share anything that can change.
            ChartAnnotation chartAnnotation = (ChartAnnotation)MemberwiseClone();
            return chartAnnotation;
        }
    }
}
