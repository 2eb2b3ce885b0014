/*
 * Describes a running-total calculation with a SummaryValues choice. It is saved and restored as
 * Type, Scope and SummaryValues attributes on a ChartCalculation element.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Utils;
    using System;
    using System.Xml;

    public class RunningTotal : ChartCalculationBase, IComponentXML
    {
        public SummaryValues SummaryValues
        {
            get;
            set;
        }

        public RunningTotal()
        {
            CalculationType = ChartCalculationType.RunningTotal;
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlElement = xDoc.CreateElement("ChartCalculation");
            XMLExtensions.setStringAttributeValue(xmlElement, "Type", CalculationType.ToString());
            XMLExtensions.setStringAttributeValue(xmlElement, "Scope", Scope.ToString());
            XMLExtensions.setStringAttributeValue(xmlElement, "SummaryValues", SummaryValues.ToString());
            return xmlElement;
        }

        /// <summary>
        /// All three attributes are required and parsed case-sensitively, and a missing one throws.
        /// Assigning CalculationType raises the base change event.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {
            CalculationType = (ChartCalculationType)Enum.Parse(typeof(ChartCalculationType), objXmlEleComponent.Attributes["Type"].Value);
            Scope = (ChartCalculationScope)Enum.Parse(typeof(ChartCalculationScope), objXmlEleComponent.Attributes["Scope"].Value);
            SummaryValues = (SummaryValues)Enum.Parse(typeof(SummaryValues), objXmlEleComponent.Attributes["SummaryValues"].Value);
        }

        public override object Clone()
        {
            RunningTotal runningTotal = new RunningTotal();
            // A shallow copy gives the clone its own settings, because they are all enum values.
            runningTotal = (RunningTotal)MemberwiseClone();
            return runningTotal;
        }
    }
}
