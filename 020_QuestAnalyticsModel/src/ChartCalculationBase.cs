/*
 * Base for chart calculations. It holds the calculation type and scope, raises ChartCalcChanged
 * whenever the type is assigned, and saves the type to a ChartCalculation XML element. Subclasses
 * override GetXml, Load and Clone to add their own attributes.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Utils;
    using System;
    using System.Xml;

    public class ChartCalculationBase : IComponentXML, ICloneable
    {
        private ChartCalculationType m_CalculationType;

        public ChartCalculationScope Scope
        {
            get;
            set;
        }

        public ChartCalculationType CalculationType
        {
            get
            {
                return m_CalculationType;
            }
            set
            {
                // Fires on every assignment, even when the value does not change. The
                // constructor's assignment reaches no handlers, because none can be attached yet.
                m_CalculationType = value;
                if (this.ChartCalcChanged != null)
                {
                    this.ChartCalcChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler ChartCalcChanged;

        public ChartCalculationBase()
        {
            CalculationType = ChartCalculationType.None;
        }

        public virtual XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlElement = xDoc.CreateElement("ChartCalculation");
            XMLExtensions.setStringAttributeValue(xmlElement, "Type", CalculationType.ToString());
            return xmlElement;
        }

        public virtual void Load(XmlElement objXmlEleComponent)
        {
            // The Type attribute is required and must match a member name exactly. The assignment
            // also raises ChartCalcChanged.
            CalculationType = (ChartCalculationType)Enum.Parse(typeof(ChartCalculationType), objXmlEleComponent.Attributes["Type"].Value);
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        public virtual object Clone()
        {
            ChartCalculationBase chartCalculationBase = (ChartCalculationBase)MemberwiseClone();
            // Handlers are dropped so that changes to the copy do not notify the source's
            // subscribers.
            chartCalculationBase.ChartCalcChanged = null;
            return chartCalculationBase;
        }
    }
}
