/*
 * Holds the value rules of a column-level validation, writes them to XML and reads them back,
 * clones them, and checks another rule set against this one. GetXml puts each rule's element under
 * a ValidateRules child of ColumnValidationRule, and Load rebuilds the list from the Rule children
 * at that same path. Clone copies each rule through its own Clone, while Copy takes over the other
 * object's list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;

namespace Quest.Analytics.Model
{
    [Serializable]
    public partial class ColumnValidation : IComponentXML, ICloneable
    {
        public List<ValueRule> ValidateRuleList { get; set; }

       

        public ColumnValidation()
        {
            this.ValidateRuleList = new List<ValueRule>();
        }
        /// <summary>
        /// IsValidateRuleChanged
        /// </summary>
        /// <param name="colValidation"></param>
        /// <returns></returns>
        public bool IsValidateRuleChanged(ColumnValidation colValidation)
        {
            // A change is reported when the counts differ or when any rule of the argument has no
            // field-by-field match in this list. The lookup runs one way only and does not count
            // duplicates: for this [A, B] and an argument of [A, A], the counts match and both A's
            // are found, so the result is false.
            bool columnValidationChanged = false;
            if (colValidation.ValidateRuleList.Count != this.ValidateRuleList.Count)
            {
                columnValidationChanged = true;
            }

            foreach (ValueRule rule in colValidation.ValidateRuleList)
            {
                var ruleExists = this.ValidateRuleList.Any(v => v.Action == rule.Action
                && v.ActionDetails == rule.ActionDetails
                && v.ColumnToUpdate == rule.ColumnToUpdate
                && v.LogFilePath == rule.LogFilePath
                && v.MaxValue == rule.MaxValue
                && v.MinValue == rule.MinValue
                && v.NewValue == rule.NewValue
                && v.SourceExprType == rule.SourceExprType
                && v.RuleString == rule.RuleString
                && v.SourceColumnExpression == rule.SourceColumnExpression
                && v.SourceValue == rule.SourceValue);

                if (!ruleExists)
                {
                    columnValidationChanged = true;
                    break;
                }

            }
            return columnValidationChanged;
        }

        /// <summary>
        /// GetXml
        /// </summary>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xnlCVR = xDoc.CreateElement("ColumnValidationRule");

            XmlElement xnlVRules = xDoc.CreateElement("ValidateRules");
            // A null list gives a ColumnValidationRule element with no ValidateRules child.
            if (this.ValidateRuleList != null)
            {
                foreach (ValueRule valRule in this.ValidateRuleList)
                {
                    xnlVRules.AppendChild(valRule.GetXml(xDoc));
                }

                xnlCVR.AppendChild(xnlVRules);
            }
            return xnlCVR;
        }
        /// <summary>
        /// Load
        /// </summary>
        /// <param name="objXmlEleComponent"></param>
        public void Load(XmlElement objXmlEleComponent)
        {
            // A null element leaves the current rules as they are. Otherwise the list is replaced,
            // so any rules held before loading are dropped.
            if (objXmlEleComponent != null)
            {
                this.ValidateRuleList = new List<ValueRule>();
                XmlNodeList xnlRules = objXmlEleComponent.SelectNodes(@"./ValidateRules/Rule");
                foreach (XmlNode xnlRule in xnlRules)
                {
                    ValueRule rule = new ValueRule();
                    rule.Load((XmlElement)xnlRule);
                    this.ValidateRuleList.Add(rule);
                }
            }

        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            ColumnValidation colValidation = new ColumnValidation();
            colValidation.ValidateRuleList = new List<ValueRule>();
            foreach (var valueRule in this.ValidateRuleList)
            {
                colValidation.ValidateRuleList.Add((ValueRule)valueRule.Clone());
            }
            return colValidation;
        }

        public void Copy(ColumnValidation newColValidation)
        {
            // Assigns the other object's list reference, so both objects then share one rule list.
            this.ValidateRuleList = newColValidation.ValidateRuleList;
        }
    }
}
