/*
 * Holds a row validation setup: a list of value rules, the columns to update, a log path and two
 * duplicate-row flags. IsRowValidationRulesChanged compares two setups to decide whether an auto
 * save is needed. GetXml and Load persist the column list, log path and flags; the rule list is
 * not part of that XML. Clone makes independent copies of both lists, while Copy makes this
 * instance share the other instance's lists.
 */
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class RowValidation:IComponentXML,ICloneable
    {
        public List<ValueRule> ValidateRuleList { get; set; }
        public List<string> ColumnsToUpdate { get; set; }
        public string LogFilePath { get; set; }

        public bool DeleteDuplicateRowsChecked { get; set; }

        public bool LogDuplicateRowsChecked { get; set; }

        public RowValidation()
        {
            ColumnsToUpdate = new List<string>();
            ValidateRuleList = new List<ValueRule>();
        }

        /// <summary>
        /// Checks whether rules are changed for auto save or not
        /// </summary>
        /// <param name="rowValidation"> rowValidation instance to compare with</param>
        public bool IsRowValidationRulesChanged(RowValidation rowValidation)
        {
            // A count mismatch does not return early. The rule loop still runs but can only set
            // the same flag.
            bool isChangedFlag = false;

            if (rowValidation.ValidateRuleList.Count != ValidateRuleList.Count)
            {
                isChangedFlag = true;
            }

            // Every rule of the other instance must have a field-for-field equal rule here. Order
            // is ignored, and matching is by presence only, so this list [A, B] and the other [A,
            // A] pass this step.
            foreach(ValueRule rule in rowValidation.ValidateRuleList)
            {
                bool contains = ValidateRuleList.Any(v => v.Action == rule.Action && v.ActionDetails == rule.ActionDetails && v.ColumnToUpdate == rule.ColumnToUpdate && v.LogFilePath == rule.LogFilePath &&
                                                          v.MaxValue == rule.MaxValue && v.MinValue == rule.MinValue && v.NewValue == rule.NewValue && v.SourceExprType == rule.SourceExprType && v.RuleString==rule.RuleString &&
                                                          v.SourceColumnExpression == rule.SourceColumnExpression && v.SourceValue == rule.SourceValue);
                if (!contains)
                {
                    isChangedFlag = true;
                    break;
                }
            }

            // Columns are compared only when the rules matched: count first, then membership.
            // Order is ignored.
            if (!isChangedFlag)
            {
                if(ColumnsToUpdate.Count != rowValidation.ColumnsToUpdate.Count)
                {
                    isChangedFlag = true;
                }
                if (!isChangedFlag)
                {
                    foreach (String column in rowValidation.ColumnsToUpdate)
                    {
                        if (!ColumnsToUpdate.Contains(column))
                        {
                            isChangedFlag = true;
                            break;
                        }
                    }
                }
            }

            // The scalar settings are checked last, and only when nothing else differed.
            if (!isChangedFlag)
            {
                if (LogFilePath != rowValidation.LogFilePath)
                {
                    isChangedFlag = true;
                }
                if(DeleteDuplicateRowsChecked != rowValidation.DeleteDuplicateRowsChecked)
                {
                    isChangedFlag = true;
                }
                if(LogDuplicateRowsChecked != rowValidation.LogDuplicateRowsChecked)
                {
                    isChangedFlag = true;
                }
            }
            return isChangedFlag;
        }
        public XmlElement GetXml(XmlDocument xDoc)
        {
            // ValidateRuleList is not written here; only the column list and three attributes are.
            XmlElement temp = xDoc.CreateElement("RowValidationRule");
            XmlElement columnsToUpdate = xDoc.CreateElement("ColumnsToUpdate");

            if(ColumnsToUpdate != null)
            {
                foreach(string column in ColumnsToUpdate)
                {
                    XmlElement columnTag = xDoc.CreateElement("Column");
                    columnTag.SetAttribute("Name", column);
                    columnsToUpdate.AppendChild(columnTag);
                }
            }
            temp.AppendChild(columnsToUpdate);
            temp.SetAttribute("LogFilePath", LogFilePath);
            // The flags are written as "True"/"False", which bool.Parse in Load accepts.
            temp.SetAttribute("DeleteDuplicateRowsChecked", DeleteDuplicateRowsChecked.ToString());
            temp.SetAttribute("LogDuplicateRowsChecked", LogDuplicateRowsChecked.ToString());
            return temp;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            if(objXmlEleComponent != null)
            {
                // Load expects a ColumnsToUpdate child and the DeleteDuplicateRowsChecked and
                // LogDuplicateRowsChecked attributes. Without them it throws.
                XmlNode columnsToUpdateNode = objXmlEleComponent.SelectSingleNode("./ColumnsToUpdate");
                XmlNodeList columnsList = columnsToUpdateNode.SelectNodes("./Column");
                // The column list is replaced, not merged, and names are trimmed as they are read.
                ColumnsToUpdate = new List<String>();
                foreach (XmlNode column in columnsList)
                {
                    if(column.Attributes["Name"].Value != null)
                    {
                        ColumnsToUpdate.Add(column.Attributes["Name"].Value.Trim());
                    }
                }
                if (objXmlEleComponent.Attributes["LogFilePath"].Value != null)
                {
                    LogFilePath = objXmlEleComponent.Attributes["LogFilePath"].Value;
                }

                // Surrounding whitespace is trimmed before parsing, and any value other than
                // true/false throws.
                DeleteDuplicateRowsChecked = bool.Parse(objXmlEleComponent.Attributes["DeleteDuplicateRowsChecked"].Value.Trim());
                LogDuplicateRowsChecked = bool.Parse(objXmlEleComponent.Attributes["LogDuplicateRowsChecked"].Value.Trim());
            }
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        public object Clone()
        {
            RowValidation newValidationRule = new RowValidation();
            // MemberwiseClone copies the flags and the log path. The two lists are then rebuilt so
            // the clone does not share them with this instance.
            newValidationRule = (RowValidation)this.MemberwiseClone();
            //Performing the deep copy of the validation rules    
            newValidationRule.ValidateRuleList = new List<ValueRule>();
            foreach(ValueRule rule in this.ValidateRuleList)
            {
                // Each rule is cloned too, so editing a rule in the copy leaves the original
                // unchanged.
                newValidationRule.ValidateRuleList.Add((ValueRule)rule.Clone());
            }
            newValidationRule.ColumnsToUpdate = new List<String>();
            foreach (String columnName in this.ColumnsToUpdate)
            {
                newValidationRule.ColumnsToUpdate.Add(columnName);
            }
            return newValidationRule;
        }

        public void Copy(RowValidation newRowValidation)
        {
            // Copy assigns the list references, so afterwards both instances share the same rule
            // and column lists, unlike Clone.
            ValidateRuleList = newRowValidation.ValidateRuleList;
            DeleteDuplicateRowsChecked = newRowValidation.DeleteDuplicateRowsChecked;
            ColumnsToUpdate = newRowValidation.ColumnsToUpdate;
            LogDuplicateRowsChecked = newRowValidation.LogDuplicateRowsChecked;
            LogFilePath = newRowValidation.LogFilePath;
        }
    }
}
