/*
 * Describes one domain column: its properties, a lookup-table mapping, a rule-based mapping and
 * the source column's data type. GetXml writes a DomainColumn element with scalar attributes and
 * one child element per part. Load reads the children back by element name, so their order does
 * not matter. Clone deep-copies the properties and rule base.
 */
using System;
using System.Xml;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;

namespace Quest.Analytics.Model
{
    public class DomainColumn: IComponentXML, ICloneable
    {
        #region Constructor

        /// <summary>
        /// Defaults to a String column whose source expression is the source-value label in square
        /// brackets, and gives each new instance a fresh GUID.
        /// </summary>
        public DomainColumn(IIMDBInterface imdb)
        {
            Properties = new DomainColumnProperties();
            LoopupTable = new ValueMappingLookUp();
            RuleBase = new ValueMappingRuleBase();
            GUID = Guid.NewGuid();

            Properties.DataType = DataType.String.ToString();
            SourceColumnDatatype = DataType.String;
            Properties.SourceExpression = $"[{Resources.LBL_SOURCECOLUMNVALUE}]";
            IMDDB = imdb;
        }

        #endregion
        
        #region Public Properties

        /// <summary>
        /// Set only from the constructor; it is neither serialized nor copied separately by Clone.
        /// </summary>
        public IIMDBInterface IMDDB;

        public DataType SourceColumnDatatype { get; set; }
        public DomainColumnProperties Properties { get; set; }
        public ValueMappingLookUp LoopupTable { get; set; }
        public Guid GUID { get; set; }
        public ValueMappingRuleBase RuleBase { get; set; }
        public bool IsModified { get; set; }

        #endregion

        #region Public Methods

        public MappingType ValueMappingType { get; set; }
            public XmlElement GetXml(XmlDocument xDoc)
        {
            var domainColumnEle = xDoc.CreateElement("DomainColumn");

            domainColumnEle.SetAttribute("GUID", GUID.ToString());
            domainColumnEle.SetAttribute("SourceColumnDatatype", SourceColumnDatatype.ToString());
            domainColumnEle.SetAttribute("ValueMappingType", ValueMappingType.ToString());
            domainColumnEle.SetAttribute("IsModified", IsModified.ToString());

            var propertyEle = Properties.GetXml(xDoc);
            domainColumnEle.AppendChild(propertyEle);
            // Properties are always written, the lookup and rule base only when set; Load accepts
            // either of them being absent.
            if (LoopupTable != null)
            {
            var mappingTableEle = LoopupTable.GetXml(xDoc);
            domainColumnEle.AppendChild(mappingTableEle);
            }
            if (RuleBase != null)
            {
            var ruleBaseEle = RuleBase.GetXml(xDoc);
            domainColumnEle.AppendChild(ruleBaseEle);
            }
            return domainColumnEle;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            // Each attribute is optional, and a missing one leaves the current value; Enum.Parse
            // is case-sensitive and throws on a name the enum lacks.
            if (objXmlEleComponent.Attributes["GUID"] != null)
                GUID = new Guid(objXmlEleComponent.Attributes["GUID"].Value);

            if (objXmlEleComponent.Attributes["IsModified"] != null)
                IsModified = Convert.ToBoolean(objXmlEleComponent.Attributes["IsModified"].Value);
            if (objXmlEleComponent.Attributes["SourceColumnDatatype"] != null)
                SourceColumnDatatype = (DataType)Enum.Parse(typeof(DataType), objXmlEleComponent.Attributes["SourceColumnDatatype"].Value);

            if (objXmlEleComponent.Attributes["ValueMappingType"] != null)
                ValueMappingType = (MappingType)Enum.Parse(typeof(MappingType), objXmlEleComponent.Attributes["ValueMappingType"].Value);

            // The ColumnProperties child is expected to exist, unlike the two mapping elements
            // below.
            XmlNode node = objXmlEleComponent.SelectSingleNode("./ColumnProperties");
            Properties.Load((XmlElement)node);

            // RuleBase.Load appends to the existing rule list, so loading into an instance that
            // already has rules keeps the old rules as well.
            node = objXmlEleComponent.SelectSingleNode("./ValueMappingRuleBase");
            if (node != null)
                RuleBase.Load((XmlElement)node);
            node = objXmlEleComponent.SelectSingleNode("./ValueMappingLookUp");
            if (node != null)
                LoopupTable.Load((XmlElement)node);

        }

        #endregion

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        #region Interface Implementaions

        public object Clone()
        {
            // The clone shares LoopupTable and IMDDB with the original and keeps the same GUID;
            // only RuleBase and Properties are copied, and the copied rule base still holds the
            // same ValueRule objects.
            DomainColumn clone = (DomainColumn) MemberwiseClone();
            clone.RuleBase = (ValueMappingRuleBase) RuleBase.Clone();
            clone.Properties = (DomainColumnProperties) Properties.Clone();
            return clone;
        }

        #endregion
    }
}
