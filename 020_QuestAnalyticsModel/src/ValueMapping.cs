/*
 * Two ways to map source values share an abstract XML contract. One is a lookup against a key
 * column and a value column of a mapping data set. The other is a rule base that holds an ordered
 * list of ValueRule objects. Each writes one element with GetXml and restores its fields from that
 * element with Load.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quest.Analytics.Utils;
namespace Quest.Analytics.Model
{
    public abstract class ValueMaping : IComponentXML
    {
        public abstract XmlElement GetXml(XmlDocument xDoc);

        public abstract void Load(XmlElement objXmlEleComponent);

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }
    }

    public class ValueMappingLookUp : ValueMaping, ICloneable
    {
        #region Constructor

        public ValueMappingLookUp()
        {
            // MappingTableUnmappedValue is left null, unlike the four strings set here.
            SourceExpresssion = "";
            MappingDataSet = "";
            MappingTableKeyColumn = "";
            MappingTableValueColumn = "";
        }

        #endregion

        #region Public Properties
        public string SourceExpresssion { get; set; }
        public string MappingDataSet { get; set; }
        public string MappingTableKeyColumn { get; set; }
        public string MappingTableValueColumn { get; set; }
        public string MappingTableUnmappedValue { get; set; }
        #endregion

        #region Public Methods


        public override XmlElement GetXml(XmlDocument xDoc)
        {
            // Writes the five properties as attributes of a single element with no children.
            XmlElement valueMappingLookUpEle = xDoc.CreateElement("ValueMappingLookUp");
            valueMappingLookUpEle.SetAttribute("SourceExpresssion", SourceExpresssion);
            valueMappingLookUpEle.SetAttribute("MappingDataSet", MappingDataSet);
            valueMappingLookUpEle.SetAttribute("MappingTableKeyColumn", MappingTableKeyColumn);
            valueMappingLookUpEle.SetAttribute("MappingTableValueColumn", MappingTableValueColumn);
            valueMappingLookUpEle.SetAttribute("MappingTableUnmappedValue", MappingTableUnmappedValue);
            return valueMappingLookUpEle;
        }

        public override void Load(XmlElement objXmlEleComponent)
        {
            // All five attributes must be present and spelled exactly as GetXml writes them.
            SourceExpresssion = objXmlEleComponent.Attributes["SourceExpresssion"].Value;
            MappingDataSet = objXmlEleComponent.Attributes["MappingDataSet"].Value;
            MappingTableKeyColumn = objXmlEleComponent.Attributes["MappingTableKeyColumn"].Value;
            MappingTableValueColumn = objXmlEleComponent.Attributes["MappingTableValueColumn"].Value;
            MappingTableUnmappedValue = objXmlEleComponent.Attributes["MappingTableUnmappedValue"].Value;
        }

        #endregion

        #region Interface Implementaions

        public object Clone()
        {
            // Every property is a string, so the shallow copy shares nothing that can change in
            // place.
            return MemberwiseClone();
        }

        #endregion
    }

    public class ValueMappingRuleBase : ValueMaping, ICloneable
    {
        #region Constructor

        public ValueMappingRuleBase()
        {
            Rules = new List<ValueRule>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Public and mutable; GetXml and Load keep its order, with one Rule child per entry.
        /// </summary>
        public List<ValueRule> Rules;
        public string SourceExpresssion { get; set; }

        #endregion

        #region Public Methods

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement valuemappingRuleBaseEle = xDoc.CreateElement("ValueMappingRuleBase");
            valuemappingRuleBaseEle.SetAttribute("SourceExpresssion", SourceExpresssion);
            foreach (ValueRule ruleEle in Rules)
            {
                XmlElement ruleBaseEle = ruleEle.GetXml(xDoc);
                valuemappingRuleBaseEle.AppendChild(ruleBaseEle);
            }
            return valuemappingRuleBaseEle;
        }

        public override void Load(XmlElement objXmlEleComponent)
        {
            // The SourceExpresssion attribute is required, and Rule children are appended to the
            // existing list rather than replacing it.
            SourceExpresssion = objXmlEleComponent.Attributes["SourceExpresssion"].Value;
            var node = objXmlEleComponent.SelectNodes("./Rule");
            if (node == null)
                return;
            foreach (XmlNode ruleNode in node)
            {
                // Each Rule element becomes a new ValueRule that reads its own attributes.
                ValueRule rule = new ValueRule();
                rule.Load((XmlElement) ruleNode);
                Rules.Add(rule);
            }
        }

        #endregion

        #region Interface Implementaions

        public object Clone()
        {
            ValueMappingRuleBase clone = (ValueMappingRuleBase) MemberwiseClone();
            // Copies the list but not the rules: adding to or removing from the clone's list
            // leaves the original alone, while editing a shared ValueRule changes both.
            clone.Rules = new List<ValueRule>(this.Rules);
            return clone;
        }

        #endregion
    }
}
