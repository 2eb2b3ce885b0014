/*
 * Holds how stacked chart segments are sorted: a sort order plus a list of custom values, which
 * can be written to and read from XML. Order exposes the same enum as a string, and GetXml and
 * Load round-trip a StackChartSorting element.
 */
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class StackChartSort : IComponentXML,ICloneable
    {
        private StackChartSortingOrder m_StackSortingOrder;
        public List<string> CustomValues { get; set; }
        public StackChartSortingOrder StackSortingOrder
        {
            get
            {
                return m_StackSortingOrder;
            }
            set
            {
                
                m_StackSortingOrder = value;
            }
        }
        public string Order
        {
            get
            {
                return m_StackSortingOrder.ToString();
            }
            set
            {
                // Parsing ignores case and accepts enum names or numeric strings. An unparsable
                // value leaves the current order unchanged.
                StackChartSortingOrder enumValue=StackChartSortingOrder.Desc;
                if (Enum.TryParse(value, true, out enumValue))
                {
                    m_StackSortingOrder = enumValue;
                }
               
                
            }
        }

        public StackChartSort()
        {
            StackSortingOrder = StackChartSortingOrder.Desc;
            CustomValues = new List<string>();
        }
        /// <summary>
        /// Writes the order as an attribute and each custom value as its own CustomValue child,
        /// keeping the list order.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleSortingOrder= xDoc.CreateElement("StackChartSorting");
            xEleSortingOrder.SetAttribute("StackSortingOrder", StackSortingOrder.ToString());
            foreach(string s in CustomValues)
            {
                XmlElement xEleCustomValue = xDoc.CreateElement("CustomValue");
                xEleCustomValue.InnerText = s;
                xEleSortingOrder.AppendChild(xEleCustomValue);
            }
            return xEleSortingOrder;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
           // Unlike Order, this parse is case-sensitive, and it throws when the attribute is
           // missing or holds an unknown name. Custom values are appended to the existing list,
           // not swapped in for it.
           StackSortingOrder= (StackChartSortingOrder)Enum.Parse(typeof(StackChartSortingOrder), objXmlEleComponent.Attributes["StackSortingOrder"].Value);
            foreach(XmlNode xn in objXmlEleComponent.SelectNodes("./CustomValue"))
            {
                CustomValues.Add(xn.InnerText);
            }
        }

        public object GetComponentType()
        {
            throw new NotSupportedException();
        }

        public object Clone()
        {
            // Shallow copy, except that the clone gets its own copy of the CustomValues list.
            StackChartSort sc = (StackChartSort)this.MemberwiseClone();
            sc.CustomValues = CustomValues == null ? null : new List<string>(CustomValues);
            return sc;
        }
    }

}
