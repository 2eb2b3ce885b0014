/*
 * Describes one rule that compares a source expression, through an operator, against a value or a
 * min and max range. It also holds an action text with its parsed ValidateAction, plus the column,
 * new value and log file that the action uses. GetXml and Load write and read it through a Rule
 * element. GetValidateRule builds a rule from separate arguments, and UpdateRuleForGlobleVariable
 * rewrites references after a global variable is renamed.
 */
using System;
using System.Xml;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Analytics.StringResources;

namespace Quest.Analytics.Model
{
    public class ValueRule : IComponentXML
    {
        #region Constructor

        /// <summary>
        /// Every string starts empty, so Replace in UpdateRuleForGlobleVariable and SetAttribute in
        /// GetXml never see null from a fresh rule.
        /// </summary>
        public ValueRule()
        {
            Operator = "";
            MinValue = "";
            MaxValue = "";
            NewValue = "";
            OldValue = "";
            RuleString = "";
            Action = "";
            ActionDetails = "";
            ColumnToUpdate = "";
            SourceColumnExpression = "";
            SourceValue = "";
            LogFilePath = "";

        }


        #endregion

       #region Public Methods
        public string LogFilePath { get; set; }
        public string SourceColumnExpression { get; set; }
        public string SourceValue { get; set; }
        public string Operator { get; set; }
        public string MinValue { get; set; }
        public string MaxValue { get; set; }
        public string NewValue { get; set; }
        public string OldValue { get; set; }
        public string RuleString { get; set; }
        /// <summary>
        /// GetValidateAction yields only the first five values; any of the others must be set
        /// directly on validateAction.
        /// </summary>
        public enum ValidateAction { DeleteRow, DeleteAndLogRowToFile, UpdateColumn, UpdateColumnAndLogRowToFile, LogRowToFile, CollectRow, PassRow, CollectRowAndUpdateColumn, PassRowAndUpdateColumn, PassRowAndCollectRow };
        /// <summary>
        /// GetXml does not write it; Load recomputes it from the Action text.
        /// </summary>
        public ValidateAction validateAction { get; set; }
        public string Action { get; set; }
        public string ActionDetails { get; set; }
        public string ColumnToUpdate { get; set; }
        /// <summary>
        /// GetXml and Load neither write nor read ruleType or NeedsEvaluation.
        /// </summary>
        public RuleType ruleType;
        public DataType SourceExprType { get; set; }
        public DataType NewValueExprType { get; set; }
        public bool NeedsEvaluation { get; set; }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            // Writes every string field plus the two expression types by enum name; for example,
            // SourceExprType Numeric becomes "Numeric", which GetDataType maps back.
            var ruleEle = xDoc.CreateElement("Rule");
                ruleEle.SetAttribute("Operator", Operator);
                ruleEle.SetAttribute("MinValue", MinValue);
                ruleEle.SetAttribute("MaxValue", MaxValue);
                ruleEle.SetAttribute("NewValue", NewValue);
                ruleEle.SetAttribute("OldValue", OldValue);
                ruleEle.SetAttribute("RuleString", RuleString);
                ruleEle.SetAttribute("Action", Action);
                ruleEle.SetAttribute("ActionDetails", ActionDetails);
                ruleEle.SetAttribute("ColumnToUpdate", ColumnToUpdate);
                ruleEle.SetAttribute("SourceColumnExpression", SourceColumnExpression);
                ruleEle.SetAttribute("SourceValue", SourceValue);
                ruleEle.SetAttribute("LogFilePath", LogFilePath);
            ruleEle.SetAttribute("SourceExprType", SourceExprType.ToString());
            ruleEle.SetAttribute("NewValueExprType", NewValueExprType.ToString());
            return ruleEle;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            // Every attribute read here must be present, because each one is dereferenced through
            // Value.
            Operator = objXmlEleComponent.Attributes["Operator"].Value;
            MinValue = objXmlEleComponent.Attributes["MinValue"].Value;
            MaxValue = objXmlEleComponent.Attributes["MaxValue"].Value;
            NewValue = objXmlEleComponent.Attributes["NewValue"].Value;
            OldValue = objXmlEleComponent.Attributes["OldValue"].Value;
            RuleString = objXmlEleComponent.Attributes["RuleString"].Value;
            Action = objXmlEleComponent.Attributes["Action"].Value;
            // The parsed action comes from the Action text, so unrecognized text loads as
            // DeleteRow.
            validateAction = GetValidateAction(Action);
            ActionDetails = objXmlEleComponent.Attributes["ActionDetails"].Value;
            ColumnToUpdate = objXmlEleComponent.Attributes["ColumnToUpdate"].Value;
            SourceColumnExpression = objXmlEleComponent.Attributes["SourceColumnExpression"].Value;
            SourceValue = objXmlEleComponent.Attributes["SourceValue"].Value;
            LogFilePath = objXmlEleComponent.Attributes["LogFilePath"].Value;
            if (objXmlEleComponent.Attributes["SourceExprType"].Value != null)
            {
                SourceExprType = GetDataType(objXmlEleComponent.Attributes["SourceExprType"].Value.Trim());
            }
            if (objXmlEleComponent.Attributes["NewValueExprType"].Value != null)
            {
                NewValueExprType = GetDataType(objXmlEleComponent.Attributes["NewValueExprType"].Value.Trim());
            }
        }
        /// <summary>
        /// Matches four names exactly and case-sensitively; any other text, including other
        /// DataType names written by GetXml, yields Unknown.
        /// </summary>
        private DataType GetDataType(string type)
        {
            DataType dt = DataType.Unknown;
            if (type != null)
            {
                switch (type)
                {
                    case "Date": { dt = DataType.Date; break; }
                    case "Time": { dt = DataType.Time; break; }
                    case "Numeric": { dt = DataType.Numeric; break; }
                    case "String": { dt = DataType.String; break; }
                }
            }
            return dt;
        }
        #endregion

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Assumes the six rewritten fields are non-null, which holds after the constructor or
        /// Load.
        /// </summary>
        public void UpdateRuleForGlobleVariable(GlobalVariable oldVar, GlobalVariable newVar)
        {
            // Only bracketed references change: renaming Rate to Price turns "[Rate] > 5" into
            // "[Price] > 5" and leaves a plain Rate untouched.
            string oldStr = "[" + oldVar.m_varName + "]";
            string newStr = "[" + newVar.m_varName + "]";

            // Six fields are rewritten; Action, ActionDetails, ColumnToUpdate,
            // SourceColumnExpression and LogFilePath are not.
            RuleString = RuleString.Replace(oldStr, newStr);
            MinValue = MinValue.Replace(oldStr, newStr);
            MaxValue = MaxValue.Replace(oldStr, newStr);
            NewValue = NewValue.Replace(oldStr, newStr);
            OldValue = OldValue.Replace(oldStr, newStr);
            SourceValue = SourceValue.Replace(oldStr, newStr);
        }

        #region Interface Implementaions

        public object Clone()
        {
            // All fields are strings, enums or bools, so the copy shares nothing that changes in
            // place.
            return (ValueRule)MemberwiseClone();
        }
        #endregion

        public ValidateAction GetValidateAction(string action)
        {
            // DeleteRow is the result for null or for any text that matches none of the five label
            // constants.
            ValidateAction actionType = ValidateAction.DeleteRow;

            if (action != null)
            {
                // Case labels must be compile-time constants, so these Resources labels are const
                // strings and the match is exact and ordinal.
                switch (action)
                {
                    // valid action messages
                    case Quest.Analytics.StringResources.Resources.LBL_DELETE_ROW:
                        {
                            actionType = ValidateAction.DeleteRow;
                            break;
                        }
                    case Quest.Analytics.StringResources.Resources.LBL_DELETE_LOG_ROW:
                        {
                            actionType = ValidateAction.DeleteAndLogRowToFile;
                            break;
                        }
                    case Quest.Analytics.StringResources.Resources.LBL_UPDATE_COLUMN:
                        {
                            actionType = ValidateAction.UpdateColumn;
                            break;
                        }
                    case Quest.Analytics.StringResources.Resources.LBL_UPDATE_COLUMN_LOG_ROW:
                        {
                            actionType = ValidateAction.UpdateColumnAndLogRowToFile;
                            break;
                        }
                    case Quest.Analytics.StringResources.Resources.LBL_LOG_ROW_TO_FILE:
                        {
                            actionType = ValidateAction.LogRowToFile;
                            break;
                        }
                }
            }

            return actionType;
        }

        /// <summary>
        /// Builds a complete rule from its arguments; OldValue stays empty from the constructor,
        /// and ruleType and NeedsEvaluation keep their defaults.
        /// </summary>
        public static ValueRule GetValidateRule(
            string sourcExp,
            string Operator,
            string valueExp,
            string minExp,
            string maxExp,
            string columnToUpdate,
            string newValueexp,
            DataType sourceExpDataType,
            DataType valueExpDataType,
            string action,
            string logFile)
        {
            // RuleString and ActionDetails start empty; valueExp is stored as SourceValue and
            // valueExpDataType as NewValueExprType.
            ValueRule rule = new ValueRule();
            rule.RuleString = "";
            rule.Action = action;
            // The action text is parsed as well as stored, so validateAction matches Action just
            // as Load would set it.
            rule.validateAction = rule.GetValidateAction(rule.Action);
            rule.ActionDetails = "";
            rule.Operator = Operator;
            rule.SourceColumnExpression = sourcExp;
            rule.SourceValue = valueExp;
            rule.MinValue = minExp;
            rule.MaxValue = maxExp;
            rule.SourceExprType = sourceExpDataType;
            rule.NewValueExprType = valueExpDataType;

            rule.LogFilePath = logFile;
            rule.ColumnToUpdate = columnToUpdate;
            rule.NewValue = newValueexp;
            return rule;
        }
    }
}
