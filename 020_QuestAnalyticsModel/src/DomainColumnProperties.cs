/*
 * Holds the editable settings of a domain column: strings, a length pair and an expression flag.
 * GetXml and Load write and read them through a ColumnProperties element. CompareTo works as an
 * equality check over every setting.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public class DomainColumnProperties : IComponentXML, ICloneable, IComparable
    {
        public DomainColumnProperties()
        {
            ColumnName = "";
            Description = "";
            SourceExpression = "";
            DataType = "";
            Mask = "";
            ErrorValue = "";
            // Key is written as Datalength and Value as DatalengthDecimal; the default pair is 5
            // and 0.
            Datalength = new KeyValuePair<int, int>(5, 0);
        }

        #region Public Properties
        public string ColumnName { get; set; }
        public string Description { get; set; }
        public string SourceExpression { get; set; }
        public string DataType { get; set; }
        public KeyValuePair<int, int> Datalength { get; set; }
        public string Mask { get; set; }
        public string ErrorValue { get; set; }
        public bool UseExpression { get; set; }

        #endregion

        #region Public Methods

        public int CompareTo(object y)
        {
            // Not an ordering: returns 0 only when all eight settings match, 1 at the first
            // difference and -1 when y is null or another type. Example: two instances that differ
            // only in Mask give 1.
            DomainColumnProperties properties = y as DomainColumnProperties;
            if (properties == null)
            {
                return -1;
            }
            if (ColumnName != properties.ColumnName)
            {
                return 1;
            }
            if (Description != properties.Description)
            {
                return 1;
            }
            if (SourceExpression != properties.SourceExpression)
            {
                return 1;
            }
            if (DataType != properties.DataType)
            {
                return 1;
            }
            if (Mask != properties.Mask)
            {
                return 1;
            }
            if (ErrorValue != properties.ErrorValue)
            {
                return 1;
            }
            if (UseExpression != properties.UseExpression)
            {
                return 1;
            }
            // KeyValuePair equality compares both Key and Value, so (10,2) and (10,0) differ.
            if (!Datalength.Equals(properties.Datalength))
            {
                return 1;
            }
            return 0;
        }

        public object Clone()
        {
            // Every member is a string, a bool or the KeyValuePair struct, so the shallow copy
            // shares nothing that changes in place.
            return MemberwiseClone();
        }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            var uicontrolEle = xDoc.CreateElement("ColumnProperties");

            uicontrolEle.SetAttribute("ColumnName", ColumnName);
            uicontrolEle.SetAttribute("Description", Description);
                // A null DataType is replaced by an empty string on the object itself, not only in
                // the output.
                if (DataType == null)
                    DataType = "";
            uicontrolEle.SetAttribute("DataType", DataType);
            uicontrolEle.SetAttribute("SourceExpression", SourceExpression);
            // The pair is split across two attributes; for (10,2) this writes Datalength "10" and
            // DatalengthDecimal "2".
            uicontrolEle.SetAttribute("Datalength", Datalength.Key.ToString());
            uicontrolEle.SetAttribute("DatalengthDecimal", Datalength.Value.ToString());
            uicontrolEle.SetAttribute("Mask", Mask);
            uicontrolEle.SetAttribute("ErrorValue", ErrorValue);
            uicontrolEle.SetAttribute("UseExpression", UseExpression.ToString());

            return uicontrolEle;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            // A missing attribute leaves the current value in place.
            if (objXmlEleComponent.Attributes["ColumnName"] != null)
                ColumnName = objXmlEleComponent.Attributes["ColumnName"].Value;
            if (objXmlEleComponent.Attributes["SourceExpression"] != null)
                SourceExpression = objXmlEleComponent.Attributes["SourceExpression"].Value;
            if (objXmlEleComponent.Attributes["Description"] != null)
                Description = objXmlEleComponent.Attributes["Description"].Value;
            if (objXmlEleComponent.Attributes["DataType"] != null)
                DataType = objXmlEleComponent.Attributes["DataType"].Value;
            // The pair is replaced only when both attributes exist; int.Parse throws on
            // non-numeric text.
            if (objXmlEleComponent.Attributes["Datalength"] != null && objXmlEleComponent.Attributes["DatalengthDecimal"] != null)
                Datalength = new KeyValuePair<int, int>(
                     int.Parse(objXmlEleComponent.Attributes["Datalength"].Value),
                    int.Parse(objXmlEleComponent.Attributes["DatalengthDecimal"].Value));
            if (objXmlEleComponent.Attributes["Mask"] != null)
                Mask = objXmlEleComponent.Attributes["Mask"].Value;
            if (objXmlEleComponent.Attributes["ErrorValue"] != null)
                ErrorValue = objXmlEleComponent.Attributes["ErrorValue"].Value;
            // Unlike the settings above, UseExpression is assigned on every load, with false
            // passed to the helper as the fallback.
            UseExpression = XMLExtensions.getBoolAttributeValue(objXmlEleComponent, "UseExpression", false);
        }

        #endregion

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }
    }
}
