/*
 * Stores a named group of string values for a fact column and converts it to and from XML: a Group
 * element with a CDATA GroupText and one ColumnValues element per value. Loading needs the owning
 * ValueGroupFactColumn, because an IsPlacedOtherGroup attribute on the group element is stored on
 * that column. The one-argument Load and GetComponentType both throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public class StringGroup : IComponentXML, ICloneable
    {

        public string GroupName { get; set; }
        public FactColumn GroupFactColumn { get; set; }
        public List<String> ColumnValues { get; set; }

        public StringGroup()
        {
            ColumnValues = new List<string>();
        }

        /// <summary>
        /// Keeps the caller's list instance rather than copying it.
        /// </summary>
        public StringGroup(String groupName, List<string> columnValues)
        {
            GroupName = groupName;
            ColumnValues = columnValues;
        }




        public XmlElement GetXml(XmlDocument xDoc)
        {

            var eleGroup = xDoc.CreateElement("Group");

            var groupName = xDoc.CreateElement("GroupText");
            groupName.AppendChild(xDoc.CreateCDataSection(GroupName));
            eleGroup.AppendChild(groupName);

            foreach (String value in ColumnValues)
            {
                var eleValues = xDoc.CreateElement("ColumnValues");
                eleValues.SetAttribute("Value", value);
                eleGroup.AppendChild(eleValues);
            }

            return eleGroup;

        }

        public void Load(XmlElement objXmlEleGroup)
        {

            throw new NotSupportedException();

        }

        public void Load(XmlElement objXmlEleGroup, ValueGroupFactColumn vfc)
        {

            // A missing GroupText, or a first child that is not CDATA, leaves GroupName null
            // instead of throwing.
            GroupName = (objXmlEleGroup["GroupText"]?.ChildNodes[0] as XmlCDataSection)?.Value;
            if (objXmlEleGroup.HasAttribute("IsPlacedOtherGroup"))
            {
                vfc.IsPlacedOtherGroup = Convert.ToBoolean(objXmlEleGroup.Attributes["IsPlacedOtherGroup"].Value.Trim());
            }
            var valueNodes = objXmlEleGroup.SelectNodes("./ColumnValues");
            foreach (XmlNode set in valueNodes)
            {
                // Values are trimmed on load, so leading or trailing spaces written by GetXml do
                // not survive a round trip.
                ColumnValues.Add(set.Attributes["Value"].Value.Trim());
            }

        }

        /// <summary>
        /// The value list is copied, while GroupFactColumn is shared with the original.
        /// </summary>
        public object Clone()
        {
            StringGroup clone = new StringGroup();
            clone.ColumnValues.AddRange(ColumnValues);
            clone.GroupFactColumn = this.GroupFactColumn;
            clone.GroupName = this.GroupName;
            return clone;
        }

        public object GetComponentType()
        {
            throw new NotSupportedException();
        }
    }

}
