/*
 * Describes a difference-from calculation: what it is relative to, at which level, and with which
 * formula. These settings are saved and restored as ChartCalculation attributes. The four static
 * decimals are a single set shared by every instance, and they are neither written to XML nor
 * copied per clone.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Model.Enums;
    using Quest.Analytics.Utils;
    using System;
    using System.Xml;

    public class DifferenceFrom : ChartCalculationBase, IComponentXML
    {
        private string m_Level;

        public static decimal PreviousValue
        {
            get;
            set;
        }

        public static decimal NextValue
        {
            get;
            set;
        }

        public static decimal FirstValue
        {
            get;
            set;
        }

        public static decimal LastValue
        {
            get;
            set;
        }

        public RelativeTo RelativeTo
        {
            get;
            set;
        }

        public DiffCalcFormula Formula
        {
            get;
            set;
        }

        public string Level
        {
            get
            {
                return m_Level;
            }
            set
            {
                m_Level = value;
            }
        }

        /// <summary>
        /// The base constructor first assigns None, then this constructor switches the type to
        /// DifferenceFrom. Formula starts at None and Level at an empty string.
        /// </summary>
        public DifferenceFrom()
        {
            CalculationType = ChartCalculationType.DifferenceFrom;
            Formula = DiffCalcFormula.None;
            Level = string.Empty;
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlElement = xDoc.CreateElement("ChartCalculation");
            xmlElement.SetAttribute("Type", CalculationType.ToString());
            xmlElement.SetAttribute("Scope", Scope.ToString());
            xmlElement.SetAttribute("RelativeTo", RelativeTo.ToString());
            xmlElement.SetAttribute("Level", Level);
            xmlElement.SetAttribute("Formula", Formula.ToString());
            return xmlElement;
        }

        /// <summary>
        /// Type, Scope, RelativeTo and Level must all be present, and a missing one throws. Formula
        /// is optional and keeps its current value when absent, which is None on a new instance.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {
            CalculationType = (ChartCalculationType)Enum.Parse(typeof(ChartCalculationType), objXmlEleComponent.Attributes["Type"].Value);
            Scope = (ChartCalculationScope)Enum.Parse(typeof(ChartCalculationScope), objXmlEleComponent.Attributes["Scope"].Value);
            RelativeTo = (RelativeTo)Enum.Parse(typeof(RelativeTo), objXmlEleComponent.Attributes["RelativeTo"].Value);
            Level = objXmlEleComponent.Attributes["Level"].Value;
            if (objXmlEleComponent.Attributes["Formula"] != null)
            {
                Formula = (DiffCalcFormula)Enum.Parse(typeof(DiffCalcFormula), objXmlEleComponent.Attributes["Formula"].Value);
            }
        }

        public override object Clone()
        {
            DifferenceFrom differenceFrom = new DifferenceFrom();
            // The settings are enums and a string, so the shallow copy holds its own values.
            differenceFrom = (DifferenceFrom)MemberwiseClone();
            return differenceFrom;
        }
    }
}
