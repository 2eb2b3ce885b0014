/*
 * Holds the size and style of a dashboard's body area and moves them to and from XML. Style comes
 * either from a JSON style object or by copying another body. GetXml wraps the base property
 * element in a DashboardBody element, and Load reads that element's Property child back.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class DashboardBody : ContainerProperty, ICloneable
    {
        #region Members....

        public bool IsVisible { get; set; }
        #endregion

        public DashboardBody()
        {
            // A new body starts 0 wide and 30 high; the full DashboardProperties constructor then
            // replaces both values.
            Width = 0;
            Height = 30;
        }

        public override object Clone()
        {
            DashboardBody objClone = new DashboardBody();
            // MemberwiseClone makes a shallow copy, so any reference-typed members inherited from
            // the base are shared with the original.
            objClone = (DashboardBody)this.MemberwiseClone();

            return objClone;
        }

        #region Internal funtions
        public DashboardBody CopyClone()
        {
            DashboardBody objClone = new DashboardBody();
            objClone = (DashboardBody)this.MemberwiseClone();

            return objClone;
        }

        /*
         * Set Style from Style file.
         */
        public void SetStyle(JObject styleObj)
        {
            // Reads the top-level keys background_color, color, font_family and font_size. Each
            // value's text is parsed as JSON again and the result turned back into a string. A
            // missing key makes the JObject indexer return null, and the ToString call then
            // throws.
            string bgcolor = Newtonsoft.Json.JsonConvert.DeserializeObject(styleObj["background_color"].ToString()).ToString();
            string color = Newtonsoft.Json.JsonConvert.DeserializeObject(styleObj["color"].ToString()).ToString();
            string fontfamily = Newtonsoft.Json.JsonConvert.DeserializeObject(styleObj["font_family"].ToString()).ToString();
            string fontSize = Newtonsoft.Json.JsonConvert.DeserializeObject(styleObj["font_size"].ToString()).ToString();
            System.Drawing.ColorConverter colorConverter = new System.Drawing.ColorConverter();

            BackColorHex = bgcolor;
            ForeColorHex = color;
            // A px suffix is removed first, so "14px" becomes 14; any other non-numeric text makes
            // Convert.ToInt32 throw.
            FontSize = Convert.ToInt32(fontSize.Replace("px",""));
            Font = fontfamily;
        }

        public void SetStyle(DashboardBody dsBody)
        {
            BackColor = dsBody.BackColor;
            ForeColor = dsBody.ForeColor;
            BackColorHex = dsBody.BackColorHex;
            ForeColorHex = dsBody.ForeColorHex;
            FontSize = dsBody.FontSize;
            Font = dsBody.Font;
        }

        #endregion

        #region IComponentXML Members
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            try
            {
                XmlElement pElement = xDoc.CreateElement("DashboardBody");
                pElement.AppendChild(base.GetXml(xDoc));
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
                // Only the first Property child of the DashboardBody element is handed to the base
                // loader.
                XmlElement eltPropNode = (XmlElement)objXmlEleComponent.SelectSingleNode("./Property");
                base.Load(eltPropNode);                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}
