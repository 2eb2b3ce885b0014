/*
 * Holds the size, style and HTML content of a dashboard's footer and moves them to and from XML.
 * The footer HTML lives in an ElementContainer, which cloning replaces and loading rebuilds. Style
 * comes from a nested JSON object or is copied from a DashboardBody.
 */
using Newtonsoft.Json.Linq;
using Quest.Analytics.Utils;
using System;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class DashboardFooter : ContainerProperty, ICloneable
    {
        #region Members....

        public ElementContainer FooterHtml = new ElementContainer();
        
        #endregion

        public DashboardFooter()
        {
            Width = 0;
            Height = 30;
            // Each new footer shows text made from the current date and time by toDisplayString,
            // so it carries the time the footer was created.
            FooterHtml.Html = DateTime.Now.toDisplayString(true);
        }

        public override object Clone()
        {
            DashboardFooter objClone = new DashboardFooter();
            objClone = (DashboardFooter)this.MemberwiseClone();
            // MemberwiseClone leaves FooterHtml pointing at the original's container, so it is
            // replaced with the result of FooterHtml.Clone().
            objClone.FooterHtml = (ElementContainer)FooterHtml.Clone();

            return objClone;
        }

        #region Internal funtions
        public DashboardFooter CopyClone()
        {
            DashboardFooter objClone = new DashboardFooter();
            objClone = (DashboardFooter)this.MemberwiseClone();
            objClone.FooterHtml = (ElementContainer)FooterHtml.Clone();

            return objClone;
        }
        public void SetStyle(JObject styleObj)
        {
            // Style keys come from the nested dashboard_footer_style object. font_size must be
            // plain integer text, because no px suffix is removed here, so "14px" throws a
            // FormatException.
            JObject footer = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(styleObj["dashboard_footer_style"].ToString());
            BackColorHex = Newtonsoft.Json.JsonConvert.DeserializeObject(footer["backcolor"].ToString()).ToString();
            ForeColorHex = Newtonsoft.Json.JsonConvert.DeserializeObject(footer["color"].ToString()).ToString();
            Font = Newtonsoft.Json.JsonConvert.DeserializeObject(footer["font"].ToString()).ToString();
            FontSize = Convert.ToInt32(Newtonsoft.Json.JsonConvert.DeserializeObject(footer["font_size"].ToString()).ToString());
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
                XmlElement pElement = xDoc.CreateElement("DashboardFooter");
                pElement.AppendChild(base.GetXml(xDoc));
                // Unlike the body, the footer writes its size as attributes, and Load requires
                // both Width and Height to be present.
                pElement.SetAttribute("Width", Width.ToString());
                pElement.SetAttribute("Height", Height.ToString());

                // The footer HTML is written under a child named HeaderHtml, and Load reads the
                // same .//HeaderHtml/ElementContainer path, so both names must change together.
                XmlElement pBodyEle = xDoc.CreateElement("HeaderHtml");
                pBodyEle.AppendChild(FooterHtml.GetXml(xDoc));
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
                Width = Convert.ToInt32(objXmlEleComponent.Attributes["Width"].Value);
                Height = Convert.ToInt32(objXmlEleComponent.Attributes["Height"].Value);
                XmlElement bodyNode = (XmlElement)objXmlEleComponent.SelectSingleNode(".//HeaderHtml/ElementContainer");
                // Without a stored container, the existing FooterHtml is kept, along with the text
                // set by the constructor.
                if (bodyNode != null)
                {
                    FooterHtml = new ElementContainer();
                    FooterHtml.Load(bodyNode);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}
