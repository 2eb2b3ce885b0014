/*
 * Holds the size, style, HTML content and two image settings of a dashboard's header and moves
 * them to and from XML. Style, including the image settings, is read from the nested
 * dashboard_header_style JSON object. The HTML sits in an ElementContainer that Clone and
 * CopyClone replace with a clone of their own.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class DashboardHeader : ContainerProperty, ICloneable
    {
        #region Members....

        public ElementContainer HeaderHtml = new ElementContainer();
        public string SettingImage { get; set; }
        public string AddcontainerImage { get; set; }

        #endregion

        public DashboardHeader()
        {
            // Starts 30 high; the full DashboardProperties constructor overrides this with 40 when
            // it builds a new dashboard.
            Width = 0;
            Height = 30;
        }

        public override object Clone()
        {
            DashboardHeader objClone = new DashboardHeader();
            objClone = (DashboardHeader)this.MemberwiseClone();
            // MemberwiseClone would share HeaderHtml with the original, so the clone gets the
            // result of HeaderHtml.Clone() instead.
            objClone.HeaderHtml = (ElementContainer)HeaderHtml.Clone();

            return objClone;
        }

        #region Internal funtions
        public DashboardHeader CopyClone()
        {
            DashboardHeader objClone = new DashboardHeader();
            objClone = (DashboardHeader)this.MemberwiseClone();
            objClone.HeaderHtml = (ElementContainer)HeaderHtml.Clone();

            return objClone;
        }
        public void SetStyle(JObject styleObj)
        {
            // Every key read below must exist under dashboard_header_style, or the null indexer
            // result throws. font_size must be plain integer text.
            JObject header = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(styleObj["dashboard_header_style"].ToString());
            BackColorHex = Newtonsoft.Json.JsonConvert.DeserializeObject(header["backcolor"].ToString()).ToString();
            ForeColorHex = Newtonsoft.Json.JsonConvert.DeserializeObject(header["color"].ToString()).ToString();
            Font = Newtonsoft.Json.JsonConvert.DeserializeObject(header["font"].ToString()).ToString();
            FontSize = Convert.ToInt32(Newtonsoft.Json.JsonConvert.DeserializeObject(header["font_size"].ToString()).ToString());
            SettingImage = Newtonsoft.Json.JsonConvert.DeserializeObject(header["setting_image"].ToString()).ToString();
            AddcontainerImage = Newtonsoft.Json.JsonConvert.DeserializeObject(header["addcontainer_image"].ToString()).ToString();
        }
        #endregion

        #region IComponentXML Members
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            try
            {
                XmlElement pElement = xDoc.CreateElement("DashboardHeader");
                pElement.AppendChild(base.GetXml(xDoc));

                XmlElement pBodyEle = xDoc.CreateElement("HeaderHtml");
                // The two image settings are written as attributes of the DashboardHeader element
                // itself, not of the HeaderHtml child created just above.
                pElement.SetAttribute("setting_image", SettingImage);
                pElement.SetAttribute("addcontainer_image", AddcontainerImage);
                pBodyEle.AppendChild(HeaderHtml.GetXml(xDoc));
                pElement.AppendChild(pBodyEle);

                return pElement;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void Load(XmlElement objXmlEleComponent)
        {
            try
            {
                XmlElement eltPropNode = (XmlElement)objXmlEleComponent.SelectSingleNode("./Property");
                base.Load(eltPropNode);
                // The descendant search matches the path GetXml writes. When no container is
                // found, the current HeaderHtml is left as it is.
                XmlElement bodyNode = (XmlElement)objXmlEleComponent.SelectSingleNode(".//HeaderHtml/ElementContainer");
                if (bodyNode != null)
                {
                    HeaderHtml = new ElementContainer();
                    HeaderHtml.Load(bodyNode);
                }
                // Image attributes are optional. A missing one throws inside this try and is
                // swallowed, leaving the current values. If setting_image is missing,
                // addcontainer_image is not read either.
                try
                {
                    SettingImage = Convert.ToString(objXmlEleComponent.Attributes["setting_image"].Value);
                    AddcontainerImage = Convert.ToString(objXmlEleComponent.Attributes["addcontainer_image"].Value);
                }
                catch { }

               
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}
